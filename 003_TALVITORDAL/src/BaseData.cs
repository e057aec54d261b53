/*
 * Runs SQL text and stored procedures against SQL Server, Oracle or OleDb through one shared
 * CLConnection wrapper. Every Execute method first branches on the wrapper's DBProvider. It then
 * checks HasTransaction and passes either the provider connection or the open transaction to the
 * matching helper, so a transaction begun with BeginTran is picked up by later calls while the
 * wrapper reports one. Adapter-based saves rebind the adapter's commands to the current connection
 * and transaction before writing, and they accept row changes only outside a transaction. The
 * remaining members build provider-specific SQL fragments, check whether objects exist, read
 * server time and write z_log audit rows.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.OracleClient;
using System.Data.OleDb;
using TALVITOR.DBUtility;
using TALVITOR.Entity;
using TALVITOR.Utility;

namespace TALVITOR.DAL
{
    /// <summary>
    /// BaseData ,链接数据库,执行Sql脚本
    /// </summary>
    public class BaseData
    {
        /// <summary>
        /// The single wrapper all members read. Its DBProvider chooses the helper family and the
        /// cast targets, and its HasTransaction chooses between its Connection and its Transaction
        /// on every call.
        /// </summary>
        protected CLConnection _conn;
        /// <summary>
        /// Once the field holds a wrapper, the setter never reassigns it. It keeps the same
        /// CLConnection object and calls Replace on it, so anything else holding that object keeps
        /// holding it.
        /// </summary>
        public CLConnection Connect
        {
            get
            {
                return this._conn;
            }
            set
            {
                // Matching Handle values make the setter a no-op. With a current wrapper, a null
                // value throws NullReferenceException when value.Handle is read. With no current
                // wrapper, the short-circuit lets any value, null included, be stored directly.
                if (_conn != null && _conn.Handle == value.Handle)
                    return;
                else if (_conn == null)
                    _conn = value;
                else
                {
                    // A wrapper that reports an open transaction cannot be swapped. The setter
                    // throws a plain Exception and leaves the current connection untouched.
                    if (this._conn.HasTransaction)
                        throw new Exception("Baseroot in operation,can't be changed");
                    // The open connection is closed before Replace runs, so the outgoing
                    // connection is not left open. A closed one is passed straight to Replace.
                    if (this._conn.State == ConnectionState.Open)
                        _conn.Close();
                    _conn.Replace(value);
                }
            }
        }

        /// <summary>
        /// 构造函数(业务数据库)
        /// </summary>
        public BaseData()
            : this(DatabaseType.OperationDB)
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dbType">数据库类型</param>
        public BaseData(DatabaseType dbType)
        {
            // The connection string and the provider both come from PubConstant for the same
            // dbType, so the two are looked up together. The parameterless constructor routes here
            // with OperationDB.
            _conn = new CLConnection(PubConstant.GetConnectionString(dbType), PubConstant.GetDBProvider(dbType));
        }

        public BaseData(string connectionString, DBProviderEnum dbProvider)
        {
            // The provider must match the connection string. Every Execute method casts Connection
            // and Transaction to the class named by DBProvider, and a mismatch throws
            // InvalidCastException on the first call.
            _conn = new CLConnection(connectionString, dbProvider);
        }
        public BaseData(CLConnection connection)
        {
            // The given wrapper is shared, not copied into a new one. A transaction begun through
            // any other object that holds the same wrapper is therefore seen by HasTransaction
            // here too.
            _conn = connection;
        }

        /// <summary>
        /// Runs commandText as plain text and returns the helper's DataTable. The branch shape is
        /// the same in every Execute method: SqlServer and Oracle are matched explicitly, and every
        /// other provider, Access included, falls through to the OleDb helper.
        /// </summary>
        public DataTable ExecuteTable(string commandText)
        {
            if (_conn.DBProvider == DBProviderEnum.SqlServer)
            {
                // Without a transaction the raw provider connection is passed. With one, only the
                // transaction is passed, so the command runs inside it. Each cast throws
                // InvalidCastException if the object held does not belong to the provider named by
                // DBProvider.
                if (!_conn.HasTransaction)
                    return SqlHelper.ExecuteDataTable((SqlConnection)_conn.Connection, CommandType.Text, commandText);
                else
                    return SqlHelper.ExecuteDataTable((SqlTransaction)_conn.Transaction, CommandType.Text, commandText);
            }
            else if (_conn.DBProvider == DBProviderEnum.Oracle)
            {
                if (!_conn.HasTransaction)
                    return OracleHelper.ExecuteDataTable((OracleConnection)_conn.Connection, CommandType.Text, commandText);
                else
                    return OracleHelper.ExecuteDataTable((OracleTransaction)_conn.Transaction, CommandType.Text, commandText);
            }
            else
            {
                // This OleDb branch also serves Access and any provider value not matched above.
                if (!_conn.HasTransaction)
                    return OleDbHelper.ExecuteDataTable((OleDbConnection)_conn.Connection, CommandType.Text, commandText);
                else
                    return OleDbHelper.ExecuteDataTable((OleDbTransaction)_conn.Transaction, CommandType.Text, commandText);
            }
        }
        /// <summary>
        /// Runs a stored procedure by name. The parameter array is cast as a whole, so its runtime
        /// type must itself be the provider's array type, such as SqlParameter[]. An array created
        /// as DbParameter[], including the one the compiler builds from separate params arguments,
        /// fails the cast. A null array passes the cast as null.
        /// </summary>
        public DataTable ExecuteTable(string spName, params DbParameter[] commandParameters)
        {
            if (this._conn.DBProvider == DBProviderEnum.SqlServer)
            {
                if (!_conn.HasTransaction)
                    return SqlHelper.ExecuteDataTable((SqlConnection)_conn.Connection, CommandType.StoredProcedure, spName, (SqlParameter[])commandParameters);
                else
                    return SqlHelper.ExecuteDataTable((SqlTransaction)_conn.Transaction, CommandType.StoredProcedure, spName, (SqlParameter[])commandParameters);
            }
            else if (this._conn.DBProvider == DBProviderEnum.Oracle)
            {
                if (!_conn.HasTransaction)
                    return OracleHelper.ExecuteDataTable((OracleConnection)_conn.Connection, CommandType.StoredProcedure, spName, (OracleParameter[])commandParameters);
                else
                    return OracleHelper.ExecuteDataTable((OracleTransaction)_conn.Transaction, CommandType.StoredProcedure, spName, (OracleParameter[])commandParameters);
            }
            else
            {
                if (!_conn.HasTransaction)
                    return OleDbHelper.ExecuteDataTable((OleDbConnection)_conn.Connection, CommandType.StoredProcedure, spName, (OleDbParameter[])commandParameters);
                else
                    return OleDbHelper.ExecuteDataTable((OleDbTransaction)_conn.Transaction, CommandType.StoredProcedure, spName, (OleDbParameter[])commandParameters);
            }
        }


        /// <summary>
        /// The text overload with a timeout, which is forwarded unchanged to the helper. A call
        /// such as ExecuteTable(sql, 30) binds here, because a non-expanded match wins over the
        /// params overloads.
        /// </summary>
        public DataTable ExecuteTable(string commandText, int commandTimeout)
        {
            if (this._conn.DBProvider == DBProviderEnum.SqlServer)
            {
                if (!_conn.HasTransaction)
                    return SqlHelper.ExecuteDataTable((SqlConnection)_conn.Connection, CommandType.Text, commandText, commandTimeout);
                else
                    return SqlHelper.ExecuteDataTable((SqlTransaction)_conn.Transaction, CommandType.Text, commandText, commandTimeout);
            }
            else if (this._conn.DBProvider == DBProviderEnum.Oracle)
            {
                if (!_conn.HasTransaction)
                    return OracleHelper.ExecuteDataTable((OracleConnection)_conn.Connection, CommandType.Text, commandText, commandTimeout);
                else
                    return OracleHelper.ExecuteDataTable((OracleTransaction)_conn.Transaction, CommandType.Text, commandText, commandTimeout);
            }
            else
            {
                if (!_conn.HasTransaction)
                    return OleDbHelper.ExecuteDataTable((OleDbConnection)_conn.Connection, CommandType.Text, commandText, commandTimeout);
                else
                    return OleDbHelper.ExecuteDataTable((OleDbTransaction)_conn.Transaction, CommandType.Text, commandText, commandTimeout);
            }
        }
        /// <summary>
        /// Runs a stored procedure with a timeout. ExecuteTable(name, 30) with no parameters binds
        /// to the text overload above and runs the name as text. To reach this overload without
        /// parameters, pass an explicit empty provider-typed array such as new SqlParameter[0].
        /// </summary>
        public DataTable ExecuteTable(string spName, int commandTimeout, params DbParameter[] commandParameters)
        {
            if (this._conn.DBProvider == DBProviderEnum.SqlServer)
            {
                if (!_conn.HasTransaction)
                    return SqlHelper.ExecuteDataTable((SqlConnection)_conn.Connection, CommandType.StoredProcedure, spName, commandTimeout, (SqlParameter[])commandParameters);
                else
                    return SqlHelper.ExecuteDataTable((SqlTransaction)_conn.Transaction, CommandType.StoredProcedure, spName, commandTimeout, (SqlParameter[])commandParameters);
            }
            else if (this._conn.DBProvider == DBProviderEnum.Oracle)
            {
                if (!_conn.HasTransaction)
                    return OracleHelper.ExecuteDataTable((OracleConnection)_conn.Connection, CommandType.StoredProcedure, spName, commandTimeout, (OracleParameter[])commandParameters);
                else
                    return OracleHelper.ExecuteDataTable((OracleTransaction)_conn.Transaction, CommandType.StoredProcedure, spName, commandTimeout, (OracleParameter[])commandParameters);
            }
            else
            {
                if (!_conn.HasTransaction)
                    return OleDbHelper.ExecuteDataTable((OleDbConnection)_conn.Connection, CommandType.StoredProcedure, spName, commandTimeout, (OleDbParameter[])commandParameters);
                else
                    return OleDbHelper.ExecuteDataTable((OleDbTransaction)_conn.Transaction, CommandType.StoredProcedure, spName, commandTimeout, (OleDbParameter[])commandParameters);
            }
        }

        /// <summary>
        /// The caller picks the CommandType, and this method hands it to the helper before the
        /// text. The same whole-array cast applies. A call with only text and a CommandType still
        /// binds here with a compiler-built empty DbParameter[], so an empty provider-typed array
        /// has to be passed explicitly.
        /// </summary>
        public DataTable ExecuteTable(string commandText, CommandType commandType, params DbParameter[] commandParameters)
        {
            if (this._conn.DBProvider == DBProviderEnum.SqlServer)
            {
                if (!_conn.HasTransaction)
                    return SqlHelper.ExecuteDataTable((SqlConnection)_conn.Connection, commandType, commandText, (SqlParameter[])commandParameters);
                else
                    return SqlHelper.ExecuteDataTable((SqlTransaction)_conn.Transaction, commandType, commandText, (SqlParameter[])commandParameters);
            }
            else if (this._conn.DBProvider == DBProviderEnum.Oracle)
            {
                if (!_conn.HasTransaction)
                    return OracleHelper.ExecuteDataTable((OracleConnection)_conn.Connection, commandType, commandText, (OracleParameter[])commandParameters);
                else
                    return OracleHelper.ExecuteDataTable((OracleTransaction)_conn.Transaction, commandType, commandText, (OracleParameter[])commandParameters);

            }
            else
            {
                if (!_conn.HasTransaction)
                    return OleDbHelper.ExecuteDataTable((OleDbConnection)_conn.Connection, commandType, commandText, (OleDbParameter[])commandParameters);
                else
                    return OleDbHelper.ExecuteDataTable((OleDbTransaction)_conn.Transaction, commandType, commandText, (OleDbParameter[])commandParameters);
            }
        }
        /// <summary>
        /// 执行Sql RDBMS命令返回DataSet
        /// </summary>
        /// <param name="commandText">Command text.</param>
        public DataSet ExecuteDataset(string commandText)
        {
            // Starts as null, but every branch below assigns it, so a null return can only come
            // from the helper itself.
            DataSet dataset = null;
            // Same provider and transaction dispatch as ExecuteTable, with the result collected
            // into one variable instead of returned from each branch.
            if (_conn.DBProvider == DBProviderEnum.SqlServer)
            {
                if (!_conn.HasTransaction)
                    dataset = SqlHelper.ExecuteDataset((SqlConnection)_conn.Connection, CommandType.Text, commandText);
                else
                    dataset = SqlHelper.ExecuteDataset((SqlTransaction)_conn.Transaction, CommandType.Text, commandText);
            }
            else if (_conn.DBProvider == DBProviderEnum.Oracle)
            {
                if (!_conn.HasTransaction)
                    dataset = OracleHelper.ExecuteDataset((OracleConnection)_conn.Connection, CommandType.Text, commandText);
                else
                    dataset = OracleHelper.ExecuteDataset((OracleTransaction)_conn.Transaction, CommandType.Text, commandText);
            }
            else
            {
                if (!_conn.HasTransaction)
                    dataset = OleDbHelper.ExecuteDataset((OleDbConnection)_conn.Connection, CommandType.Text, commandText);
                else
                    dataset = OleDbHelper.ExecuteDataset((OleDbTransaction)_conn.Transaction, CommandType.Text, commandText);
            }
            // Returns whatever the chosen helper produced; this method adds nothing to it.
            return dataset;
        }
        /// <summary>
        /// 执行Sql 存储过程命令返回DataSet
        /// </summary>
        /// <param name="spName">StoredProcedureName.</param>
        /// <param name="commandParameters">Command Parameters.</param>
        public DataSet ExecuteDataset(string spName, params DbParameter[] commandParameters)
        {
            // Stored-procedure form. A call with only a name binds to the text overload above, so
            // a parameterless procedure needs an explicit empty provider-typed array to land here.
            DataSet dataset = null;
            if (_conn.DBProvider == DBProviderEnum.SqlServer)
            {
                if (!_conn.HasTransaction)
                    dataset = SqlHelper.ExecuteDataset((SqlConnection)_conn.Connection, CommandType.StoredProcedure, spName, (SqlParameter[])commandParameters);
                else
                    dataset = SqlHelper.ExecuteDataset((SqlTransaction)_conn.Transaction, CommandType.StoredProcedure, spName, (SqlParameter[])commandParameters);
            }
            else if (_conn.DBProvider == DBProviderEnum.Oracle)
            {
                if (!_conn.HasTransaction)
                    dataset = OracleHelper.ExecuteDataset((OracleConnection)_conn.Connection, CommandType.StoredProcedure, spName, (OracleParameter[])commandParameters);
                else
                    dataset = OracleHelper.ExecuteDataset((OracleTransaction)_conn.Transaction, CommandType.StoredProcedure, spName, (OracleParameter[])commandParameters);
            }
            else
            {
                if (!_conn.HasTransaction)
                    dataset = OleDbHelper.ExecuteDataset((OleDbConnection)_conn.Connection, CommandType.StoredProcedure, spName, (OleDbParameter[])commandParameters);
                else
                    dataset = OleDbHelper.ExecuteDataset((OleDbTransaction)_conn.Transaction, CommandType.StoredProcedure, spName, (OleDbParameter[])commandParameters);
            }
            // Returns the helper's DataSet as produced, with no further handling.
            return dataset;
        }
        /// <summary>
        /// 执行Sql命令返回单一值对象
        /// </summary>
        /// <param name="commandText">Command text.</param>
        public object ExecuteScalar(string commandText)
        {
            // Plain-text scalar query. ServerTime, ExistTable, ExistProcedure and ExistCol all
            // build on this overload, and the existence checks treat a null result as "not found".
            if (_conn.DBProvider == DBProviderEnum.SqlServer)
            {
                if (!_conn.HasTransaction)
                    return SqlHelper.ExecuteScalar((SqlConnection)_conn.Connection, CommandType.Text, commandText);
                else
                    return SqlHelper.ExecuteScalar((SqlTransaction)_conn.Transaction, CommandType.Text, commandText);
            }
            else if (_conn.DBProvider == DBProviderEnum.Oracle)
            {
                if (!_conn.HasTransaction)
                    return OracleHelper.ExecuteScalar((OracleConnection)_conn.Connection, CommandType.Text, commandText);
                else
                    return OracleHelper.ExecuteScalar((OracleTransaction)_conn.Transaction, CommandType.Text, commandText);
            }
            else
            {
                if (!_conn.HasTransaction)
                    return OleDbHelper.ExecuteScalar((OleDbConnection)_conn.Connection, CommandType.Text, commandText);
                else
                    return OleDbHelper.ExecuteScalar((OleDbTransaction)_conn.Transaction, CommandType.Text, commandText);
            }
        }

        // 
        // 摘要:
        //     执行返回object 的存储过程
        //
        // 参数:
        //   spName:
        //     指定存储名称
        //
        //   commandParameters:
        //     语句参数
        public object ExecuteScalar(string spName, params DbParameter[] commandParameters)
        {
            // Scalar from a stored procedure. The parameter array must already be of the
            // provider's array type because of the whole-array cast.
            if (_conn.DBProvider == DBProviderEnum.SqlServer)
            {
                if (!_conn.HasTransaction)
                    return SqlHelper.ExecuteScalar((SqlConnection)_conn.Connection, CommandType.StoredProcedure, spName, (SqlParameter[])commandParameters);
                else
                    return SqlHelper.ExecuteScalar((SqlTransaction)_conn.Transaction, CommandType.StoredProcedure, spName, (SqlParameter[])commandParameters);
            }
            else if (_conn.DBProvider == DBProviderEnum.Oracle)
            {
                if (!_conn.HasTransaction)
                    return OracleHelper.ExecuteScalar((OracleConnection)_conn.Connection, CommandType.StoredProcedure, spName, (OracleParameter[])commandParameters);
                else
                    return OracleHelper.ExecuteScalar((OracleTransaction)_conn.Transaction, CommandType.StoredProcedure, spName, (OracleParameter[])commandParameters);
            }
            else
            {
                if (!_conn.HasTransaction)
                    return OleDbHelper.ExecuteScalar((OleDbConnection)_conn.Connection, CommandType.StoredProcedure, spName, (OleDbParameter[])commandParameters);
                else
                    return OleDbHelper.ExecuteScalar((OleDbTransaction)_conn.Transaction, CommandType.StoredProcedure, spName, (OleDbParameter[])commandParameters);
            }
        }
        // 
        // 摘要:
        //     执行返回object 的命令行
        //
        // 参数:
        //   commandText:
        //     指定操作命令
        //
        //   commandType:
        //     指定操作类型
        //
        //   commandParameters:
        //     语句参数
        public object ExecuteScalar(string commandText, CommandType commandType, params DbParameter[] commandParameters)
        {
            // The general scalar form, with the caller choosing both CommandType and the parameter
            // array. The array rule above still applies.
            if (_conn.DBProvider == DBProviderEnum.SqlServer)
            {
                if (!_conn.HasTransaction)
                    return SqlHelper.ExecuteScalar((SqlConnection)_conn.Connection, commandType, commandText, (SqlParameter[])commandParameters);
                else
                    return SqlHelper.ExecuteScalar((SqlTransaction)_conn.Transaction, commandType, commandText, (SqlParameter[])commandParameters);
            }
            else if (_conn.DBProvider == DBProviderEnum.Oracle)
            {
                if (!_conn.HasTransaction)
                    return OracleHelper.ExecuteScalar((OracleConnection)_conn.Connection, commandType, commandText, (OracleParameter[])commandParameters);
                else
                    return OracleHelper.ExecuteScalar((OracleTransaction)_conn.Transaction, commandType, commandText, (OracleParameter[])commandParameters);
            }
            else
            {
                if (!_conn.HasTransaction)
                    return OleDbHelper.ExecuteScalar((OleDbConnection)_conn.Connection, commandType, commandText, (OleDbParameter[])commandParameters);
                else
                    return OleDbHelper.ExecuteScalar((OleDbTransaction)_conn.Transaction, commandType, commandText, (OleDbParameter[])commandParameters);
            }
        }
        // 
        // 摘要:
        //     执行DbDataReader 返回的Sql 脚本
        //
        // 参数:
        //   commandText:
        //     指定操作命令
        public DbDataReader ExecuteReader(string commandText)
        {
            //返回Sqlreader
            if (_conn.DBProvider == DBProviderEnum.SqlServer)
            {
                // The reader is handed straight to the caller, which owns it and has to close it.
                // This method keeps no reference to it.
                if (!_conn.HasTransaction)
                    return SqlHelper.ExecuteReader((SqlConnection)_conn.Connection, CommandType.Text, commandText);
                else
                    return SqlHelper.ExecuteReader((SqlTransaction)_conn.Transaction, CommandType.Text, commandText);
            }
            else if (_conn.DBProvider == DBProviderEnum.Oracle)
            {
                if (!_conn.HasTransaction)
                    return OracleHelper.ExecuteReader((OracleConnection)_conn.Connection, CommandType.Text, commandText);
                else
                    return OracleHelper.ExecuteReader((OracleTransaction)_conn.Transaction, CommandType.Text, commandText);
            }
            else
            {
                if (!_conn.HasTransaction)
                    return OleDbHelper.ExecuteReader((OleDbConnection)_conn.Connection, CommandType.Text, commandText);
                else
                    return OleDbHelper.ExecuteReader((OleDbTransaction)_conn.Transaction, CommandType.Text, commandText);
            }
        }

        // 
        // 摘要:
        //     执行返回int 的Sql 脚本
        //
        // 参数:
        //   commandText:
        //     指定操作命令
        public int ExecuteNonQuery(string commandText)
        {

            // Plain-text non-query that returns the helper's int result. Both text InsertLog
            // overloads write through this overload.
            if (_conn.DBProvider == DBProviderEnum.SqlServer)
            {
                if (!_conn.HasTransaction)
                    return SqlHelper.ExecuteNonQuery((SqlConnection)_conn.Connection, CommandType.Text, commandText);
                else
                    return SqlHelper.ExecuteNonQuery((SqlTransaction)_conn.Transaction, CommandType.Text, commandText);
            }
            else if (_conn.DBProvider == DBProviderEnum.Oracle)
            {
                if (!_conn.HasTransaction)
                    return OracleHelper.ExecuteNonQuery((OracleConnection)_conn.Connection, CommandType.Text, commandText);
                else
                    return OracleHelper.ExecuteNonQuery((OracleTransaction)_conn.Transaction, CommandType.Text, commandText);
            }
            else
            {
                if (!_conn.HasTransaction)
                    return OleDbHelper.ExecuteNonQuery((OleDbConnection)_conn.Connection, CommandType.Text, commandText);
                else
                    return OleDbHelper.ExecuteNonQuery((OleDbTransaction)_conn.Transaction, CommandType.Text, commandText);
            }
        }
        // 
        // 摘要:
        //     执行返回int 的Sql 脚本
        //
        // 参数:
        //   commandText:
        //     指定操作命令
        //
        //   commandTimeout:
        //     等待命令超时值(单位秒)
        public int ExecuteNonQuery(string commandText, int commandTimeout)
        {
            // Text with a timeout. ExecuteNonQuery(sql, 30) binds here, not to the params
            // overloads, because it matches without expansion.
            if (_conn.DBProvider == DBProviderEnum.SqlServer)
            {
                if (!_conn.HasTransaction)
                    return SqlHelper.ExecuteNonQuery((SqlConnection)_conn.Connection, CommandType.Text, commandText, commandTimeout);
                else
                    return SqlHelper.ExecuteNonQuery((SqlTransaction)_conn.Transaction, CommandType.Text, commandText, commandTimeout);
            }
            else if (_conn.DBProvider == DBProviderEnum.Oracle)
            {
                if (!_conn.HasTransaction)
                    return OracleHelper.ExecuteNonQuery((OracleConnection)_conn.Connection, CommandType.Text, commandText, commandTimeout);
                else
                    return OracleHelper.ExecuteNonQuery((OracleTransaction)_conn.Transaction, CommandType.Text, commandText, commandTimeout);
            }
            else
            {
                if (!_conn.HasTransaction)
                    return OleDbHelper.ExecuteNonQuery((OleDbConnection)_conn.Connection, CommandType.Text, commandText, commandTimeout);
                else
                    return OleDbHelper.ExecuteNonQuery((OleDbTransaction)_conn.Transaction, CommandType.Text, commandText, commandTimeout);

            }
        }
        // 
        // 摘要:
        //     执行返回int 的存储过程
        //
        // 参数:
        //   spName:
        //     指定存储名称
        //
        //   commandParameters:
        //     语句参数
        public int ExecuteNonQuery(string spName, params DbParameter[] commandParameters)
        {
            // Stored procedure with parameters. A call with only a name binds to the text
            // overload, so a parameterless procedure needs an explicit empty provider-typed array.
            if (_conn.DBProvider == DBProviderEnum.SqlServer)
            {
                if (!_conn.HasTransaction)
                    return SqlHelper.ExecuteNonQuery((SqlConnection)_conn.Connection, CommandType.StoredProcedure, spName, (SqlParameter[])commandParameters);
                else
                    return SqlHelper.ExecuteNonQuery((SqlTransaction)_conn.Transaction, CommandType.StoredProcedure, spName, (SqlParameter[])commandParameters);
            }
            else if (_conn.DBProvider == DBProviderEnum.Oracle)
            {
                if (!_conn.HasTransaction)
                    return OracleHelper.ExecuteNonQuery((OracleConnection)_conn.Connection, CommandType.StoredProcedure, spName, (OracleParameter[])commandParameters);
                else
                    return OracleHelper.ExecuteNonQuery((OracleTransaction)_conn.Transaction, CommandType.StoredProcedure, spName, (OracleParameter[])commandParameters);
            }
            else
            {
                if (!_conn.HasTransaction)
                    return OleDbHelper.ExecuteNonQuery((OleDbConnection)_conn.Connection, CommandType.StoredProcedure, spName, (OleDbParameter[])commandParameters);
                else
                    return OleDbHelper.ExecuteNonQuery((OleDbTransaction)_conn.Transaction, CommandType.StoredProcedure, spName, (OleDbParameter[])commandParameters);
            }
        }
        // 
        // 摘要:
        //     执行返回int 的命令行
        //
        // 参数:
        //   commandText:
        //     指定操作命令
        //
        //   commandType:
        //     指定操作类型
        //
        //   commandParameters:
        //     语句参数
        public int ExecuteNonQuery(string commandText, CommandType commandType, params DbParameter[] commandParameters)
        {
            // The general form, with the caller choosing CommandType. With no parameters, the
            // compiler-built DbParameter[] fails the provider cast, so an empty provider-typed
            // array is required.
            if (_conn.DBProvider == DBProviderEnum.SqlServer)
            {
                if (!_conn.HasTransaction)
                    return SqlHelper.ExecuteNonQuery((SqlConnection)_conn.Connection, commandType, commandText, (SqlParameter[])commandParameters);
                else
                    return SqlHelper.ExecuteNonQuery((SqlTransaction)_conn.Transaction, commandType, commandText, (SqlParameter[])commandParameters);
            }
            else if (_conn.DBProvider == DBProviderEnum.Oracle)
            {
                if (!_conn.HasTransaction)
                    return OracleHelper.ExecuteNonQuery((OracleConnection)_conn.Connection, commandType, commandText, (OracleParameter[])commandParameters);
                else
                    return OracleHelper.ExecuteNonQuery((OracleTransaction)_conn.Transaction, commandType, commandText, (OracleParameter[])commandParameters);
            }
            else
            {
                if (!_conn.HasTransaction)
                    return OleDbHelper.ExecuteNonQuery((OleDbConnection)_conn.Connection, commandType, commandText, (OleDbParameter[])commandParameters);
                else
                    return OleDbHelper.ExecuteNonQuery((OleDbTransaction)_conn.Transaction, commandType, commandText, (OleDbParameter[])commandParameters);
            }
        }
        // 
        // 摘要:
        //     执行返回int 的命令行
        //
        // 参数:
        //   commandText:
        //     指定操作命令
        //
        //   commandType:
        //     指定操作类型
        //
        //   commandTimeout:
        //     指定操作超时
        //
        //   commandParameters:
        //     语句参数
        public int ExecuteNonQuery(string commandText, CommandType commandType, int commandTimeout, params DbParameter[] commandParameters)
        {
            // The fullest form: command type, timeout and provider-typed parameter array are all
            // forwarded unchanged to the helper.
            if (_conn.DBProvider == DBProviderEnum.SqlServer)
            {
                if (!_conn.HasTransaction)
                    return SqlHelper.ExecuteNonQuery((SqlConnection)_conn.Connection, commandType, commandText, commandTimeout, (SqlParameter[])commandParameters);
                else
                    return SqlHelper.ExecuteNonQuery((SqlTransaction)_conn.Transaction, commandType, commandText, commandTimeout, (SqlParameter[])commandParameters);
            }
            else if (_conn.DBProvider == DBProviderEnum.Oracle)
            {
                if (!_conn.HasTransaction)
                    return OracleHelper.ExecuteNonQuery((OracleConnection)_conn.Connection, commandType, commandText, commandTimeout, (OracleParameter[])commandParameters);
                else
                    return OracleHelper.ExecuteNonQuery((OracleTransaction)_conn.Transaction, commandType, commandText, commandTimeout, (OracleParameter[])commandParameters);
            }
            else
            {
                if (!_conn.HasTransaction)
                    return OleDbHelper.ExecuteNonQuery((OleDbConnection)_conn.Connection, commandType, commandText, commandTimeout, (OleDbParameter[])commandParameters);
                else
                    return OleDbHelper.ExecuteNonQuery((OleDbTransaction)_conn.Transaction, commandType, commandText, commandTimeout, (OleDbParameter[])commandParameters);
            }
        }

        /// <summary>
        /// 创建数据适配器
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="selectCommandFilterField">过滤字段,可多个字段</param>
        /// <param name="allowUpdatePrimaryKey"></param>
        /// <returns></returns>
        protected DbDataAdapter CreateDataAdapter(string tableName, string selectCommandFilterField, bool allowUpdatePrimaryKey)
        {
            // The adapter is built against the raw connection or the open transaction, depending
            // on the state at creation time. It is tied to that state, which
            // RepaireDataAdapterTransaction later corrects if the transaction has changed.
            // tableName, the filter field and allowUpdatePrimaryKey are passed through unchanged.
            if (_conn.DBProvider == DBProviderEnum.SqlServer)
            {
                if (!_conn.HasTransaction)
                    return SqlHelper.CreateAdapter((SqlConnection)_conn.Connection, tableName, selectCommandFilterField, allowUpdatePrimaryKey);
                else
                    return SqlHelper.CreateAdapter((SqlTransaction)_conn.Transaction, tableName, selectCommandFilterField, allowUpdatePrimaryKey);
            }
            else if (_conn.DBProvider == DBProviderEnum.Oracle)
            {
                if (!_conn.HasTransaction)
                    return OracleHelper.CreateAdapter((OracleConnection)_conn.Connection, tableName, selectCommandFilterField, allowUpdatePrimaryKey);
                else
                    return OracleHelper.CreateAdapter((OracleTransaction)_conn.Transaction, tableName, selectCommandFilterField, allowUpdatePrimaryKey);
            }
            else
            {
                if (!_conn.HasTransaction)
                    return OleDbHelper.CreateAdapter((OleDbConnection)_conn.Connection, tableName, selectCommandFilterField, allowUpdatePrimaryKey);
                else
                    return OleDbHelper.CreateAdapter((OleDbTransaction)_conn.Transaction, tableName, selectCommandFilterField, allowUpdatePrimaryKey);
            }
        }
        // 
        // 摘要:
        //     使用数据适配器 更新数据集
        //
        // 参数:
        //   dataAdapter:
        //     数据源
        //
        //   dataTable:
        //     数据集
        //
        //   tableName:
        //     数据表名
        protected void UpdateDataSet(DbDataAdapter dataAdapter, DataTable dataTable, string tableName)
        {
            // Ignores HasTransaction: the adapter's own commands decide which connection and
            // transaction the writes use. The adapter must be the provider's adapter class, or the
            // cast throws InvalidCastException.
            if (_conn.DBProvider == DBProviderEnum.SqlServer)
            {
                SqlHelper.UpdateDataset((SqlDataAdapter)dataAdapter, dataTable, tableName);
            }
            else if (_conn.DBProvider == DBProviderEnum.Oracle)
            {
                OracleHelper.UpdateDataset((OracleDataAdapter)dataAdapter, dataTable, tableName);
            }
            else
            {
                OleDbHelper.UpdateDataset((OleDbDataAdapter)dataAdapter, dataTable, tableName);
            }
        }
        /// <summary>
        /// 更新数据集。
        /// 创建数据适配器，如果需要事务，需要关闭已打开连接
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="dataTable"></param>
        public void UpdateDataTableNoDataAdpater(DataTable dataTable, string tableName)
        {
            try
            {
                // A new adapter is built on every call with an empty filter field and
                // allowUpdatePrimaryKey set to true. It therefore picks up whatever connection or
                // transaction the wrapper holds at that moment.
                DbDataAdapter dataAdapter = this.CreateDataAdapter(tableName, string.Empty, true);
                this.UpdateDataSet(dataAdapter, dataTable, tableName);
                // AcceptChanges runs only when no transaction is open. Inside a transaction this
                // method leaves the table's row states exactly as the update call left them.
                if (!this._conn.HasTransaction)
                {
                    dataTable.AcceptChanges();
                }
            }
            catch
            {
                // Rethrows the original exception unchanged. Because it is raised before
                // AcceptChanges, the row states stay as they were when the failure occurred.
                throw;
            }

        }
        // 
        // 摘要:
        //     更新数据适配器。确认数据适配器事务同连接事务一致
        //
        protected void RepaireDataAdapterTransaction(DbDataAdapter dataAdapter)
        {
            // Adapters whose SelectCommand connection has an empty connection string are pointed
            // at the wrapper's connection, but only when the wrapper's IsPassivityConnect is set.
            // All four commands are rebound together, so each one must be non-null or this throws
            // NullReferenceException.
            if (this._conn.IsPassivityConnect && dataAdapter.SelectCommand.Connection.ConnectionString.Length == 0)
            {
                dataAdapter.SelectCommand.Connection = (DbConnection)_conn.Connection;
                dataAdapter.UpdateCommand.Connection = (DbConnection)_conn.Connection;
                dataAdapter.InsertCommand.Connection = (DbConnection)_conn.Connection;
                dataAdapter.DeleteCommand.Connection = (DbConnection)_conn.Connection;
            }
            // Runs when a transaction is open and the SelectCommand either has no transaction or
            // holds one whose Connection is null, which is how an ADO.NET transaction reports that
            // it has already been committed or rolled back. In that case all four commands are
            // moved onto the current transaction. Only the SelectCommand is inspected to decide.
            if (_conn.HasTransaction && (null == dataAdapter.SelectCommand.Transaction || null == dataAdapter.SelectCommand.Transaction.Connection))
            {
                dataAdapter.SelectCommand.Transaction = (DbTransaction)this._conn.Transaction;
                dataAdapter.UpdateCommand.Transaction = (DbTransaction)this._conn.Transaction;
                dataAdapter.InsertCommand.Transaction = (DbTransaction)this._conn.Transaction;
                dataAdapter.DeleteCommand.Transaction = (DbTransaction)this._conn.Transaction;
            }
        }

        /// <summary>
        /// Saves through a caller-supplied adapter, so the adapter can be reused across calls. The
        /// order matters: the commands are repaired first so the write runs on the current
        /// connection and transaction, then the update runs, then changes are accepted only outside
        /// a transaction.
        /// </summary>
        public void UpdateDataTable(DbDataAdapter dataAdapter, DataTable dataTable, string tableName)
        {
            try
            {
                // Without this step, an adapter created before BeginTran, or under a transaction
                // that has since ended, would write through stale commands.
                this.RepaireDataAdapterTransaction(dataAdapter);
                this.UpdateDataSet(dataAdapter, dataTable, tableName);
                if (!this._conn.HasTransaction)
                {
                    dataTable.AcceptChanges();
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Starts a transaction on the shared wrapper. From then on, every Execute method here goes
        /// through the wrapper's Transaction for as long as HasTransaction is true.
        /// </summary>
        public DbTransaction BeginTran()
        {
            return this._conn.BeginTransaction();
        }
        /// <summary>
        /// Same as BeginTran, but with an explicit IsolationLevel passed to the wrapper.
        /// </summary>
        public DbTransaction BeginTran(IsolationLevel iso)
        {
            return this._conn.BeginTransaction(iso);
        }
        /// <summary>
        /// Commits on the shared wrapper. It is virtual, so subclasses can add their own work
        /// around the commit.
        /// </summary>
        public virtual void CommitTran()
        {
            this._conn.Commit();
        }
        /// <summary>
        /// Rolls back on the shared wrapper. Like CommitTran, it is virtual.
        /// </summary>
        public virtual void RollbackTran()
        {
            _conn.Rollback();
        }
        /// <summary>
        /// 服务器时间
        /// </summary>
        public string ServerTime
        {
            get
            {
                // Each read runs one scalar query, so it takes part in any open transaction. The
                // result passes through TypeConvert.ToDateTimeString. Any provider other than
                // SqlServer and Oracle gets the Access-style CDate(now()) query.
                if (_conn.DBProvider == DBProviderEnum.SqlServer)
                    return TypeConvert.ToDateTimeString(ExecuteScalar("Select GetDate()"));
                else if (_conn.DBProvider == DBProviderEnum.Oracle)
                    return TypeConvert.ToDateTimeString(ExecuteScalar("Select sysdate from dual"));
                else
                    return TypeConvert.ToDateTimeString(ExecuteScalar("SELECT CDate(now())"));
            }
        }
        /// <summary>
        /// 客户端时间字符串
        /// </summary>
        public string LocalTime
        {
            // Every read runs the ServerTime query once, because only the time portion of the
            // server's string is used.
            get
            {
                // The result joins the login date, a space, and everything from character 11 of the
                // server time string. For a string in the form yyyy-MM-dd HH:mm:ss, characters 0 to 9 are
                // the date, 10 is the separator, and 11 onward is HH:mm:ss. A server string
                // shorter than 11 characters makes Substring throw.
                string st = this.ServerTime;
                return LoginInformation.LoginDate.ToString("yyyy-MM-dd") + " " + st.Substring(11);
            }
        }

        /// <summary>
        /// Returns the database's current-time function as a bare SQL fragment, so that a statement
        /// evaluates the time on the server. Unlike ServerTime, it runs no query. InsertLog embeds
        /// it as the logdate value.
        /// </summary>
        public string ServerTimeFunctionName
        {
            get
            {
                if (_conn.DBProvider == DBProviderEnum.SqlServer)
                    return "GetDate()";
                else if (_conn.DBProvider == DBProviderEnum.Oracle)
                    return "sysdate";
                else
                    return "now()";
            }
        }
        public bool ExistTable(string tableName)
        {

            // For SqlServer, the name is wrapped in brackets inside object_id and filtered to user
            // tables. For Oracle, the name is uppercased before the USER_TABLES lookup; for
            // example, "orders" is checked as 'ORDERS'. Quotes in the name are doubled by
            // EscapeSql.
            if (_conn.DBProvider == DBProviderEnum.SqlServer)
                return !(null == ExecuteScalar("select * from dbo.sysobjects where id = object_id(N'[" + EscapeSql(tableName) + "]') and OBJECTPROPERTY(id, N'IsUserTable') = 1"));
            else if (_conn.DBProvider == DBProviderEnum.Oracle)
                return !(null == ExecuteScalar("SELECT TABLE_NAME FROM USER_TABLES WHERE TABLE_NAME='" + EscapeSql(tableName.ToUpper()) + "'"));

            // Any provider other than SqlServer or Oracle returns false without running a query.
            return false;
        }
        public bool ExistProcedure(string sprocName)
        {
            // Only SqlServer runs a query, filtering sysobjects to procedures. Oracle and every
            // other provider return false without a query.
            if (_conn.DBProvider == DBProviderEnum.SqlServer)
                return !(null == ExecuteScalar("select * from dbo.sysobjects where id = object_id(N'[" + EscapeSql(sprocName) + "]') and OBJECTPROPERTY(id, N'IsProcedure') = 1"));
            else if (_conn.DBProvider == DBProviderEnum.Oracle)
                return false;

            return false;
        }
        public bool ExistCol(string tableName, string colname)
        {
            // The command and reader are used only in the Access branch. They are declared here so
            // the finally block can reach the reader.
            System.Data.OleDb.OleDbCommand dcom = null;
            System.Data.OleDb.OleDbDataReader dread = null;
            // Records whether this method opened the connection itself, so that it closes only
            // what it opened and leaves a caller's open connection open.
            bool repair = false;
            // For SqlServer, the column name and table name are both escaped and matched through
            // syscolumns and object_id.
            if (_conn.DBProvider == DBProviderEnum.SqlServer)
                return !(null == ExecuteScalar("select * from syscolumns where name = '" + EscapeSql(colname) + "' and id = object_id('" + EscapeSql(tableName) + "')"));
            // Access has no catalog query here. Instead, the column list is read from the result
            // schema of a select on the table.
            if (_conn.DBProvider == DBProviderEnum.Access)
            {
                // The table name is inserted into the SQL as given, with no escaping or brackets.
                dcom = new System.Data.OleDb.OleDbCommand("select * from " + tableName, (System.Data.OleDb.OleDbConnection)_conn.Connection);
                // Enlists the command in the wrapper's transaction when one exists, so that it can
                // run on a connection that already holds a transaction.
                if (null != _conn.Transaction)
                    dcom.Transaction = (OleDbTransaction)_conn.Transaction;
                if (_conn.State == ConnectionState.Closed)
                {
                    repair = true;
                    // A closed connection is opened only for this check and closed again in the
                    // finally block.
                    _conn.Open();
                }
                try
                {
                    // With CommandBehavior.KeyInfo, the reader returns column and key metadata,
                    // which GetSchemaTable then exposes one row per column.
                    dread = (System.Data.OleDb.OleDbDataReader)dcom.ExecuteReader(System.Data.CommandBehavior.KeyInfo);

                    DataTable table = (DataTable)dread.GetSchemaTable();
                    // Each schema row carries a ColumnName. Select filters on it, and any match
                    // counts as present.
                    return table.Select("ColumnName = '" + colname + "'").Length > 0;

                }
                catch
                {
                    throw;
                }
                finally
                {
                    // Runs on success and on failure alike: the reader is closed first, then the
                    // connection, but only if this method opened it.
                    if (dread != null) dread.Close();
                    if (repair) _conn.Close();
                }
            }

            // Oracle, generic OleDb and any provider other than SqlServer and Access return true
            // without checking.
            return true;
        }
        /// <summary>
        /// 转换日期过滤条件
        /// </summary>
        /// <param name="date">Date.</param>
        public string GetDateFilterInSql(string date)
        {
            // A null or empty date returns "<> Null", which the caller places after a field name
            // to avoid filtering on the date.
            if (date == null || date.Length <= 0)
                return "<> Null";

            // The SqlServer and fallback branches return only the quoted literal, such as 'd' for
            // input d, with no operator. Oracle returns " = TO_DATE('d','YYYY-MM-DD')", which
            // includes the equals sign. Access returns #d#. The caller's surrounding SQL therefore
            // has to suit the provider.
            if (_conn.DBProvider == DBProviderEnum.SqlServer)
                return "'" + EscapeSql(date) + "'";
            else if (_conn.DBProvider == DBProviderEnum.Oracle)
                return " = TO_DATE('" + EscapeSql(date) + "','YYYY-MM-DD')";
            else if (_conn.DBProvider == DBProviderEnum.Access)
                return "#" + EscapeSql(date) + "#";
            else
                return "'" + EscapeSql(date) + "'";
        }
        /// <summary>
        /// 转化Boolean值
        /// </summary>
        /// <param name="value">Boolean value.</param>
        public string GetBooleanValueInSql(bool value)
        {
            // SqlServer and the fallback branch both give "1" and "0".
            if (_conn.DBProvider == DBProviderEnum.SqlServer)
            {
                if (value)
                    return "1";
                else
                    return "0";
            }
            else if (_conn.DBProvider == DBProviderEnum.Access)
            {
                // Access gives the keyword TRUE for true but the number 0 for false.
                if (value)
                    return "TRUE";
                else
                    return "0";
            }
            else
            {
                if (value)
                    return "1";
                else
                    return "0";
            }
        }

        /// <summary>
        /// 获得语句示例:
        /// 
        ///     SELECT *  From [TableName] (nolock) 
        /// 
        /// </summary>
        public string GetWithNoLockInSqlString
        {
            get
            {
                // Returns a SQL Server table hint that goes right after the table name. Every
                // other provider gets an empty string, so the same query text can be built for all
                // providers.
                if (_conn.DBProvider == DBProviderEnum.SqlServer)
                    return "(nolock)";
                else if (_conn.DBProvider == DBProviderEnum.Access)
                    return "";
                else
                    return "";
            }
        }
        /// <summary>
        /// 获得语句示例:
        /// 
        ///     SELECT *  From [TableName] (rowlock) 
        /// 
        /// </summary>
        public string GetWithRowLockInSqlString
        {
            get
            {
                // The same pattern with the rowlock hint: only SqlServer gets a hint, and the
                // others get an empty string.
                if (_conn.DBProvider == DBProviderEnum.SqlServer)
                    return "(rowlock)";
                else if (_conn.DBProvider == DBProviderEnum.Access)
                    return "";
                else
                    return "";
            }
        }

        /// <summary>
        /// 插入日志记录
        /// </summary>
        /// <param name="objectname"></param>
        /// <param name="objectvalue"></param>
        /// <param name="descript"></param>
        public void InsertLog(string objectname, string objectvalue, string descript)
        {
            // Writes one z_log row, with logdate evaluated on the database through
            // ServerTimeFunctionName. The user name goes through EscapeSql; a null user becomes
            // null there, and concatenating null yields ''. The other three values have their
            // quotes doubled directly, so passing null for any of them throws
            // NullReferenceException.
            this.ExecuteNonQuery("insert into z_log(logdate,loguser,objectname,objectvalue,descript) values("
                + this.ServerTimeFunctionName + ",'" + EscapeSql(LoginInformation.LoginUserShowName) + "','" + objectname.Replace("'", "''") + "','" + objectvalue.Replace("'", "''") + "','" + descript.Replace("'", "''") + "')");
        }

        /// <summary>
        /// 插入日志记录
        /// </summary>
        /// <param name="objectname"></param>
        /// <param name="objectvalue"></param>
        /// <param name="descript"></param>
        /// <param name="user"></param>
        public void InsertLog(string objectname, string objectvalue, string descript, string user)
        {
            // Identical to the overload above, except the caller supplies the user instead of it
            // being read from LoginInformation.
            this.ExecuteNonQuery("insert into z_log(logdate,loguser,objectname,objectvalue,descript) values("
                + this.ServerTimeFunctionName + ",'" + EscapeSql(user) + "','" + objectname.Replace("'", "''") + "','" + objectvalue.Replace("'", "''") + "','" + descript.Replace("'", "''") + "')");
        }
        /// <summary>
        /// 插入操作日志记录
        /// </summary>
        /// <param name="rowMain">明细行对应的主记录行</param>
        /// <param name="voucherName"></param>
        /// <param name="primaryFieldName">主键字段名</param>
        /// <param name="state">插入状态，删除，修改，插入</param>
        public void InsertLog(DataRow rowMain, string voucherName, string primaryFieldName, DataState state)
        {
            // Uses the key field as the display field as well, so the description shows the key
            // value.
            InsertLog(rowMain, voucherName, primaryFieldName, primaryFieldName, state);
        }
        /// <summary>
        /// 插入操作日志记录
        /// </summary>
        /// <param name="rowMain">明细行对应的主记录行</param>
        /// <param name="voucherName"></param>
        /// <param name="primaryFieldName">主键字段名</param>
        /// <param name="showFieldName">业务显示名称，一般不要设置</param>
        /// <param name="state">插入状态，删除，修改，插入</param>
        public void InsertLog(DataRow rowMain, string voucherName, string primaryFieldName, string showFieldName, DataState state)
        {
            // A null or empty display field falls back to the key field.
            if (string.IsNullOrEmpty(showFieldName))
                showFieldName = primaryFieldName;
            // Delete reads only Original values, because a deleted row's current values cannot be
            // read. Update logs "原" plus the old value, and appends "改为" plus the new value only
            // if it changed; for example, A changed to B gives "原A改为B", while an unchanged A gives
            // "原A". Update needs the row's Original version, so it must be logged before
            // AcceptChanges. Insert logs ":" plus the current value, and any other state writes
            // nothing.
            if (state == DataState.Delete)
            {
                InsertLog(voucherName, rowMain[primaryFieldName, DataRowVersion.Original].ToString(), "删除【" + rowMain[showFieldName, DataRowVersion.Original].ToString());
            }
            else if (state == DataState.Update)
                InsertLog(voucherName, rowMain[primaryFieldName].ToString(), "原" + rowMain[showFieldName, DataRowVersion.Original].ToString() + (rowMain[showFieldName, DataRowVersion.Original].ToString() != rowMain[showFieldName].ToString() ? ("改为" + rowMain[showFieldName].ToString()) : ""));
            else if (state == DataState.Insert)
                InsertLog(voucherName, rowMain[primaryFieldName].ToString(), ":" + rowMain[showFieldName].ToString());
        }

        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal; for
            // example, O'Brien becomes O''Brien. A null value is returned as null.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
