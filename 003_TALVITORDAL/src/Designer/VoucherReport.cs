/*
 * Loads, edits and saves print-template definitions that live in three tables linked by RDID: one
 * main row in tblreportdesigner, its item rows and its row/column layout rows. The constructor
 * builds one adapter per table and fills an empty DataSet; LoadReport refills all three for one
 * report id and also builds a lookup table of source items for the report's card code. UpdateData
 * writes the three tables back inside one transaction. Adding and copying templates run direct
 * SQL, with separate Access branches. When a DataExchangeTask was created and reports
 * NeedExchange, each write also queues an exchange task for the affected report.
 */
#region ÃüÃû¿Õ¼äµĞÂÃû
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Data.SqlClient;
using System.Collections.Generic;
using TALVITOR.DBUtility;
using TALVITOR.Entity;
using TALVITOR.Utility;
#endregion
namespace TALVITOR.DAL.Designer
{
    /// <summary>
    /// ´òÓ¡Ä£¿é
    /// </summary>
    public class VoucherReport : TableData
    {
        /// <summary>
        /// Adapter for the item rows of the loaded report; its select command's first parameter is
        /// set to the report id in LoadReport.
        /// </summary>
        private DbDataAdapter _daItem;//ÎïÆ·ÊÊÅäÆ÷
        /// <summary>
        /// Adapter for the row/column layout rows of the loaded report, parameterised the same way
        /// as _daItem.
        /// </summary>
        private DbDataAdapter _daRowColItem;

        /// <summary>
        /// Stays null unless CheckHadUploadItem is true and tbluploadflag exists, so every use
        /// below first checks it for null.
        /// </summary>
        private DataExchangeTask _dalChange;//ÓÃÓÚ¼ÇÂ¼Êı¾İ±ä¸ü
        #region ¹«¹²±äÁ¿
        private DataTable _tblMain;
        private DataTable _tblItem;
        private DataTable _tblRowColItem;
        /// <summary>
        /// Built only by LoadReport when the loaded report has a non-empty card code; until then it
        /// is null.
        /// </summary>
        private DataTable _tblSourceVoucherItem;
        #endregion
        #region ˽¼Øºı
        /// <summary>
        /// Card code of the loaded main row, or empty when no main row was loaded; ExistBody1()
        /// reads it.
        /// </summary>
        private string _cardcode;
        #endregion
        #region ¹«¹²ÊôĞÔ
        /// <summary>
        /// ½ÓÊÕ¹²ÓÃÊı¾İ
        /// </summary>
        public DataTable TblMain
        {
            get { return _tblMain; }
        }

        /// <summary>
        /// ½ÓÊÕÊı¾İ
        /// </summary>
        public DataTable TblItem
        {
            get { return _tblItem; }
        }

        /// <summary>
        /// ÑùÊ½ÊÊÅäÆ÷
        /// </summary>
        public DataTable TblRowColItem
        {
            get { return _tblRowColItem; }
        }

        /// <summary>
        /// Ô´µ¥¾İÎïÆ··ÖÀà±í
        /// </summary>
        public DataTable TblSourceVoucherItem
        {
            get { return _tblSourceVoucherItem; }
        }
        #endregion

        #region "·½·¨"
        /// <summary>
        /// ³õÊ¼»¯Êı¾İ
        /// </summary>
        /// <returns>ÎŞ</returns>
        /// <summary>
        /// 单据打印模版设计(业务数据库)
        /// </summary>
        public VoucherReport()
        {
            _Init();
        }

