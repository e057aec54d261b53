/*
 * Wraps one ADO.NET connection, chosen by provider, and adds counted nested transactions on top of
 * it. BeginTransaction, Commit and Rollback share a CLTransaction that holds the single real
 * DbTransaction and a nesting level. Only the outermost BeginTransaction opens the connection and
 * starts the transaction. Only the final Commit, or any Rollback, ends it and closes the
 * connection. Replace makes this instance borrow another one's connection and transaction state,
 * after which Dispose leaves them alone.
 */
using System;
using System.Data;
using System.Data.Common;

namespace TALVITOR.DBUtility
{
    ///<summary>
    /// 数据库连接对象。（实现统一事务调用及防止连接池用光后无法取连接）
    ///</summary>
    public class CLConnection : IDisposable
    {
        #region Member
        private System.Data.Common.DbConnection _connect = null;
        private CLTransaction _tran = null;
        private string _connectionstring = string.Empty;
        private DBProviderEnum _dbProvider;
        private bool _isPassivityConnect = false;
        /// <summary>
        /// Set to the construction time in ticks; Replace copies it from the source instance, so
        /// two instances sharing one connection report the same value.
        /// </summary>
        private long _handle;
        #endregion

        #region SQLite Dll

        /// <summary>
        /// Static, so the SQLite assembly is loaded once per process and reused by every later
        /// SQLite connection.
        /// </summary>
        private static System.Reflection.Assembly _SqlLiteDLL = null;

        #endregion

        #region Constructor
        public CLConnection(string connectionString, DBProviderEnum dbProvider)
        {
            this._connectionstring = connectionString;
            this._tran = new CLTransaction();
            this._dbProvider = dbProvider;

            if (dbProvider == DBProviderEnum.SqlServer)
            {
                //SQL Server
                _connect = new System.Data.SqlClient.SqlConnection(this._connectionstring);
            }
            else if (dbProvider == DBProviderEnum.Oracle)
            {
                //Oracle
                _connect = new System.Data.OracleClient.OracleConnection(this._connectionstring);
            }
            else if (dbProvider == DBProviderEnum.SQLite)
            {
                _connect = _initSQLiteConnection(_connectionstring);
            }
            else
            {
                //OLE DB――通过ODBC-JdbcBridge时需要此方式连接，因为OracleConnection需要连接oci.dll，而通过JDBC连接时，需要让程序通过一个中间组件进行连接，所以使用此种连接方式
                //C#中通过其OLEDB连接Oracle数据库，提供者应该是 MSDAORA 而非 oraOLEDB.Oracle , 否则会出现：oci.dll的问题
                _connect = new System.Data.OleDb.OleDbConnection(this._connectionstring);
            }

            this._handle = System.DateTime.Now.Ticks;
        }
        #endregion

        #region Properties
        ///<summary>
        ///连接字符串
        ///</summary>
        public string ConnectionString
        {
            get { return _connectionstring; }
            set { _connectionstring = value; }
        }

        ///<summary>
        ///数据库连接对象
        ///</summary>
        public System.Data.Common.DbConnection Connection
        {
            get { return _connect; }
            set { _connect = value; }
        }

        ///<summary>
        ///事务
        ///</summary>
        public System.Data.Common.DbTransaction Transaction
        {
            get { return _tran.Transaction; }
            set { _tran.Transaction = value; }
        }

        ///<summary>
        ///是否已存在有效的事务
        ///</summary>
        public Boolean HasTransaction
        {
            get { return _tran.TranLevel > 0; }
        }

        ///<summary>
        ///该连接是否是被附属的(从外部传进来的)
        ///</summary>
        public Boolean IsPassivityConnect
        {
            get { return _isPassivityConnect; }
        }

        ///<summary>
        ///获取当前连接对应的数据库类型
        ///</summary>
        public DBProviderEnum DBProvider
        {
            get { return _dbProvider; }
        }

        ///<summary>
        ///获取当前连接的数据库类型
        ///</summary>
        public DatabaseType DatabaseType
        {
            get
            {
                // Compares the connection string exactly against the string configured for each
                // DatabaseType and returns the first match; a string matching none falls back to
                // OperationDB.
                foreach (DatabaseType typeitem in Enum.GetValues(typeof(DatabaseType)))
                {
                    if (this._connectionstring == PubConstant.GetConnectionString(typeitem))
                    {
                        return typeitem;
                    }
                }

                //默认为业务库(能进入此行，是不予许的)
                return DatabaseType.OperationDB;
            }
        }

        ///<summary>
        ///连接状态
        ///</summary>
        public System.Data.ConnectionState State
        {
            get { return _connect.State; }
        }

        ///<summary>
        ///数据库连接超时时间
        ///</summary>
        public int ConnectionTimeout
        {
            get { return _connect.ConnectionTimeout; }
        }

        ///<summary>
        ///获取连接句柄
        ///</summary>
        public long Handle
        {
            get { return _handle; }
        }

        #endregion

        #region Public Function
        ///<summary>
        ///打开数据库连接
        ///</summary>
        public Boolean Open()
        {
            //当前连接在执行事务中，不能再打开新的连接
            if (_tran.TranLevel != 0)
            {
                // Returns true only when this call actually opened the connection, so a caller can
                // tell whether the open was its own; inside a transaction the connection stays as
                // the transaction left it.
                return false;
            }

            //当连接状态已经是打开时
            if (_connect.State == ConnectionState.Open)
            {
                return false;
            }

            _connect.Open();
            return true;
        }

        ///<summary>
        ///关闭数据库连接
        ///</summary>
        public void Close()
        {
            // An already closed connection is skipped, so Close can be called repeatedly.
            if (_connect.State == ConnectionState.Open)
            {
                _connect.Close();
            }
        }

