using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;

namespace TALVITOR.DBUtility
{
    /// <summary>
    /// SqlHelper、OracleHelper、OleDbHelper共用的部分: commands are prepared on a connection or on
    /// a transaction, run, and their parameters detached again so the caller can read outputs and
    /// reuse the array. A closed connection is opened for the call and closed after it.
    /// </summary>
    internal static class DbCommandHelper
    {
        #region 执行命令
        internal static DbCommand PrepareCommand(DbConnection connection, DbTransaction transaction, CommandType commandType, string commandText, int commandTimeout, DbParameter[] commandParameters, out bool mustCloseConnection)
        {
            if (transaction != null)
            {
                // A committed or rolled back transaction has no connection left.
                if (transaction.Connection == null)
                    throw new ArgumentException("The transaction was rollbacked or commited, please provide an open transaction.", "transaction");
                connection = transaction.Connection;
            }
            if (connection == null)
                throw new ArgumentNullException("connection");
            if (commandText == null || commandText.Length == 0)
                throw new ArgumentNullException("commandText");

            mustCloseConnection = connection.State != ConnectionState.Open;
            if (mustCloseConnection)
                connection.Open();

            DbCommand command = connection.CreateCommand();
            command.Transaction = transaction;
            command.CommandType = commandType;
            command.CommandText = commandText;
            if (commandTimeout > 0)
                command.CommandTimeout = commandTimeout;
            if (commandParameters != null)
            {
                foreach (DbParameter p in commandParameters)
                {
                    if (p == null)
                        continue;
                    // An input left at null is sent as NULL.
                    if ((p.Direction == ParameterDirection.Input || p.Direction == ParameterDirection.InputOutput) && p.Value == null)
                        p.Value = DBNull.Value;
                    command.Parameters.Add(p);
                }
            }
            return command;
        }

        private static void Finish(DbCommand command, bool mustCloseConnection)
        {
            command.Parameters.Clear();
            if (mustCloseConnection)
                command.Connection.Close();
        }

        internal static int ExecuteNonQuery(DbConnection connection, DbTransaction transaction, CommandType commandType, string commandText, int commandTimeout, DbParameter[] commandParameters)
        {
            bool mustCloseConnection;
            DbCommand command = PrepareCommand(connection, transaction, commandType, commandText, commandTimeout, commandParameters, out mustCloseConnection);
            try
            {
                return command.ExecuteNonQuery();
            }
            finally
            {
                Finish(command, mustCloseConnection);
            }
        }

        internal static object ExecuteScalar(DbConnection connection, DbTransaction transaction, CommandType commandType, string commandText, int commandTimeout, DbParameter[] commandParameters)
        {
            bool mustCloseConnection;
            DbCommand command = PrepareCommand(connection, transaction, commandType, commandText, commandTimeout, commandParameters, out mustCloseConnection);
            try
            {
                return command.ExecuteScalar();
            }
            finally
            {
                Finish(command, mustCloseConnection);
            }
        }

        internal static DataSet ExecuteDataset(DbProviderFactory factory, DbConnection connection, DbTransaction transaction, CommandType commandType, string commandText, int commandTimeout, DbParameter[] commandParameters)
        {
            bool mustCloseConnection;
            DbCommand command = PrepareCommand(connection, transaction, commandType, commandText, commandTimeout, commandParameters, out mustCloseConnection);
            try
            {
                DbDataAdapter adapter = factory.CreateDataAdapter();
                adapter.SelectCommand = command;
                DataSet ds = new DataSet();
                adapter.Fill(ds);
                return ds;
            }
            finally
            {
                Finish(command, mustCloseConnection);
            }
        }

        internal static DataTable ExecuteDataTable(DbProviderFactory factory, DbConnection connection, DbTransaction transaction, CommandType commandType, string commandText, int commandTimeout, DbParameter[] commandParameters)
        {
            bool mustCloseConnection;
            DbCommand command = PrepareCommand(connection, transaction, commandType, commandText, commandTimeout, commandParameters, out mustCloseConnection);
            try
            {
                DbDataAdapter adapter = factory.CreateDataAdapter();
                adapter.SelectCommand = command;
                DataTable dt = new DataTable();
                adapter.Fill(dt);
                return dt;
            }
            finally
            {
                Finish(command, mustCloseConnection);
            }
        }

