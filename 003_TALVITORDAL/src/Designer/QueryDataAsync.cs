/*
 * Runs one SQL Server query on a BackgroundWorker thread and hands the rows back as object arrays,
 * either in batches while reading or all at once when the worker ends. StartQueryExecution checks
 * the settings, resets the shared row list and flags, and starts Worker_DoWork. Worker_DoWork
 * opens the connection, reads rows, raises the chunk, cancel and error events, and releases the
 * reader and connection. Worker_RunWorkerCompleted then clears the running flag and raises
 * QueryCompleted with whatever rows are still in the list. CancelQuery only sets a flag that the
 * read loop polls, and the result table keeps the last column layout between runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Data;
using TALVITOR.DBUtility;
using TALVITOR.Utility;

namespace TALVITOR.DAL.Designer
{
    /// <summary>
    /// Provides the ability to execute a SQL query against SQL Server without blocking the User Interface
    /// </summary>
    public class QueryDataAsync : IDisposable
    {
        private bool Cancelled;
        private bool isRunning = false;

        private BackgroundWorker Worker;

        /// <summary>
        /// Occurs when the query execution is completed successfully
        /// </summary>
        public event QueryCompletedEventDelegate QueryCompleted;

        /// <summary>
        /// Occurs when the query execution fails with an error
        /// </summary>
        public event QueryErrorEventDelegate OnQueryError;

        /// <summary>
        /// Occurs when the query execution is cancelled by the user
        /// </summary>
        public event EventHandler QueryCancelled;

        /// <summary>
        /// Raised from the worker thread each time QueryChunkSize rows have been read, but only
        /// while ReturnDataInChunks is true.
        /// </summary>
        public event QueryChunkCompletedEventDelegate QueryChunkCompleted;

        private string ConnectionString;

        public string SQLString;

        /// <summary>
        /// The row counter is already one after the first row, so a value of zero or below never
        /// matches it; no chunk event then fires, and all rows arrive through QueryCompleted.
        /// </summary>
        public int QueryChunkSize;

        public bool ReturnDataInChunks;

        /// <summary>
        /// When true, the list passed to a chunk handler is emptied and reused afterwards, so a
        /// handler must copy any rows it wants to keep; when false, a fresh list is made and the
        /// handler's list stays intact.
        /// </summary>
        public bool ClearObjectsOnChunkCompleted;

        /// <summary>
        /// Shared by the read loop and its cleanup; each is set to null once released, so the
        /// finally block does not close it a second time.
        /// </summary>
        private SqlDataReader reader;
        private SqlConnection Connection;
        SqlCommand Command;

        /// <summary>
        /// Gets the current state of the transaction
        /// </summary>
        public bool IsRunning
        {
            get { return isRunning; }
        }

        /// <summary>
        /// Gets whether the transaction was cancelled
        /// </summary>
        public bool IsCancelled
        {
            get { return Cancelled; }
        }

        public QueryDataAsync(DatabaseType dbType)
        {
            // Only a SQL Server provider is accepted; any other provider throws before a
            // connection string is stored.
            if (PubConstant.GetDBProvider(dbType) == DBProviderEnum.SqlServer)
            {
                this.ConnectionString = PubConstant.GetConnectionString(dbType).Trim();
            }
            else
            {
                throw new Exception("数据库类型错误");
            }

            this.RepairConnectionString();
            // Defaults are batches of 100 rows, with chunking on and list reuse on.
            QueryChunkSize = 100;
            ReturnDataInChunks = true;
            ClearObjectsOnChunkCompleted = true;
        }

        public QueryDataAsync(string connectionString)
        {
            ConnectionString = connectionString;
            this.RepairConnectionString();
            QueryChunkSize = 100;
            ReturnDataInChunks = true;
            ClearObjectsOnChunkCompleted = true;
        }

        /// <summary>
        /// Appends an Application Name only when none is present, adding a separator first if
        /// needed. For example, "Server=a;Database=b" becomes "Server=a;Database=b;Application
        /// Name=DataPager;", while a string that already names an application is left unchanged.
        /// </summary>
        private void RepairConnectionString()
        {
            if (ConnectionString.IndexOf("Application Name", StringComparison.OrdinalIgnoreCase) == -1)
            {
                if (!ConnectionString.EndsWith(";"))
                {
                    ConnectionString += ";";
                }
                ConnectionString += "Application Name=DataPager;";
            }
        }

        /// <summary>
        /// Runs the query. 
        /// </summary>
        public void StartQueryExecution()
        {
            if (string.IsNullOrEmpty(ConnectionString))
            {
                throw new Exception("A connection string must be set");
            }

            if (string.IsNullOrEmpty(SQLString))
            {
                throw new Exception("A query must also be set");
            }

            // A cancelled run keeps the shared reader, connection and rows until its worker ends.
            if (Worker != null && Worker.IsBusy)
            {
                throw new Exception("A query is still running");
            }

            isRunning = true;
            Cancelled = false;
            // Each run starts with a new list, so a list held from an earlier run is not emptied
            // by this one.
            Results = new List<object[]>();
            try
            {
                Worker = new BackgroundWorker();
                Worker.WorkerSupportsCancellation = true;
                Worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Worker_RunWorkerCompleted);
                Worker.DoWork += new DoWorkEventHandler(Worker_DoWork);
                Worker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                // This catch only covers failures in starting the worker; errors during the query
                // itself are reported inside Worker_DoWork.
                if (OnQueryError != null)
                {
                    OnQueryError(this, new QueryErrorDelegate(ex));
                }
                isRunning = false;
                return;
            }
        }

        /// <summary>
        /// When the query completed
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">QueryArgs</param>
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs after DoWork ends whether the query finished, was cancelled or failed, so
            // QueryCompleted also fires after a cancel or an error, carrying the rows gathered
            // since the last chunk. BackgroundWorker raises this on the starting thread's
            // synchronization context when there is one.
            isRunning = false;
            if (QueryCompleted != null)
            {
                QueryCompleted(this, new QueryCompletedEventArgs(Results));
            }
        }

        List<object[]> Results;
        /// <summary>
        /// Holds only the column layout of the last result; rows are never added to it and go into
        /// Results instead.
        /// </summary>
        public volatile System.Data.DataTable tblResult;

        /// <summary>
        /// Query data
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Query Args</param>
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                Connection = new SqlConnection(ConnectionString);
                Connection.Open();
                Command = new SqlCommand(SQLString);
                Command.CommandTimeout = 300;
                Command.Connection = Connection;

                reader = Command.ExecuteReader();

                // The table is rebuilt whenever the column count, names or types change, so the
                // old schema is reused only for an identical result shape.
                if (SchemaDiffers(reader))
                {
                    if (tblResult != null)
                    {
                        tblResult.Dispose();
                    }
                    tblResult = new System.Data.DataTable();
                    using (System.Data.DataTable tblSchema = reader.GetSchemaTable())
                    {
                        if (tblSchema != null)
                        {
                            foreach (System.Data.DataRow row in tblSchema.Rows)
                            {
                                tblResult.Columns.Add(System.Convert.ToString(row["ColumnName"]), (System.Type)row["DataType"]);
                            }
                        }
                    }
                }

                // Counts rows since the last chunk event. For 250 rows with QueryChunkSize 100, it
                // reaches 100 twice, giving two chunk events of 100 rows each, and the remaining
                // 50 rows go out with QueryCompleted.
                int count = 0;

                while (reader.Read())
                {
                    // The flag is checked only after Read returns a row, so a cancel requested
                    // after the last row, or while ExecuteReader is still waiting, raises no
                    // QueryCancelled event.
                    if (Cancelled)
                    {
                        if (QueryCancelled != null)
                        {
                            QueryCancelled(this, EventArgs.Empty);
                        }
                        reader.Close();
                        reader.Dispose();
                        // Nulling the reader here, and the connection two lines below, makes the
                        // finally block skip both.
                        reader = null;
                        Connection.Close();
                        Connection = null;
                        isRunning = false;
                        break;
                    }

                    // Each row needs its own array because GetValues fills the array it is given;
                    // reusing one array would overwrite rows already stored in Results.
                    object[] values = new object[reader.FieldCount];
                    reader.GetValues(values);
                    Results.Add(values);

                    count++;

                    if (ReturnDataInChunks && count == QueryChunkSize)
                    {
                        if (!Cancelled && QueryChunkCompleted != null)
                        {
                            QueryChunkCompleted(this, new QueryCompletedEventArgs(Results));
                        }

                        count = 0;
                        if (ClearObjectsOnChunkCompleted)
                        {
                            Results.Clear();
                        }
                        else
                        {
                            Results = new List<object[]>();
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Failures while opening, executing or reading are reported here on the worker
                // thread; the finally block then releases the reader and connection.
                isRunning = false;
                if (OnQueryError != null)
                {
                    OnQueryError(this, new QueryErrorDelegate(ex));
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                    reader = null;
                }

                // The connection is closed and released here only if it is still open.
                if (Connection != null &&
                    Connection.State == ConnectionState.Open)
                {
                    Connection.Close();
                    Connection.Dispose();
                    Connection = null;
                }
            }
        }

        private bool SchemaDiffers(SqlDataReader r)
        {
            // A missing table or a different column count counts as a change. Otherwise each
            // column's name and type are compared in position order, with names compared
            // case-sensitively.
            if (tblResult == null || tblResult.Columns.Count != r.FieldCount)
                return true;
            for (int i = 0; i < r.FieldCount; i++)
            {
                if (tblResult.Columns[i].ColumnName != r.GetName(i) || tblResult.Columns[i].DataType != r.GetFieldType(i))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Cancels the query execution
        /// </summary>
        public void CancelQuery()
        {
            // Only sets the flag; the worker notices at its next row and then ends the run, and the
            // BackgroundWorker's own cancellation is not requested.
            Cancelled = true;
        }

        /// <summary>
        /// Disposes only the worker; a query still in progress is not cancelled by this call.
        /// </summary>
        public void Dispose()
        {
            if (Worker != null)
                Worker.Dispose();
        }
    }
}
