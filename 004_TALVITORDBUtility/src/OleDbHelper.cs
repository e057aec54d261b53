/*
 * Wraps OLE DB data access in static helpers: every public overload forwards to DbCommandHelper,
 * supplying PubConstant.CommandTimeout when no timeout is given. Each call takes either a
 * connection or a transaction, and passes null in the other slot. Transaction overloads first
 * route their argument through CheckTransaction, so a null transaction fails before any command is
 * built. The dataset, table and adapter calls also pass OleDbFactory.Instance, and adapter
 * creation adds two delegates that read and write OleDbDataAdapterCache. The connection members at
 * the end are thin pass-throughs to PubConstant and CLConnection, where OpenConnection and
 * CloseConnection2 form a pair.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OracleClient;
using System.Data.OleDb;


namespace TALVITOR.DBUtility
{
    /// <summary>
    /// OLEDB数据访问类
    /// </summary>
    public sealed partial class OleDbHelper
    {
        #region 属性
        private enum OleDbConnectionOwnership
        {
            /// <summary>
            /// Connection is owned and managed by OleDbHelper
            /// </summary>
            Internal,
            /// <summary>
            /// Connection is owned and managed by the caller
            /// </summary>
            External
        }

        #endregion

        #region ExecuteNonQuery
        /// <summary>
        /// Connection overload with the default timeout; null fills the transaction slot, so only
        /// the given connection is handed to the helper.
        /// </summary>
        public static int ExecuteNonQuery(OleDbConnection connection, CommandType commandType, string commandText, params OleDbParameter[] commandParameters)
        {
            return DbCommandHelper.ExecuteNonQuery(connection, null, commandType, commandText, PubConstant.CommandTimeout, commandParameters);
        }

        /// <summary>
        /// Same as the overload above, but with a caller-chosen timeout in seconds in place of
        /// PubConstant.CommandTimeout.
        /// </summary>
        public static int ExecuteNonQuery(OleDbConnection connection, CommandType commandType, string commandText, int commandTimeout, params OleDbParameter[] commandParameters)
        {
            return DbCommandHelper.ExecuteNonQuery(connection, null, commandType, commandText, commandTimeout, commandParameters);
        }

        /// <summary>
        /// Transaction overloads pass null for the connection. CheckTransaction throws
        /// ArgumentNullException naming the transaction parameter, rather than letting a null reach
        /// the helper with both slots empty.
        /// </summary>
        public static int ExecuteNonQuery(OleDbTransaction transaction, CommandType commandType, string commandText, params OleDbParameter[] commandParameters)
        {
            return DbCommandHelper.ExecuteNonQuery(null, CheckTransaction(transaction), commandType, commandText, PubConstant.CommandTimeout, commandParameters);
        }

        public static int ExecuteNonQuery(OleDbTransaction transaction, CommandType commandType, string commandText, int commandTimeout, params OleDbParameter[] commandParameters)
        {
            return DbCommandHelper.ExecuteNonQuery(null, CheckTransaction(transaction), commandType, commandText, commandTimeout, commandParameters);
        }
        #endregion

        #region ExecuteDataset / ExecuteDataTable
        /// <summary>
        /// Unlike the non-query and scalar calls, the dataset and table calls also hand
        /// DbCommandHelper the OLE DB factory instance as their first argument.
        /// </summary>
        public static DataSet ExecuteDataset(OleDbConnection connection, CommandType commandType, string commandText, params OleDbParameter[] commandParameters)
        {
            return DbCommandHelper.ExecuteDataset(OleDbFactory.Instance, connection, null, commandType, commandText, PubConstant.CommandTimeout, commandParameters);
        }

        public static DataSet ExecuteDataset(OleDbTransaction transaction, CommandType commandType, string commandText, params OleDbParameter[] commandParameters)
        {
            return DbCommandHelper.ExecuteDataset(OleDbFactory.Instance, null, CheckTransaction(transaction), commandType, commandText, PubConstant.CommandTimeout, commandParameters);
        }

        /// <summary>
        /// Returns one DataTable instead of a DataSet; the arguments go to the helper in the same
        /// order as for ExecuteDataset.
        /// </summary>
        public static DataTable ExecuteDataTable(OleDbConnection connection, CommandType commandType, string commandText, params OleDbParameter[] commandParameters)
        {
            return DbCommandHelper.ExecuteDataTable(OleDbFactory.Instance, connection, null, commandType, commandText, PubConstant.CommandTimeout, commandParameters);
        }

        public static DataTable ExecuteDataTable(OleDbConnection connection, CommandType commandType, string commandText, int commandTimeout, params OleDbParameter[] commandParameters)
        {
            return DbCommandHelper.ExecuteDataTable(OleDbFactory.Instance, connection, null, commandType, commandText, commandTimeout, commandParameters);
        }

        public static DataTable ExecuteDataTable(OleDbTransaction transaction, CommandType commandType, string commandText, params OleDbParameter[] commandParameters)
        {
            return DbCommandHelper.ExecuteDataTable(OleDbFactory.Instance, null, CheckTransaction(transaction), commandType, commandText, PubConstant.CommandTimeout, commandParameters);
        }

        public static DataTable ExecuteDataTable(OleDbTransaction transaction, CommandType commandType, string commandText, int commandTimeout, params OleDbParameter[] commandParameters)
        {
            return DbCommandHelper.ExecuteDataTable(OleDbFactory.Instance, null, CheckTransaction(transaction), commandType, commandText, commandTimeout, commandParameters);
        }
        #endregion

        #region ExecuteScalar / ExecuteReader
        /// <summary>
        /// The helper's result is returned as object with no conversion, so the caller must cast it
        /// and handle empty results.
        /// </summary>
        public static object ExecuteScalar(OleDbConnection connection, CommandType commandType, string commandText, params OleDbParameter[] commandParameters)
        {
            return DbCommandHelper.ExecuteScalar(connection, null, commandType, commandText, PubConstant.CommandTimeout, commandParameters);
        }

        public static object ExecuteScalar(OleDbTransaction transaction, CommandType commandType, string commandText, params OleDbParameter[] commandParameters)
        {
            return DbCommandHelper.ExecuteScalar(null, CheckTransaction(transaction), commandType, commandText, PubConstant.CommandTimeout, commandParameters);
        }

        /// <summary>
        /// When the connection was closed, closing the reader closes it again.
        /// </summary>
        public static OleDbDataReader ExecuteReader(OleDbConnection connection, CommandType commandType, string commandText, params OleDbParameter[] commandParameters)
        {
            // The helper's general reader is cast to OleDbDataReader, which throws
            // InvalidCastException if the helper returns another reader type; both reader
            // overloads pass false as the final argument.
            return (OleDbDataReader)DbCommandHelper.ExecuteReader(connection, null, commandType, commandText, PubConstant.CommandTimeout, commandParameters, false);
        }

        /// <summary>
        /// Reader overload for a transaction; the transaction's own connection is not read here,
        /// only validated through CheckTransaction.
        /// </summary>
        public static OleDbDataReader ExecuteReader(OleDbTransaction transaction, CommandType commandType, string commandText, params OleDbParameter[] commandParameters)
        {
            return (OleDbDataReader)DbCommandHelper.ExecuteReader(null, CheckTransaction(transaction), commandType, commandText, PubConstant.CommandTimeout, commandParameters, false);
        }
        #endregion

        #region 数据适配器
        /// <summary>
        /// 创建数据适配器; the generated commands use ? marks bound by position. Adapters are kept
        /// in OleDbDataAdapterCache.
        /// </summary>
        public static OleDbDataAdapter CreateAdapter(OleDbConnection connection, string tableName, string selectCommandFilterField, bool allowUpdatePrimaryKey)
        {
            return CreateAdapter(connection, null, tableName, selectCommandFilterField, allowUpdatePrimaryKey);
        }

        public static OleDbDataAdapter CreateAdapter(OleDbTransaction transaction, string tableName, string selectCommandFilterField, bool allowUpdatePrimaryKey)
        {
            // CheckTransaction runs before .Connection is read, so a null transaction gives
            // ArgumentNullException rather than NullReferenceException. The adapter's commands
            // then use the same connection that the transaction belongs to.
            return CreateAdapter((OleDbConnection)CheckTransaction(transaction).Connection, transaction, tableName, selectCommandFilterField, allowUpdatePrimaryKey);
        }

        private static OleDbDataAdapter CreateAdapter(OleDbConnection connection, OleDbTransaction transaction, string tableName, string selectCommandFilterField, bool allowUpdatePrimaryKey)
        {
            // Both public overloads reach this point. On the transaction path it catches a
            // transaction whose Connection property is null.
            if (connection == null)
                throw new ArgumentNullException("connection");
            // string.Empty and false are fixed for every OLE DB adapter. The first delegate looks
            // up a cached adapter by key and table. The second stores a new one, casting it back
            // to OleDbDataAdapter because the cache holds only that type.
            return (OleDbDataAdapter)DbCommandHelper.CreateAdapter(OleDbFactory.Instance, connection, transaction, tableName, selectCommandFilterField, allowUpdatePrimaryKey, string.Empty, false,
                delegate (string key, string table) { return OleDbDataAdapterCache.GetCachedDataAdapter(key, table); },
                delegate (string key, string table, DbDataAdapter adapter) { OleDbDataAdapterCache.SetCacheDataAdapter(key, table, (OleDbDataAdapter)adapter); });
        }

        /// <summary>
        /// Pure pass-through: the adapter, table and table name reach DbCommandHelper.UpdateDataset
        /// unchanged, and its row count is returned.
        /// </summary>
        public static int UpdateDataset(OleDbDataAdapter dataAdapter, DataTable dataTable, string tableName)
        {
            return DbCommandHelper.UpdateDataset(dataAdapter, dataTable, tableName);
        }
        #endregion

        #region 执行脚本
        /// <summary>
        /// 执行SQL脚本: the pieces between GO lines run in one transaction.
        /// </summary>
        public static void ExecuteSql(string sqlString, string connectionString)
        {
            // A null string and an empty string both raise ArgumentNullException, before any
            // connection object is created.
            if (connectionString == null || connectionString.Length == 0)
                throw new ArgumentNullException("connectionString");
            // A new OleDbConnection is built from the string on each call, and the helper receives
            // it together with the default timeout.
            DbCommandHelper.ExecuteSql(new OleDbConnection(connectionString), sqlString, PubConstant.CommandTimeout);
        }
        #endregion

        #region 连接
        /// <summary>
        /// 获取数据库连接字符串 (PubConstant.GetConnectionString)
        /// </summary>
        public static string GetConnectionString(DatabaseType dbType)
        {
            // Both lookups go straight to PubConstant with the same DatabaseType; this class adds
            // no caching or checks of its own.
            return PubConstant.GetConnectionString(dbType);
        }

        /// <summary>
        /// 获取数据库类型 (PubConstant.GetDBProvider)
        /// </summary>
        public static DBProviderEnum GetProviderType(DatabaseType dbType)
        {
            return PubConstant.GetDBProvider(dbType);
        }

        /// <summary>
        /// Opens the connection when it is closed; true means this call opened it and the caller
        /// must close it with CloseConnection2.
        /// </summary>
        public static bool OpenConnection(CLConnection connection)
        {
            return connection.Open();
        }

        public static DbConnection GetConnection(CLConnection connection)
        {
            // Returns the wrapped DbConnection as it is, without opening it, so callers that need
            // it open should call OpenConnection first.
            return connection.Connection;
        }

        public static void CloseConnection2(CLConnection connection)
        {
            // Call this only when OpenConnection returned true; a connection that was already open
            // beforehand then stays open for its owner.
            connection.Close();
        }
        #endregion

        /// <summary>
        /// Shared guard for every transaction overload: it returns the argument unchanged so it can
        /// be used inline as a call argument, or throws ArgumentNullException naming "transaction".
        /// </summary>
        private static OleDbTransaction CheckTransaction(OleDbTransaction transaction)
        {
            if (transaction == null)
                throw new ArgumentNullException("transaction");
            return transaction;
        }
    }
}