        /// <summary>
        /// A connection opened here is closed when the reader is closed.
        /// </summary>
        internal static DbDataReader ExecuteReader(DbConnection connection, DbTransaction transaction, CommandType commandType, string commandText, int commandTimeout, DbParameter[] commandParameters, bool ownsConnection)
        {
            bool mustCloseConnection;
            DbCommand command = PrepareCommand(connection, transaction, commandType, commandText, commandTimeout, commandParameters, out mustCloseConnection);
            try
            {
                DbDataReader reader = (mustCloseConnection || ownsConnection) ? command.ExecuteReader(CommandBehavior.CloseConnection) : command.ExecuteReader();
                // Output values are only there once the reader is closed, so then the parameters
                // stay attached.
                bool canClear = true;
                foreach (DbParameter p in command.Parameters)
                {
                    if (p.Direction != ParameterDirection.Input)
                        canClear = false;
                }
                if (canClear)
                    command.Parameters.Clear();
                return reader;
            }
            catch
            {
                if (mustCloseConnection)
                    command.Connection.Close();
                throw;
            }
        }

        internal static int UpdateDataset(DbDataAdapter dataAdapter, DataTable dataTable, string tableName)
        {
            if (dataAdapter == null)
                throw new ArgumentNullException("dataAdapter");
            if (dataTable == null)
                throw new ArgumentNullException("dataTable");
            // The rows keep their states; BaseData accepts them once no transaction is open.
            dataAdapter.AcceptChangesDuringUpdate = false;
            return dataAdapter.Update(dataTable);
        }
        #endregion

