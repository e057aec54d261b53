/*
 * Loads, edits and saves express-delivery print templates, each a main row plus detail item rows,
 * through the adapters, DataSet and transactions inherited from TableData. The constructor builds
 * both adapters and loads template 0, and LoadExpressPrintModule later refills the same DataSet
 * for a chosen id. When a main row is present, it also builds a lookup table of source voucher
 * items keyed by item name and section. UpdateData writes the edited tables back, while Add, Copy
 * and Delete run SQL assembled from NeatErpSPs fragments inside their own transactions. When the
 * exchange helper exists and reports NeedExchange, UpdateData, Delete and the non-Access copy also
 * record a data exchange task.
 */
namespace TALVITOR.DAL.Designer {
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Globalization;
    using System.Text;
    using TALVITOR.DBUtility;
    using TALVITOR.Entity;
    using TALVITOR.Utility;

    public class ExpressPrint : TableData {
        /// <summary>
        /// Detail adapter, selecting by its first parameter, which LoadExpressPrintModule sets to
        /// the template id.
        /// </summary>
        private DbDataAdapter _daItem;
        /// <summary>
        /// Created only when DataExchangeTask.CheckHadUploadItem() is true during construction; it
        /// stays null otherwise, which is why every use is null-checked first.
        /// </summary>
        private DataExchangeTask _dalChange;
        /// <summary>
        /// Main and detail tables are read from the DataSet after the first Fill, and stay valid
        /// across reloads because dataSet.Clear() empties rows without dropping tables.
        /// </summary>
        private DataTable _tblMain;
        private DataTable _tblItem;
        /// <summary>
        /// Null until a load finds a main row; each such load replaces it with a new table.
        /// </summary>
        private DataTable _tblSourceVoucherItem;
        /// <summary>
        /// Card code of the loaded main row, or empty when no main row was found.
        /// </summary>
        private string _cardcode;

        public DataTable TblMain {
            get {
                return this._tblMain;
            }
        }

        public DataTable TblItem {
            get {
                return this._tblItem;
            }
        }

        public DataTable TblSourceVoucherItem {
            get {
                return this._tblSourceVoucherItem;
            }
        }

        /// <summary>
        /// 快递单打印模版设计(业务数据库)
        /// </summary>
        public ExpressPrint() {
            this._Init();
        }

        private void _Init() {
            // The connection is closed in finally only if this call reports having opened it, so a
            // connection opened elsewhere is left open.
            bool opened = this._conn.Open();
            try {
                this.dataAdapter = this.CreateDataAdapter(NeatErpTableConstant.DesignerExpMain, string.Empty, false);
                this._daItem = this.CreateDataAdapter(NeatErpTableConstant.DesignerExpDetail, NeatErpFieldConstant.DesignerExpDetailExpId, false);
                this.dataSet = new DataSet();
                // During this first load _tblMain is still null, so the voucher-item branch is
                // skipped and _cardcode becomes empty; _tblSourceVoucherItem stays null until a
                // later load with an existing template.
                this.LoadExpressPrintModule(0L);
                if (DataExchangeTask.CheckHadUploadItem()) {
                    this._dalChange = new DataExchangeTask(this._conn, NeatErpTableConstant.DesignerExpMain);
                }
            } catch {
                throw;
            } finally {
                if (opened) {
                    this._conn.Close();
                }
            }
            // The tables exist only after Fill created them under these names, so these lookups
            // must follow the load above.
            this._tblMain = this.dataSet.Tables[NeatErpTableConstant.DesignerExpMain];
            this._tblItem = this.dataSet.Tables[NeatErpTableConstant.DesignerExpDetail];
            // Keying details on ItemCode is what lets FindItemRow and FindOtherItemRow use
            // Rows.Find.
            this._tblItem.PrimaryKey = new DataColumn[] { 
				this._tblItem.Columns[NeatErpFieldConstant.ItemCode]
			};
        }

        /// <summary>
        /// Drops the first six characters and looks up the rest as an int key, so "XXXXXX12" finds
        /// the row with item code 12; strings shorter than six characters make Substring throw.
        /// </summary>
        public DataRow FindItemRow(string itemCode) {
            return this._tblItem.Rows.Find(TypeConvert.ToInt(itemCode.Substring(6)));
        }

