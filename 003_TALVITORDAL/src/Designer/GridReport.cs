/*
 * Loads, edits and saves grid report print templates, each made of one main row and its item rows,
 * held as two tables of a shared DataSet and filled by two data adapters. The constructor builds
 * the adapters and loads report 0, then keys the item table by item code so FindItemRow can look
 * rows up. LoadReport refills both tables for one report id and, when the main row names a query,
 * also loads that query's source items keyed by name. Update, add, copy and delete each run inside
 * their own transaction, roll back on any exception and rethrow. They queue a data exchange task
 * only when that task object exists and reports it needs one. The SQL Server and Access paths
 * differ in boolean literals, in how the new id is read and in how item rows are copied.
 */
using System;
using System.Data;
using System.Data.Common;
using TALVITOR.DBUtility;
using TALVITOR.Utility;
using TALVITOR.Entity;

namespace TALVITOR.DAL.Designer
{
    public class GridReport : TableData
    {
        /// <summary>
        /// Adapter for the item table; its select command takes the report id as its first
        /// parameter, which LoadReport sets before each fill.
        /// </summary>
        DbDataAdapter _daItem;
        /// <summary>
        /// Stays null unless CheckHadUploadItem returned true during construction, so every use
        /// checks for null first.
        /// </summary>
        DataExchangeTask _dalChange;

        public DataTable TblMain { get { return _tblMain; } }
        public DataTable TblItem { get { return _tblItem; } }
        public DataTable TblSourceVoucherItem { get { return _tblSourceVoucherItem; } }
        /// <summary>
        /// These two fields point at tables inside dataSet and stay the same objects across
        /// LoadReport calls, because LoadReport clears and refills rather than creating a new
        /// DataSet.
        /// </summary>
        DataTable _tblMain;
        DataTable _tblItem;
        DataTable _tblSourceVoucherItem;
        /// <summary>
        /// Query id read from the first main row; LoadReport sets it to 0 when no main row is
        /// loaded.
        /// </summary>
        int _qryid;

        /// <summary>
        /// 表格报表打印模版设计(业务数据库)
        /// </summary>
        public GridReport()
        {
            _Init();
        }

        void _Init()
        {
            bool hadOpened = false;
            // The result of Open is kept so that the finally block closes the connection only when
            // Open returned true.
            hadOpened = _conn.Open();

            try
            {
                dataAdapter = this.CreateDataAdapter(DALRptConsant.RptMainTableName, string.Empty, false);
                _daItem = this.CreateDataAdapter(DALRptConsant.RptItemTableName, DALRptConsant.RptId, false);
                dataSet = new DataSet();
                // This first load runs before _tblMain is assigned, so LoadReport sees null, skips
                // the query branch and sets _qryid to 0; its fills also create the named tables in
                // dataSet.
                this.LoadReport(0);
                if (DataExchangeTask.CheckHadUploadItem())
                    this._dalChange = new DataExchangeTask(this._conn, DALRptConsant.RptMainTableName);
            }
            catch
            {
                throw;
            }
            finally
            {
                if (hadOpened)
                    _conn.Close();
            }
            // The fields are taken from dataSet only after the first fill, because the fill is
            // what adds these tables.
            _tblMain = dataSet.Tables[DALRptConsant.RptMainTableName];
            _tblItem = dataSet.Tables[DALRptConsant.RptItemTableName];
            // Keying by item code lets Rows.Find work in FindItemRow; later fills that bring two
            // rows with the same code would break this key.
            _tblItem.PrimaryKey = new DataColumn[] { _tblItem.Columns[DALRptConsant.RptItemCode] };
        }

        public DataRow FindItemRow(string itemCode)
        {
            // Returns null when no loaded item row has this code.
            return _tblItem.Rows.Find(itemCode);
        }