        #region 脚本
        private static readonly Regex ScriptSeparator = new Regex(@"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);

        /// <summary>
        /// Splits a script at its GO lines; blank pieces are dropped.
        /// </summary>
        internal static string[] SplitScript(string script)
        {
            List<string> pieces = new List<string>();
            foreach (string piece in ScriptSeparator.Split(script))
            {
                if (piece.Trim().Length > 0)
                    pieces.Add(piece.Trim());
            }
            return pieces.ToArray();
        }

        /// <summary>
        /// Runs every piece of the script in one transaction on a new connection: all pieces or
        /// none are applied.
        /// </summary>
        internal static void ExecuteSql(DbConnection connection, string sqlString, int commandTimeout)
        {
            using (connection)
            {
                connection.Open();
                DbTransaction transaction = connection.BeginTransaction();
                try
                {
                    foreach (string piece in SplitScript(sqlString))
                    {
                        ExecuteNonQuery(connection, transaction, CommandType.Text, piece, commandTimeout, null);
                    }
                    transaction.Commit();
                }
                catch
                {
                    transaction.Rollback();
                    throw;
                }
            }
        }
        #endregion

        #region 数据适配器
        /// <summary>
        /// Builds an adapter whose insert, update and delete commands are generated from the
        /// table's key columns. selectCommandFilterField is empty (select by the key columns), a
        /// list of columns separated by commas, a clause starting with "where" whose ? marks are
        /// bound to the column named before each of them, or a whole select statement.
        /// </summary>
        internal static DbDataAdapter CreateAdapter(DbProviderFactory factory, DbConnection connection, DbTransaction transaction, string tableName, string selectCommandFilterField, bool allowUpdatePrimaryKey, string parameterPrefix, bool readBackIdentity, Func<string, string, DbDataAdapter> lookupCache, Action<string, string, DbDataAdapter> storeCache)
        {
            if (transaction != null)
                connection = transaction.Connection;
            string filter = selectCommandFilterField ?? string.Empty;
            string selectText = null;
            // A select statement given as the table name or the filter is used as it is; the
            // table to update is the one after its FROM.
            if (tableName.TrimStart().StartsWith("select ", StringComparison.OrdinalIgnoreCase))
                selectText = tableName;
            else if (filter.TrimStart().StartsWith("select ", StringComparison.OrdinalIgnoreCase))
                selectText = filter;
            if (selectText != null)
            {
                Match m = Regex.Match(selectText, @"\sfrom\s+([\w\.\[\]]+)", RegexOptions.IgnoreCase);
                if (!m.Success)
                    throw new ArgumentException("No table found in " + selectText, "tableName");
                tableName = m.Groups[1].Value;
                filter = string.Empty;
            }

            bool mustCloseConnection = connection.State != ConnectionState.Open;
            if (mustCloseConnection)
                connection.Open();
            try
            {
                string cacheKey = connection.Database + "|" + selectCommandFilterField + "|" + (allowUpdatePrimaryKey ? "1" : "0");
                DbDataAdapter dataAdapter = lookupCache(cacheKey, tableName);
                if (dataAdapter == null)
                {
                    DbCommand schemaCommand = connection.CreateCommand();
                    schemaCommand.Transaction = transaction;
                    schemaCommand.CommandText = "select * from " + tableName + " where 1=0";
                    DataTable schemaTable;
                    using (DbDataReader rdr = schemaCommand.ExecuteReader(CommandBehavior.KeyInfo))
                    {
                        schemaTable = rdr.GetSchemaTable();
                    }
                    dataAdapter = BuildAdapter(factory, schemaTable, tableName, filter, selectText, allowUpdatePrimaryKey, parameterPrefix, readBackIdentity);
                    storeCache(cacheKey, tableName, dataAdapter);
                }
                // A cached adapter still points at an earlier caller's connection and transaction.
                foreach (DbCommand command in new DbCommand[] { dataAdapter.SelectCommand, dataAdapter.InsertCommand, dataAdapter.UpdateCommand, dataAdapter.DeleteCommand })
                {
                    command.Connection = connection;
                    command.Transaction = transaction;
                }
                return dataAdapter;
            }
            finally
            {
                if (mustCloseConnection)
                    connection.Close();
            }
        }

        /// <summary>
        /// parameterPrefix "@" gives named parameters (SQL Server); an empty prefix gives ? marks
        /// (OLE DB), which are bound by position.
        /// </summary>
        private static DbDataAdapter BuildAdapter(DbProviderFactory factory, DataTable schemaTable, string tableName, string filter, string selectText, bool allowUpdatePrimaryKey, string parameterPrefix, bool readBackIdentity)
        {
            DbCommand selectCommand = factory.CreateCommand();
            DbCommand insertCommand = factory.CreateCommand();
            DbCommand updateCommand = factory.CreateCommand();
            DbCommand deleteCommand = factory.CreateCommand();
            StringBuilder insertCols = new StringBuilder();
            StringBuilder insertVals = new StringBuilder();
            StringBuilder updateSet = new StringBuilder();
            StringBuilder keyWhere = new StringBuilder();
            StringBuilder selectWhere = new StringBuilder();
            List<DataRow> keyRows = new List<DataRow>();
            Dictionary<string, DataRow> rowsByName = new Dictionary<string, DataRow>(StringComparer.OrdinalIgnoreCase);
            string identityColumn = null;

            foreach (DataRow row in schemaTable.Rows)
            {
                string col = row["ColumnName"].ToString();
                rowsByName[col] = row;
                if (IsTrue(row, "IsKey"))
                    keyRows.Add(row);
                if (IsTrue(row, "IsAutoIncrement"))
                {
                    identityColumn = col;
                    continue;
                }
                if (IsTrue(row, "IsRowVersion") || IsTrue(row, "IsReadOnly"))
                    continue;
                Append(insertCols, ", ", QuoteName(col));
                Append(insertVals, ", ", Marker(parameterPrefix, col));
                insertCommand.Parameters.Add(CreateParameter(factory, parameterPrefix, col, row, DataRowVersion.Current));
                // A key column is only set when allowUpdatePrimaryKey; otherwise the statement
                // would change the key it uses to find the row.
                if (allowUpdatePrimaryKey || !IsTrue(row, "IsKey"))
                {
                    Append(updateSet, ", ", QuoteName(col) + " = " + Marker(parameterPrefix, col));
                    updateCommand.Parameters.Add(CreateParameter(factory, parameterPrefix, col, row, DataRowVersion.Current));
                }
            }
            if (keyRows.Count == 0)
                throw new Exception("Cannot perform automatic dynamic SQL generation on the table " + tableName + " because it doesn't have a simple primary key, use UpdateDataset instead.");

            foreach (DataRow row in keyRows)
            {
                string col = row["ColumnName"].ToString();
                // Update and delete find the row by the key values it was loaded with.
                Append(keyWhere, " and ", QuoteName(col) + " = " + Marker(parameterPrefix, "Original_" + col));
                updateCommand.Parameters.Add(CreateParameter(factory, parameterPrefix, "Original_" + col, row, DataRowVersion.Original));
                deleteCommand.Parameters.Add(CreateParameter(factory, parameterPrefix, "Original_" + col, row, DataRowVersion.Original));
            }

            if (selectText == null)
            {
                if (filter.TrimStart().StartsWith("where", StringComparison.OrdinalIgnoreCase))
                {
                    // Each ? follows "column =", which names the column it is bound to.
                    int index = 0;
                    filter = Regex.Replace(filter, @"([\w\[\]]+)\s*=\s*\?", delegate (Match m)
                    {
                        string col = m.Groups[1].Value.Trim('[', ']');
                        DataRow row;
                        rowsByName.TryGetValue(col, out row);
                        string name = "Filter" + (index++).ToString() + "_" + col;
                        selectCommand.Parameters.Add(CreateParameter(factory, parameterPrefix, name, col, row, DataRowVersion.Current));
                        return m.Groups[1].Value + " = " + Marker(parameterPrefix, name);
                    });
                    selectWhere.Append(" " + filter);
                }
                else
                {
                    List<DataRow> filterRows = new List<DataRow>();
                    if (filter.Trim().Length == 0)
                        filterRows = keyRows;
                    else
                    {
                        foreach (string field in filter.Split(','))
                        {
                            DataRow row;
                            if (!rowsByName.TryGetValue(field.Trim(), out row))
                                throw new ArgumentException("The table " + tableName + " has no column " + field.Trim(), "selectCommandFilterField");
                            filterRows.Add(row);
                        }
                    }
                    foreach (DataRow row in filterRows)
                    {
                        string col = row["ColumnName"].ToString();
                        Append(selectWhere, " and ", QuoteName(col) + " = " + Marker(parameterPrefix, col));
                        selectCommand.Parameters.Add(CreateParameter(factory, parameterPrefix, col, row, DataRowVersion.Current));
                    }
                    selectWhere.Insert(0, " where ");
                }
                selectText = "select * from " + tableName + selectWhere.ToString();
            }

            selectCommand.CommandText = selectText;
            insertCommand.CommandText = "insert into " + tableName + " (" + insertCols.ToString() + ") values (" + insertVals.ToString() + ")";
            if (identityColumn != null && readBackIdentity)
            {
                // The new row is read back, so the identity value the server gave it reaches the
                // DataRow.
                insertCommand.CommandText += "; select * from " + tableName + " where " + QuoteName(identityColumn) + " = SCOPE_IDENTITY()";
                insertCommand.UpdatedRowSource = UpdateRowSource.FirstReturnedRecord;
            }
            else
            {
                insertCommand.UpdatedRowSource = UpdateRowSource.None;
            }
            updateCommand.CommandText = "update " + tableName + " set " + updateSet.ToString() + " where " + keyWhere.ToString();
            deleteCommand.CommandText = "delete from " + tableName + " where " + keyWhere.ToString();
            updateCommand.UpdatedRowSource = UpdateRowSource.None;
            deleteCommand.UpdatedRowSource = UpdateRowSource.None;

            DbDataAdapter dataAdapter = factory.CreateDataAdapter();
            dataAdapter.SelectCommand = selectCommand;
            dataAdapter.InsertCommand = insertCommand;
            dataAdapter.UpdateCommand = updateCommand;
            dataAdapter.DeleteCommand = deleteCommand;
            return dataAdapter;
        }

        private static bool IsTrue(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) && row[column] != DBNull.Value && (bool)row[column];
        }