        public DataRow FindOtherItemRow(int index) {
            return this._tblItem.Rows.Find(index);
        }

        /// <summary>
        /// Requires a prior load that found a main row, because the lookup table is null before
        /// that. Returns empty when no row matches the (name, section) pair.
        /// </summary>
        public string GetVoucherItemCode(string itemName, string section) {
            DataRow row = this._tblSourceVoucherItem.Rows.Find(new object[] { itemName, section });
            if (row == null) {
                return string.Empty;
            }
            return row[NeatErpFieldConstant.ItemCode].ToString();
        }

        public void LoadExpressPrintModule(long expId) {
            // Clears rows of all tables before refilling, so rows of the previous template and any
            // unsaved edits are discarded.
            this.dataSet.Clear();
            this.dataAdapter.SelectCommand.Parameters[0].Value = expId;
            this._daItem.SelectCommand.Parameters[0].Value = expId;

            this.dataAdapter.Fill(this.dataSet, NeatErpTableConstant.DesignerExpMain);
            this._daItem.Fill(this.dataSet, NeatErpTableConstant.DesignerExpDetail);
            // Depends on _tblMain already being assigned, which is why the constructor's first
            // call never enters this branch.
            if ((this._tblMain != null) && (this._tblMain.Rows.Count > 0)) {
                this._cardcode = TypeConvert.ToString(this._tblMain.Rows[0][NeatErpFieldConstant.CardCode]);
                // The card code is quote-escaped before being placed in the query text, and the
                // scalar result becomes the integer i used to shape the voucher item query below.
                int i = TypeConvert.ToInt(this.ExecuteScalar(NeatErpSPs.DesignerExpPrintPage_sp_Q_IsBrandStoreSalesOrder_3 + EscapeLiteral(this._cardcode) + NeatErpSPs.DesignerExpPrintPage_sp_Q_IsBrandStoreSalesOrder_4));
                string[] values = new string[] { NeatErpSPs.DesignerExpPrintPage_sp_Q_SourceVoucherItem_5, i.ToString(), NeatErpSPs.DesignerExpPrintPage_sp_Q_SourceVoucherItem_6, this.GetBooleanValueInSql(true), NeatErpSPs.DesignerExpPrintPage_sp_Q_SourceVoucherItem_7 };
                this._tblSourceVoucherItem = this.ExecuteTable(string.Concat(values));
                // Seven fixed rows are appended after the queried ones, with index values 100 to
                // 105 and 110 in the fifth column; their values must follow the column order
                // returned by the query.
                this._tblSourceVoucherItem.Rows.Add(new object[] { NeatErpSPs.DesignerExpPrintPage_sp_Q_SourceVoucherItem_8, NeatErpSPs.DesignerExpPrintPage_sp_Q_SourceVoucherItem_9, NeatErpSPs.DesignerExpPrintPage_sp_Q_SourceVoucherItem_9, NeatErpSPs.DesignerExpPrintPage_sp_Q_SourceVoucherItem_10, 100, 0, true });
                this._tblSourceVoucherItem.Rows.Add(new object[] { NeatErpSPs.DesignerExpPrintPage_sp_Q_SourceVoucherItem_11, NeatErpSPs.DesignerExpPrintPage_sp_Q_SourceVoucherItem_12, NeatErpSPs.DesignerExpPrintPage_sp_Q_SourceVoucherItem_12, NeatErpSPs.DesignerExpPrintPage_sp_Q_SourceVoucherItem_10, 101, 0, true });
                this._tblSourceVoucherItem.Rows.Add(new object[] { NeatErpSPs.DesignerExpPrintPage_sp_Q_SourceVoucherItem_13, NeatErpSPs.DesignerExpPrintPage_sp_Q_SourceVoucherItem_14, NeatErpSPs.DesignerExpPrintPage_sp_Q_SourceVoucherItem_14, NeatErpSPs.DesignerExpPrintPage_sp_Q_SourceVoucherItem_10, 102, 0, true });
                this._tblSourceVoucherItem.Rows.Add(new object[] { NeatErpSPs.DesignerExpPrintPage_sp_Q_SourceVoucherItem_15, NeatErpSPs.DesignerExpPrintPage_sp_Q_SourceVoucherItem_16, NeatErpSPs.DesignerExpPrintPage_sp_Q_SourceVoucherItem_16, NeatErpSPs.DesignerExpPrintPage_sp_Q_SourceVoucherItem_10, 103, 0, true });
                this._tblSourceVoucherItem.Rows.Add(new object[] { NeatErpSPs.DesignerExpPrintPage_sp_Q_SourceVoucherItem_17, NeatErpSPs.DesignerExpPrintPage_sp_Q_SourceVoucherItem_18, NeatErpSPs.DesignerExpPrintPage_sp_Q_SourceVoucherItem_18, NeatErpSPs.DesignerExpPrintPage_sp_Q_SourceVoucherItem_10, 104, 0, true });
                this._tblSourceVoucherItem.Rows.Add(new object[] { NeatErpSPs.DesignerExpPrintPage_sp_Q_SourceVoucherItem_19, NeatErpSPs.DesignerExpPrintPage_sp_Q_SourceVoucherItem_20, NeatErpSPs.DesignerExpPrintPage_sp_Q_SourceVoucherItem_20, NeatErpSPs.DesignerExpPrintPage_sp_Q_SourceVoucherItem_10, 105, 0, true });
                this._tblSourceVoucherItem.Rows.Add(new object[] { NeatErpSPs.DesignerExpPrintPage_sp_Q_SourceVoucherItem_21, NeatErpSPs.DesignerExpPrintPage_sp_Q_SourceVoucherItem_22, NeatErpSPs.DesignerExpPrintPage_sp_Q_SourceVoucherItem_22, NeatErpSPs.DesignerExpPrintPage_sp_Q_SourceVoucherItem_10, 110, 0, true });
                // The key is set only when the returned table has none; duplicate (ItemName,
                // ProductSection) pairs among the queried and added rows would make setting it
                // throw.
                if (this._tblSourceVoucherItem.PrimaryKey.Length == 0) {
                    this._tblSourceVoucherItem.PrimaryKey = new DataColumn[] { 
					    this._tblSourceVoucherItem.Columns[NeatErpFieldConstant.ItemName], 
					    this._tblSourceVoucherItem.Columns[NeatErpFieldConstant.ProductSection]
				    };
                }
            } else {
                this._cardcode = string.Empty;
            }
        }

