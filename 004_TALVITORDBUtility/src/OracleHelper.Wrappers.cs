/*
 * Thin adapters that take most arguments as object, cast them to the concrete ADO.NET, Oracle
 * client, string or collection type, and then do one member access, call or assignment, so callers
 * holding only object values can drive OracleHelper. Many forward to OracleHelper's own typed
 * members (ExecuteNonQuery, ExecuteDataset, ExecuteDataTable, ExecuteReader, ExecuteScalar,
 * FillDataset, ExecuteSql, CreateDataAdapter, AttachParameters, AssignParameterValues,
 * ConvertToOracleType), and the cast decides which overload runs. Others reach
 * OracleHelperParameterCache, OracleDataAdapterCache, PubConstant or ExceptionHelper. No method
 * keeps state of its own; any state lives in the objects passed in or behind those helpers. A
 * wrong argument type throws InvalidCastException, and a null reference passes the cast but throws
 * once a member is used on it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.OracleClient;
using System.Text;
using System.Text.RegularExpressions;
using TALVITOR.Utility;

namespace TALVITOR.DBUtility
{
    /// <summary>
    /// OracleHelper类
    /// </summary>	
    public sealed partial class OracleHelper
    {
        /// <summary>
        /// The argument must be an OracleCommand, not just any DbCommand, and the
        /// OracleParameterCollection comes back typed as object.
        /// </summary>
        internal static object GetCommandParameters(object command)
        {
            return ((OracleCommand)command).Parameters;
        }

        /// <summary>
        /// OracleParameterCollection.Add returns the same parameter it was given, so the caller can
        /// keep working with the returned value.
        /// </summary>
        internal static object AddParameterToCollection(object parameters, object parameter)
        {
            return ((OracleParameterCollection)parameters).Add((OracleParameter)parameter);
        }

        /// <summary>
        /// Accepts any DbParameter, not only OracleParameter, because ParameterName is declared on
        /// the base class.
        /// </summary>
        internal static object GetParameterName(object parameter)
        {
            return ((DbParameter)parameter).ParameterName;
        }

        /// <summary>
        /// A null value passes the string cast and then throws NullReferenceException on Length.
        /// </summary>
        internal static int GetStringLength(object value)
        {
            return ((string)value).Length;
        }

        /// <summary>
        /// arg0 and arg1 fill {0} and {1} in the format; a null format throws
        /// ArgumentNullException, while a null arg is written as empty text.
        /// </summary>
        internal static object FormatString(object format, object arg0, object arg1)
        {
            return string.Format((string)format, arg0, arg1);
        }

        internal static object GetRowTable(object row)
        {
            return ((DataRow)row).Table;
        }

        internal static object GetTableColumns(object table)
        {
            return ((DataTable)table).Columns;
        }

        /// <summary>
        /// startIndex may equal the length and gives an empty string, e.g. "abc" from 3 gives ""; a
        /// larger index throws ArgumentOutOfRangeException.
        /// </summary>
        internal static object SubstringFrom(object value, int startIndex)
        {
            return ((string)value).Substring(startIndex);
        }

        /// <summary>
        /// Returns -1 instead of throwing when no column has that name, so a caller can test for a
        /// column before reading it with GetRowValueByColumn.
        /// </summary>
        internal static int GetColumnIndex(object columns, object columnName)
        {
            return ((DataColumnCollection)columns).IndexOf((string)columnName);
        }

        /// <summary>
        /// Unlike GetColumnIndex, the indexer throws ArgumentException for a missing column; a
        /// database null comes back as DBNull.Value, not null.
        /// </summary>
        internal static object GetRowValueByColumn(object row, object columnName)
        {
            return ((DataRow)row)[(string)columnName];
        }

        /// <summary>
        /// Read through IDataParameter so a parameter of any provider works; after execution this
        /// also exposes output and return values.
        /// </summary>
        internal static object GetParameterValue(object parameter)
        {
            return ((IDataParameter)parameter).Value;
        }

        /// <summary>
        /// Lets a caller check the state before OpenConnection, since opening a connection that is
        /// already open throws InvalidOperationException.
        /// </summary>
        internal static ConnectionState GetConnectionState(object connection)
        {
            return ((DbConnection)connection).State;
        }

        internal static void OpenConnection(object connection)
        {
            ((DbConnection)connection).Open();
        }

        /// <summary>
        /// OracleCommand.Connection is typed as OracleConnection, so a connection of another
        /// provider fails this cast.
        /// </summary>
        internal static void SetCommandConnection(object command, object connection)
        {
            ((OracleCommand)command).Connection = (OracleConnection)connection;
        }

        internal static void SetCommandText(object command, object commandText)
        {
            ((DbCommand)command).CommandText = (string)commandText;
        }

        /// <summary>
        /// Lets a caller holding only a transaction reach its connection, for example to pass it to
        /// SetCommandConnection.
        /// </summary>
        internal static object GetTransactionConnection(object transaction)
        {
            return ((OracleTransaction)transaction).Connection;
        }

        /// <summary>
        /// Runs the command inside this transaction; the transaction is meant to belong to the
        /// command's connection.
        /// </summary>
        internal static void SetCommandTransaction(object command, object transaction)
        {
            ((OracleCommand)command).Transaction = (OracleTransaction)transaction;
        }

        internal static void SetCommandType(object command, CommandType commandType)
        {
            ((DbCommand)command).CommandType = commandType;
        }

        /// <summary>
        /// Bridges to the typed AttachParameters; the second argument must be an OracleParameter
        /// array, and a null reference passes the cast as null.
        /// </summary>
        internal static void AttachParametersToCommand(object command, object commandParameters)
        {
            AttachParameters((OracleCommand)command, (OracleParameter[])commandParameters);
        }

        /// <summary>
        /// Works for any IDisposable, such as commands, connections, readers or adapters.
        /// </summary>
        internal static void DisposeResource(object resource)
        {
            ((IDisposable)resource).Dispose();
        }

        /// <summary>
        /// Casts both arguments to string and asks OracleHelperParameterCache for the parameter set
        /// stored under that connection string and procedure name.
        /// </summary>
        internal static object GetCachedSpParameters(object connectionString, object spName)
        {
            return OracleHelperParameterCache.GetSpParameterSet((string)connectionString, (string)spName);
        }

        /// <summary>
        /// The string cast selects the ExecuteNonQuery overload that takes a connection string; the
        /// connection and transaction variants below pick theirs by casting to OracleConnection or
        /// OracleTransaction.
        /// </summary>
        internal static int ExecuteNonQueryByText(object connectionString, CommandType commandType, object commandText)
        {
            return ExecuteNonQuery((string)connectionString, commandType, (string)commandText);
        }

        /// <summary>
        /// Executes the command as already configured, on whatever connection and transaction it
        /// carries, and returns the provider's affected-row count.
        /// </summary>
        internal static int ExecuteCommandNonQuery(object command)
        {
            return ((DbCommand)command).ExecuteNonQuery();
        }

        /// <summary>
        /// Removes every parameter so the command can be reused with a new set.
        /// </summary>
        internal static void ClearParameters(object parameters)
        {
            ((DbParameterCollection)parameters).Clear();
        }

        /// <summary>
        /// Close on a DbConnection may be called more than once without raising an error.
        /// </summary>
        internal static void CloseConnection(object connection)
        {
            ((DbConnection)connection).Close();
        }

        /// <summary>
        /// The value is in seconds; zero means the command waits without limit.
        /// </summary>
        internal static void SetCommandTimeout(object command, int commandTimeout)
        {
            ((DbCommand)command).CommandTimeout = commandTimeout;
        }

        /// <summary>
        /// Makes the same OracleHelperParameterCache.GetSpParameterSet call as
        /// GetCachedSpParameters, with first as the connection string and second as the procedure
        /// name.
        /// </summary>
        internal static object GetSpParameterSetFromObjects(object first, object second)
        {
            return OracleHelperParameterCache.GetSpParameterSet((string)first, (string)second);
        }

        /// <summary>
        /// Casting to OracleConnection picks the ExecuteNonQuery overload that runs on a connection
        /// the caller supplies.
        /// </summary>
        internal static int ExecuteNonQueryOnConnection(object connection, CommandType commandType, object commandText)
        {
            return ExecuteNonQuery((OracleConnection)connection, commandType, (string)commandText);
        }

        /// <summary>
        /// Casting to OracleTransaction picks the ExecuteNonQuery overload that runs inside that
        /// transaction.
        /// </summary>
        internal static int ExecuteNonQueryOnTransaction(object transaction, CommandType commandType, object commandText)
        {
            return ExecuteNonQuery((OracleTransaction)transaction, commandType, (string)commandText);
        }

        /// <summary>
        /// Same forwarding pattern for ExecuteDataset; the typed result comes back boxed as object.
        /// </summary>
        internal static object ExecuteDatasetByText(object connectionString, CommandType commandType, object commandText)
        {
            return ExecuteDataset((string)connectionString, commandType, (string)commandText);
        }

        /// <summary>
        /// Fill returns the number of rows added or refreshed, not the number of tables filled.
        /// </summary>
        internal static int FillDataSet(object adapter, object dataSet)
        {
            return ((DataAdapter)adapter).Fill((DataSet)dataSet);
        }

        internal static object ExecuteDatasetOnConnection(object connection, CommandType commandType, object commandText)
        {
            return ExecuteDataset((OracleConnection)connection, commandType, (string)commandText);
        }

        internal static object ExecuteDatasetOnTransaction(object transaction, CommandType commandType, object commandText)
        {
            return ExecuteDataset((OracleTransaction)transaction, commandType, (string)commandText);
        }

        /// <summary>
        /// Same forwarding pattern for ExecuteDataTable, selected by the connection-string cast.
        /// </summary>
        internal static object ExecuteDataTableByText(object connectionString, CommandType commandType, object commandText)
        {
            return ExecuteDataTable((string)connectionString, commandType, (string)commandText);
        }

        /// <summary>
        /// Uses DbDataAdapter because Fill(DataTable) is declared there, while FillDataSet only
        /// needs DataAdapter.
        /// </summary>
        internal static int FillDataTable(object adapter, object table)
        {
            return ((DbDataAdapter)adapter).Fill((DataTable)table);
        }

        internal static object ExecuteDataTableOnConnection(object connection, CommandType commandType, object commandText)
        {
            return ExecuteDataTable((OracleConnection)connection, commandType, (string)commandText);
        }

        internal static object ExecuteDataTableOnTransaction(object transaction, CommandType commandType, object commandText)
        {
            return ExecuteDataTable((OracleTransaction)transaction, commandType, (string)commandText);
        }

        /// <summary>
        /// Without a CommandBehavior the connection stays open after the reader closes, so whoever
        /// opened it must close it.
        /// </summary>
        internal static object ExecuteCommandReader(object command)
        {
            return ((OracleCommand)command).ExecuteReader();
        }

        /// <summary>
        /// With CommandBehavior.CloseConnection, closing the reader also closes its connection.
        /// </summary>
        internal static object ExecuteCommandReaderWithBehavior(object command, CommandBehavior behavior)
        {
            return ((OracleCommand)command).ExecuteReader(behavior);
        }

        /// <summary>
        /// The enumerator is driven with MoveEnumeratorNext and read with GetEnumeratorCurrent.
        /// </summary>
        internal static object GetParameterEnumerator(object parameters)
        {
            return ((DbParameterCollection)parameters).GetEnumerator();
        }

        /// <summary>
        /// Current is only meaningful after MoveEnumeratorNext has returned true.
        /// </summary>
        internal static object GetEnumeratorCurrent(object enumerator)
        {
            return ((IEnumerator)enumerator).Current;
        }

        /// <summary>
        /// Returns false once the collection is exhausted, which ends the caller's loop.
        /// </summary>
        internal static bool MoveEnumeratorNext(object enumerator)
        {
            return ((IEnumerator)enumerator).MoveNext();
        }

        private static object ExecuteReaderInternal(object connection, object transaction, CommandType commandType, object commandText, object commandParameters, OracleConnectionOwnership connectionOwnership)
        {
            // Hands all six values to the typed ExecuteReader; a null transaction or parameter
            // array passes its cast as null, and the ownership value tells that overload who owns
            // the connection.
            return ExecuteReader((OracleConnection)connection, (OracleTransaction)transaction, commandType, (string)commandText, (OracleParameter[])commandParameters, connectionOwnership);
        }

        internal static object ExecuteReaderByText(object connectionString, CommandType commandType, object commandText)
        {
            // Reader variant chosen by the connection-string cast.
            return ExecuteReader((string)connectionString, commandType, (string)commandText);
        }

        internal static object ExecuteReaderOnConnection(object connection, CommandType commandType, object commandText)
        {
            return ExecuteReader((OracleConnection)connection, commandType, (string)commandText);
        }

        internal static object ExecuteReaderOnTransaction(object transaction, CommandType commandType, object commandText)
        {
            return ExecuteReader((OracleTransaction)transaction, commandType, (string)commandText);
        }

        /// <summary>
        /// Scalar variant chosen by the connection-string cast; the connection and transaction
        /// variants follow below.
        /// </summary>
        internal static object ExecuteScalarByText(object connectionString, CommandType commandType, object commandText)
        {
            return ExecuteScalar((string)connectionString, commandType, (string)commandText);
        }

        internal static object ExecuteCommandScalar(object command)
        {
            // Returns the first column of the first row, null when there are no rows, and
            // DBNull.Value when that cell is a database null.
            return ((DbCommand)command).ExecuteScalar();
        }

        internal static object ExecuteScalarOnConnection(object connection, CommandType commandType, object commandText)
        {
            return ExecuteScalar((OracleConnection)connection, commandType, (string)commandText);
        }

        internal static object ExecuteScalarOnTransaction(object transaction, CommandType commandType, object commandText)
        {
            return ExecuteScalar((OracleTransaction)transaction, commandType, (string)commandText);
        }

        /// <summary>
        /// The SQL text comes first and the connection string second, the reverse of the other
        /// forwarding methods, followed by the timeout.
        /// </summary>
        internal static void ExecuteSqlWithTimeout(object sqlString, object connectionString, int commandTimeout)
        {
            ExecuteSql((string)sqlString, (string)connectionString, commandTimeout);
        }

        internal static object SplitByRegex(object regex, object input)
        {
            // When the pattern never matches, the result is a one-element array holding the whole
            // input.
            return ((Regex)regex).Split((string)input);
        }

        internal static object TrimString(object value)
        {
            // Strips leading and trailing white space only, not inner spaces.
            return ((string)value).Trim();
        }

        internal static bool IsNotEqualString(object left, object right)
        {
            // Casting both sides to string makes != compare text ordinally and case-sensitively;
            // on plain object operands it would compare references. Two nulls count as equal.
            return (string)left != (string)right;
        }

        internal static object SubstringRange(object value, int startIndex, int length)
        {
            // Throws ArgumentOutOfRangeException when startIndex plus length exceeds the length,
            // e.g. "abc" with 1 and 3.
            return ((string)value).Substring(startIndex, length);
        }

        internal static object GetConnectionString()
        {
            // Reads PubConstant.ConnectionString on every call rather than keeping a copy.
            return PubConstant.ConnectionString;
        }

        internal static bool IsEqualString(object left, object right)
        {
            // String equality by value, ordinal and case-sensitive, e.g. "ABC" and "abc" differ.
            return (string)left == (string)right;
        }

        internal static void ChangeConnectionDatabase(object connection, object databaseName)
        {
            ((DbConnection)connection).ChangeDatabase((string)databaseName);
        }

        internal static bool EqualsWithComparison(object left, object right, StringComparison comparisonType)
        {
            // Unlike IsEqualString, the comparison type can ignore case, e.g. OrdinalIgnoreCase
            // makes "ABC" equal "abc"; a null left value throws NullReferenceException.
            return ((string)left).Equals((string)right, comparisonType);
        }

        internal static object BeginOracleTransaction(object connection)
        {
            // The connection must already be open; the transaction is finished with
            // CommitTransaction or RollbackTransaction.
            return ((OracleConnection)connection).BeginTransaction();
        }

        /// <summary>
        /// After a commit the transaction object cannot be committed or rolled back again.
        /// </summary>
        internal static void CommitTransaction(object transaction)
        {
            ((DbTransaction)transaction).Commit();
        }

        internal static void RollbackTransaction(object transaction)
        {
            ((DbTransaction)transaction).Rollback();
        }

        /// <summary>
        /// Takes Component-derived objects such as commands and data adapters.
        /// </summary>
        internal static void DisposeComponent(object component)
        {
            ((Component)component).Dispose();
        }

        internal static void FillDatasetOnConnection(object connection, CommandType commandType, object commandText, object dataSet, object tableNames)
        {
            // tableNames becomes a string array passed to the typed FillDataset; a null array
            // passes the cast as null.
            FillDataset((OracleConnection)connection, commandType, (string)commandText, (DataSet)dataSet, (string[])tableNames);
        }

        internal static void FillDatasetOnTransaction(object transaction, CommandType commandType, object commandText, object dataSet, object tableNames)
        {
            FillDataset((OracleTransaction)transaction, commandType, (string)commandText, (DataSet)dataSet, (string[])tableNames);
        }

        internal static object GetTableMappings(object adapter)
        {
            // TableMappings map a source table name returned by the adapter to a DataSet table
            // name.
            return ((DataAdapter)adapter).TableMappings;
        }

        internal static object AddTableMapping(object tableMappings, object sourceTable, object dataSetTable)
        {
            // Add returns the new mapping, e.g. mapping "Table" to "Orders" makes Fill put the
            // first result into a table named Orders.
            return ((DataTableMappingCollection)tableMappings).Add((string)sourceTable, (string)dataSetTable);
        }

        internal static object ConcatStrings(object first, object second)
        {
            // Null parts are treated as empty strings, so "a" and null give "a".
            return string.Concat((string)first, (string)second);
        }

        /// <summary>
        /// Update runs this command for rows in the Modified state.
        /// </summary>
        internal static void SetUpdateCommand(object adapter, object command)
        {
            ((OracleDataAdapter)adapter).UpdateCommand = (OracleCommand)command;
        }

        /// <summary>
        /// Update runs this command for rows in the Added state.
        /// </summary>
        internal static void SetInsertCommand(object adapter, object command)
        {
            ((OracleDataAdapter)adapter).InsertCommand = (OracleCommand)command;
        }

        /// <summary>
        /// Update runs this command for rows in the Deleted state.
        /// </summary>
        internal static void SetDeleteCommand(object adapter, object command)
        {
            ((OracleDataAdapter)adapter).DeleteCommand = (OracleCommand)command;
        }

        internal static int UpdateDataSet(object adapter, object dataSet, object tableName)
        {
            // Sends pending changes of the named table through the insert, update and delete
            // commands and returns the number of rows successfully updated.
            return ((DbDataAdapter)adapter).Update((DataSet)dataSet, (string)tableName);
        }

        internal static object HandleOracleException(object exception)
        {
            // Passes the exception to ExceptionHelper.DoOracleException and returns its result as
            // object; the argument must be an OracleException.
            return ExceptionHelper.DoOracleException((OracleException)exception);
        }

        internal static object GetCommandTransaction(object command)
        {
            return ((OracleCommand)command).Transaction;
        }

        /// <summary>
        /// AcceptChanges marks every row unchanged, so a later Update sends nothing for them; it
        /// belongs after the changes have been saved.
        /// </summary>
        internal static void AcceptDataSetChanges(object dataSet)
        {
            ((DataSet)dataSet).AcceptChanges();
        }

        internal static object GetSelectCommand(object adapter)
        {
            return ((OracleDataAdapter)adapter).SelectCommand;
        }

        internal static void SetTableName(object table, object tableName)
        {
            ((DataTable)table).TableName = (string)tableName;
        }

        internal static int UpdateDataTable(object adapter, object table)
        {
            // Same as UpdateDataSet but for a single DataTable, which needs no table name.
            return ((DbDataAdapter)adapter).Update((DataTable)table);
        }

        internal static void AcceptDataTableChanges(object table)
        {
            ((DataTable)table).AcceptChanges();
        }

        /// <summary>
        /// SourceColumn names the DataTable column whose value Update copies into this parameter
        /// for each row.
        /// </summary>
        internal static void SetParameterSourceColumn(object parameter, object sourceColumn)
        {
            ((DbParameter)parameter).SourceColumn = (string)sourceColumn;
        }

        internal static object GetDatabaseName(object connection)
        {
            return ((DbConnection)connection).Database;
        }

        internal static object ConcatStringArray(object values)
        {
            // Joins all elements with no separator; null elements count as empty.
            return string.Concat((string[])values);
        }

        internal static object LookupCachedDataAdapter(object first, object second)
        {
            // Casts both keys to string and asks OracleDataAdapterCache for a stored adapter;
            // StoreCachedDataAdapter stores under the same two keys.
            return OracleDataAdapterCache.GetCachedDataAdapter((string)first, (string)second);
        }

        internal static object ConcatThreeStrings(object first, object second, object third)
        {
            return string.Concat((string)first, (string)second, (string)third);
        }

        internal static object GetReaderSchemaTable(object reader)
        {
            // The schema table holds one row per result column describing that column.
            return ((DbDataReader)reader).GetSchemaTable();
        }

        internal static void CloseReader(object reader)
        {
            ((DbDataReader)reader).Close();
        }

        /// <summary>
        /// first is the schema table and second the filter field; fillIdentityCol and
        /// allowUpdatePrimaryKey are passed unchanged to the typed CreateDataAdapter.
        /// </summary>
        internal static object CreateDataAdapter(object first, object second, bool fillIdentityCol, bool allowUpdatePrimaryKey)
        {
            return CreateDataAdapter((DataTable)first, (string)second, fillIdentityCol, allowUpdatePrimaryKey);
        }

        internal static void StoreCachedDataAdapter(object first, object second, object adapter)
        {
            OracleDataAdapterCache.SetCacheDataAdapter((string)first, (string)second, (OracleDataAdapter)adapter);
        }

        internal static object GetUpdateCommand(object adapter)
        {
            return ((OracleDataAdapter)adapter).UpdateCommand;
        }

        internal static object GetInsertCommand(object adapter)
        {
            return ((OracleDataAdapter)adapter).InsertCommand;
        }

        internal static object GetDeleteCommand(object adapter)
        {
            return ((OracleDataAdapter)adapter).DeleteCommand;
        }

        internal static object GetTableName(object table)
        {
            return ((DataTable)table).TableName;
        }

        internal static object GetTableRows(object table)
        {
            return ((DataTable)table).Rows;
        }

        /// <summary>
        /// Accepts DataRowCollection as well as DataColumnCollection, since both derive from
        /// InternalDataCollectionBase.
        /// </summary>
        internal static object GetCollectionEnumerator(object collection)
        {
            return ((InternalDataCollectionBase)collection).GetEnumerator();
        }

        internal static OracleType ConvertToOracleDbType(object value)
        {
            // Forwards to ConvertToOracleType, which maps the value to an OracleType.
            return ConvertToOracleType(value);
        }

        internal static object ToLowerString(object value)
        {
            // Uses the current culture's casing rules.
            return ((string)value).ToLower();
        }

        internal static object AddTypedParameter(object parameters, object parameterName, OracleType oracleType, int size, object sourceColumn)
        {
            // Creates a parameter with the given name, OracleType, size and bound source column,
            // adds it, and returns the new parameter.
            return ((OracleParameterCollection)parameters).Add((string)parameterName, oracleType, size, (string)sourceColumn);
        }

        internal static int GetBuilderLength(object builder)
        {
            return ((StringBuilder)builder).Length;
        }

        internal static object AppendToBuilder(object builder, object value)
        {
            // Append returns the same builder, so calls can be chained on the result.
            return ((StringBuilder)builder).Append((string)value);
        }

        internal static int GetListCount(object list)
        {
            // The cast only accepts a List<int>; other list types throw InvalidCastException.
            return ((List<int>)list).Count;
        }

        internal static object ConcatFourStrings(object first, object second, object third, object fourth)
        {
            return string.Concat((string)first, (string)second, (string)third, (string)fourth);
        }

        internal static object GetRowAt(object rows, int index)
        {
            // The index is zero-based and must lie between 0 and Count-1.
            return ((DataRowCollection)rows)[index];
        }

        /// <summary>
        /// SourceVersion picks which row values Update reads, e.g. Original for the key in an
        /// update or delete condition and Current for new values.
        /// </summary>
        internal static void SetParameterSourceVersion(object parameter, DataRowVersion sourceVersion)
        {
            ((DbParameter)parameter).SourceVersion = sourceVersion;
        }

        internal static void SetSelectCommand(object adapter, object command)
        {
            ((OracleDataAdapter)adapter).SelectCommand = (OracleCommand)command;
        }

        internal static object GetRowItemArray(object row)
        {
            // ItemArray returns a new array, so changing its elements does not change the row.
            return ((DataRow)row).ItemArray;
        }

        /// <summary>
        /// Values are taken from the row's columns by parameter name, so the row needs a column
        /// for each parameter it should fill.
        /// </summary>
        internal static void ApplyParameterValues(object commandParameters, object values)
        {
            AssignParameterValues((OracleParameter[])commandParameters, (DataRow)values);
        }

        /// <summary>
        /// This enum is used to indicate whether the oracleConnection was provided by the caller, or created by OracleHelper, so that
        /// we can set the appropriate CommandBehavior when calling ExecuteReader()
        /// </summary>
        private enum OracleConnectionOwnership
        {
            /// <summary>Connection is owned and managed by OracleHelper</summary>
            Internal,
            /// <summary>Connection is owned and managed by the caller</summary>
            External
        }
    }
}