        public string GetVoucherItemCode(string itemName, string section)
        {
            // Returns an empty string, not null, when no row matches this name. The source items
            // of a query have no sections, so only the name is looked up.
            DataRow dr = _tblSourceVoucherItem.Rows.Find(itemName) as DataRow;
            if (dr == null)
                return string.Empty;
            else
                return dr[DALRptConsant.RptItemCode].ToString();
        }

        public void LoadReport(long rptId)
        {
            // Clear empties the rows of every table but keeps the tables and their primary keys,
            // so the fills below reuse them.
            dataSet.Clear();

            dataAdapter.SelectCommand.Parameters[0].Value = rptId;
            _daItem.SelectCommand.Parameters[0].Value = rptId;

            dataAdapter.Fill(dataSet, DALRptConsant.RptMainTableName);
            _daItem.Fill(dataSet, DALRptConsant.RptItemTableName);
            // Example: a main row whose query id is 5 sets _qryid to 5 and loads the source items
            // with 5 in place of the @RTP_ID marker. With query id 0, _tblSourceVoucherItem keeps
            // whatever it held before.
            if (_tblMain != null && _tblMain.Rows.Count > 0)
            {
                _qryid = TypeConvert.ToInt(_tblMain.Rows[0][DALRptConsant.RptQueryId]);
                if (_qryid > 0)
                {
                    TypeConvert.ToString(ExecuteScalar(DALRptConsant.SelectRptqueryLen.Replace("@RTP_ID", _qryid.ToString())));
                    // The query id is put into the SQL as text in place of the @RTP_ID marker, not
                    // bound as a parameter.
                    _tblSourceVoucherItem = this.ExecuteTable(DALRptConsant.SelectRptItemSql.Replace("@RTP_ID", _qryid.ToString()));
                    // The primary key is added only if the returned table has none, so that
                    // GetVoucherItemCode can use Rows.Find by item name.
                    if (_tblSourceVoucherItem.PrimaryKey.Length == 0)
                        _tblSourceVoucherItem.PrimaryKey = new DataColumn[] { _tblSourceVoucherItem.Columns[DALRptConsant.SourceItemName] };
                }
            }
            else
                _qryid = 0;
        }


        public void UpdateData()
        {
            // Main changes are written before item changes, and both fall in one transaction.
            this.BeginTran();
            try
            {
                this.UpdateDataTable(dataAdapter, _tblMain, DALRptConsant.RptMainTableName);
                this.UpdateDataTable(_daItem, _tblItem, DALRptConsant.RptItemTableName);
                // If the save left the first main row Unchanged, it is marked Modified before
                // _tblMain is handed to the exchange task. With no main row loaded, Rows[0] throws
                // and the transaction is rolled back.
                if (_tblMain.Rows[0].RowState == DataRowState.Unchanged)
                    _tblMain.Rows[0].SetModified();
                if (this._dalChange != null && this._dalChange.NeedExchange)
                    this._dalChange.CreateNewExchangeTask(_tblMain);
                this.CommitTran();
            }
            catch (System.Data.SqlClient.SqlException E)
            {
                this.RollbackTran();
                throw TALVITOR.DBUtility.ExceptionHelper.DoSqlException(E);
            }
            catch
            {
                this.RollbackTran();
                throw;
            }
        }


        public void DeletePrintModule(long rptId)
        {
            // Ids below 10000 are rejected before any transaction is opened.
            if (rptId < 10000)
                throw new Exception("临时打印模版内定义 ：不允许删除");
            this.BeginTran();

            //删除
            try
            {
                // The exchange task is queued before the rows are deleted, inside the same
                // transaction, so a failed delete also discards it.
                if (this._dalChange != null && this._dalChange.NeedExchange)
                    this._dalChange.CreateNewExchangeTask(rptId.ToString(), DataActionEnum.Delete, true);
                ExecuteNonQuery("DELETE FROM SysRptQuerys WHERE RTP_ID=" + rptId.ToString());
                ExecuteNonQuery("DELETE FROM SysRptItem WHERE RTP_ID=" + rptId.ToString());
                this.CommitTran();
            }
            catch
            {
                this.RollbackTran();
                throw;
            }

        }