        public void UpdateData() {
            this.BeginTran();
            try {
                this.UpdateDataTable(this.dataAdapter, this._tblMain, NeatErpTableConstant.DesignerExpMain);
                this.UpdateDataTable(this._daItem, this._tblItem, NeatErpTableConstant.DesignerExpDetail);
                // Needs at least one main row, or Rows[0] throws. The row is forced back to
                // Modified after the adapter update, so it is passed in that state to
                // CreateNewExchangeTask.
                if (this._tblMain.Rows[0].RowState == DataRowState.Unchanged) {
                    this._tblMain.Rows[0].SetModified();
                }
                if ((this._dalChange != null) && this._dalChange.NeedExchange) {
                    this._dalChange.CreateNewExchangeTask(this._tblMain);
                }
                this.CommitTran();
            } catch (SqlException exception) {
                this.RollbackTran();
                throw ExceptionHelper.DoSqlException(exception);
            } catch {
                this.RollbackTran();
                throw;
            }
        }

        /// <summary>
        /// Ids below 10000 are refused before any transaction starts. It works directly in the
        /// database and does not touch rows already loaded in the DataSet.
        /// </summary>
        public void DeleteExpressPrintModule(long expId) {
            if (expId < 10000L) {
                throw new Exception(NeatErpMsgConstant.DeleteErrorOfRowIdLessThanTenThousand);
            }
            this.BeginTran();
            try {
                // The exchange task is recorded before the two deletes in the same transaction, so
                // a failure in either delete rolls back the task as well.
                if ((this._dalChange != null) && this._dalChange.NeedExchange) {
                    this._dalChange.CreateNewExchangeTask(expId.ToString(), DataActionEnum.Delete, true);
                }
                this.ExecuteNonQuery(NeatErpSPs.ExpressPrintMaintain_sp_D_ExpressPrintModule_1 + expId);
                this.ExecuteNonQuery(NeatErpSPs.ExpressPrintMaintain_sp_D_ExpressPrintModule_2 + expId);
                CommitTran();
            } catch {
                this.RollbackTran();
                throw;
            }
        }

