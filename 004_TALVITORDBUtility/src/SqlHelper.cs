using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace TALVITOR.DBUtility
{
    /// <summary>
    /// SQL Server数据访问类，与OracleHelper、OleDbHelper相同的调用方式。
    /// Every call runs on the given connection (opened for the call when it is closed) or inside
    /// the given transaction.
    /// </summary>
    public sealed class SqlHelper
    {
        private SqlHelper()
        {
        }

        #region ExecuteNonQuery
        public static int ExecuteNonQuery(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            return DbCommandHelper.ExecuteNonQuery(connection, null, commandType, commandText, PubConstant.CommandTimeout, commandParameters);
        }

        /// <summary>
        /// commandTimeout in seconds.
        /// </summary>
        public static int ExecuteNonQuery(SqlConnection connection, CommandType commandType, string commandText, int commandTimeout, params SqlParameter[] commandParameters)
        {
            return DbCommandHelper.ExecuteNonQuery(connection, null, commandType, commandText, commandTimeout, commandParameters);
        }

        public static int ExecuteNonQuery(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            return DbCommandHelper.ExecuteNonQuery(null, CheckTransaction(transaction), commandType, commandText, PubConstant.CommandTimeout, commandParameters);
        }

        public static int ExecuteNonQuery(SqlTransaction transaction, CommandType commandType, string commandText, int commandTimeout, params SqlParameter[] commandParameters)
        {
            return DbCommandHelper.ExecuteNonQuery(null, CheckTransaction(transaction), commandType, commandText, commandTimeout, commandParameters);
        }
        #endregion

        #region ExecuteDataset / ExecuteDataTable
        public static DataSet ExecuteDataset(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            return DbCommandHelper.ExecuteDataset(SqlClientFactory.Instance, connection, null, commandType, commandText, PubConstant.CommandTimeout, commandParameters);
        }

        public static DataSet ExecuteDataset(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            return DbCommandHelper.ExecuteDataset(SqlClientFactory.Instance, null, CheckTransaction(transaction), commandType, commandText, PubConstant.CommandTimeout, commandParameters);
        }

        public static DataTable ExecuteDataTable(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            return DbCommandHelper.ExecuteDataTable(SqlClientFactory.Instance, connection, null, commandType, commandText, PubConstant.CommandTimeout, commandParameters);
        }

        public static DataTable ExecuteDataTable(SqlConnection connection, CommandType commandType, string commandText, int commandTimeout, params SqlParameter[] commandParameters)
        {
            return DbCommandHelper.ExecuteDataTable(SqlClientFactory.Instance, connection, null, commandType, commandText, commandTimeout, commandParameters);
        }

        public static DataTable ExecuteDataTable(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            return DbCommandHelper.ExecuteDataTable(SqlClientFactory.Instance, null, CheckTransaction(transaction), commandType, commandText, PubConstant.CommandTimeout, commandParameters);
        }

        public static DataTable ExecuteDataTable(SqlTransaction transaction, CommandType commandType, string commandText, int commandTimeout, params SqlParameter[] commandParameters)
        {
            return DbCommandHelper.ExecuteDataTable(SqlClientFactory.Instance, null, CheckTransaction(transaction), commandType, commandText, commandTimeout, commandParameters);
        }
        #endregion

        #region ExecuteScalar
        /// <summary>
        /// Opens its own connection from connectionString for the call.
        /// </summary>
        public static object ExecuteScalar(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (SqlConnection connection = new SqlConnection(CheckConnectionString(connectionString)))
            {
                return ExecuteScalar(connection, commandType, commandText, commandParameters);
            }
        }

        public static object ExecuteScalar(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            return DbCommandHelper.ExecuteScalar(connection, null, commandType, commandText, PubConstant.CommandTimeout, commandParameters);
        }

        public static object ExecuteScalar(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            return DbCommandHelper.ExecuteScalar(null, CheckTransaction(transaction), commandType, commandText, PubConstant.CommandTimeout, commandParameters);
        }
        #endregion

        #region ExecuteReader
        /// <summary>
        /// When the connection was closed, closing the reader closes it again.
        /// </summary>
        public static SqlDataReader ExecuteReader(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            return (SqlDataReader)DbCommandHelper.ExecuteReader(connection, null, commandType, commandText, PubConstant.CommandTimeout, commandParameters, false);
        }

        public static SqlDataReader ExecuteReader(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            return (SqlDataReader)DbCommandHelper.ExecuteReader(null, CheckTransaction(transaction), commandType, commandText, PubConstant.CommandTimeout, commandParameters, false);
        }
        #endregion

        #region 数据适配器
        /// <summary>
        /// 创建数据适配器 with generated insert, update and delete commands; see
        /// DbCommandHelper.CreateAdapter for the forms of selectCommandFilterField. Adapters are
        /// kept in SqlDataAdapterCache.
        /// </summary>
        public static SqlDataAdapter CreateAdapter(SqlConnection connection, string tableName, string selectCommandFilterField, bool allowUpdatePrimaryKey)
        {
            return CreateAdapter(connection, null, tableName, selectCommandFilterField, allowUpdatePrimaryKey);
        }

        public static SqlDataAdapter CreateAdapter(SqlTransaction transaction, string tableName, string selectCommandFilterField, bool allowUpdatePrimaryKey)
        {
            return CreateAdapter((SqlConnection)CheckTransaction(transaction).Connection, transaction, tableName, selectCommandFilterField, allowUpdatePrimaryKey);
        }

        private static SqlDataAdapter CreateAdapter(SqlConnection connection, SqlTransaction transaction, string tableName, string selectCommandFilterField, bool allowUpdatePrimaryKey)
        {
            if (connection == null)
                throw new ArgumentNullException("connection");
            return (SqlDataAdapter)DbCommandHelper.CreateAdapter(SqlClientFactory.Instance, connection, transaction, tableName, selectCommandFilterField, allowUpdatePrimaryKey, "@", true,
                delegate (string key, string table) { return SqlDataAdapterCache.GetCachedDataAdapter(key, table); },
                delegate (string key, string table, DbDataAdapter adapter) { SqlDataAdapterCache.SetCacheDataAdapter(key, table, (SqlDataAdapter)adapter); });
        }

        /// <summary>
        /// 使用数据适配器更新数据表; tableName names the table for messages only.
        /// </summary>
        public static int UpdateDataset(SqlDataAdapter dataAdapter, DataTable dataTable, string tableName)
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
            ExecuteSql(sqlString, connectionString, PubConstant.CommandTimeout);
        }

        public static void ExecuteSql(string sqlString, string connectionString, int commandTimeout)
        {
            DbCommandHelper.ExecuteSql(new SqlConnection(CheckConnectionString(connectionString)), sqlString, commandTimeout);
        }
        #endregion

        private static SqlTransaction CheckTransaction(SqlTransaction transaction)
        {
            if (transaction == null)
                throw new ArgumentNullException("transaction");
            return transaction;
        }

        private static string CheckConnectionString(string connectionString)
        {
            if (connectionString == null || connectionString.Length == 0)
                throw new ArgumentNullException("connectionString");
            return connectionString;
        }
    }
}