        public long AddPrintModule(string cardCode, string repeortName, string appName,
            string moduleName, bool isDefault, bool needPageSum, bool needSum, string pageSumCaption, int sumHeight,
            bool defaultFont, string fontFamily, string sideText)
        {
            // An empty card code throws here, and a null one throws at .Length.
            if (cardCode.Length == 0)
                throw new Exception("报表功能号不能为空");
            if (_conn.DBProvider == DBProviderEnum.Access)
                return AddPrintModule_Access(cardCode, repeortName, appName,
                    moduleName, isDefault, needPageSum, needSum, pageSumCaption, sumHeight,
                    defaultFont, fontFamily, sideText);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            long newid;
            sb.Append("INSERT INTO [SysRptMain] ( [CardCode], [RepeortName], [AppName], [ModuleName], IsDefault, NeedPageSum, NeedSum,");
            sb.Append("PageSumLabel, SumHeight, DefaultFont, FontFamily, SideText, UploadDate )  VALUES ( ");
            sb.Append(" '");
            sb.Append(EscapeSqlText(cardCode));
            sb.Append("', '");
            sb.Append(EscapeSqlText(repeortName));
            sb.Append("', '");
            sb.Append(EscapeSqlText(appName));
            sb.Append("', '");
            sb.Append(EscapeSqlText(moduleName));
            sb.Append("',");
            sb.Append((isDefault ? "1" : "0"));
            sb.Append(",");
            sb.Append(needPageSum ? "1" : "0");
            sb.Append(",");
            sb.Append(needSum ? "1" : "0");
            sb.Append(",'");
            sb.Append(EscapeSqlText(pageSumCaption));
            sb.Append("', ");
            sb.Append(sumHeight);
            sb.Append(",");

            sb.Append(defaultFont ? "1" : "0");
            sb.Append(",");
            // An empty font family is stored as NULL rather than an empty string.
            sb.Append(fontFamily.Length == 0 ? "NULL " : string.Format("'{0}'", EscapeSqlText(fontFamily)));
            sb.Append(",'");
            sb.Append(EscapeSqlText(sideText));

            sb.Append("' ,");
            // UploadDate is filled by the server's own time function, written into the SQL as
            // text.
            sb.Append(ServerTimeFunctionName);
            // The identity query runs in the same batch, so ExecuteScalar returns the id of the
            // row just inserted.
            sb.Append(");SELECT @@IDENTITY");
            this.BeginTran();
            try
            {
                // Clearing the default flag on other reports with this card code before the insert
                // leaves the new row as that card code's only default.
                if (isDefault)  //单证功能号相同，只能有一个缺省值为 true
                    ExecuteNonQuery(string.Format("UPDATE SysRptMain SET IsDefault=0 WHERE CardCode='{0}'", EscapeSqlText(cardCode)));
                newid = TypeConvert.ToLng(ExecuteScalar(sb.ToString()));
                // An id of 0 or less, including a result that could not be converted, queues no
                // exchange task.
                if (newid > 0 && this._dalChange != null && this._dalChange.NeedExchange)
                    this._dalChange.CreateNewExchangeTask(newid.ToString(), DataActionEnum.Insert, true);
                this.CommitTran();
                return newid;
            }
            catch
            {
                this.RollbackTran();
                throw;
            }
        }