        /// <summary>
        /// Builds the adapters and the DataSet, does the first load, then caches the three tables
        /// and sets their in-memory primary keys so FindItemRow and FindRowColItemRow can look rows
        /// up.
        /// </summary>
        private void _Init()
        {
            // Whatever Open returns decides, in the finally block, whether this method closes the
            // connection again.
            bool isOpenConn = _conn.Open();
            try
            {

                dataAdapter = CreateDataAdapter("tblreportdesigner", string.Empty, false);
                _daItem = CreateDataAdapter("TBLREPORTDESIGNERITEM", "RDID", false);
                _daRowColItem = CreateDataAdapter("tblRowColItem", "RDID", false);

                dataSet = new System.Data.DataSet();
                // At this point _tblMain is still null, so LoadReport takes its else branch and
                // leaves _cardcode empty.
                LoadReport(0);

                if (DataExchangeTask.CheckHadUploadItem() && ExistTable("tbluploadflag"))
                {
                    _dalChange = new DataExchangeTask(_conn, "tblreportdesigner");
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                if (isOpenConn)
                {
                    _conn.Close();
                }
            }
            // The tables are picked up by name after the fill, so the names here must match the
            // ones passed to Fill in LoadReport.
            _tblMain = dataSet.Tables["tblreportdesigner"];
            _tblItem = dataSet.Tables["TBLREPORTDESIGNERITEM"];
            _tblRowColItem = dataSet.Tables["tblRowColItem"];

            // Item rows are keyed by Code alone, so Rows.Find fails if a loaded report has two
            // items with the same Code.
            _tblItem.PrimaryKey = new DataColumn[] { _tblItem.Columns["Code"] };

            // Layout rows are keyed by the three columns AppName, Row and Col together.
            _tblRowColItem.PrimaryKey = new DataColumn[]{_tblRowColItem.Columns["AppName"],
                                                         _tblRowColItem.Columns["Row"],
                                                         _tblRowColItem.Columns["Col"]
            };
        }
        /// <summary>
        /// ½«ÎïÆ·ÊôĞÔ×÷Îª¼ìË÷
        /// </summary>
        /// <param name="itemCode">ÎïÆ·±àÂë</param>
        /// <returns>ÎïÆ·ÅäÖÃĞĞ</returns>
        public DataRow FindItemRow(string itemCode)
        {
            // Rows.Find returns null when no item has this code.
            return this._tblItem.Rows.Find(itemCode);
        }

        /// <summary>
        /// Builds the three-part key from the section's integer value, row and col, in the order of
        /// the primary key set in _Init; returns null when no row matches.
        /// </summary>
        public DataRow FindRowColItemRow(ReportSectionEnum section, int row, int col)
        {
            return this._tblRowColItem.Rows.Find(new object[]{(int)section, row, col});
        }
        /// <summary>
        /// ¼ì²é±¾µ¥¾İÊÇ·ñÄÜÉèÖÃ±íÌå1
        /// </summary>
        /// <returns>truee»òfalse,ÏÔÊ¾»òÒş²Ø±íÌå1</returns>
        public bool ExistBody1()
        {
            // Reads HaveBody1 of the voucher card whose code was taken from the last loaded
            // report.
            return TypeConvert.ToBool(ExecuteScalar("SELECT a.HaveBody1 FROM tblVoucherCard a WHERE a.CardCode='"+SqlText(_cardcode)+"'"));
        }
        /// <summary>
        /// ¼ì²é±¾µ¥¾İÊÇ·ñÄÜÉèÖÃ±íÌå1
        /// </summary>
        /// <param name="rptID">±¨±íID</param>
        /// <returns>truee»òfalse,ÏÔÊ¾»òÒş²Ø±íÌå1</returns>
        public bool ExistBody1(long rptID)
        {
            // Reads BODYAUTOHEIGHT of the given report row; CopyPrintModule compares this value
            // for source and target.
            return TypeConvert.ToBool(ExecuteScalar("SELECT a.BODYAUTOHEIGHT FROM dbo.tblreportdesigner a WHERE RdID="+rptID.ToString()));
        }
        /// <summary>
        /// »ñÈ¡Ô´µ¥¾İÎïÆ··ÖÀàµÄ±àÂë
        /// </summary>
        /// <param name="itemName">Ô´µ¥¾İÎïÆ·Ãû³Æ</param>
        /// <param name="section">±¨±íÎÄ¼ş</param>
        /// <returns>·µ»ØÔ´µ¥¾İÎïÆ··ÖÀàµÄ±àÂë,Èç¹û²»´æÔÚ·µ»Ø¿Õ×Ö·û´®</returns>
        public string GetVoucherItemCode(string itemName, string section)
        {
            // The key order is ITEM then TYPE, as set in LoadReport, so itemName is matched
            // against ITEM and section against TYPE. The table is built only after a report with a
            // card code has been loaded.
            DataRow row = this._tblSourceVoucherItem.Rows.Find(new object[] {itemName, section});
            if ( row == null ) return "";

            return row["CODE"].ToString();
        }
        /// <summary>
        /// ¼ÓÔØ±¨±í
        /// </summary>
        /// <param name="rptId">±¨±íId</param>
        public void LoadReport(long rptId)
        {
            // Clears every table in the shared DataSet before refilling, so rows of the previous
            // report do not mix with the new ones.
            dataSet.Clear();
            dataAdapter.SelectCommand.Parameters[0].Value = rptId;
            _daItem.SelectCommand.Parameters[0].Value = rptId;
            _daRowColItem.SelectCommand.Parameters[0].Value = rptId;
            // The main row is filled first because the card code below is read from it.
            dataAdapter.Fill(dataSet, "tblreportdesigner");
            _daItem.Fill(dataSet, "TBLREPORTDESIGNERITEM");
            _daRowColItem.Fill(this.dataSet, "tblRowColItem");
            // _tblMain is assigned by _Init only after the first call, so during construction this
            // test fails and the else branch runs.
            if (this._tblMain != null && _tblMain.Rows.Count > 0)
            {
                _cardcode = TypeConvert.ToString(this._tblMain.Rows[0]["CARDCODE"]);
                if (_cardcode.Length > 0)
                {
                    // The items of the card's item types whose CardCodes list this card code.
                    int it_p_value = TypeConvert.ToInt(ExecuteScalar("select ITEMTYPEPARENTID from tblvoucherCard where cardcode='" + SqlText(_cardcode) + "'"));
                    // Joins the child item types of the card's parent type with the item-type
                    // items whose CardCodes text contains this card code; the LIKE pattern also
                    // matches card codes that merely contain it as a substring.
                    this._tblSourceVoucherItem = ExecuteTable("select b.CODE,b.NAME as TYPE, a.Code as ITEM, a.NAME as REMARK from (select * from tblItemType where ParentId=" + it_p_value.ToString() + ") a join (select * from tblItemTypeItem where CardCodes like '%" + SqlText(_cardcode) + "%') b on a.CODE=b.ITEMTYPECODE");
                    // Adds the ITEM plus TYPE key only when the returned table has none, which
                    // GetVoucherItemCode needs for Rows.Find.
                    if (this._tblSourceVoucherItem.PrimaryKey.Length == 0)
                    {
                        this._tblSourceVoucherItem.PrimaryKey = new DataColumn[] { this._tblSourceVoucherItem.Columns["ITEM"], this._tblSourceVoucherItem.Columns["TYPE"] };
                    }
                }
            }
            else
            {
                _cardcode = string.Empty;
            }
        }

        /// <summary>
        /// ¸üĞÂÊı¾İ
        /// </summary>
        /// <returns>ÎÞ</returns>
        public void UpdateData()
        {
            // All three adapter updates and the exchange task share one transaction, so a failure
            // in any of them rolls back the rest.
            BeginTran();
            try
            {
                UpdateDataTable(dataAdapter, this._tblMain, "tblreportdesigner");

                UpdateDataTable(this._daItem, this._tblItem, "TBLREPORTDESIGNERITEM");
                UpdateDataTable(this._daRowColItem, this._tblRowColItem, "tblRowColItem");

                // Needs at least one main row, since Rows[0] is read. If that row is Unchanged
                // here, for example when only items or layout rows were edited, it is marked
                // Modified before the exchange task is handed the main table.
                if (this._tblMain.Rows[0].RowState == DataRowState.Unchanged)
                {
                    this._tblMain.Rows[0].SetModified();
                }

                if (this._dalChange!=null&&this._dalChange.NeedExchange)
                {
                    this._dalChange.CreateNewExchangeTask(this._tblMain);
                }

                this.CommitTran();
            }
            catch (SqlException ex)
            {
                this.RollbackTran();
                throw ExceptionHelper.DoSqlException(ex);
            }
            catch
            {
                this.RollbackTran();
                throw;
            }
        }
        /// <summary>
        /// É¾³ı´òÓ¡Ä£¿é
        /// </summary>
        public void DeletePrintModule(long rptId)
        {

            // Ids below 10000 are refused; the Access add path assigns ids of 10000 and above.
            if(rptId<10000) throw new Exception("The default print module cannot be deleted.");
            BeginTran();
            try
            {
                // The exchange task is queued before the rows are deleted and inside the same
                // transaction, so a failed delete also drops the task.
                if (this._dalChange != null && this._dalChange.NeedExchange)
                {
                    this._dalChange.CreateNewExchangeTask(rptId.ToString(), DataActionEnum.Delete, true);
                }
                // Child tables are cleared first and the main row last, all for the same RDID.
                ExecuteNonQuery("Delete from dbo.tblRowColItem where RDId=" + rptId.ToString());
                ExecuteNonQuery("Delete from dbo.TBLREPORTDESIGNERITEM where RDId=" + rptId.ToString());
                ExecuteNonQuery("Delete from dbo.tblreportdesigner where RDId=" + rptId.ToString());

                this.CommitTran();
            }
            catch
            {
                this.RollbackTran();
                throw;
            }
        }

        /// <summary>
        /// Ìí¼Ó´òÓ¡Ä£¿é
        /// </summary>
        /// <param name="appname">Ó¦ÓÃ³ÌĞòÃû³Æ</param>
        /// <param name="moduleName">Ä£¿éÃû³Æ</param>
        /// <returns>·µ»Ø0±íÊ¾Ê§°Ü,·ñÔò³É¹¦</returns>
        public long AddPrintModule(string cardCode, 
                                   string repeortName,
                                   string appName, 
                                   string moduleName,
                                   bool isDefault,
                                   bool needPageSum,
                                   bool needSum,
                                   string pageSumCaption,
                                   int sumHeight,
                                   bool defaultFont, 
                                   string fontFamily,
                                   string sideText,
                                   bool bodyAutoHeight
            )
        {
            // cardCode and fontFamily must be non-null, since their Length is read before any SQL
            // runs.
            if (cardCode.Length == 0) throw new Exception("The card code of the print module must not be empty.");
            if (_conn.DBProvider == DBProviderEnum.Access)
                return AddPrintModule_Access(cardCode, repeortName, appName, moduleName, isDefault, needPageSum, needSum, pageSumCaption, sumHeight, defaultFont, fontFamily, sideText, bodyAutoHeight);
            // Whether BODYAUTOHEIGHT is written depends on the loaded main table having a
            // HaveBody1 column; with no report loaded, _tblMain is null and the column is left
            // out.
            bool isBody1 = _tblMain != null && _tblMain.Columns.Contains("HaveBody1");
            StringBuilder sqlBuilder = new StringBuilder();
            sqlBuilder.Append("use dbo;");
            sqlBuilder.Append("insert into tblreportdesigner(cardcode,RDNAME,AppName,MODULENAME,DefaultModule,NeedPageTotal,NeedGrossTotal,PageSummaryCaption,SUMHIGHT,DEFAULTFONT,FONTFAMILY,SIDETEXT" + (isBody1 == true ? ",BODYAUTOHEIGHT" : "") + ")\r\n");
            sqlBuilder.Append(" values(");
            sqlBuilder.Append("'" + SqlText(cardCode) + "',");
            sqlBuilder.Append("'" + SqlText(repeortName) + "',");
            sqlBuilder.Append("'" + SqlText(appName) + "',");
            sqlBuilder.Append("'" + SqlText(moduleName) + "',");
            sqlBuilder.Append(isDefault == true ? "TRUE" : "FALSE");
            sqlBuilder.Append(",");
            sqlBuilder.Append(needPageSum == true ? "TRUE" : "FALSE");
            sqlBuilder.Append(",");
            sqlBuilder.Append(needSum == true ? "TRUE" : "FALSE");
            sqlBuilder.Append(",");
            sqlBuilder.Append("'" + SqlText(pageSumCaption) + "',");
            sqlBuilder.Append(sumHeight);
            sqlBuilder.Append(",");
            sqlBuilder.Append(defaultFont == true ? "TRUE" : "FALSE");
            sqlBuilder.Append(",");
            // An empty font family is stored as 'micro'; any other value is escaped and quoted.
            sqlBuilder.Append(fontFamily.Length == 0 ? "'micro'" : "'" + SqlText(fontFamily) + "'");
            sqlBuilder.Append(",");
            sqlBuilder.Append("'" + SqlText(sideText) + "'");
            sqlBuilder.Append(isBody1 == true ? "," + GetBooleanValueInSql(bodyAutoHeight) : "");
            // The insert and the identity query travel in one command, so ExecuteScalar returns
            // the new RDID.
            sqlBuilder.Append(");select @@identity as id;");
            long retvar;
            BeginTran();
            try
            {
                // When the new module is the default, every existing module of the same card is
                // first set to non-default within the same transaction.
                if (isDefault==true)
                {
                    ExecuteNonQuery("update dbo.tblreportdesigner set IsDefault=False where CardCode='" + SqlText(cardCode) + "'");
                }
                retvar = TypeConvert.ToLng(ExecuteScalar(sqlBuilder.ToString()));

                // An exchange task is queued only when a positive id came back.
                if (retvar > 0)
                {
                    if ( this._dalChange != null && this._dalChange.NeedExchange)
                    {
                        this._dalChange.CreateNewExchangeTask(retvar.ToString(), DataActionEnum.Insert, true);
                    }
                }

                this.CommitTran();
                return retvar;
            }
            catch
            {
                this.RollbackTran();
                throw;
            }
        }
        /// <summary>
        /// Access variant of AddPrintModule that computes RDID itself. The SQL text ends in a {0}
        /// placeholder that is filled with that id through string.Format.
        /// </summary>
        private long AddPrintModule_Access(string cardCode,
                                   string repeortName,
                                   string appName,
                                   string moduleName,
                                   bool isDefault,
                                   bool needPageSum,
                                   bool needSum,
                                   string pageSumCaption,
                                   int sumHeight,
                                   bool defaultFont,
                                   string fontFamily,
                                   string sideText,
                                   bool bodyAutoHeight
            )
        {
            bool isBody1 = _tblMain != null && _tblMain.Columns.Contains("HaveBody1");
            StringBuilder sqlBuilder = new StringBuilder();

            sqlBuilder.Append("insert into tblreportdesigner(cardcode,RDNAME,AppName,MODULENAME,DefaultModule,NeedPageTotal,NeedGrossTotal,PageSummaryCaption,SUMHIGHT,DEFAULTFONT,FONTFAMILY,SIDETEXT" + (isBody1 == true ? ",BODYAUTOHEIGHT" : "") + ",RDID)\r\n");
            sqlBuilder.Append(" VALUES(");
            sqlBuilder.Append("'" + SqlText(cardCode) + "',");
            sqlBuilder.Append("'" + SqlText(repeortName) + "',");
            sqlBuilder.Append("'" + SqlText(appName) + "',");
            sqlBuilder.Append("'" + SqlText(moduleName) + "',");
            sqlBuilder.Append(isDefault == true ? "TRUE" : "FALSE");
            sqlBuilder.Append(",");
            sqlBuilder.Append(needPageSum == true ? "TRUE" : "FALSE");
            sqlBuilder.Append(",");
            sqlBuilder.Append(needSum == true ? "TRUE" : "FALSE");
            sqlBuilder.Append(",");
            sqlBuilder.Append("'" + SqlText(pageSumCaption) + "',");
            sqlBuilder.Append(sumHeight.ToString());
            sqlBuilder.Append(",");
            sqlBuilder.Append(defaultFont == true ? "TRUE" : "FALSE");
            sqlBuilder.Append(",");
            sqlBuilder.Append(fontFamily.Length == 0 ? "'micro'" : "'" + SqlText(fontFamily) + "'");
            sqlBuilder.Append(",");
            sqlBuilder.Append("'" + SqlText(sideText) + "'");
            sqlBuilder.Append(isBody1 == true ? "," + GetBooleanValueInSql(bodyAutoHeight) : "");
            sqlBuilder.Append(",{0})");
            long retvar;
            BeginTran();
            try
            {
                if (isDefault==true)
                {
                    ExecuteNonQuery("update dbo.tblreportdesigner set IsDefault=False where CardCode='" + SqlText(cardCode) + "'");
                }
                // The new id is the current highest RDID plus 10000, with 10000 passed as the
                // fallback when no number comes back. Example: a highest RDID of 10005 gives
                // 20005.
                retvar = TypeConvert.ToLng(ExecuteScalar("select (max(RDID)+10000) as ID from tblreportdesigner"), 10000);
                ExecuteNonQuery(string.Format(sqlBuilder.ToString(), retvar));
                this.CommitTran();
                return retvar;
            }
            catch
            {
                this.RollbackTran();
                throw;
            }
        }
        /// <summary>
        /// ¿½±´´òÓ¡Ä£¿é
        /// </summary>
        /// <param name="sourceid">Ô´×ÓÎÄ¼şID</param>
        /// <param name="targetid">Ä¿ÎÄ¼şID</param>
        public void CopyPrintModule(long sourceid,long targetid )
        {
            // Both ids must be non-zero, and the two templates must give the same ExistBody1
            // result before anything is written.
            if (sourceid == 0) throw new Exception("The source print module is not specified.");
            if (targetid == 0) throw new Exception("The target print module is not specified.");
            if (ExistBody1(sourceid) != ExistBody1(targetid)) throw new Exception("The source and target print modules have different body settings.");
            if (_conn.DBProvider == DBProviderEnum.Access)
            {
                CopyPrintModule_Access(sourceid, targetid);
                return;
            }

            StringBuilder sb = new StringBuilder();
            BeginTran();
            try
            {
                // Nothing is written when targetid is negative, but the empty transaction is still
                // committed.
                long newid = targetid;
                if (newid > 0)
                {
                    sb.Remove(0, sb.Length);
                    // Copies only the page-total, summary, font and side-text settings from source
                    // to target; the target keeps its own card code, name and module name.
                    sb.Append("update dbo.tblreportdesigner a, (select * from dbo.tblreportdesigner where RDID=");
                    sb.Append(sourceid.ToString());
                    sb.Append(") b set a.NeedPageTotal=b.NeedPageTotal,a.NeedGrossTotal=b.NeedGrossTotal,a.PageSummaryCaption=b.PageSummaryCaption,a.SUMHIGHT=b.SUMHIGHT,a.DEFAULTFONT=b.DEFAULTFONT,a.FONTFAMILY=b.FONTFAMILY,a.SIDETEXT=b.SIDETEXT where a.RDID=");
                    sb.Append(newid.ToString());
                    // The target's existing items and layout rows are removed in the same command,
                    // before the source rows are copied in.
                    sb.Append(";delete from dbo.TBLREPORTDESIGNERITEM where RDID=");
                    sb.Append(newid.ToString());
                    sb.Append(";delete from dbo.tblRowColItem where RDID=");
                    sb.Append(newid.ToString());
                    ExecuteNonQuery(sb.ToString());

                    sb.Remove(0, sb.Length);
                    sb.Append("insert into dbo.TBLREPORTDESIGNERITEM (RDID, ITEMNAME, ITEMTYPE, ALIAS, ALIASCODE, FIELDTYPEID, Code)");
                    // Source items are combined with the target's main row so that each copy takes
                    // RDID from that row; if no target row exists, no items are inserted.
                    sb.Append(" select b.RDID, a.ITEMNAME, a.ITEMTYPE, a.ALIAS, a.ALIASCODE, a.FIELDTYPEID, a.Code from dbo.TBLREPORTDESIGNERITEM a, dbo.tblreportdesigner b where a.RDID=");
                    sb.Append(sourceid.ToString());
                    sb.Append(" and b.RDID=");
                    sb.Append(newid.ToString());
                    ExecuteNonQuery(sb.ToString());

                    sb.Remove(0, sb.Length);
                    sb.Append("insert into dbo.tblRowColItem (AppName, ModuleName, `Row`, `Col`, ItemType, ItemIndex, RDID)");
                    // Layout rows are copied the same way, one row per source layout row, with
                    // RDID taken from the target's main row.
                    sb.Append(" select a.AppName, a.ModuleName, a.`Row`, a.`Col`, a.ItemType, a.ItemIndex, b.RDID from dbo.tblRowColItem a, dbo.tblreportdesigner b where a.RDID=");
                    sb.Append(sourceid.ToString());
                    sb.Append(" and b.RDID=");
                    sb.Append(newid.ToString());
                    ExecuteNonQuery(sb.ToString()); 
                    // The copy is queued as an Insert of the target id.
                    if (this._dalChange != null && this._dalChange.NeedExchange)
                    {
                        this._dalChange.CreateNewExchangeTask(newid.ToString(), DataActionEnum.Insert, true);
                    }
                }
                this.CommitTran();
            }
            catch
            {
                this.RollbackTran();
                throw;
            }
        }
        /// <summary>
        /// ¿½±´´òÓ¡Ä£¿é
        /// </summary>
        /// <param name="sourceid">Ô´×ÓÎÄ¼şID</param>
        /// <param name="targetid">Ä¿ÎÄ¼şID</param>
        private void CopyPrintModule_Access(long sourceid, long targetid)
        {
            // Access variant of the copy: besides the same settings it also stamps MODIFYTIME, and
            // it copies child rows through DataTables rather than INSERT ... SELECT.
            StringBuilder sb = new StringBuilder();

            BeginTran();
            try
            {
                long newid = targetid;
                if (newid > 0)
                {
                    sb.Append("update tblreportdesigner a, (select * from tblreportdesigner where RDID=");
                    sb.Append(sourceid.ToString());
                    sb.Append(") b set a.NeedPageTotal=b.NeedPageTotal,a.NeedGrossTotal=b.NeedGrossTotal,a.PageSummaryCaption=b.PageSummaryCaption,a.SUMHIGHT=b.SUMHIGHT,a.DEFAULTFONT=b.DEFAULTFONT,a.FONTFAMILY=b.FONTFAMILY,a.SIDETEXT=b.SIDETEXT");
                    // ServerTimeFunctionName supplies the database's current-time function as SQL
                    // text.
                    sb.Append(",a.MODIFYTIME=" + ServerTimeFunctionName);
                    sb.Append(" where a.RDID=");
                    sb.Append(newid.ToString());
                    ExecuteNonQuery(sb.ToString());
                    ExecuteNonQuery("delete from TBLREPORTDESIGNERITEM where RDID=" + newid.ToString());
                    ExecuteNonQuery("delete from tblrowcolitem where RDID=" + newid.ToString());

                    string strdrxx = "select * from TBLREPORTDESIGNERITEM where RDID=" + sourceid.ToString();
                    DataTable tablerxx = ExecuteTable(strdrxx);
                    foreach (DataRow drxx in tablerxx.Rows)
                    {
                        // SetAdded works only on Unchanged rows, so it is called before RDID is
                        // changed; the rows are then written as new rows of the target.
                        drxx.SetAdded();
                        drxx["RDID"] = newid;
                    }
                    // UpdateDataTableNoDataAdpater writes the Added rows into
                    // TBLREPORTDESIGNERITEM without one of the adapters held by this class.
                    UpdateDataTableNoDataAdpater(tablerxx, "TBLREPORTDESIGNERITEM");

                    string strdr = "select RDId,AppName,ModuleName,Row,Col,ItemType,ItemIndex from tblrowcolitem where RDId=" + sourceid.ToString();
                    DataTable tabler = ExecuteTable(strdr);
                    // Layout rows are written only when the source has any; the item loop above
                    // runs even for an empty table.
                    if (tabler.Rows.Count > 0)
                    {
                        foreach (DataRow dr in tabler.Rows)
                        {
                            dr.SetAdded();
                            dr["RDID"] = newid;
                        }
                        UpdateDataTableNoDataAdpater(tabler, "tblRowColItem");
                    }
                }
                this.CommitTran();
            }
            catch
            {
                this.RollbackTran();
                throw;
            }
        }

        /// <summary>
        /// ÖÃÆäËû±¨±íÎªÎÞÈ±Ê¡
        /// </summary>
        public void SetOtherPrintMouduleUndefault(string cardCode, long defaultReportId)
        {
            // Sets IsDefault to false for every other template of the card and leaves
            // defaultReportId unchanged; this runs without a transaction of its own.
            ExecuteNonQuery("update dbo.tblreportdesigner set IsDefault=False where CardCode='" + SqlText(cardCode) + "' and RdId<>" + defaultReportId.ToString());
        }

        /// <summary>
        /// ¼ÓÔØ±¨±íÄ£°åÁĞ±í
        /// </summary>
        /// <returns>·µ»Ø±¨±íÄ£°åÀî±í</returns>
        public DataTable LoadReportList()
        {
            // The RptEnabled filter is added only when the RPTENABLED column exists, so databases
            // without it list every template.
            return this.ExecuteTable("select * from dbo.tblreportdesigner " + (!ExistCol("dbo.tblreportdesigner", "RPTENABLED") ? "" : " WHERE RptEnabled=TRUE ") + " order by CardCode, ModuleName");
        }

        /// <summary>
        /// ¼ÓÔØ±¨±íÄ£°åÁĞ±í£¬Ö»Öğ¼ÓÔØÖ¸¶¨¿¨Æ¬Ó¦ÓÃµÄÄ£°åÁĞ±í
        /// </summary>
        /// <returns>·µ»Ø±¨±íÄ£°åÀî±í</returns>
        public DataTable LoadReportList(string cardCode)
        {
            // Unlike the overload without a card, this one always filters on RptEnabled.
            return this.ExecuteTable("select * from dbo.tblreportdesigner where RptEnabled=true and CardCode='" +SqlText(cardCode) + "' order by CardCode, ModuleName");
        }
        /// <summary>
        /// ÓÃ¿¨Æ¬ID»ñÈ¡±¨±íID
        /// </summary>
        /// <param name="cardId">¿¨Æ¬ID</param>
        /// <returns>±¨±íID</returns>
        public int GetReportIdByCardId(int cardId)
        {
            // ExecuteScalar keeps only the first RDId returned, and there is no ORDER BY, so when
            // a card has several templates any one of them may come back.
            return TypeConvert.ToInt(ExecuteScalar("select tblreportdesigner.RDId from tblreportdesigner left join tblvoucherCard on tblreportdesigner.CardCode=tblvoucherCard.CardCode where tblvoucherCard.Id=" + cardId.ToString()+""));
        }
        /// <summary>
        /// »ñÈ¡Í¼Æ¬
        /// </summary>
        /// <param name="imageindex">Index</param>
        /// <returns>byte[]</returns>
        public byte[] GetOrderImage(int imageindex)
        {
            object obj;
            // Both a missing row (null) and a NULL column (DBNull) give null; otherwise the value
            // is cast to a byte array.
            obj = ExecuteScalar("select OrderImage from dbo.tblvoucherorderimage where OrderImageID=" + imageindex.ToString());
            if (obj == null) return null;
            if (obj == DBNull.Value) return null;
            return (byte[])obj;
        }

        /// <summary>
        /// Escapes a text value for use inside a quoted SQL literal
        /// </summary>
        /// <param name="value">text value</param>
        /// <returns>escaped text</returns>
        private static string SqlText(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal, for
            // example O'Neil becomes O''Neil; null stays null.
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion
    }
}