        /// <summary>
        /// Builds one insert text, then reads a new id and executes the text inside a transaction,
        /// returning that id. A null cardCode throws on Length rather than on the explicit check.
        /// </summary>
        public long AddExpressPrintModule(string cardCode, string expressCompany, string expressModuleName,
            string appName, string moduleName, string cexptype,
            decimal pageWidth, decimal pageHeight,
            decimal marginLeft, decimal marginRight, decimal marginTop, decimal marginBottom,
            object backgroundImage) {
            if (cardCode.Length == 0) {
                throw new Exception(NeatErpMsgConstant.PubArgNull);
            }
            // Extra fragments 4 and 27 are included only when the loaded main table has the
            // CEXPTYPE column, so the statement matches the table layout.
            bool hasExpTypeColumn = this._tblMain.Columns.Contains(NeatErpFieldConstant.CEXPTYPE);
            StringBuilder sql = new StringBuilder();
            sql.Append(NeatErpSPs.ExpressPrintMaintain_sp_D_ExpressPrintModule_3 + (hasExpTypeColumn ? NeatErpSPs.ExpressPrintMaintain_sp_D_ExpressPrintModule_4 : "") + NeatErpSPs.ExpressPrintMaintain_sp_D_ExpressPrintModule_5);
            // Text values are escaped twice: quotes are doubled for SQL, and braces are doubled
            // because the finished text goes through string.Format. For example, "A{1}" becomes
            // "A{{1}}" and therefore cannot act as a format item or raise FormatException.
            sql.Append(EscapeFormatLiteral(cardCode));
            sql.Append(NeatErpSPs.ExpressPrintMaintain_sp_D_ExpressPrintModule_10);
            sql.Append(EscapeFormatLiteral(expressCompany));
            sql.Append(NeatErpSPs.ExpressPrintMaintain_sp_D_ExpressPrintModule_10);
            sql.Append(EscapeFormatLiteral(expressModuleName));
            sql.Append(NeatErpSPs.ExpressPrintMaintain_sp_D_ExpressPrintModule_10);
            sql.Append(EscapeFormatLiteral(appName));
            sql.Append(NeatErpSPs.ExpressPrintMaintain_sp_D_ExpressPrintModule_10);
            sql.Append(EscapeFormatLiteral(moduleName));
            sql.Append(NeatErpSPs.ExpressPrintMaintain_sp_D_ExpressPrintModule_14);
            sql.Append(GetBooleanValueInSql(true));
            sql.Append(NeatErpSPs.ExpressPrintMaintain_sp_D_ExpressPrintModule_16);
            // Invariant culture keeps the dot as the decimal separator, so 210.5 is written as
            // "210.5" even on machines whose culture would produce "210,5".
            sql.Append(pageWidth.ToString(CultureInfo.InvariantCulture));
            sql.Append(NeatErpSPs.ExpressPrintMaintain_sp_D_ExpressPrintModule_17);
            sql.Append(pageHeight.ToString(CultureInfo.InvariantCulture));
            sql.Append(NeatErpSPs.ExpressPrintMaintain_sp_D_ExpressPrintModule_17);
            sql.Append(marginLeft.ToString(CultureInfo.InvariantCulture));
            sql.Append(NeatErpSPs.ExpressPrintMaintain_sp_D_ExpressPrintModule_17);
            sql.Append(marginRight.ToString(CultureInfo.InvariantCulture));
            sql.Append(NeatErpSPs.ExpressPrintMaintain_sp_D_ExpressPrintModule_17);
            sql.Append(marginTop.ToString(CultureInfo.InvariantCulture));
            sql.Append(NeatErpSPs.ExpressPrintMaintain_sp_D_ExpressPrintModule_17);
            sql.Append(marginBottom.ToString(CultureInfo.InvariantCulture));
            sql.Append(NeatErpSPs.ExpressPrintMaintain_sp_D_ExpressPrintModule_17);
            // Values that are not byte arrays are written as escaped text between two copies of
            // fragment 25. An empty byte array uses fragment 23, and any other array is written in
            // hex form.
            if (!(backgroundImage is byte[])) {
                sql.Append(NeatErpSPs.ExpressPrintMaintain_sp_D_ExpressPrintModule_25 + EscapeFormatLiteral(TypeConvert.ToString(backgroundImage)) + NeatErpSPs.ExpressPrintMaintain_sp_D_ExpressPrintModule_25);
            } else if (backgroundImage == null) {
                sql.Append(NeatErpSPs.ExpressPrintMaintain_sp_D_ExpressPrintModule_23);
            } else {
                byte[] image = (byte[]) backgroundImage;
                if (image.Length == 0) {
                    sql.Append(NeatErpSPs.ExpressPrintMaintain_sp_D_ExpressPrintModule_23);
                } else {
                    sql.Append(TypeConvert.ByteToHex(image));
                }
            }
            sql.Append(NeatErpSPs.ExpressPrintMaintain_sp_D_ExpressPrintModule_17 + this.ServerTimeFunctionName);
            if (hasExpTypeColumn) {
                sql.Append(NeatErpSPs.ExpressPrintMaintain_sp_D_ExpressPrintModule_27);
            }
            sql.Append(NeatErpSPs.ExpressPrintMaintain_sp_D_ExpressPrintModule_29);
            BeginTran();
            try {
                // The id is read inside the transaction opened just before, so the read and the
                // insert commit or roll back together. The value is converted with 10000L passed
                // as the second argument.
                long newID = TypeConvert.ToLng(this.ExecuteScalar(NeatErpSPs.ExpressPrintMaintain_fn_TableMaxID_30), 10000L);
                // string.Format puts newID into the format items of the built text, which is why
                // every user value was brace-escaped above.
                ExecuteNonQuery(string.Format(sql.ToString(), newID));
                CommitTran();
                return newID;
            } catch {
                RollbackTran();
                throw;
            }
        }