        private long AddPrintModule_Access(string cardCode, string repeortName, string appName,
            string moduleName, bool isDefault, bool needPageSum, bool needSum, string pageSumCaption, int sumHeight,
            bool defaultFont, string fontFamily, string sideText)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            long newid;
            sb.Append("INSERT INTO [SysRptMain] ( [CardCode], [RepeortName], [AppName], [ModuleName],IsDefault, NeedPageSum, NeedSum,");
            sb.Append("PageSumLabel, SumHeight, DefaultFont, FontFamily, SideText, UploadDate )  VALUES ( ");
            sb.Append(" '");
            sb.Append(EscapeSqlText(cardCode));
            sb.Append("', '");
            sb.Append(EscapeSqlText(repeortName));
            sb.Append("', '");
            sb.Append(EscapeSqlText(appName));
            sb.Append("', '");
            sb.Append(EscapeSqlText(moduleName));
            sb.Append("',");
            // Access stores true as -1, so booleans here are written as -1 or 0 instead of 1 or 0.
            sb.Append(isDefault ? "-1" : "0");
            sb.Append(",");
            sb.Append(needPageSum ? "-1" : "0");
            sb.Append(",");
            sb.Append(needSum ? "-1" : "0");
            sb.Append(",'");
            sb.Append(EscapeSqlText(pageSumCaption));
            sb.Append("', ");
            sb.Append(sumHeight);
            sb.Append(",");

            sb.Append(defaultFont ? "-1" : "0");
            sb.Append(",");
            sb.Append(fontFamily.Length == 0 ? "NULL " : string.Format("'{0}'", EscapeSqlText(fontFamily)));
            sb.Append(",'");
            sb.Append(EscapeSqlText(sideText));
            sb.Append("',");
            sb.Append(ServerTimeFunctionName);
            sb.Append(")");
            this.BeginTran();
            try
            {
                if (isDefault)  //单证功能号相同，只能有一个缺省值为 true
                    ExecuteNonQuery(string.Format("UPDATE SysRptMain SET IsDefault=0 WHERE CardCode='{0}'", EscapeSqlText(cardCode)));
                // On Access the id is read after the insert runs, with 10000 used when the scalar
                // cannot be converted. No exchange task is queued on this path.
                ExecuteNonQuery(sb.ToString());
                newid = TypeConvert.ToLng(ExecuteScalar("SELECT @@IDENTITY"), 10000);
                this.CommitTran();
                return newid;
            }
            catch
            {
                this.RollbackTran();
                throw;
            }
        }

        /// <summary>
        /// 把打印模块从一个单证复制到另一单证
        /// </summary>
        public void CopyPrintModule(long sourceid, long targetid)
        {
            // Only zero ids are rejected. A negative target id passes both checks, skips the copy
            // block and commits an empty transaction.
            if (sourceid == 0)
                throw new Exception("源打印模块不存在");
            if (targetid == 0)
                throw new Exception("目标打印模块不存在");
            if (_conn.DBProvider == DBProviderEnum.Access)
            {
                CopyPrintModule_Access(sourceid, targetid);
                return;
            }
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            this.BeginTran();
            try
            {
                if (targetid > 0)
                {
                    sb.Remove(0, sb.Length);
                    // Only query rows with QryId greater than 0 are copied, each given the target
                    // id.
                    sb.Append(" INSERT INTO SysRptQuerys(RTP_Id,RtpName,QryId,QryTitle,Ssqry,Makevis,isWhere,QryDefault,RptAuthor,WinAuthor,ContactWay) Select ");
                    sb.Append(targetid.ToString());
                    sb.Append(",RtpName,QryId,QryTitle,Ssqry,Makevis,isWhere,QryDefault,RptAuthor,WinAuthor,ContactWay  From SysRptQuerys  Where RTP_ID=");
                    sb.Append(sourceid.ToString());
                    sb.Append(" And QryId>0 And RTP_ID=");
                    sb.Append(sourceid.ToString());
                    ExecuteNonQuery(sb.ToString());

                    sb.Remove(0, sb.Length);
                    // Items go through a temp table: copy the source rows, rewrite their id to the
                    // target, delete the target's items, insert, then drop. If the source has no
                    // items, the temp table is empty, nothing is deleted and the target keeps its
                    // items.
                    sb.Append("SELECT * INTO #SysRptItem FROM SysRptItem WHERE RTP_Id=");
                    sb.Append(sourceid.ToString());
                    sb.Append("; ");
                    sb.Append("UPDATE #SysRptItem SET RTP_Id=");
                    sb.Append(targetid.ToString());
                    sb.Append("; ");
                    sb.Append("DELETE FROM SysRptItem WHERE RTP_Id IN (SELECT RTP_Id FROM #SysRptItem); INSERT INTO SysRptItem SELECT * FROM #SysRptItem; DROP TABLE #SysRptItem");
                    ExecuteNonQuery(sb.ToString());

                    if (this._dalChange != null && this._dalChange.NeedExchange)
                        this._dalChange.CreateNewExchangeTask(targetid.ToString(), DataActionEnum.Insert, true);
                }

                this.CommitTran();
            }
            catch
            {
                this.RollbackTran();
                throw;
            }
        }

