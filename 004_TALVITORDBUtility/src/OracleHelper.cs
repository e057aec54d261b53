/*
 * Static Oracle data-access helpers built on System.Data.OracleClient. Most public methods check
 * their connection string or transaction and pass the work to DbCommandHelper, using
 * PubConstant.CommandTimeout unless a timeout is given; exactly one of connection or transaction
 * is set, and the other is passed as null. CreateAdapter reads one row's schema with key
 * information and has CreateDataAdapter generate select, insert, update and delete commands from
 * it. The adapter is cached per database, filter field, key-update flag and table, and its
 * commands are rebound to the caller's connection on every call. Overloads taking a connection
 * string build their own connection from it, while the private parameter helpers copy DataRow
 * values into parameters by name.
 */
namespace TALVITOR.DBUtility
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OracleClient;
    using System.Text;
    using System.Runtime.CompilerServices;

    public sealed partial class OracleHelper
    {
        /// <summary>
        /// create adapter
        /// </summary>
        /// <param name="transaction">trans</param>
        /// <param name="tableName">table name</param>
        /// <param name="selectCommandFilterField">filter Field</param>
        /// <param name="allowUpdatePrimaryKey">allow update primary key flag</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static OracleDataAdapter CreateAdapter(OracleTransaction transaction, string tableName, string selectCommandFilterField, bool allowUpdatePrimaryKey)
        {
            // The transaction's connection supplies both the database name for the cache key and
            // the connection the commands run on. A null transaction fails here with a
            // NullReferenceException, before any cache lookup.
            OracleConnection connection = (OracleConnection)transaction.Connection;
            OracleDataAdapter dataAdapter = null;
            // The key joins database, filter field and key-update flag. For example, database
            // "ORCL", filter "DEPTNO" and allowUpdatePrimaryKey true give "ORCL|DEPTNO|1". The
            // table name is passed alongside, so each combination of the four values has its own
            // entry.
            string cacheKey = connection.Database + "|" + selectCommandFilterField + "|" + (allowUpdatePrimaryKey ? "1" : "0");
            // A null result means nothing is cached yet for this key and table, and the branch
            // below builds and stores an adapter.
            dataAdapter = (OracleDataAdapter)LookupCachedDataAdapter(cacheKey, tableName);
            if (dataAdapter == null)
            {
                // The rownum=1 condition keeps the probe to at most one row, since only column
                // metadata is wanted. The table name is concatenated into the SQL text as given.
                OracleCommand selectCommand = new OracleCommand(@"select * from " + tableName + " where rownum=1", connection, transaction);
                DataTable schemaTable;
                // KeyInfo asks the provider to report primary key columns in the schema table,
                // which CreateDataAdapter reads from the IsKey column to build its where clauses.
                using (OracleDataReader rdr = (OracleDataReader)selectCommand.ExecuteReader(CommandBehavior.KeyInfo))
                {
                    schemaTable = rdr.GetSchemaTable();
                    // CreateDataAdapter takes the table name for all generated SQL from the schema
                    // table's TableName, so it must be set before the call.
                    schemaTable.TableName = tableName;
                }
                // The schema query and SQL generation run only on a cache miss; later calls with
                // the same key and table reuse the stored adapter.
                dataAdapter = CreateDataAdapter(schemaTable, selectCommandFilterField, false, allowUpdatePrimaryKey);
                StoreCachedDataAdapter(cacheKey, tableName, dataAdapter);
            }
            // The generated commands have no connection of their own, and a cached adapter may
            // last have been used on another connection. All four commands are therefore rebound
            // to the caller's connection on every call.
            dataAdapter.SelectCommand.Connection = connection;
            dataAdapter.UpdateCommand.Connection = connection;
            dataAdapter.InsertCommand.Connection = connection;
            dataAdapter.DeleteCommand.Connection = connection;
            // Binding the transaction makes Fill and Update through this adapter run inside the
            // caller's transaction; commit or rollback stays with the caller.
            dataAdapter.SelectCommand.Transaction = transaction;
            dataAdapter.UpdateCommand.Transaction = transaction;
            dataAdapter.InsertCommand.Transaction = transaction;
            dataAdapter.DeleteCommand.Transaction = transaction;
            return dataAdapter;
        }

        /// <summary>
        /// create adapter
        /// </summary>
        /// <param name="tblSchema">tblSchema</param>
        /// <param name="filterField">filter Field</param>
        /// <param name="fillIdentityCol">fill identity column</param>
        /// <param name="allowUpdatePrimaryKey">allow update primary key flag</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static OracleDataAdapter CreateDataAdapter(DataTable tblSchema, string filterField, bool fillIdentityCol, bool allowUpdatePrimaryKey)
        {
            // selectCommandText collects the from/where part of the select. updateSetVals holds
            // the "col = :col" list, and insertIntoCols and insertIntoVals hold matching column
            // and placeholder lists.
            StringBuilder selectCommandText = new StringBuilder();
            StringBuilder updateSetVals = new StringBuilder();
            StringBuilder insertIntoCols = new StringBuilder();
            StringBuilder insertIntoVals = new StringBuilder();
            OracleCommand selectCommand = new OracleCommand();
            OracleCommand insertCommand = new OracleCommand();
            OracleCommand deleteCommand = new OracleCommand();
            OracleCommand updateCommand = new OracleCommand();
            string tableName = tblSchema.TableName;
            // Holds the positions of key columns in tblSchema.Rows, in schema order, so those rows
            // can be reread after the loop to build the where clauses.
            List<int> primaryKeyIndices = new List<int>();
            int colIndex = 0;
            OracleType oracleDbType;
            string colName;
            int colSize;
            string whereClauses;
            DataRow schemaRow;
            // The enumerator is walked by hand, and the finally block disposes it when it
            // implements IDisposable, as a foreach would.
            IEnumerator rowEnumerator = tblSchema.Rows.GetEnumerator();
            try
            {
                while (rowEnumerator.MoveNext())
                {
                    schemaRow = (DataRow)rowEnumerator.Current;
                    // Each schema row describes one column: ProviderType gives the parameter type
                    // and ColumnSize its size. The cast requires ColumnSize to hold a boxed int.
                    oracleDbType = ConvertToOracleDbType(schemaRow["ProviderType"].ToString());
                    colName = schemaRow["ColumnName"].ToString();
                    colSize = (int)schemaRow["ColumnSize"];
                    // filterField must not be null because its Length is read; an empty string
                    // means no filter. The match ignores case, and the select parameter takes the
                    // column's own spelling, while the where text added later uses filterField as
                    // passed.
                    if (filterField.Length != 0 && colName.ToLower() == filterField.ToLower())
                    {
                        selectCommand.Parameters.Add(new OracleParameter(":" + colName, oracleDbType, colSize, colName));
                    }
                    // A separator goes before every column but the first. For example, columns ID
                    // then NAME give "ID, NAME" and ":ID, :NAME".
                    if (insertIntoCols.Length > 0)
                    {
                        insertIntoCols.Append(", ");
                        insertIntoVals.Append(", ");
                    }
                    insertIntoCols.Append(colName);
                    insertIntoVals.Append(":");
                    insertIntoVals.Append(colName);
                    // Every column, key or not, is inserted, and each parameter is bound to the
                    // current value of the source column colName.
                    insertCommand.Parameters.Add(new OracleParameter(":" + colName, oracleDbType, colSize, colName));
                    // Key columns enter the set list only when allowUpdatePrimaryKey is true;
                    // otherwise the update changes non-key columns only.
                    if (allowUpdatePrimaryKey || !(bool)schemaRow["IsKey"])
                    {
                        if (updateSetVals.Length > 0)
                        {
                            updateSetVals.Append(", ");
                        }
                        updateSetVals.Append(colName);
                        updateSetVals.Append(" = :");
                        updateSetVals.Append(colName);
                        updateCommand.Parameters.Add(new OracleParameter(":" + colName, oracleDbType, colSize, colName));
                    }
                    // colIndex is the row's position in tblSchema.Rows, recorded for key columns
                    // so they can be revisited below.
                    if ((bool)schemaRow["IsKey"])
                    {
                        primaryKeyIndices.Add(colIndex);
                    }
                    colIndex++;
                }
            }
            finally
            {
                IDisposable disposableRowEnum = rowEnumerator as IDisposable;
                if (disposableRowEnum != null)
                    disposableRowEnum.Dispose();
            }
            // Update and delete find their row only through key columns, so a table with none is
            // rejected with a plain Exception.
            if (primaryKeyIndices.Count == 0)
            {
                throw new Exception("Cannot perform automatic dynamic SQL generation on this table because it doesn't have a simple primary key, use OracleHelper.UpdateDataset instead.");
            }
            whereClauses = string.Empty;
            selectCommandText.Append("from ");
            selectCommandText.Append(tableName);
            // With a filter field, the select returns every row having that one value, and key
            // columns stay out of its where clause below.
            if (filterField.Length > 0)
            {
                selectCommandText.Append(" where " + filterField + " = :" + filterField);
            }
            for (int keyIndex = 0; keyIndex < primaryKeyIndices.Count; keyIndex++)
            {
                schemaRow = tblSchema.Rows[primaryKeyIndices[keyIndex]];
                oracleDbType = ConvertToOracleDbType(schemaRow["ProviderType"].ToString());
                colName = schemaRow["ColumnName"].ToString();
                colSize = (int)schemaRow["ColumnSize"];
                // Without a filter, the select looks up one row by its full key. For example, keys
                // ID and SEQ on table T give "from T where ID = :ID and SEQ = :SEQ".
                if (filterField.Length == 0)
                {
                    selectCommandText.Append(keyIndex == 0 ? " where " : " and ");
                    selectCommandText.Append(colName);
                    selectCommandText.Append(" = :");
                    selectCommandText.Append(colName);
                    selectCommand.Parameters.Add(new OracleParameter(":" + colName, oracleDbType, colSize, colName));
                }
                // whereClauses is shared by update and delete and compares each key with an
                // ":Original_" parameter. For example, keys ID and SEQ give " where ID =
                // :Original_ID and SEQ = :Original_SEQ".
                if (keyIndex == 0)
                {
                    whereClauses = whereClauses + " where " + colName + " = :Original_" + colName;
                }
                else
                {
                    whereClauses = whereClauses + " and " + colName + " = :Original_" + colName;
                }
                // SourceVersion Original binds these parameters to the values the row had when
                // loaded. Update and delete therefore still find the stored row after its key
                // changed in the DataRow, which can happen when allowUpdatePrimaryKey is true.
                deleteCommand.Parameters.Add(":Original_" + colName, oracleDbType, colSize, colName).SourceVersion = DataRowVersion.Original;
                updateCommand.Parameters.Add(":Original_" + colName, oracleDbType, colSize, colName).SourceVersion = DataRowVersion.Original;
            }
            // Example: table EMP with key ID and column NAME, no filter and flag false gives
            // "select * from EMP where ID = :ID" and "insert into EMP (ID, NAME) values (:ID,
            // :NAME)". The update becomes "update EMP set NAME = :NAME where ID = :Original_ID".
            selectCommand.CommandText = "select * " + selectCommandText.ToString();
            insertCommand.CommandText = "insert into " + tableName + " (" + insertIntoCols.ToString() + ") values (" + insertIntoVals.ToString() + ")";
            // Both branches build the same update text. The delete texts differ only by one extra
            // space, since whereClauses already begins with " where".
            if (primaryKeyIndices.Count == 1)
            {
                updateCommand.CommandText = "update " + tableName + " set " + updateSetVals.ToString() + whereClauses;
                deleteCommand.CommandText = "delete from " + tableName + " " + whereClauses;
            }
            else
            {
                updateCommand.CommandText = "update " + tableName + " set " + updateSetVals.ToString() + whereClauses;
                deleteCommand.CommandText = "delete from " + tableName + whereClauses;
            }
            // The adapter's four commands carry no connection or transaction; the CreateAdapter
            // overloads attach those after lookup or creation.
            OracleDataAdapter dataAdapter = new OracleDataAdapter();
            dataAdapter.SelectCommand = selectCommand;
            dataAdapter.InsertCommand = insertCommand;
            dataAdapter.UpdateCommand = updateCommand;
            dataAdapter.DeleteCommand = deleteCommand;

            return dataAdapter;
        }

        /// <summary>
        /// 执行非查询操作
        /// </summary>
        /// <param name="connectionString">connection string</param>
        /// <param name="spName">storeProcedure name</param>
        /// <param name="dataRow">dataRow has parameter names</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int ExecuteNonQueryTypedParams(string connectionString, string spName, DataRow dataRow)
        {
            // The connection string is checked before the procedure name, and a null or empty
            // value of either throws ArgumentNullException.
            if (!(connectionString == null || connectionString.Length == 0))
            {
                if (!(spName == null || spName.Length == 0))
                {
                    //If the row has values, the store procedure parameters must be initialized.
                    if (dataRow != null && dataRow.ItemArray.Length > 0)
                    {
                        // Only a row with at least one column reaches this point. The parameter
                        // array comes from GetCachedSpParameters for this connection string and
                        // procedure, and ApplyParameterValues fills it from the row before the
                        // call.
                        OracleParameter[] commandParameters = (OracleParameter[])GetCachedSpParameters(connectionString, spName);

                        //Set up the parameters for the stored procedure
                        ApplyParameterValues(commandParameters, dataRow);

                        return ExecuteNonQuery(connectionString, CommandType.StoredProcedure, spName, commandParameters);
                    }
                    else
                    {
                        // A null row, or one with no columns, runs the procedure with no
                        // parameters at all.
                        return ExecuteNonQueryByText(connectionString, CommandType.StoredProcedure, spName);
                    }
                }
                throw new ArgumentNullException("spName");
            }
            throw new ArgumentNullException("Check Connection String，points to Default.aspx tips");
        }

        /// <summary>
        /// create adapter on a connection without a transaction; a closed connection is opened
        /// while the table schema is read
        /// </summary>
        public static OracleDataAdapter CreateAdapter(OracleConnection connection, string tableName, string selectCommandFilterField, bool allowUpdatePrimaryKey)
        {
            // The connection is opened only when it is not already Open, and the finally block
            // closes it only in that case. A caller's open connection stays open, and a closed one
            // is returned closed.
            bool mustCloseConnection = connection.State != ConnectionState.Open;
            OracleDataAdapter dataAdapter;
            if (mustCloseConnection)
                connection.Open();
            try
            {
                // The key format matches the transaction overload, so both overloads share cache
                // entries for the same database, filter, flag and table.
                string cacheKey = connection.Database + "|" + selectCommandFilterField + "|" + (allowUpdatePrimaryKey ? "1" : "0");
                dataAdapter = (OracleDataAdapter)LookupCachedDataAdapter(cacheKey, tableName);
                if (dataAdapter == null)
                {
                    // This is the same one-row schema probe as the transaction overload, run here
                    // without a transaction.
                    OracleCommand selectCommand = new OracleCommand(@"select * from " + tableName + " where rownum=1", connection);
                    DataTable schemaTable;
                    using (OracleDataReader rdr = (OracleDataReader)selectCommand.ExecuteReader(CommandBehavior.KeyInfo))
                    {
                        schemaTable = rdr.GetSchemaTable();
                        schemaTable.TableName = tableName;
                    }
                    dataAdapter = CreateDataAdapter(schemaTable, selectCommandFilterField, false, allowUpdatePrimaryKey);
                    StoreCachedDataAdapter(cacheKey, tableName, dataAdapter);
                }
            }
            finally
            {
                if (mustCloseConnection)
                    connection.Close();
            }
            // The cached commands are rebound to this connection on every call, as in the
            // transaction overload; their Transaction property is not touched here.
            dataAdapter.SelectCommand.Connection = connection;
            dataAdapter.UpdateCommand.Connection = connection;
            dataAdapter.InsertCommand.Connection = connection;
            dataAdapter.DeleteCommand.Connection = connection;
            return dataAdapter;
        }

        /// <summary>
        /// 使用数据适配器更新数据表
        /// </summary>
        public static int UpdateDataset(OracleDataAdapter dataAdapter, DataTable dataTable, string tableName)
        {
            // Passes the adapter, table and table name to DbCommandHelper.UpdateDataset and
            // returns its result unchanged.
            return DbCommandHelper.UpdateDataset(dataAdapter, dataTable, tableName);
        }

        #region ExecuteNonQuery
        public static int ExecuteNonQuery(string connectionString, CommandType commandType, string commandText, params OracleParameter[] commandParameters)
        {
            // CheckConnectionString throws for a null or empty string before any connection object
            // exists. The using block disposes the connection built here once the call returns.
            using (OracleConnection connection = new OracleConnection(CheckConnectionString(connectionString)))
            {
                return ExecuteNonQuery(connection, commandType, commandText, commandParameters);
            }
        }

        public static int ExecuteNonQuery(OracleConnection connection, CommandType commandType, string commandText, params OracleParameter[] commandParameters)
        {
            // Connection overloads pass a null transaction. Overloads without a timeout argument
            // use PubConstant.CommandTimeout, while the int commandTimeout overloads pass their
            // own.
            return DbCommandHelper.ExecuteNonQuery(connection, null, commandType, commandText, PubConstant.CommandTimeout, commandParameters);
        }

        public static int ExecuteNonQuery(OracleConnection connection, CommandType commandType, string commandText, int commandTimeout, params OracleParameter[] commandParameters)
        {
            return DbCommandHelper.ExecuteNonQuery(connection, null, commandType, commandText, commandTimeout, commandParameters);
        }

        public static int ExecuteNonQuery(OracleTransaction transaction, CommandType commandType, string commandText, params OracleParameter[] commandParameters)
        {
            // Transaction overloads pass a null connection, and CheckTransaction rejects a null
            // transaction before DbCommandHelper is reached.
            return DbCommandHelper.ExecuteNonQuery(null, CheckTransaction(transaction), commandType, commandText, PubConstant.CommandTimeout, commandParameters);
        }

        public static int ExecuteNonQuery(OracleTransaction transaction, CommandType commandType, string commandText, int commandTimeout, params OracleParameter[] commandParameters)
        {
            return DbCommandHelper.ExecuteNonQuery(null, CheckTransaction(transaction), commandType, commandText, commandTimeout, commandParameters);
        }
        #endregion

        #region ExecuteDataset / ExecuteDataTable / FillDataset
        public static DataSet ExecuteDataset(string connectionString, CommandType commandType, string commandText, params OracleParameter[] commandParameters)
        {
            using (OracleConnection connection = new OracleConnection(CheckConnectionString(connectionString)))
            {
                return ExecuteDataset(connection, commandType, commandText, commandParameters);
            }
        }

        public static DataSet ExecuteDataset(OracleConnection connection, CommandType commandType, string commandText, params OracleParameter[] commandParameters)
        {
            // The DataSet and DataTable paths also hand DbCommandHelper the OracleClientFactory
            // instance, which the non-query and scalar paths do not pass.
            return DbCommandHelper.ExecuteDataset(OracleClientFactory.Instance, connection, null, commandType, commandText, PubConstant.CommandTimeout, commandParameters);
        }

        public static DataSet ExecuteDataset(OracleTransaction transaction, CommandType commandType, string commandText, params OracleParameter[] commandParameters)
        {
            return DbCommandHelper.ExecuteDataset(OracleClientFactory.Instance, null, CheckTransaction(transaction), commandType, commandText, PubConstant.CommandTimeout, commandParameters);
        }

        public static DataTable ExecuteDataTable(string connectionString, CommandType commandType, string commandText, params OracleParameter[] commandParameters)
        {
            using (OracleConnection connection = new OracleConnection(CheckConnectionString(connectionString)))
            {
                return ExecuteDataTable(connection, commandType, commandText, commandParameters);
            }
        }

        public static DataTable ExecuteDataTable(OracleConnection connection, CommandType commandType, string commandText, params OracleParameter[] commandParameters)
        {
            return DbCommandHelper.ExecuteDataTable(OracleClientFactory.Instance, connection, null, commandType, commandText, PubConstant.CommandTimeout, commandParameters);
        }

        public static DataTable ExecuteDataTable(OracleConnection connection, CommandType commandType, string commandText, int commandTimeout, params OracleParameter[] commandParameters)
        {
            return DbCommandHelper.ExecuteDataTable(OracleClientFactory.Instance, connection, null, commandType, commandText, commandTimeout, commandParameters);
        }

        public static DataTable ExecuteDataTable(OracleTransaction transaction, CommandType commandType, string commandText, params OracleParameter[] commandParameters)
        {
            return DbCommandHelper.ExecuteDataTable(OracleClientFactory.Instance, null, CheckTransaction(transaction), commandType, commandText, PubConstant.CommandTimeout, commandParameters);
        }

        public static DataTable ExecuteDataTable(OracleTransaction transaction, CommandType commandType, string commandText, int commandTimeout, params OracleParameter[] commandParameters)
        {
            return DbCommandHelper.ExecuteDataTable(OracleClientFactory.Instance, null, CheckTransaction(transaction), commandType, commandText, commandTimeout, commandParameters);
        }

        /// <summary>
        /// Fills dataSet; the result sets are named tableNames[0], tableNames[1]...
        /// </summary>
        public static void FillDataset(OracleConnection connection, CommandType commandType, string commandText, DataSet dataSet, string[] tableNames)
        {
            // A null transaction here lets the command run on the connection alone.
            FillDataset(connection, null, commandType, commandText, dataSet, tableNames);
        }

        public static void FillDataset(OracleTransaction transaction, CommandType commandType, string commandText, DataSet dataSet, string[] tableNames)
        {
            // The command runs on the transaction's own connection inside that transaction; the
            // null check on the transaction comes first.
            FillDataset((OracleConnection)CheckTransaction(transaction).Connection, transaction, commandType, commandText, dataSet, tableNames);
        }

        private static void FillDataset(OracleConnection connection, OracleTransaction transaction, CommandType commandType, string commandText, DataSet dataSet, string[] tableNames)
        {
            // A null dataSet is rejected before any command is prepared or any connection opened.
            if (dataSet == null)
                throw new ArgumentNullException("dataSet");
            bool mustCloseConnection;
            // PrepareCommand reports through mustCloseConnection whether it opened the connection.
            // The finally block closes it only then, even when Fill throws.
            OracleCommand command = (OracleCommand)DbCommandHelper.PrepareCommand(connection, transaction, commandType, commandText, PubConstant.CommandTimeout, null, out mustCloseConnection);
            try
            {
                using (OracleDataAdapter dataAdapter = new OracleDataAdapter(command))
                {
                    if (tableNames != null)
                    {
                        for (int index = 0; index < tableNames.Length; index++)
                        {
                            // The adapter names result sets "Table", "Table1", "Table2" and so on.
                            // For example, tableNames {"Orders", "Lines"} maps the first result to
                            // Orders and the second to Lines. Further results keep default names,
                            // and a null array leaves all of them default.
                            dataAdapter.TableMappings.Add(index == 0 ? "Table" : "Table" + index.ToString(), tableNames[index]);
                        }
                    }
                    // Fill adds the results to the caller's DataSet rather than returning a new
                    // one.
                    dataAdapter.Fill(dataSet);
                }
            }
            finally
            {
                if (mustCloseConnection)
                    command.Connection.Close();
            }
        }
        #endregion

        #region ExecuteScalar / ExecuteReader
        public static object ExecuteScalar(string connectionString, CommandType commandType, string commandText, params OracleParameter[] commandParameters)
        {
            using (OracleConnection connection = new OracleConnection(CheckConnectionString(connectionString)))
            {
                // The connection built from the string is disposed when this returns, after the
                // scalar has been read.
                return ExecuteScalar(connection, commandType, commandText, commandParameters);
            }
        }

        public static object ExecuteScalar(OracleConnection connection, CommandType commandType, string commandText, params OracleParameter[] commandParameters)
        {
            return DbCommandHelper.ExecuteScalar(connection, null, commandType, commandText, PubConstant.CommandTimeout, commandParameters);
        }

        public static object ExecuteScalar(OracleTransaction transaction, CommandType commandType, string commandText, params OracleParameter[] commandParameters)
        {
            return DbCommandHelper.ExecuteScalar(null, CheckTransaction(transaction), commandType, commandText, PubConstant.CommandTimeout, commandParameters);
        }

        /// <summary>
        /// The connection is opened here and closed with the reader.
        /// </summary>
        public static OracleDataReader ExecuteReader(string connectionString, CommandType commandType, string commandText, params OracleParameter[] commandParameters)
        {
            // Only this overload passes Internal, because the connection created here has no other
            // reference through which the caller could close it.
            return ExecuteReader(new OracleConnection(CheckConnectionString(connectionString)), null, commandType, commandText, commandParameters, OracleConnectionOwnership.Internal);
        }

        public static OracleDataReader ExecuteReader(OracleConnection connection, CommandType commandType, string commandText, params OracleParameter[] commandParameters)
        {
            return ExecuteReader(connection, null, commandType, commandText, commandParameters, OracleConnectionOwnership.External);
        }

        public static OracleDataReader ExecuteReader(OracleTransaction transaction, CommandType commandType, string commandText, params OracleParameter[] commandParameters)
        {
            return ExecuteReader(null, CheckTransaction(transaction), commandType, commandText, commandParameters, OracleConnectionOwnership.External);
        }

        private static OracleDataReader ExecuteReader(OracleConnection connection, OracleTransaction transaction, CommandType commandType, string commandText, OracleParameter[] commandParameters, OracleConnectionOwnership connectionOwnership)
        {
            // The ownership value becomes the boolean DbCommandHelper takes: true only for
            // Internal.
            return (OracleDataReader)DbCommandHelper.ExecuteReader(connection, transaction, commandType, commandText, PubConstant.CommandTimeout, commandParameters, connectionOwnership == OracleConnectionOwnership.Internal);
        }
        #endregion

        #region 执行脚本
        /// <summary>
        /// 执行SQL脚本: the pieces between GO lines run in one transaction.
        /// </summary>
        public static void ExecuteSql(string sqlString, string connectionString)
        {
            // Uses the default PubConstant.CommandTimeout.
            ExecuteSql(sqlString, connectionString, PubConstant.CommandTimeout);
        }

        public static void ExecuteSql(string sqlString, string connectionString, int commandTimeout)
        {
            // Each script run gets a new connection built from the checked connection string.
            DbCommandHelper.ExecuteSql(new OracleConnection(CheckConnectionString(connectionString)), sqlString, commandTimeout);
        }
        #endregion

        #region 参数
        private static void AttachParameters(OracleCommand command, OracleParameter[] commandParameters)
        {
            // A null command throws, while a null parameter array simply means there is nothing to
            // attach.
            if (command == null)
                throw new ArgumentNullException("command");
            if (commandParameters == null)
                return;
            foreach (OracleParameter p in commandParameters)
            {
                // Null entries in the array are skipped, not added.
                if (p == null)
                    continue;
                // Input and InputOutput parameters with a null Value get DBNull.Value, so they are
                // sent as database NULL. Output and ReturnValue parameters are added unchanged.
                if ((p.Direction == ParameterDirection.InputOutput || p.Direction == ParameterDirection.Input) && p.Value == null)
                    p.Value = DBNull.Value;
                command.Parameters.Add(p);
            }
        }

        /// <summary>
        /// Each parameter takes the value of the row's column named like the parameter without its
        /// first character (":ID" takes column "ID"); parameters without such a column keep
        /// their value.
        /// </summary>
        private static void AssignParameterValues(OracleParameter[] commandParameters, DataRow dataRow)
        {
            // A null parameter array or a null row leaves every parameter unchanged.
            if (commandParameters == null || dataRow == null)
                return;
            // i is the parameter's position and is used only in the error message.
            int i = 0;
            foreach (OracleParameter commandParameter in commandParameters)
            {
                // A name that is null or a single character leaves nothing after the prefix to
                // match a column. For example, ":" throws while ":ID" passes.
                if (commandParameter.ParameterName == null || commandParameter.ParameterName.Length <= 1)
                    throw new Exception(string.Format("Please provide a valid parameter name on the parameter #{0}, the ParameterName property has the following value: '{1}'.", i, commandParameter.ParameterName));
                // IndexOf gives -1 when the row's table has no such column, and the parameter then
                // keeps its value.
                if (dataRow.Table.Columns.IndexOf(commandParameter.ParameterName.Substring(1)) != -1)
                    commandParameter.Value = dataRow[commandParameter.ParameterName.Substring(1)];
                i++;
            }
        }

        /// <summary>
        /// ProviderType of a schema row: the OracleType number, or its name.
        /// </summary>
        private static OracleType ConvertToOracleType(object value)
        {
            int number;
            // Numeric text is cast directly to OracleType without checking that the number is a
            // defined member. Other text is parsed as a member name ignoring case, and Enum.Parse
            // throws ArgumentException for an unknown name.
            if (int.TryParse(Convert.ToString(value), out number))
                return (OracleType)number;
            return (OracleType)Enum.Parse(typeof(OracleType), Convert.ToString(value), true);
        }
        #endregion

        private static OracleTransaction CheckTransaction(OracleTransaction transaction)
        {
            // Returning the argument lets the check sit inline inside the call arguments of the
            // transaction overloads.
            if (transaction == null)
                throw new ArgumentNullException("transaction");
            return transaction;
        }

        private static string CheckConnectionString(string connectionString)
        {
            // An empty string is rejected like null; the exception names the connectionString
            // parameter.
            if (connectionString == null || connectionString.Length == 0)
                throw new ArgumentNullException("connectionString");
            return connectionString;
        }
    }
}
