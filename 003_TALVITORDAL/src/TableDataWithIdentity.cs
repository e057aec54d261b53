/*
 * Wraps one table for saving its changes. The constructor builds a data adapter for the table,
 * takes the first select parameter's source column as the identity column, and fills a new data
 * set with that parameter set to 0. On SQL Server, each row the adapter writes raises a handler
 * that copies the database-generated key into inserted rows. When an exchange task exists and
 * needs exchange, the handler also records the row's change. Saves run inside a transaction that
 * is rolled back, with the error rethrown, on failure.
 */
#pragma warning disable 1591

namespace TALVITOR.DAL
{
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlClient;
    using TALVITOR.DBUtility;

    public class TableDataWithIdentity : TableData
    {
        #region Fields

        private DataExchangeTask _dalChange;

        private string _idColName;

        #endregion

        #region Properties

        public string IdentityColName
        {
            get
            {
                return _idColName;
            }
        }

        #endregion

        #region Constructors

        public TableDataWithIdentity(string tableName)
        {
            _tableName = tableName;
            _Init();
        }

        #endregion

        #region Methods

        /// <SUMMARY>
        /// 初始化参数
        /// </SUMMARY>
        private void _Init()
        {
            dataAdapter = CreateDataAdapter(_tableName, string.Empty, true);

            // The adapter must exist before this line, because the identity column is read from
            // its first select parameter.
            _idColName = (string)dataAdapter.SelectCommand.Parameters[0].SourceColumn;
            dataAdapter.SelectCommand.Parameters[0].Value = 0;

            dataSet = new DataSet();
            FillDataSet();

            // Only SQL Server adapters get the handler that back-fills identities and records
            // exchange tasks.
            if (_conn.DBProvider == DBProviderEnum.SqlServer)
            {
                ((SqlDataAdapter)dataAdapter).RowUpdated += new SqlRowUpdatedEventHandler(OnRowUpdated);
            }
            // When no upload item is found, _dalChange stays null, and both exchange paths below
            // return early.
            if (DataExchangeTask.CheckHadUploadItem())
            {
                _dalChange = new DataExchangeTask(_conn, _tableName);
            }
        }

        /// <SUMMARY>
        /// 行更新后回填标识列，并登记数据交换任务
        /// </SUMMARY>
        private void OnRowUpdated(object sender, SqlRowUpdatedEventArgs e)
        {
            // A row that failed to save gets neither a key back-fill nor an exchange record.
            if (e.Row.HasErrors)
            {
                return;
            }

            if (e.StatementType == StatementType.Insert)
            {
                // @@IDENTITY is read on the same connection right after the insert, inside the
                // RowUpdated event, so it returns the key just generated for this row. Without
                // this the row keeps its client-side key.
                object oId = ExecuteScalar("SELECT @@IDENTITY");
                if (oId != null && oId != System.DBNull.Value)
                {
                    e.Row[_idColName] = oId;
                }
            }

            if (_dalChange == null)
            {
                return;
            }

            if (!_dalChange.NeedExchange)
            {
                return;
            }

            // The statement type maps to a row state, and any other statement type records
            // nothing.
            if (e.StatementType == StatementType.Insert)
            {
                //增加实施交换任务
                _dalChange.CreateNewExchangeTask(e.Row, DataRowState.Added);
            }
            else if (e.StatementType == StatementType.Update)
            {
                _dalChange.CreateNewExchangeTask(e.Row, DataRowState.Modified);
            }
            else if (e.StatementType == StatementType.Delete)
            {
                _dalChange.CreateNewExchangeTask(e.Row, DataRowState.Deleted);
            }
        }

        /// <SUMMARY>
        /// 保存数据到数据库，并更新DataSet
        /// </SUMMARY>
        /// <PARAM name="dataTable">DataTable</PARAM>
        public override void UpdateDataSet(DataTable dataTable)
        {
            // With no pending changes, no transaction is opened.
            if (dataTable.GetChanges() == null)
            {
                return;
            }

            // The transaction spans the whole base update, so a failure on any row rolls back
            // every row written in this call.
            this.BeginTran();

            try
            {
                base.UpdateDataSet(dataTable);

                this.CommitTran();
            }
            catch
            {
                this.RollbackTran();
                throw;
            }
        }

        /// <summary>
        /// Records a whole table of changes, behind the same null and NeedExchange guards as the
        /// row handler.
        /// </summary>
        protected void CreateNewExchangeTask(DataTable tblchange)
        {
            if (_dalChange == null)
            {
                return;
            }

            if (_dalChange.NeedExchange)
            {
                _dalChange.CreateNewExchangeTask(tblchange);
            }
        }

        public void ClearDataSet()
        {
            // Clear removes the rows but keeps each table's schema; RowMain is reset so it no
            // longer refers to a removed row.
            foreach (DataTable dt in dataSet.Tables)
            {
                dt.Clear();
            }
            this.RowMain = null;
        }

        #endregion
    }
}

#pragma warning restore 1591