        private void CopyPrintModule_Access(long sourceid, long targetid)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            this.BeginTran();
            try
            {
                if (targetid > 0)
                {
                    // Unlike the SQL Server path, every query row is copied without a QryId
                    // filter, and UploadDate is stamped with server time.
                    sb.Append("insert into SysRptQuerys (RTP_ID,RtpName,QryId,QryTitle,Ssqry,Makevis,isWhere,QryDefault,RptAuthor,WinAuthor,ContactWay,UploadDate) ");
                    sb.Append("Select "); sb.Append(targetid.ToString()); sb.Append(",RtpName,QryId,QryTitle,Ssqry,Makevis,isWhere,QryDefault,RptAuthor,WinAuthor,ContactWay");
                    sb.Append(","); sb.Append(ServerTimeFunctionName);
                    sb.Append(" From SysRptQuerys Where RTP_ID="); sb.Append(sourceid.ToString());
                    ExecuteNonQuery(sb.ToString());

                    // The target's items are deleted even when the source has none.
                    ExecuteNonQuery("DELETE FROM SysRptItem WHERE RTP_Id=" + targetid.ToString());

                    DataTable dt = this.ExecuteTable("SELECT * FROM SysRptItem WHERE RTP_Id=" + sourceid.ToString());
                    foreach (DataRow dr in dt.Rows)
                    {
                        dr[DALRptConsant.RptId] = targetid;
                        // SetAdded makes the save below insert these rows under the target id
                        // instead of updating the source rows; it works only on rows in the
                        // Unchanged state.
                        dr.SetAdded();
                    }
                    this.UpdateDataTableNoDataAdpater(dt, DALRptConsant.RptItemTableName);
                }
                this.CommitTran();
            }
            catch
            {
                this.RollbackTran();
                throw;
            }
        }

        public void SetOtherPrintMouduleUndefault(string cardCode, long defaultReportId)
        {
            // Clears the default flag on every other report with this card code but does not set
            // it on defaultReportId. It runs outside any transaction this class opens.
            ExecuteNonQuery("UPDATE SysRptMain SET IsDefault=0 WHERE CardCode='" + EscapeSqlText(cardCode) + "' AND RTP_ID<>" + defaultReportId.ToString());
        }



        public DataTable LoadReportList()
        {
            // The display name joins name and card code with a dash. For example, name "A" with
            // code "X1" gives "A-X1", while an empty code gives just "A".
            return ExecuteTable("SELECT RTP_ID, CardCode, RepeortName+CASE WHEN CardCode='' THEN '' ELSE '-' END+CardCode AS RepeortName, AppName, ModuleName, IsDefault FROM SysRptMain");
        }

        public byte[] GetOrderImage(int imageindex)
        {
            object obj = this.ExecuteScalar("SELECT Image FROM System_OrderImage WHERE ImageIndex=" + imageindex.ToString());
            // Returns null both when no row matches and when the image column is DB null; any
            // other value is cast to byte[].
            if (obj == null || obj == System.DBNull.Value)
                return null;
            else
                return (byte[])obj;
        }

        static string EscapeSqlText(string value)
        {
            // Doubles each single quote, so "O'Neil" becomes "O''Neil"; null is returned as null.
            return value == null ? null : value.Replace("'", "''");
        }

    }

}