        /// <summary>
        /// Both ids must be nonzero. Access databases take a separate path, and a negative targetid
        /// commits an empty transaction without copying anything.
        /// </summary>
        public void CopyExpressPrintModule(long sourceid, long targetid) {
            if (sourceid == 0L) {
                throw new Exception(NeatErpMsgConstant.PubArgNull);
            }
            if (targetid == 0L) {
                throw new Exception(NeatErpMsgConstant.PubArgNull);
            }
            if (this._conn.DBProvider == DBProviderEnum.Access) {
                this.CopyExpressPrintModule_Access(sourceid, targetid);
            } else {
                StringBuilder sql = new StringBuilder();
                BeginTran();
                try {
                    long newId = targetid;
                    if (newId > 0L) {
                        sql.Remove(0, sql.Length);
                        // The first statement uses the source id once and the target id twice. The
                        // second statement, built from fragments 36 to 51, uses each id once; both
                        // run in one transaction.
                        sql.Append(NeatErpSPs.ExpressPrintMaintain_sp_I_ExpressPrintModuleCopy_31);
                        sql.Append(NeatErpSPs.ExpressPrintMaintain_sp_I_ExpressPrintModuleCopy_32);
                        sql.Append(NeatErpSPs.ExpressPrintMaintain_sp_I_ExpressPrintModuleCopy_33);
                        sql.Append(sourceid.ToString());
                        sql.Append(NeatErpSPs.ExpressPrintMaintain_sp_I_ExpressPrintModuleCopy_34);
                        sql.Append(newId.ToString());
                        sql.Append(NeatErpSPs.ExpressPrintMaintain_sp_I_ExpressPrintModuleCopy_35);
                        sql.Append(newId.ToString());
                        this.ExecuteNonQuery(sql.ToString());
                        sql.Remove(0, sql.Length);
                        sql.Append(NeatErpSPs.ExpressPrintMaintain_sp_I_ExpressPrintModuleCopy_36);
                        sql.Append(sourceid.ToString());
                        sql.Append(NeatErpSPs.ExpressPrintMaintain_sp_I_ExpressPrintModuleCopy_37);
                        sql.Append(NeatErpSPs.ExpressPrintMaintain_sp_I_ExpressPrintModuleCopy_38);
                        sql.Append(newId.ToString());
                        sql.Append(NeatErpSPs.ExpressPrintMaintain_sp_I_ExpressPrintModuleCopy_37);
                        sql.Append(NeatErpSPs.ExpressPrintMaintain_sp_I_ExpressPrintModuleCopy_51);
                        this.ExecuteNonQuery(sql.ToString());
                        // The Insert exchange task for the new id is recorded only after both copy
                        // statements have succeeded.
                        if ((this._dalChange != null) && this._dalChange.NeedExchange) {
                            this._dalChange.CreateNewExchangeTask(newId.ToString(), DataActionEnum.Insert, true);
                        }
                    }
                    this.CommitTran();
                } catch {
                    RollbackTran();
                    throw;
                }
            }
        }