        ///<summary>
        ///改变数据库
        ///</summary>
        public void ChangeDatabase(string database)
        {
            _connect.ChangeDatabase(database);
        }

        ///<summary>
        ///替换当前连接信息为指定的连接信息
        ///</summary>
        public void Replace(CLConnection newConnection)
        {
            // The old connection is disposed below, so it is required to be closed first.
            if (this.State == ConnectionState.Open)
            {
                throw new Exception("替换连接时，原连接必须处于关闭状态！");
            }

            this._connect.Dispose();
            this._connect = newConnection._connect;
            this._connectionstring = newConnection._connectionstring;
            // The CLTransaction object itself is shared, not copied, so transactions begun through
            // either instance change the same nesting level and DbTransaction.
            this._tran = newConnection._tran;
            // Marks this instance as a borrower, so its Dispose does nothing and the source
            // instance stays responsible for releasing the connection.
            this._isPassivityConnect = true;
            this._dbProvider = newConnection._dbProvider;
            this._handle = newConnection._handle;
        }
        #endregion

        #region IDisposable 成员
        ///<summary>
        ///释放连接
        ///</summary>
        public void Dispose()
        {
            // A borrowed connection belongs to the instance it came from.
            if (_isPassivityConnect)
            {
                return;
            }

            // The transaction is disposed before the connection it runs on.
            if (_tran.Transaction != null)
            {
                _tran.Transaction.Dispose();
            }
            if (_connect != null)
            {
                _connect.Dispose();
            }
        }
        #endregion

        #region DbTransaction扩展接口
        public DbTransaction BeginTransaction()
        {
            return BeginTransaction(IsolationLevel.ReadCommitted);
        }

        public DbTransaction BeginTransaction(IsolationLevel iso)
        {
            // Each call raises the nesting level by one, e.g. 0 to 1 on the first call and 1 to 2
            // on a nested one.
            if (this._tran.TranLevel > 0)
            {
                this._tran.TranLevel++;
            }
            else
            {
                this._tran.TranLevel = 1;
            }

            //仅在最外层开启实际的事务
            if (this._tran.TranLevel == 1)
            {
                // Records whether this call opened the connection, so a failure closes only a
                // connection it opened itself and leaves an already open one as it was.
                bool openedHere = false;
                try
                {
                    if (_connect.State != System.Data.ConnectionState.Open)
                    {
                        _connect.Open();
                        openedHere = true;
                    }

                    this._tran.Transaction = _connect.BeginTransaction(iso);
                }
                catch
                {
                    // Undoes the level increment, so a failed start leaves no transaction counted
                    // and Open works again.
                    this._tran.TranLevel = 0;
                    if (openedHere && _connect.State == ConnectionState.Open)
                    {
                        _connect.Close();
                    }
                    throw;
                }
            }

            // Nested calls return the same DbTransaction started by the outermost call.
            return this._tran.Transaction;
        }

        public void Commit()
        {
            // Only the outermost Commit does real work. With two nested BeginTransaction calls,
            // the first Commit just lowers the level from 2 to 1, and the second commits, closes
            // the connection and clears the transaction.
            if (this._tran.TranLevel == 1)
            {
                // The commit and close run only while the transaction still reports a connection;
                // the dispose and clear below run either way.
                if (this._tran.Transaction.Connection != null)
                {
                    this._tran.Transaction.Commit();

                    //当连接状态为打开时关闭
                    if (_connect.State == ConnectionState.Open)
                    {
                        this._connect.Close();
                    }
                }

                if (this._tran.Transaction != null)
                {
                    this._tran.Transaction.Dispose();
                    this._tran.Transaction = null;
                }
            }

            //对提交次数进行减1操作
            if (this._tran.TranLevel > 0)
            {
                // Because of the guard, a Commit with no open transaction keeps the level at 0
                // instead of making it negative.
                this._tran.TranLevel--;
            }
        }

        public void Rollback()
        {
            // Unlike Commit, a Rollback at any nesting level rolls back the one real transaction,
            // so work from the outer levels is undone too.
            if (this._tran.TranLevel > 0)
            {
                if (this._tran.Transaction.Connection != null)
                {
                    this._tran.Transaction.Rollback();

                    if (_connect.State == ConnectionState.Open)
                    {
                        this._connect.Close();
                    }
                }

                if (this._tran.Transaction != null)
                {
                    this._tran.Transaction.Dispose();
                    this._tran.Transaction = null;
                }
            }

            // Reset unconditionally, so later Commit or Rollback calls from the outer levels find
            // no transaction and do nothing.
            this._tran.TranLevel = 0;
        }

        #endregion
  
        private DbConnection _initSQLiteConnection(string connectionString)
        {
            if (_SqlLiteDLL == null)
            {
                // Loaded by path from the directory given by
                // Utility.FileHelper.GetCurrentDirectory.
                _SqlLiteDLL = System.Reflection.Assembly.LoadFrom(System.IO.Path.Combine(Utility.FileHelper.GetCurrentDirectory(), "system.Data.SQLite.DLL"));
            }

            //通过反射的方式创建类
            System.Type dbType = _SqlLiteDLL.GetType("System.Data.SQLite.SQLiteConnection");

            Type[] consTypes = new Type[1];
            consTypes[0] = typeof(string);

            // Picks the SQLiteConnection constructor that takes one string and invokes it with the
            // connection string; the result is used as a plain DbConnection.
            var constructorInfo = dbType.GetConstructor(consTypes);

            object[] conPaths = new object[1];
            conPaths[0] = connectionString;

            return (System.Data.Common.DbConnection)constructorInfo.Invoke(conPaths);
        }
    }
}
