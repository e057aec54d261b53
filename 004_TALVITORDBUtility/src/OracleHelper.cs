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
            OracleConnection connection = (OracleConnection)transaction.Connection;
            OracleDataAdapter dataAdapter = null;
            // The key includes the database name, the filter column and the update-primary-key
            // flag, and the cache lookup also takes the table name, so each combination gets its
            // own adapter. Two tables with the same filter settings in one database are kept apart
            // only by that table argument.
            string cacheKey = connection.Database + "|" + selectCommandFilterField + "|" + (allowUpdatePrimaryKey ? "1" : "0");
            dataAdapter = (OracleDataAdapter)LookupCachedDataAdapter(cacheKey, tableName);
            if (dataAdapter == null)
            {
                // The query fetches at most one row and is read with KeyInfo only so that
                // GetSchemaTable reports IsKey. The schema, not the row data, drives the generated
                // SQL.
                OracleCommand selectCommand = new OracleCommand(@"select * from " + tableName + " where rownum=1", connection, transaction);
                DataTable schemaTable;
                using (OracleDataReader rdr = (OracleDataReader)selectCommand.ExecuteReader(CommandBehavior.KeyInfo))
                {
                    schemaTable = rdr.GetSchemaTable();
                    // CreateDataAdapter takes the table name for every generated statement from
                    // the schema table's TableName, so it must be set here.
                    schemaTable.TableName = tableName;
                }
                dataAdapter = CreateDataAdapter(schemaTable, selectCommandFilterField, false, allowUpdatePrimaryKey);
                StoreCachedDataAdapter(cacheKey, tableName, dataAdapter);
            }
            // A cached adapter may still point at the connection and transaction of an earlier
            // caller, so all four commands are rebound on every call, on the cache-hit path as
            // well. Without this, updates would run outside the caller's transaction.
            dataAdapter.SelectCommand.Connection = connection;
            dataAdapter.UpdateCommand.Connection = connection;
            dataAdapter.InsertCommand.Connection = connection;
            dataAdapter.DeleteCommand.Connection = connection;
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
            StringBuilder selectCommandText = new StringBuilder();
            StringBuilder updateSetVals = new StringBuilder();
            StringBuilder insertIntoCols = new StringBuilder();
            StringBuilder insertIntoVals = new StringBuilder();
            OracleCommand selectCommand = new OracleCommand();
            OracleCommand insertCommand = new OracleCommand();
            OracleCommand deleteCommand = new OracleCommand();
            OracleCommand updateCommand = new OracleCommand();
            string tableName = tblSchema.TableName;
            List<int> primaryKeyIndices = new List<int>();
            int colIndex = 0;
            OracleType oracleDbType;
            string colName;
            int colSize;
            string whereClauses;
            DataRow schemaRow;
            IEnumerator rowEnumerator = tblSchema.Rows.GetEnumerator();
            try
            {
                while (rowEnumerator.MoveNext())
                {
                    schemaRow = (DataRow)rowEnumerator.Current;
                    oracleDbType = ConvertToOracleDbType(schemaRow["ProviderType"].ToString());
                    colName = schemaRow["ColumnName"].ToString();
                    colSize = (int)schemaRow["ColumnSize"];
                    // The filter column is matched without regard to case, but the select text
                    // later uses filterField exactly as the caller passed it. When filterField is
                    // empty, the primary key columns become the select criteria instead.
                    if (filterField.Length != 0 && colName.ToLower() == filterField.ToLower())
                    {
                        selectCommand.Parameters.Add(new OracleParameter(":" + colName, oracleDbType, colSize, colName));
                    }
                    if (insertIntoCols.Length > 0)
                    {
                        insertIntoCols.Append(", ");
                        insertIntoVals.Append(", ");
                    }
                    insertIntoCols.Append(colName);
                    insertIntoVals.Append(":");
                    insertIntoVals.Append(colName);
                    insertCommand.Parameters.Add(new OracleParameter(":" + colName, oracleDbType, colSize, colName));
                    // Key columns go into the SET list only when allowUpdatePrimaryKey is true.
                    // Otherwise a key value could be rewritten in the same statement that uses
                    // that key to find the row.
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
                    if ((bool)schemaRow["IsKey"])
                    {
                        // colIndex is the row position in the schema table, so the key loop below
                        // can read the key columns back with tblSchema.Rows[index].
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
            // A table with no IsKey column would produce UPDATE and DELETE statements with no
            // WHERE clause. Generation stops here instead.
            if (primaryKeyIndices.Count == 0)
            {
                throw new Exception("Cannot perform automatic dynamic SQL generation on this table because it doesn't have a simple primary key, use OracleHelper.UpdateDataset instead.");
            }
            whereClauses = string.Empty;
            selectCommandText.Append("from ");
            selectCommandText.Append(tableName);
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
                if (filterField.Length == 0)
                {
                    selectCommandText.Append(keyIndex == 0 ? " where " : " and ");
                    selectCommandText.Append(colName);
                    selectCommandText.Append(" = :");
                    selectCommandText.Append(colName);
                    selectCommand.Parameters.Add(new OracleParameter(":" + colName, oracleDbType, colSize, colName));
                }
                if (keyIndex == 0)
                {
                    // Update and delete match on the key values as they were loaded, bound as
                    // :Original_ parameters. For a key column ID the condition is " where ID =
                    // :Original_ID", and for a second key NAME " and NAME = :Original_NAME" is
                    // appended.
                    whereClauses = whereClauses + " where " + colName + " = :Original_" + colName;
                }
                else
                {
                    whereClauses = whereClauses + " and " + colName + " = :Original_" + colName;
                }
                // SourceVersion Original makes the adapter take these values from the row as it
                // was before any edits. This way a changed key still finds the stored row.
                deleteCommand.Parameters.Add(":Original_" + colName, oracleDbType, colSize, colName).SourceVersion = DataRowVersion.Original;
                updateCommand.Parameters.Add(":Original_" + colName, oracleDbType, colSize, colName).SourceVersion = DataRowVersion.Original;
            }
            selectCommand.CommandText = "select * " + selectCommandText.ToString();
            insertCommand.CommandText = "insert into " + tableName + " (" + insertIntoCols.ToString() + ") values (" + insertIntoVals.ToString() + ")";
            // Both branches build the same UPDATE. The single-key DELETE only has an extra space
            // before the WHERE clause.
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
            if (!(connectionString == null || connectionString.Length == 0))
            {
                if (!(spName == null || spName.Length == 0))
                {
                    //If the row has values, the store procedure parameters must be initialized.
                    if (dataRow != null && dataRow.ItemArray.Length > 0)
                    {
                        // The parameter set comes from a cache keyed by connection string and
                        // procedure name. Values from this row are then written onto the cached
                        // parameters before the call.
                        OracleParameter[] commandParameters = (OracleParameter[])GetCachedSpParameters(connectionString, spName);

                        //Set up the parameters for the stored procedure
                        ApplyParameterValues(commandParameters, dataRow);

                        return ExecuteNonQuery(connectionString, CommandType.StoredProcedure, spName, commandParameters);
                    }
                    else
                    {
                        return ExecuteNonQueryByText(connectionString, CommandType.StoredProcedure, spName);
                    }
                }
                throw new ArgumentNullException("spName");
            }
            // The connection string is checked first. The message here names a tips page rather
            // than the parameter name.
            throw new ArgumentNullException("Check Connection String，points to Default.aspx tips");
        }
    }
}