        private void CopyExpressPrintModule_Access(long sourceid, long targetid) {
            StringBuilder sb = new StringBuilder();
            BeginTran();
            try {
                long newId = targetid;
                if (newId > 0) {
                    sb.Append(NeatErpSPs.ExpressPrintMaintain_sp_I_ExpressPrintModuleCopy_Access_39);
                    sb.Append(sourceid);
                    sb.Append(NeatErpSPs.ExpressPrintMaintain_sp_I_ExpressPrintModuleCopy_Access_40);
                    sb.Append(NeatErpSPs.ExpressPrintMaintain_sp_I_ExpressPrintModuleCopy_Access_52 + this.ServerTimeFunctionName);
                    sb.Append(NeatErpSPs.ExpressPrintMaintain_sp_I_ExpressPrintModuleCopy_Access_41);
                    sb.Append(newId);
                    ExecuteNonQuery(sb.ToString());
                    // Runs fragment 42 with the new id before the source detail rows are read and
                    // re-inserted below.
                    this.ExecuteNonQuery(NeatErpSPs.ExpressPrintMaintain_sp_I_ExpressPrintModuleCopy_Access_42 + newId.ToString());
                    DataTable dt = this.ExecuteTable(NeatErpSPs.ExpressPrintMaintain_sp_I_ExpressPrintModuleCopy_Access_43 + sourceid.ToString());
                    foreach (DataRow row in dt.Rows) {
                        // SetAdded only works on Unchanged rows, so it must come before the id
                        // assignment. Changing an Added row keeps it Added, and the update then
                        // inserts copies under newId instead of updating the source rows.
                        row.SetAdded();
                        row[NeatErpFieldConstant.DesignerExpDetailExpId] = newId;
                    }
                    this.UpdateDataTableNoDataAdpater(dt, NeatErpTableConstant.DesignerExpDetail);
                }
                this.CommitTran();
            } catch {
                RollbackTran();
                throw;
            }
        }

        public DataTable LoadExpressPrintModuleList() {
            return ExecuteTable(NeatErpSPs.ExpressPrintMaintain_sp_Q_ExpressPrintModuleList_44);
        }

        /// <summary>
        /// Only quote escaping is applied here, because this text is not passed through
        /// string.Format.
        /// </summary>
        public DataTable LoadExpressPrintModuleList(string cardCode) {
            return ExecuteTable(NeatErpSPs.ExpressPrintMaintain_sp_Q_ExpressPrintModuleList_48 + EscapeLiteral(cardCode) + NeatErpSPs.ExpressPrintMaintain_sp_Q_ExpressPrintModuleList_49);
        }

        /// <summary>
        /// Doubles each single quote, so O'Neil becomes O''Neil, and turns null into an empty
        /// string.
        /// </summary>
        private static string EscapeLiteral(string value) {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        private static string EscapeFormatLiteral(string value) {
            return EscapeLiteral(value).Replace("{", "{{").Replace("}", "}}");
        }
    }
}