        private static void Append(StringBuilder sb, string separator, string text)
        {
            if (sb.Length > 0)
                sb.Append(separator);
            sb.Append(text);
        }

        private static string QuoteName(string name)
        {
            return "[" + name + "]";
        }

        private static string Marker(string parameterPrefix, string name)
        {
            return parameterPrefix.Length == 0 ? "?" : parameterPrefix + Regex.Replace(name, @"\W", "_");
        }

        private static DbParameter CreateParameter(DbProviderFactory factory, string parameterPrefix, string name, DataRow schemaRow, DataRowVersion version)
        {
            return CreateParameter(factory, parameterPrefix, name, schemaRow["ColumnName"].ToString(), schemaRow, version);
        }

        private static DbParameter CreateParameter(DbProviderFactory factory, string parameterPrefix, string name, string sourceColumn, DataRow schemaRow, DataRowVersion version)
        {
            DbParameter p = factory.CreateParameter();
            p.ParameterName = (parameterPrefix.Length == 0 ? "@" : parameterPrefix) + Regex.Replace(name, @"\W", "_");
            p.SourceColumn = sourceColumn;
            p.SourceVersion = version;
            if (schemaRow != null && schemaRow["DataType"] is Type)
                p.DbType = ToDbType((Type)schemaRow["DataType"]);
            return p;
        }

        internal static DbType ToDbType(Type type)
        {
            if (type == typeof(byte[]))
                return DbType.Binary;
            if (type == typeof(Guid))
                return DbType.Guid;
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: return DbType.Boolean;
                case TypeCode.Byte: return DbType.Byte;
                case TypeCode.Int16: return DbType.Int16;
                case TypeCode.Int32: return DbType.Int32;
                case TypeCode.Int64: return DbType.Int64;
                case TypeCode.Single: return DbType.Single;
                case TypeCode.Double: return DbType.Double;
                case TypeCode.Decimal: return DbType.Decimal;
                case TypeCode.DateTime: return DbType.DateTime;
                default: return DbType.String;
            }
        }
        #endregion
    }
}
