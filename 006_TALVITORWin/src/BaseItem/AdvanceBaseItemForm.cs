/*
 * Lets a user browse one kind of base-data record, with a tree of parent categories on the left
 * that narrows a grid on the right, and a toolbar that adds, deletes, edits, batch-updates,
 * audits, filters, prints and exports those records. The constructor loads the query definition
 * into _dalQuery, works out the user's rights and applies them to the toolbar. SearchQuery then
 * builds one WHERE clause and fills the grid from _dalQuery.SelectSqlString. It joins the advanced
 * filter, a fixed user filter, data-grant filters, the focused tree node, the stop flag and the
 * audit state. A derived form supplies _dalBase, lstParentColumns and an edit form through
 * CreateEditForm, and calls LoadParentList to fill the tree. Each add, edit, audit or batch update
 * ends by calling SearchQuery again, so the grid always reflects the database.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using TALVITOR.Report;
using System.Data;
using DevExpress.XtraBars;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using TALVITOR.DAL;
using TALVITOR.DAL.BaseItem;
using TALVITOR.Utility;
using TALVITOR.Win.Designer;
using TALVITOR.DAL.Sys;
using TALVITOR.Win.Forms;
using TALVITOR.Win.Query;
using TALVITOR.Win.Reference;
using TALVITOR.DBUtility;
using TALVITOR.DAL.Designer;
using TALVITOR.Entity;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace TALVITOR.Win.BaseItem
{
	/// <summary>
	/// Base for base-data list forms; derived forms set _dalBase, lstParentColumns and override
	/// CreateEditForm before the toolbar actions can work.
	/// </summary>
	public class AdvanceBaseItemForm : CLForm
	{
		#region 变量信息
        /// <summary>
        /// Data-access object for the edited table; audit, unaudit, LoadParentList and the
        /// data-grant filter in SearchQuery cast it to CommonBaseItem, and BatchUpdateItem uses its
        /// Connect and its transaction calls.
        /// </summary>
        protected BaseData _dalBase = null;
        /// <summary>
        /// 当前菜单编号
        /// </summary>
        protected string _menuId = string.Empty;
        /// <summary>
        /// 查询名称
        /// </summary>
        protected string _baseItemName = string.Empty;
        /// <summary>
        /// 主键字段名
        /// </summary>
        protected string _primaryColName = string.Empty;
        /// <summary>
        /// 允许编辑
        /// </summary>
        protected bool _allowEdit = true;
        /// <summary>
        /// 允许审核
        /// </summary>
        protected bool _allowAuditing = true;
        /// <summary>
        /// 允许弃审
        /// </summary>
        protected bool _allowUnAuditing = true;
        /// <summary>
        /// 审核状态
        /// </summary>
        protected OrderStatusEnum _status = OrderStatusEnum.Nothing;
        /// <summary>
        /// 基础编辑窗体
        /// </summary>
        protected AdvanceBaseItemFormEdit _editForm;
        /// <summary>
        /// 编辑窗体
        /// </summary>
        /// <returns></returns>
        private AdvanceBaseItemFormEdit _GetEditForm()
        {
            // Creates the edit form lazily and again once it has been disposed, so one instance is
            // reused across add, edit, delete and view.
            if (_editForm == null || _editForm.IsDisposed)
            {
                this.CreateEditForm();
            }
            // The virtual CreateEditForm is empty here, so a derived form that does not assign
            // _editForm reaches this exception on its first add, edit, delete or view.
            if (_editForm == null || _editForm.IsDisposed)
            {
                throw new Exception("你必须要重写CreateEditForm方法进行编辑窗体初始化！");
            }
            return _editForm;
        }

        /// <summary>
        /// Columns used to load the tree; the first entry's ColName orders the tree query and
        /// supplies the field for the parent filter. SearchQuery reads its Count, so a derived form
        /// assigns it before any search runs.
        /// </summary>
        protected List<BaseItemGridColumn> lstParentColumns;
        /// <summary>
        /// 用于树加载数据控制
        /// </summary>
        protected bool _loading = false;

        /// <summary>
        /// 基础数据对象
        /// </summary>
        protected QueryApply _dalQuery;
        /// <summary>
        /// 查询条件窗体
        /// </summary>
        private frmQueryFilter frmFilter;
        /// <summary>
        /// 由用户生成的过滤数据部分，固定部分，子类中需要。
        /// </summary>
        protected string _filterSqlUser = string.Empty;
        /// <summary>
        /// 自动生成的查询过滤部分，该部分可以和用户选择的非选择模式
        /// </summary>
        private string _filterSqlAuto = string.Empty;
        /// <summary>
        /// 数据权限过滤部分
        /// </summary>
        private string _filterDataGrant = string.Empty;

        #endregion

        #region 构造函数，初始化
        /// <summary>
        /// Builds only the controls; no query, rights or toolbar state are loaded, so _dalQuery
        /// stays null.
        /// </summary>
        public AdvanceBaseItemForm()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Passes an empty sub id, which makes _initQuery use the first two characters of menuId as
		/// the sub id.
		/// </summary>
		public AdvanceBaseItemForm(string menuId,string baseItemName):this(menuId,baseItemName,string.Empty)
        {
		}
        public AdvanceBaseItemForm(string menuId, string baseItemName, string querySubId)
        {
            // Controls must exist first because _initQuery and _checkgrant write to the title
            // label, grid and toolbar buttons.
            InitializeComponent();
            // The order matters: _initQuery sets print and export visibility and the data-grant
            // filter, _checkgrant then narrows the three right flags, and SetBarStatus copies
            // those flags onto the buttons.
            try
            {
                this._menuId = menuId;
                this._baseItemName = baseItemName;
                //从数据库获取查询定义
                _initQuery(_baseItemName, querySubId);
                //根据當前用戶確定對當前窗體的操作權限。
                _checkgrant();
                //根据权限设置窗体上工具条的权限控制
                SetBarStatus();
            }
            catch (Exception er)
            {
                // A non-admin user gets no edit or audit rights when setup fails.
                if (!LoginInformation.IsAdmin)
                {
                    // Falls back to a read-only form: the chained assignment clears edit, audit
                    // and unaudit rights together before the buttons are refreshed.
                    _allowEdit = _allowAuditing = _allowUnAuditing = false;
                    this.barEditItem.Caption = "查看";
                    SetBarStatus();
                }
                // The error is reported but the form is still created, so the caller receives a
                // form that may have no query loaded.
                MsgBox.ShowErrorMessage(er.Message, "初始化失败");
            }
        }
        /// <summary>
        /// Returns the permission codes held by the logged-in user for this account and menu;
        /// _checkgrant looks for "write", "audit" and "unau" in the list, and a derived form may
        /// override it to supply another source.
        /// </summary>
        protected virtual List<string> GetUserGrantOfMenu()
        {
            TALVITOR.DAL.User.Grant dal = new TALVITOR.DAL.User.Grant();
            return dal.GetUserGrantOfMenu(TALVITOR.DBUtility.LoginInformation.LoginUserId, LoginInformation.AccountCode, _menuId);
        }
        /// <summary>
        /// 根据當前用戶確定對當前窗體的操作權限 
        /// </summary>
        private void _checkgrant()
        {
            // Admins, and menu ids of two characters or fewer, skip the per-menu check and keep
            // all three rights; for example a menu id "0105" is checked while "01" is not.
            if (!LoginInformation.IsAdmin && _menuId.Length > 2)
            {
                List<string> userGrant = GetUserGrantOfMenu();
                //列出用戶所有定義了的權限，檢查
                if (!userGrant.Contains("write"))
                {
                    _allowEdit = false;
                }
                if (!userGrant.Contains("audit"))
                {
                    _allowAuditing = false;
                }
                if (!userGrant.Contains("unau"))
                {
                    _allowUnAuditing = false;
                }
            }
            // This application setting makes the form read-only for every user, admins included,
            // because it runs after the per-user check.
            if (PubConstant.AppSettingCache.Contains("codingreadonly"))
            {
                _allowEdit = false;
                _allowAuditing = false;
                _allowUnAuditing = false;
            }
            if (!_allowEdit)
            {
                // Only the caption changes to view mode; the button stays enabled and still opens
                // the edit form for the focused row.
                this.barEditItem.Caption = "查看";
            }
        }
        /// <summary>
        /// 该方法需要子窗体重写，创建一个基础资料编辑窗体
        /// </summary>
        protected virtual void CreateEditForm()
        {
        }
        /// <summary>
        /// 根据权限设置窗体上工具条的权限控制
        /// </summary>
		protected virtual void SetBarStatus()
		{
			//公共权限设置
			//1.添加，修改，删除
			barAddItem.Enabled = barDeleteItem.Enabled = barBatchUpdateItem.Enabled = this._allowEdit;
			//2.审核，弃审
			barAuditing.Enabled = this._allowAuditing;
			// Audit buttons stay hidden until LoadParentList finds an iauditing column, where
			// their Enabled state is set again from the same flags.
			barUnauditing.Enabled = this._allowUnAuditing;
		}
		#endregion
		
		#region 工具条事件处理
		/// <summary>
		/// Dispatches on the clicked item's Name. Buttons added through AddNewBarItem are named
		/// "newBarItem_&lt;id&gt;", so they fall through the switch and do nothing here.
		/// </summary>
		private void barManager1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // itemclicking blocks re-entry while an action is still running, for example while a
            // modal edit or filter dialog from a previous click is open.
            if (this.itemclicking)
            {
                return;
            }
            itemclicking = true;
            try
            {
                #region 基本功能
                switch (e.Item.Name)
                {
                    case "barAddItem":
                        AddItem();
                        break;
                    case "barDeleteItem":
                        DeleteItem();
                        break;
                    case "barEditItem":
                        EditItem();
                        break;
                    case "barBatchUpdateItem":
                        BatchUpdateItem();
                        break;
                    case "barSearch":
                        SearchQueryAdvance();
                        break;
                    case "barAuditing":
                        AuditingCode();
                        break;
                    case "barUnauditing":
                        UnauditingCode();
                        break;
                    case "barRefresh":
                        SearchQuery();
                        break;
                    case "barColumnSettnigs":
                        SetColumnSettings();
                        break;
                    case "barPrint":
                        Print();
                        break;
                    case "barExport":
                        Export();
                        break;
                    case "barExit":
                        this.Close();
                        break;
                }
                #endregion
            }
            catch (Exception er)
            {
                // Every action's exception ends here and is shown with the form title; the finally
                // block then clears the re-entry flag so later clicks work.
                MsgBox.ShowErrorMessage(er.Message, this.Text);
            }
            finally
            {
                itemclicking = false;
            }
        }
        /// <summary>
        /// 添加新项目
        /// </summary>
        protected virtual void AddItem()
        {
            // A new record needs a parent: the focused tree node's Tag is passed to the edit form
            // as the parent key.
            if (tlView.FocusedNode == null)
            {
                return;
            }
            // Level 0 is the single caption node that the tree is filled under, so adding directly
            // beneath it is refused.
            if (tlView.FocusedNode.Level == 0)
            {
                MsgBox.ShowErrorMessage("不能选择根目录进行" + this.Text + "添加！", "添加");
                return;
            }
            AdvanceBaseItemFormEdit frm = _GetEditForm();
            frm.AddItem(tlView.FocusedNode.Tag.ToString());
            frm.ShowDialog();
            // The grid is reloaded only when the edit form reports that it saved something.
            if (frm.ChangedData)
            {
                SearchQuery();
            }
        }
        /// <summary>
        /// 删除当前选择的项目
        /// </summary>
		protected virtual void DeleteItem()
		{
            // With no selected cells the focused row is used instead, and with neither the method
            // returns; audit, unaudit and batch update use the same fallback.
            int[] SelectRows = gv.GetSelectedRows();
            if (SelectRows.Length == 0 && gv.FocusedRowHandle >= 0)
            {
                SelectRows = new int[] { gv.FocusedRowHandle };
            }
            if (SelectRows.Length == 0)
            {
                return;
            }
            if (MsgBox.ShowQuestionMessage("你确定要删除你选中的行吗?", "删除") == DialogResult.No)
            {
                return;
            }
            AdvanceBaseItemFormEdit frm = _GetEditForm();
            int i;
            // Rows are handled from the last selected to the first so that removing a row does not
            // shift the handles still to be processed. With handles 2 and 5, removing 5 first
            // leaves 2 valid; removing 2 first would move row 5 to handle 4.
            for (i = SelectRows.Length - 1; i >= 0; i--)
			{
                // The key is the display text of the primary column, and a row leaves the grid
                // only when the edit form's DeleteItem returns true; the grid is not reloaded
                // afterwards.
                if (frm.DeleteItem(gv.GetRowCellDisplayText(SelectRows[i], _primaryColName)))
                {
                    gv.DeleteRow(SelectRows[i]);
                }
            }
		}
        /// <summary>
        /// 编辑项目
        /// </summary>
        protected virtual void EditItem()
        {
            // A negative handle means no data row is focused, for example an empty grid.
            if (gv.FocusedRowHandle < 0)
            {
                return;
            }
            AdvanceBaseItemFormEdit frm = _GetEditForm();
            frm.LoadItem(gv.GetRowCellDisplayText(gv.FocusedRowHandle, _primaryColName));
            frm.ShowDialog();
            if (frm.ChangedData)
            {
                SearchQuery();
            }
        }
        /// <summary>
        /// 查看资料项
        /// </summary>
        /// <param name="primaryKeyValue"></param>
        public void ShowItem(string primaryKeyValue)
        {
            // Opens the shared edit form for the given key, centred on the screen; unlike EditItem
            // it does not reload the grid afterwards.
            AdvanceBaseItemFormEdit frm = _GetEditForm();
            frm.LoadItem(primaryKeyValue);
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.ShowDialog();
        }
        /// <summary>
        /// 编辑項目的批量修改
        /// </summary>
        protected virtual void BatchUpdateItem()
        {
            // Batch updates are limited to admins, whatever the edit rights say.
            if (!LoginInformation.IsAdmin)
            {
                MsgBox.ShowErrorMessage("该功能只能由管理员操作！", "批量更新");
                return;
            }
            // The second argument is 1 when at most one row is selected and 2 otherwise, the same
            // values BatchUpdateItem treats as every grid row and selected rows.
            AdvanceBaseItemBatchUpdateForm frm = new AdvanceBaseItemBatchUpdateForm(_dalQuery, gv.GetSelectedRows().Length <= 1 ? 1 : 2);
            // A dialog that disposed itself while being constructed is not shown.
            if (frm.IsDisposed)
            {
                return;
            }
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // The wait dialog is closed in the finally block even when the update throws; the
                // exception then goes on to the toolbar handler, which shows it.
                MsgBox.CreateWaitDialog("正在批量更新");
                try
                {
                    this.BatchUpdateItem(frm.UpdateRange, frm.UpdateFldCode, frm.UpdateType, frm.UpdateValue, frm.ReplaceOriginText, frm.ReplaceResultText, frm.UpdateSimpleCode, frm.UpdateSimpleCodeFromFieldName);
                }
                catch
                {
                    throw;
                }
                finally
                {
                    MsgBox.StopWaitDialog();
                }
            }
        }
        /// <summary>
        /// 更新指定字段的内容
        /// </summary>
        /// <param name="updateRange">更新范围</param>
        /// <param name="updateFldCode">更新字段编号</param>
        /// <param name="updateType">更新方式</param>
        /// <param name="updateValue">更新值</param>
        /// <param name="isUpdatesmpname">是否更新助记码</param>
        /// <param name="updatesmpnameFromSourceName">助记码来源字段</param>
        protected void BatchUpdateItem(int updateRange, string updateFldCode, int updateType, object updateValue, string replaceOriginText, string repalceResultText, bool isUpdatesmpname, string updatesmpnameFromSourceName)
        {
            // Looks up the query item by field code: cqryfield gives the column written in the SET
            // clause and ctblcode the table the UPDATE targets.
            DataRow dr = _dalQuery.FindRow(updateFldCode);
            string fld = dr["cqryfield"].ToString();
            string tableName = TypeConvert.ToString(dr["ctblcode"]);
            // The key column defaults to the grid's primary column and is replaced below when the
            // field belongs to a joined table.
            string primaryFldName = _primaryColName;

            // For a field of a joined table, the join whose cFieldName is the primary table and
            // whose cJoinTable is the field's table supplies cJoinColumn2 as that table's key
            // column. Without such a join the update is refused.
            if (!tableName.Equals(_dalQuery.PrimaryTable, StringComparison.OrdinalIgnoreCase))
            {
                //不是主表字段需要去对应子表的主键字段
                DataRow[] drs = _dalQuery.QuerySourceTable.Select("cFieldName='" + _dalQuery.PrimaryTable + "' and cJoinTable='" + tableName + "'");
                if (drs.Length == 0)
                {
                    throw new Exception("无法更新的字段！");
                }
                primaryFldName = TypeConvert.ToString(drs[0]["cJoinColumn2"]);
            }
            //构建更新的表达式
            string updateExp = string.Empty;
            // When the mnemonic code is being rebuilt this expression stays empty, because each
            // row's value is computed from its source name further down.
            if (!isUpdatesmpname)
            {
                // Update type 1 with an empty value writes NULL instead of an empty literal.
                if (updateType == 1 && (updateValue == null || updateValue.ToString().Length == 0))
                {
                    updateExp = "null";
                }
                else
                {
                    //表达式
                    switch ((DataTypeEnum)TypeConvert.ToInt(dr["idatatype"]))
                    {
                        // For text, update type 0 means find and replace inside the existing
                        // value; every other type writes the whole value. Single quotes are
                        // doubled so "A'B" becomes 'A''B' in the SQL.
                        case DataTypeEnum.String:
                            //文本字段需要看更新方式来确定
                            if (updateType == 0)
                            {
                                if (replaceOriginText.Length == 0)
                                {
                                    throw new Exception("请设置替换前文本内容！");
                                }
                                updateExp = "replace(" + fld + ",'" + replaceOriginText.Replace("'", "''") + "','" + (repalceResultText ?? string.Empty).Replace("'", "''") + "')";
                            }
                            else
                            {
                                updateExp = "'" + updateValue.ToString().Replace("'", "''") + "'";
                            }
                            break;
                        case DataTypeEnum.DateTime:
                            updateExp = "'" + updateValue.ToString().Replace("'", "''") + "'";
                            break;
                        // A bool is written as 1 only when the chosen text is "是"; any other text
                        // gives 0.
                        case DataTypeEnum.Bool:
                            updateExp = updateValue.ToString() == "是" ? "1" : "0";
                            break;
                        default:
                            decimal numberValue;
                            // Numbers are parsed in the current culture with any style and written
                            // back in invariant form; for example "1,234.5" under a culture using
                            // comma grouping becomes 1234.5, and text that does not parse stops
                            // the update.
                            if (!decimal.TryParse(updateValue.ToString(), NumberStyles.Any, CultureInfo.CurrentCulture, out numberValue))
                            {
                                throw new Exception("更新值必须是数字！");
                            }
                            updateExp = numberValue.ToString(CultureInfo.InvariantCulture);
                            break;
                    }
                }
            }
            //构建更新的sql
            string updateSql = "update " + tableName + " set " + fld + "={0} where " + primaryFldName + "='{1}'";
            // Ranges 1 and 2 read source names from the grid side, so the source column must be
            // present in the grid before any statement runs.
            if (isUpdatesmpname && updateRange > 0 && gv.Columns[updatesmpnameFromSourceName] == null)
            {
                throw new Exception("来源名称字段必须要显示！");
            }
            //下面准备数据转移任务的服务
            DataExchangeTask task = null;
            // Change records are written only when upload items exist; each updated key is then
            // recorded as an Update action while NeedExchange holds.
            if (DataExchangeTask.CheckHadUploadItem())
            {
                task = new DataExchangeTask(this._dalBase.Connect, tableName);
            }
            // All statements of one batch share a transaction: any exception rolls everything back
            // and rethrows, and the grid is reloaded only after a commit.
            _dalBase.BeginTran();
            try
            {
                // Range 0 works on the whole table in the database, not just the rows shown in the
                // grid.
                if (updateRange == 0)
                {
                    #region 根据服务器数据进行更新
                    // Mnemonic codes are rebuilt one row at a time from each record's source name
                    // through GetChineseFirstChar, and AfterBatchUpdateItem runs for each key.
                    if (isUpdatesmpname)
                    {
                        DataTable dt = _dalBase.ExecuteTable("select " + primaryFldName + "," + updatesmpnameFromSourceName + " from " + tableName);
                        foreach (DataRow row in dt.Rows)
                        {
                            _dalBase.ExecuteNonQuery(string.Format(updateSql, "'" + StringHelper.GetChineseFirstChar(row[updatesmpnameFromSourceName].ToString()).Replace("'", "''") + "'", row[primaryFldName].ToString().Replace("'", "''")));
                            AfterBatchUpdateItem(fld, row[primaryFldName].ToString());
                            if (task != null && task.NeedExchange)
                            {
                                task.CreateNewExchangeTask(row[primaryFldName].ToString(), DataActionEnum.Update);
                            }
                        }
                    }
                    else
                    {
                        // Without the mnemonic option a single UPDATE with no WHERE clause covers
                        // every row, so AfterBatchUpdateItem is not called in this branch.
                        updateSql = "update " + tableName + " set " + fld + "={0}";
                        _dalBase.ExecuteNonQuery(string.Format(updateSql, updateExp));
                        //更新数据交换任务表
                        if (task != null && task.NeedExchange)
                        {
                            // The keys are read again after the update only to create a change
                            // record per row.
                            DataTable dt = _dalBase.ExecuteTable("select " + primaryFldName + " from " + tableName);
                            foreach (DataRow row in dt.Rows)
                            {
                                task.CreateNewExchangeTask(row[primaryFldName].ToString(), DataActionEnum.Update);
                            }
                        }
                    }
                    #endregion
                }
                else if (updateRange == 1)
                {
                    #region 根据过滤后的所有数据
                    // Range 1 covers every row the grid currently shows, after the grid's own
                    // filtering, and takes keys from the display text of the primary column.
                    for (int i = 0; i < gv.RowCount; i++)
                    {
                        if (isUpdatesmpname)
                        {
                            _dalBase.ExecuteNonQuery(string.Format(updateSql, "'" + StringHelper.GetChineseFirstChar(gv.GetRowCellDisplayText(i, updatesmpnameFromSourceName)).Replace("'", "''") + "'", gv.GetRowCellDisplayText(i, _primaryColName).Replace("'", "''")));
                        }
                        else
                        {
                            _dalBase.ExecuteNonQuery(string.Format(updateSql, updateExp, gv.GetRowCellDisplayText(i, _primaryColName).Replace("'", "''")));
                        }
                        AfterBatchUpdateItem(fld, gv.GetRowCellDisplayText(i, _primaryColName));
                        //更新数据交换任务表
                        if (task != null && task.NeedExchange)
                        {
                            task.CreateNewExchangeTask(gv.GetRowCellDisplayText(i, _primaryColName), DataActionEnum.Update);
                        }
                    }
                    #endregion
                }
                else
                {
                    #region 根据勾选的数据
                    // Any other range value means the selected rows, or the focused row when
                    // nothing is selected.
                    int[] indexs = gv.GetSelectedRows();
                    if (indexs.Length == 0 && gv.FocusedRowHandle >= 0)
                    {
                        indexs = new int[] { gv.FocusedRowHandle };
                    }
                    foreach (int rowIndex in indexs)
                    {
                        if (isUpdatesmpname)
                        {
                            // Here the source name comes from the underlying DataRow rather than
                            // from the grid's display text.
                            _dalBase.ExecuteNonQuery(string.Format(updateSql, "'" + StringHelper.GetChineseFirstChar(gv.GetDataRow(rowIndex)[updatesmpnameFromSourceName].ToString()).Replace("'", "''") + "'", gv.GetRowCellDisplayText(rowIndex, _primaryColName).Replace("'", "''")));
                        }
                        else
                        {
                            _dalBase.ExecuteNonQuery(string.Format(updateSql, updateExp, gv.GetRowCellDisplayText(rowIndex, _primaryColName).Replace("'", "''")));
                        }
                        AfterBatchUpdateItem(fld, gv.GetRowCellDisplayText(rowIndex, _primaryColName));
                        //更新数据交换任务表
                        if (task != null && task.NeedExchange)
                        {
                            task.CreateNewExchangeTask(gv.GetRowCellDisplayText(rowIndex, _primaryColName), DataActionEnum.Update);
                        }
                    }
                    #endregion
                }
                _dalBase.CommitTran();
            }
            catch
            {
                _dalBase.RollbackTran();
                throw;
            }
            //更新后重新加载基础资料列表
            SearchQuery();
        }
        /// <summary>
        /// 批量更改时触发，由子类来重载。
        /// </summary>
        /// <param name="updateFldName"></param>
        /// <param name="primaryValue"></param>
        protected virtual void AfterBatchUpdateItem(string updateFldName, string primaryValue)
        {
        }
        /// <summary>
        /// 审核当前选中的项目
        /// </summary>
        protected virtual void AuditingCode()
        {
            // Rows to audit come from the selection, or from the focused row when nothing is
            // selected.
            int[] SelectRows = gv.GetSelectedRows();
            if (SelectRows.Length == 0 && gv.FocusedRowHandle >= 0)
            {
                SelectRows = new int[] { gv.FocusedRowHandle };
            }
            if (SelectRows.Length == 0)
            {
                return;
            }
            // When the audit group shows the -1 list, auditing is refused; those rows must be
            // unaudited first and then audited from the 0 list.
            if (TypeConvert.ToInt(rgAuditing.EditValue) == -1)
            {
                MsgBox.ShowErrorMessage("请先弃审，然后再到未审核栏目中进行审核！", "审核");
                return;
            }

            List<string> lstOption = new List<string>(new string[] { "同意添加编码", "不同意添加编码" });
            frmSelectOption frmCheckStatus = new frmSelectOption("确定要对选中的条目进行批量审核吗？", lstOption);
            if (frmCheckStatus.IsDisposed)
            {
                return;
            }
            DialogResult result = frmCheckStatus.ShowDialog();
            if (result == DialogResult.OK)
            {
                // The first option, which approves the code, gives status 1, and the other option
                // gives -1; the same status goes to every selected row.
                int _checkStatus = (frmCheckStatus.SelectedIndex == 0 ? 1 : -1);
                CommonBaseItem dalBaseItem = this._dalBase as CommonBaseItem;
                bool bSucess = false;
                MsgBox.CreateWaitDialog("开始审核编码");
                // All selected rows are audited in one transaction, so one failing row undoes the
                // others and no reload happens.
                dalBaseItem.BeginTran();
                try
                {
                    foreach (int i in SelectRows)
                    {
                        if (dalBaseItem.AuditingCode(gv.GetRowCellDisplayText(i, _primaryColName), _checkStatus, LoginInformation.LoginUserShowName))
                        {
                            // The grid is reloaded when at least one row reports a change, and
                            // skipped when none did.
                            bSucess = true;
                        }
                    }
                    dalBaseItem.CommitTran();
                }
                catch
                {
                    dalBaseItem.RollbackTran();
                    throw;
                }
                finally
                {
                    MsgBox.StopWaitDialog();
                }
                //窗体复原
                if (bSucess)
                {
                    SearchQuery();
                }
            }
        }
        /// <summary>
        /// 弃审当前选中的项目
        /// </summary>
        protected virtual void UnauditingCode()
        {
            // Same selection fallback as audit; rows are unaudited only after the user answers
            // Yes.
            int[] SelectRows = gv.GetSelectedRows();
            if (SelectRows.Length == 0 && gv.FocusedRowHandle >= 0)
            {
                SelectRows = new int[] { gv.FocusedRowHandle };
            }
            if (SelectRows.Length == 0)
            {
                return;
            }
            if (MsgBox.ShowQuestionMessage("确定对选中的行进行批量弃审吗？", "弃审") == DialogResult.Yes)
            {
                CommonBaseItem dalBaseItem = this._dalBase as CommonBaseItem;
                bool bSucess = false;
                MsgBox.CreateWaitDialog("开始弃审编码");
                // One transaction covers every selected row; an exception rolls back all of them
                // and is rethrown after the wait dialog closes.
                dalBaseItem.BeginTran();
                try
                {
                    foreach (int i in SelectRows)
                    {
                        if (dalBaseItem.UnauditingCode(gv.GetRowCellDisplayText(i, _primaryColName)))
                        {
                            bSucess = true;
                        }
                    }
                    dalBaseItem.CommitTran();
                }
                catch
                {
                    dalBaseItem.RollbackTran();
                    throw;
                }
                finally
                {
                    MsgBox.StopWaitDialog();
                }
                //窗体复原
                if (bSucess)
                {
                    SearchQuery();
                }
            }
        }
        #endregion
		
        #region 基础数据查询
        /// <summary>
        /// 初始化查询数据控制层对象
        /// </summary>
        /// <param name="qryName"></param>
        private void _initQuery(string qryName, string subId)
        {
            // With an empty sub id the first two characters of the menu id are used, so such a
            // menu id needs at least two characters or Substring throws.
            _dalQuery = new QueryApply();
            _dalQuery.LoadQuery(qryName, subId.Length == 0 ? this._menuId.Substring(0, 2) : subId);
            //构造主查询语句，需要分析查询期定义的表选择条件。原来QueryFilter中生成where语句关联几个表。
            _dalQuery.CreateSelectSql(false);
            // Non-admins get print and export buttons only when the query grants them, and their
            // data-grant SQL is stored for every later search.
            if (!LoginInformation.IsAdmin)
            {
                bool canUsePrint = false, canExport = false;
                _dalQuery.CheckPrintDataGrant(LoginInformation.LoginUserId, ref canUsePrint, ref canExport);
                this.barPrint.Visibility = canUsePrint ? BarItemVisibility.Always : BarItemVisibility.Never;
                this.barExport.Visibility = canExport ? BarItemVisibility.Always : BarItemVisibility.Never;
                this.barExport.Enabled = canExport;
                this._filterDataGrant = _dalQuery.GetDataGrandSql();
            }
            //应用查询名称变量
            this.Text = this.lblTitle.Text = _dalQuery.QryCaption;
            //根据设定中的列创建表格
            this.grid.CreateGridColumns(_dalQuery.tblColsSetting);
        }
        /// <summary>
        /// Returns the condition hiding stopped items, qualified with the primary table when one is
        /// set: "goods.bstopflag=0" for a primary table goods, or just "bstopflag=0" with none.
        /// </summary>
        protected virtual string GetFilterNotStopItem()
        {
            string filter = string.Empty;
            if (_dalQuery.PrimaryTable.Length > 0)
            {
                filter += _dalQuery.PrimaryTable + ".";
            }
            filter += "bstopflag=0";
            return filter;
        }
        /// <summary>
        /// Value 2 is the "all" choice and adds no condition; any other value becomes an equality,
        /// for example 0 with primary table goods gives "goods.iauditing=0".
        /// </summary>
        protected virtual string GetFilterAuditing(int auditingValue)
        {
            if (auditingValue == 2)
            {
                return string.Empty;
            }
            string filter = string.Empty;
            if (_dalQuery.PrimaryTable.Length > 0)
            {
                filter += _dalQuery.PrimaryTable + ".";
            }
            filter += "iauditing=" + auditingValue.ToString();
            return filter;
        }
        /// <summary>
        /// 根据当前查询管理条件搜索数据
        /// </summary>
        protected virtual void SearchQuery()
        {
            // Joins every active condition with " and " in a fixed order: advanced filter, user
            // filter, table data rights, query data grant, tree parent, stop flag, then audit
            // state.
            MsgBox.CreateWaitDialog("请耐心等待", "正在查询数据");
            try
            {
                string _filter = string.Empty;
                //过滤当前有效查询对话框设定的Where部分
                StringBuilder sbFilterSql = new StringBuilder();
                // An empty advanced filter is rebuilt from the query's defaults; a tree node
                // change clears it, and the filter dialog replaces it.
                if (_filterSqlAuto.Length == 0)
                {
                    //2010.12.1 改为每个查询都拥有自己独立的生成查询语句的方式
                    _filterSqlAuto = _dalQuery.CreateFilterSql(FilterPart.DBStructure);
                }
                // A leading " where " (seven characters) is cut off, so " where a=1" becomes "a=1"
                // and can be joined with the other parts.
                if (_filterSqlAuto.Length > 0 && _filterSqlAuto.StartsWith(" where ", StringComparison.OrdinalIgnoreCase))
                {
                    _filterSqlAuto = _filterSqlAuto.Substring(7);
                }
                sbFilterSql.Append(_filterSqlAuto);
                if (_filterSqlUser.Length > 0)
                {
                    if (sbFilterSql.Length > 0)
                    {
                        sbFilterSql.Append(" and ");
                    }
                    sbFilterSql.Append(_filterSqlUser);
                }
                // Non-admins see only the rows their data rights allow (sys_tableref).
                if (this._dalBase is CommonBaseItem && ((CommonBaseItem)this._dalBase).DataGrantFilterSql.Length > 0)
                {
                    if (sbFilterSql.Length > 0)
                    {
                        sbFilterSql.Append(" and ");
                    }
                    sbFilterSql.Append(((CommonBaseItem)this._dalBase).DataGrantFilterSql);
                }
                // Non-admins also see only the rows the query's data-grant items allow (DataGrand).
                if (this._filterDataGrant.Length > 0)
                {
                    if (sbFilterSql.Length > 0)
                    {
                        sbFilterSql.Append(" and ");
                    }
                    sbFilterSql.Append(this._filterDataGrant);
                }
                // The parent condition is added only when the tree has columns and a node below
                // the root caption is focused; the root shows all rows.
                if (lstParentColumns.Count > 0 && tlView.FocusedNode.Level > 0)
                {
                    CreateParentFilter(ref sbFilterSql);
                }
                //加判断是否要显示停用的项目
                if (chkIncludeStopItem.Enabled && !chkIncludeStopItem.Checked)
                {
                    bool excludeStopItems = false;
                    if (rgAuditing.Enabled)
                    {
                        if (TypeConvert.ToInt(rgAuditing.EditValue) == 1)
                        {
                            excludeStopItems = true;
                        }
                    }
                    else
                    {
                        excludeStopItems = true;
                    }
                    if (excludeStopItems)
                    {
                        if (sbFilterSql.Length > 0)
                        {
                            sbFilterSql.Append(" and ");
                        }
                        sbFilterSql.Append(this.GetFilterNotStopItem());
                    }
                }
                //加入审核状态选择。
                if (rgAuditing.Enabled)
                {
                    string auditingFilter = this.GetFilterAuditing(TypeConvert.ToInt(rgAuditing.EditValue));
                    if (auditingFilter.Length > 0)
                    {
                        if (sbFilterSql.Length > 0)
                        {
                            sbFilterSql.Append(" and ");
                        }
                        sbFilterSql.Append(auditingFilter);
                    }
                    else if (chkIncludeStopItem.Enabled && !chkIncludeStopItem.Checked)
                    {
                        if (sbFilterSql.Length > 0)
                        {
                            sbFilterSql.Append(" and ");
                        }
                        sbFilterSql.Append("(");
                        sbFilterSql.Append(this.GetFilterNotStopItem());
                        sbFilterSql.Append(" or ");
                        sbFilterSql.Append(this.GetFilterAuditing(0));
                        sbFilterSql.Append(" or ");
                        sbFilterSql.Append(this.GetFilterAuditing(-1));
                        sbFilterSql.Append(")");
                    }
                }
                _filter = sbFilterSql.ToString();

                // SelectSqlString takes the WHERE clause as its first placeholder; the second
                // placeholder is always filled with an empty string here.
                DataTable dt = _dalQuery.ExecuteTable(string.Format(_dalQuery.SelectSqlString, _filter.Length > 0 ? " where " + _filter : string.Empty, string.Empty));
                // The previous DataTable is disposed before the new one is bound, so each search
                // replaces the grid's data.
                if (grid.DataSource != null)
                {
                    (grid.DataSource as DataTable).Dispose();
                    grid.DataSource = null;
                }
                grid.DataSource = dt;
                // Formula columns, row height, formats and column widths are applied after binding
                // because they depend on the bound columns.
                grid.CalcGridFormulaColumns(_dalQuery.tblColsSetting);
                //2010.1.5增加行高属性
                if (_dalQuery.RowHeight > 0)
                {
                    this.gv.RowHeight = _dalQuery.RowHeight;
                }

                grid.SetColumnFormatByQueryItem(_dalQuery.QueryItemsTable, false);
                grid.TryBestFitColumns();
                grid.BestIndicatorWidth();
            }
            catch
            {
                throw;
            }
            finally
            {
                MsgBox.StopWaitDialog();
            }
        }
        /// <summary>
        /// 高级查询
        /// </summary>
        protected void SearchQueryAdvance()
        {
            // The filter dialog is created once and reused, so it keeps the user's previous
            // choices; OK stores its WHERE text as the advanced filter and searches again.
            if (frmFilter == null || frmFilter.IsDisposed)
            {
                //将数据库查询名称传入将重新从数据库得到查询编辑结果。2019.1.17
                frmFilter = new frmQueryFilter(_dalQuery);
                if (frmFilter.IsDisposed)
                {
                    return;
                }
            }
            DialogResult result = frmFilter.ShowDialog();
            if (result == DialogResult.OK)
            {
                _filterSqlAuto = frmFilter.FilterSqlWhere;
                SearchQuery();
            }
        }
        /// <summary>
        /// 构造父级节点过滤
        /// </summary>
        /// <param name="sbFilterSqlAuto"></param>
        protected virtual void CreateParentFilter(ref StringBuilder sbFilterSqlAuto)
        {
            //根据当前选择的父节点情况来构造额外的过滤条件
            DataRow dr = _dalQuery.FindRow(this.lstParentColumns[0].ColName);
            // Adds a prefix match on the first parent column's query field, qualified with its
            // table when one is set; a focused node with Tag "01" matches codes such as "0101" and
            // "0102". No condition is added when the field is not in the query.
            if (dr != null)
            {
                if (sbFilterSqlAuto.Length > 0)
                {
                    sbFilterSqlAuto.Append(" and ");
                }
                if (TypeConvert.ToString(dr["ctblcode"]).Length > 0)
                {
                    sbFilterSqlAuto.Append(dr["ctblcode"].ToString());
                    sbFilterSqlAuto.Append(".");
                }
                sbFilterSqlAuto.Append(dr["cqryfield"]);
                sbFilterSqlAuto.Append(" like '" + tlView.FocusedNode.Tag.ToString().Replace("'", "''") + "%'");
            }
        }
        /// <summary>
        /// 加载父级节点数据，支持dv、HomeArea等结构。
        /// </summary>
        /// <param name="tableName">要选择的表名称</param>
        /// <param name="caption">树的最父级节点名称</param>
        protected virtual void LoadParentList(string tableName, string caption)
        {
            // Multi-level tree with no extra filter.
            LoadParentList(tableName, caption, true,string.Empty);
        }
        /// <summary>
        /// Same as above but lets the caller choose a single-level tree.
        /// </summary>
        protected virtual void LoadParentList(string tableName, string caption, bool multiGrade)
        {
            LoadParentList(tableName, caption, multiGrade, string.Empty);
        }
        protected virtual void LoadParentList(string tableName, string caption, bool multiGrade,string filterByUser)
        {
            // _loading suppresses the tree's focus-change search while nodes are being filled; the
            // finally block clears it even on failure.
            _loading = true;
            try
            {
                //进行参数检测        
                if (this._dalBase != null && this._dalBase is CommonBaseItem)
                {
                    // The primary key, lower-cased, becomes the column used for every delete,
                    // edit, audit and batch update key; this class assigns it nowhere else.
                    _primaryColName = (this._dalBase as CommonBaseItem).PrimaryKey.ToLower();
                    //如果定义表中包含停用字段，则可勾选包含停用项
                    if (((CommonBaseItem)this._dalBase).DataTable.Columns.Contains("bstopflag"))
                    {
                        this.chkIncludeStopItem.Enabled = this.chkIncludeStopItem.Visible = true;
                    }
                    //如果定义表包含强制审核字段，则可以使用审核和弃审按钮。
                    if (((CommonBaseItem)this._dalBase).DataTable.Columns.Contains("iauditing"))
                    {
                        this.barAuditing.Enabled = this._allowAuditing;
                        this.barUnauditing.Enabled = this._allowUnAuditing;
                        this.rgAuditing.Enabled = this.rgAuditing.Visible = true;
                        this.barAuditing.Visibility = this.barUnauditing.Visibility = BarItemVisibility.Always;
                    }
                }
                //拼接Select部分
                StringBuilder selectPart = new StringBuilder();
                // Each tree column is selected as "field alias", for example ColFieldName "ccode"
                // with ColName "code" gives "ccode code", so the tree reads columns by ColName.
                for (int i = 0; i < lstParentColumns.Count; i++)
                {
                    if (selectPart.Length > 0)
                    {
                        selectPart.Append(",");
                    }
                    if (lstParentColumns[i].ColFieldName.Length > 0)
                    {
                        selectPart.Append(lstParentColumns[i].ColFieldName + " ");
                    }
                    selectPart.Append(lstParentColumns[i].ColName);
                }
                if (caption.Length == 0)
                {
                    throw new Exception("列表名称不能为空！");
                }
                string filter = string.Empty;
                // Non-admins see only the parent rows their data-item grant allows for this table;
                // with no grant id for the table no condition is added.
                if (!LoginInformation.IsAdmin)
                {
                    DataItemGrant dalgrant = new DataItemGrant(this._dalBase.Connect);
                    string grantId = dalgrant.GetControledGrantIdByTableName(tableName);
                    if (grantId.Length > 0)
                    {
                        filter = " where " + dalgrant.CreateGrantFilterSql(LoginInformation.LoginUserId, grantId, false);
                    }
                }
                // The caller's extra condition is joined with " and " after a grant condition, or
                // starts the WHERE clause when there is none.
                if (filterByUser.Length > 0)
                {
                    filter += ((filter.Length>0?" and ":" where ") + filterByUser);
                }
                // Rows are ordered by the first tree column before FillTreeNode builds the nodes
                // under the caption.
                DataTable dt = _dalQuery.ExecuteTable("select " + selectPart.ToString() + " from " + tableName + filter + " order by " + lstParentColumns[0].ColName);
                tlView.FillTreeNode(caption, lstParentColumns, dt, multiGrade);
            }
            catch
            {
                throw;
            }
            finally
            {
                _loading = false;
            }
        }
        /// <summary>
        /// 设置当前列表的格式和显示
        /// </summary>
        protected virtual void SetColumnSettings()
        {
            // The dialog edits the column settings in place; after OK the select statement and
            // grid columns are rebuilt from them and the grid is filled again.
            TALVITOR.Win.Designer.frmColumnSettings frm = new TALVITOR.Win.Designer.frmColumnSettings(this._dalQuery.tblColsSetting);
            if (frm.IsDisposed)
            {
                return;
            }
            if (frm.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    _dalQuery.CreateSelectSql(true);
                    this.grid.CreateGridColumns(_dalQuery.tblColsSetting);
                    SearchQuery();
                }
                catch (Exception er)
                {
                    MsgBox.ShowErrorMessage(er.Message, this.Text);
                }
            }
        }
        /// <summary>
        /// 打印排序配置后的查询构造结果
        /// </summary>
        protected virtual void Print()
        {
            // Printing needs a bound grid; the filter dialog is created if needed because its
            // filter helper fills the header, top, bottom and footer tables.
            if (this.grid.DataSource == null)
            {
                return;
            }
            if (frmFilter == null || frmFilter.IsDisposed)
            {
                //将数据库查询名称传入将重新从数据库得到查询编辑结果。2019.1.17
                frmFilter = new frmQueryFilter(_dalQuery);
                if (frmFilter.IsDisposed)
                {
                    return;
                }
            }
            //先计算打印的布局，计算打印内容的行列数量获得对应的打印位置
            QueryFilterApply qfa = this.frmFilter.queryFilterApply1;

            CLPrintingSystem ps = CLPrintingSystem.DefaultPrintingSystem;
            ps.DocumentName = this.Text;
            //根据打印机控制打印范围
            ps.LoadPageSettings();
            //加入打印权限控制，如果无出口打印权限就不能出口。
            ps.AllowExport = barExport.Enabled;

            //再处理表格数据
            int tableWidth = 0;
            RenderTable RenderTable = null;
            bool allowPrintRowid =this._dalQuery.AllowPrintRowid;
            // The data table is built from the grid as currently shown, with or without a
            // row-number column, and carries the query's page-sum and total settings.
            RenderTable = this.grid.ToRenderTable(allowPrintRowid);
            RenderTable.NeedPageSum = _dalQuery.NeedPageSum;
            RenderTable.NeedSum = _dalQuery.NeedSum;
            RenderTable.PageSumCaption = _dalQuery.PageSumCaption;
            RenderTable.SumCaption = _dalQuery.SumCaption;
            RenderTable.PageSumRowHeight = _dalQuery.PageSumRowHeight;
            if (_dalQuery.PageSumFontFamily.Length > 0)
            {
                RenderTable.PageSumFont = FontHelper.BuildFontbyFamily(_dalQuery.PageSumFontFamily);
            }
            // The data table's width sizes every other section table so they line up with it.
            tableWidth = RenderTable.Width;

            // A header with rows and columns replaces the plain document title; otherwise only the
            // title is printed.
            if (_dalQuery.HeaderRows > 0 && _dalQuery.HeaderCols > 0)
            {
                RenderTable htable = new RenderTable(_dalQuery.HeaderRows, _dalQuery.HeaderCols);
                htable.HasBorder = false;
                //填充数据
                DataRow[] drs = _dalQuery.GetQueryPringItem(ReportSectionEnum.Header);
                qfa.FillRenderTablebyPrintRows(drs, tableWidth, ref htable);
                ps.Header.RenderTable(htable);
            }
            else
            {
                ps.RenderTitle(ps.DocumentName, tableWidth);
            }

            //插入顶部数据区表格
            if (_dalQuery.TopRows > 0 && _dalQuery.TopCols > 0)
            {
                RenderTable ttable = new RenderTable(_dalQuery.TopRows, _dalQuery.TopCols);
                ttable.HasBorder = false;
                //填充数据
                DataRow[] drs = _dalQuery.GetQueryPringItem(ReportSectionEnum.Top);
                qfa.FillRenderTablebyPrintRows(drs, tableWidth, ref ttable);
                ps.RenderTable(ttable);
            }
            //插入数据区表格
            ps.RenderTable(RenderTable);
            //插入底部数据区表格
            if (_dalQuery.BottomRows > 0 && _dalQuery.BottomCols > 0)
            {
                RenderTable btable = new RenderTable(_dalQuery.BottomRows, _dalQuery.BottomCols);
                btable.HasBorder = false;
                //填充数据
                DataRow[] drs = _dalQuery.GetQueryPringItem(ReportSectionEnum.Bottom);
                qfa.FillRenderTablebyPrintRows(drs, tableWidth, ref btable);
                ps.RenderTable(btable);
            }
            // The footer table goes into the page footer, so it prints on every page.
            if(_dalQuery.FooterRows>0 && _dalQuery.FooterCols>0)
            {
                RenderTable ftable = new RenderTable(_dalQuery.FooterRows, _dalQuery.FooterCols);
                ftable.HasBorder = false;
                //填充数据
                DataRow[] drs = _dalQuery.GetQueryPringItem(ReportSectionEnum.Footer);
                qfa.FillRenderTablebyPrintRows(drs, tableWidth, ref ftable);
                ps.Footer.RenderTable(ftable);
            }
            ps.PrintDialog();
        }
        /// <summary>
        /// 导出本地文件
        /// </summary>
        protected virtual void Export()
        {
            // FilterIndex is one-based and follows the order in the filter string: Excel, text,
            // PDF, then HTML.
            SaveFileDialog  saveFileDialog = new SaveFileDialog();
            saveFileDialog.FileName = this.Text;
            saveFileDialog.Filter = "Excel文件|*.xls|文本文件|*.txt|PDF文件|*.pdf|网页|*.htm";
            if (DialogResult.OK == saveFileDialog.ShowDialog())
            {
                switch (saveFileDialog.FilterIndex)
                {
                    case 1:
                        this.grid.ExportToXls(saveFileDialog.FileName);
                        break;
                    case 2:
                        this.grid.ExportToText(saveFileDialog.FileName);
                        break;
                    case 3:
                        this.grid.ExportToPdf(saveFileDialog.FileName);
                        break;
                    case 4:
                        this.grid.ExportToHtml(saveFileDialog.FileName);
                        break;
                }
            }
        }
        #endregion

		#region 菜单，窗口事件
        private void tlView_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // Ignores focus changes while the tree is being filled, or while a search started here
            // is still running.
            if (_loading || this.tlView.IsLoading)
            {
                return;
            }
            bool _oldloading = _loading;
            _loading = true;
            try
            {
                // Clears the advanced filter so the new node's rows are searched with the default
                // conditions.
                _filterSqlAuto = string.Empty;
                SearchQuery();
            }
            catch (Exception er)
            {
                MsgBox.ShowErrorMessage(er.Message, this.Text);
            }
            finally
            {
                // The previous flag value is restored rather than set to false, keeping the guard
                // of any outer caller.
                _loading = _oldloading;
            }
        }
        private void AdvanceBaseItemForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// 添加一个新的工具条按钮，用于子类重载自定义工具按钮
        /// </summary>
        /// <param name="itemName">按钮文本</param>
        /// <param name="positionOfBarItem">参照的按钮，新按钮将插入到该按钮前面，为空则添加到最后</param>
        protected BarButtonItem AddNewBarItem(string itemName, BarItem positionOfBarItem, bool beginGroup)
        {
            // Registers a large button with a fresh id and the name "newBarItem_<id>"; when
            // positionOfBarItem is null the button is only registered with the bar manager and no
            // link is added to bar2.
            BarLargeButtonItem newItem = new BarLargeButtonItem();
            newItem.Caption = itemName;
            newItem.Id = this.barManager1.GetNewItemId();
            newItem.Name = "newBarItem_" + newItem.Id.ToString();
            this.barManager1.Items.Add(newItem);
            if (positionOfBarItem != null)
            {
                this.InsertBarItem(positionOfBarItem, newItem, beginGroup);
            }
            return newItem;
        }
        /// <summary>
        /// 插入现有的按钮
        /// </summary>
        /// <param name="positionOfBarItem">参照的按钮，新按钮将插入到该按钮前面,为空则插入到最后</param>
        /// <param name="newBarItem">待插入的新按钮</param>
        /// <param name="beginGroup">是否要起一个分割条</param>
        protected void InsertBarItem(BarItem positionOfBarItem, BarItem newBarItem, bool beginGroup)
        {
            // Finds the link whose item id matches the reference button and inserts the new link
            // before it; when no link matches, the new link is appended to bar2.
            int moveBeforeBarID = positionOfBarItem.Id;
            int index = -1;
            if (positionOfBarItem != null)
            {
                for (int i = 0; i < this.bar2.LinksPersistInfo.Count; i++)
                {
                    if (this.bar2.LinksPersistInfo[i].Item.Id == moveBeforeBarID)
                    {
                        index = i;
                        break;
                    }
                }
            }
            // Every inserted button gets large image 15 of the shared image list.
            newBarItem.LargeImageIndex = 15;
            if (index == -1)
            {
                this.bar2.LinksPersistInfo.Add(new LinkPersistInfo(newBarItem, beginGroup));
            }
            else
            {
                this.bar2.LinksPersistInfo.Insert(index, new LinkPersistInfo(newBarItem, beginGroup));
            }
        }
        /// <summary>
        /// 获取指定名称的工具按钮
        /// </summary>
        /// <param name="barCaption"></param>
        /// <returns></returns>
        protected BarButtonItem GetBarItemByCaption(string barCaption)
        {
            // Returns the first toolbar link whose caption matches exactly, or null when none
            // matches or the item is not a BarButtonItem.
            for (int i = 0; i < this.bar2.LinksPersistInfo.Count; i++)
            {
                if (this.bar2.LinksPersistInfo[i].Item.Caption == barCaption)
                {
                    return this.bar2.LinksPersistInfo[i].Item as BarButtonItem;
                }
            }
            return null;
        }
        protected void SyncBaseItemFromSourceDB(DatabaseType sourceDBType)
        {
            // Only CommonBaseItem supports importing from another database; other data objects
            // return at once.
            if (!(this._dalBase is CommonBaseItem))
            {
                return;
            }
            List<string> syncTypes = new List<string>();
            syncTypes.Add("覆盖现有数据");
            syncTypes.Add("追加到现有数据");

            frmSelectOption frm = new frmSelectOption("选择引入模式", syncTypes);
            if (frm.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            (this._dalBase as CommonBaseItem).SyncBaseItemFromSourceDB(sourceDBType, frm.SelectedIndex == 0);
        }

        /// <summary>
        /// Re-entry guard for toolbar clicks, set and cleared by barManager1_ItemClick.
        /// </summary>
        bool itemclicking = false;

        private void grid_DoubleClick(object sender, EventArgs e)
        {
            // The mouse position is converted to grid coordinates, so only a double-click on a
            // data row opens the editor, and only while the edit button is enabled.
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = this.gv.CalcHitInfo((sender as Control).PointToClient(Control.MousePosition));
            if (hitInfo.RowHandle >= 0)
            {
                try
                {
                    if (this.barEditItem.Enabled)
                    {
                        this.EditItem();
                    }
                }
                catch (Exception er)
                {
                    MsgBox.ShowErrorMessage(er.Message, this.Text);
                }
            }
        }
        private void rgAuditing_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Skips the search until the first search has filled the grid.
                if (grid.DataSource != null)
                {
                    SearchQuery();
                }
            }
            catch (Exception er)
            {
                MsgBox.ShowErrorMessage(er.Message, this.Text);
            }
        }
        private void chkIncludeStopItem_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.SearchQuery();
            }
            catch (Exception er)
            {
                MsgBox.ShowErrorMessage(er.Message, this.Text);
            }
        }
        private void gv_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            int rowhandle = e.RowHandle;
            if (rowhandle >= 0)
            {
                // Row handles start at zero, so each data row is numbered from 1 in the indicator;
                // handle 0 shows "1", and negative handles keep their default text.
                rowhandle++;
                e.Info.DisplayText = rowhandle.ToString();
            }
        }

        private void AdvanceBaseItemForm_Load(object sender, EventArgs e)
        {
            // Copies the title label to the window title; _initQuery set the label from the query
            // caption.
            this.Text = this.lblTitle.Text;
        }
        private void AdvanceBaseItemForm_Shown(object sender, EventArgs e)
        {
            try
            {
                if (this._dalQuery.PrimaryTable.Length > 0)
                {
                    // Counts the primary table's rows first: above 5000 the filter dialog opens so
                    // the user narrows the search before loading, and cancelling it leaves the
                    // grid empty.
                    int rowCount = TypeConvert.ToInt(_dalQuery.ExecuteScalar("select count(0) from " + this._dalQuery.PrimaryTable));
                    if (rowCount > 5000)
                    {
                        SearchQueryAdvance();
                    }
                    else
                    {
                        SearchQuery();
                    }
                }
                else
                {
                    // Without a primary table the rows cannot be counted, so the search runs
                    // directly.
                    SearchQuery();
                }
            }
            catch (Exception er)
            {
                MsgBox.ShowErrorMessage(er.Message, Text);
            }
        }
        #region 窗体自动生成代码
        private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases the components created in InitializeComponent before the base form's
			// cleanup.
			if( disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region 设计器生成的代码

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvanceBaseItemForm));
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.barAddItem = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barDeleteItem = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barEditItem = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barBatchUpdateItem = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barAuditing = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barUnauditing = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barSearch = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barColumnSettnigs = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barPrint = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barExport = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barExit = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barLargeButtonItem1 = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItem3 = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barRefresh = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItem13 = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.tlView = new TALVITOR.Win.Forms.CLTreeList();
            this.grid = new TALVITOR.Win.Forms.CLGrid();
            this.gv = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.clPanel1 = new TALVITOR.Win.Forms.CLPanel();
            this.rgAuditing = new TALVITOR.Win.Forms.CLRadioGroup();
            this.lblTitle = new TALVITOR.Win.Forms.CLLabelSimple();
            this.chkIncludeStopItem = new TALVITOR.Win.Forms.CLCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clPanel1)).BeginInit();
            this.clPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgAuditing.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeStopItem.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar2});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barLargeButtonItem1,
            this.barEditItem,
            this.barLargeButtonItem3,
            this.barPrint,
            this.barRefresh,
            this.barColumnSettnigs,
            this.barExit,
            this.barExport,
            this.barAddItem,
            this.barLargeButtonItem13,
            this.barDeleteItem,
            this.barSubItem1,
            this.barBatchUpdateItem,
            this.barSearch,
            this.barAuditing,
            this.barUnauditing});
            this.barManager1.LargeImages = this.imageList1;
            this.barManager1.MaxItemId = 32;
            this.barManager1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barManager1_ItemClick);
            // 
            // bar2
            // 
            this.bar2.BarName = "Main menu";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barAddItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.barDeleteItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBatchUpdateItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.barAuditing, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barUnauditing),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSearch, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barColumnSettnigs, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barPrint, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barExport),
            new DevExpress.XtraBars.LinkPersistInfo(this.barExit, true)});
            this.bar2.OptionsBar.AllowQuickCustomization = false;
            this.bar2.OptionsBar.UseWholeRow = true;
            this.bar2.Text = "Main menu";
            // 
            // barAddItem
            // 
            this.barAddItem.Caption = "添加";
            this.barAddItem.Id = 20;
            this.barAddItem.LargeImageIndex = 3;
            this.barAddItem.Name = "barAddItem";
            // 
            // barDeleteItem
            // 
            this.barDeleteItem.Caption = "删除";
            this.barDeleteItem.Id = 22;
            this.barDeleteItem.LargeImageIndex = 2;
            this.barDeleteItem.Name = "barDeleteItem";
            // 
            // barEditItem
            // 
            this.barEditItem.Caption = "修改";
            this.barEditItem.Id = 10;
            this.barEditItem.LargeImageIndex = 10;
            this.barEditItem.Name = "barEditItem";
            // 
            // barBatchUpdateItem
            // 
            this.barBatchUpdateItem.Caption = "批量更改";
            this.barBatchUpdateItem.Id = 27;
            this.barBatchUpdateItem.LargeImageIndex = 11;
            this.barBatchUpdateItem.Name = "barBatchUpdateItem";
            // 
            // barAuditing
            // 
            this.barAuditing.Caption = "审核";
            this.barAuditing.Id = 30;
            this.barAuditing.LargeImageIndex = 13;
            this.barAuditing.Name = "barAuditing";
            this.barAuditing.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
            // 
            // barUnauditing
            // 
            this.barUnauditing.Caption = "弃审";
            this.barUnauditing.Id = 31;
            this.barUnauditing.LargeImageIndex = 14;
            this.barUnauditing.Name = "barUnauditing";
            this.barUnauditing.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
            // 
            // barSearch
            // 
            this.barSearch.Caption = "筛选";
            this.barSearch.Id = 28;
            this.barSearch.LargeImageIndex = 12;
            this.barSearch.Name = "barSearch";
            // 
            // barColumnSettnigs
            // 
            this.barColumnSettnigs.Caption = "列设置";
            this.barColumnSettnigs.Id = 16;
            this.barColumnSettnigs.LargeImageIndex = 4;
            this.barColumnSettnigs.Name = "barColumnSettnigs";
            // 
            // barPrint
            // 
            this.barPrint.Caption = "打印";
            this.barPrint.Id = 14;
            this.barPrint.LargeImageIndex = 6;
            this.barPrint.Name = "barPrint";
            // 
            // barExport
            // 
            this.barExport.Caption = "导出";
            this.barExport.Id = 19;
            this.barExport.LargeImageIndex = 9;
            this.barExport.Name = "barExport";
            // 
            // barExit
            // 
            this.barExit.Caption = "退出";
            this.barExit.Id = 17;
            this.barExit.LargeImageIndex = 7;
            this.barExit.Name = "barExit";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(679, 46);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 491);
            this.barDockControlBottom.Size = new System.Drawing.Size(679, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 46);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 445);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(679, 46);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 445);
            // 
            // barLargeButtonItem1
            // 
            this.barLargeButtonItem1.Caption = "新增";
            this.barLargeButtonItem1.Id = 9;
            this.barLargeButtonItem1.LargeImageIndex = 0;
            this.barLargeButtonItem1.Name = "barLargeButtonItem1";
            // 
            // barLargeButtonItem3
            // 
            this.barLargeButtonItem3.Caption = "删除";
            this.barLargeButtonItem3.Id = 11;
            this.barLargeButtonItem3.Name = "barLargeButtonItem3";
            // 
            // barRefresh
            // 
            this.barRefresh.Caption = "刷新";
            this.barRefresh.Id = 15;
            this.barRefresh.LargeImageIndex = 8;
            this.barRefresh.Name = "barRefresh";
            // 
            // barLargeButtonItem13
            // 
            this.barLargeButtonItem13.Caption = "删除";
            this.barLargeButtonItem13.Id = 21;
            this.barLargeButtonItem13.Name = "barLargeButtonItem13";
            // 
            // barSubItem1
            // 
            this.barSubItem1.Caption = "操作";
            this.barSubItem1.Id = 26;
            this.barSubItem1.Name = "barSubItem1";
            this.barSubItem1.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "BtnSave.png");
            this.imageList1.Images.SetKeyName(1, "heUndo.png");
            this.imageList1.Images.SetKeyName(2, "RemoveItem.png");
            this.imageList1.Images.SetKeyName(3, "AddItem.png");
            this.imageList1.Images.SetKeyName(4, "Customize.png");
            this.imageList1.Images.SetKeyName(5, "AddChildItem.png");
            this.imageList1.Images.SetKeyName(6, "BtnPrint.png");
            this.imageList1.Images.SetKeyName(7, "logout.png");
            this.imageList1.Images.SetKeyName(8, "view_refresh.png");
            this.imageList1.Images.SetKeyName(9, "script_save.png");
            this.imageList1.Images.SetKeyName(10, "EditPageHF.png");
            this.imageList1.Images.SetKeyName(11, "layers_stack_arrange_back.png");
            this.imageList1.Images.SetKeyName(12, "BtnSearch.png");
            this.imageList1.Images.SetKeyName(13, "CheckGrammarHS.png");
            this.imageList1.Images.SetKeyName(14, "RighsRestrictedHS.png");
            this.imageList1.Images.SetKeyName(15, "report_start.png");
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 90);
            this.splitContainerControl1.Name = "splitContainerControl1";
            // 
            // splitContainerControl1.Panel1
            // 
            this.splitContainerControl1.Panel1.Controls.Add(this.tlView);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            // 
            // splitContainerControl1.Panel2
            // 
            this.splitContainerControl1.Panel2.Controls.Add(this.grid);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(679, 401);
            this.splitContainerControl1.SplitterPosition = 314;
            this.splitContainerControl1.TabIndex = 4;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // tlView
            // 
            this.tlView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlView.Location = new System.Drawing.Point(0, 0);
            this.tlView.Name = "tlView";
            this.tlView.OptionsBehavior.Editable = false;
            this.tlView.OptionsLayout.AddNewColumns = false;
            this.tlView.OptionsView.AutoWidth = false;
            this.tlView.OptionsView.EnableAppearanceEvenRow = true;
            this.tlView.Size = new System.Drawing.Size(314, 401);
            this.tlView.TabIndex = 0;
            this.tlView.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.tlView_FocusedNodeChanged);
            // 
            // grid
            // 
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.Location = new System.Drawing.Point(0, 0);
            this.grid.MainView = this.gv;
            this.grid.Name = "grid";
            this.grid.Size = new System.Drawing.Size(359, 401);
            this.grid.TabIndex = 1;
            this.grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gv});
            this.grid.DoubleClick += new System.EventHandler(this.grid_DoubleClick);
            // 
            // gv
            // 
            this.gv.GridControl = this.grid;
            this.gv.IndicatorWidth = 30;
            this.gv.Name = "gv";
            this.gv.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gv.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gv.OptionsBehavior.Editable = false;
            this.gv.OptionsCustomization.AllowQuickHideColumns = false;
            this.gv.OptionsMenu.EnableColumnMenu = false;
            this.gv.OptionsMenu.EnableFooterMenu = false;
            this.gv.OptionsMenu.EnableGroupPanelMenu = false;
            this.gv.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gv.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gv.OptionsSelection.MultiSelect = true;
            this.gv.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gv.OptionsView.ColumnAutoWidth = false;
            this.gv.OptionsView.EnableAppearanceEvenRow = true;
            this.gv.OptionsView.ShowGroupPanel = false;
            this.gv.RowHeight = 23;
            this.gv.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gv_CustomDrawRowIndicator);
            // 
            // clPanel1
            // 
            this.clPanel1.Controls.Add(this.rgAuditing);
            this.clPanel1.Controls.Add(this.lblTitle);
            this.clPanel1.Controls.Add(this.chkIncludeStopItem);
            this.clPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.clPanel1.Location = new System.Drawing.Point(0, 46);
            this.clPanel1.Name = "clPanel1";
            this.clPanel1.Size = new System.Drawing.Size(679, 44);
            this.clPanel1.TabIndex = 10;
            // 
            // rgAuditing
            // 
            this.rgAuditing.EditValue = 1;
            this.rgAuditing.Enabled = false;
            this.rgAuditing.Location = new System.Drawing.Point(10, 9);
            this.rgAuditing.MenuManager = this.barManager1;
            this.rgAuditing.Name = "rgAuditing";
            this.rgAuditing.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "已审核"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "未审核"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(-1, "未通过"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "所有")});
            this.rgAuditing.Size = new System.Drawing.Size(234, 29);
            this.rgAuditing.TabIndex = 3;
            this.rgAuditing.Visible = false;
            this.rgAuditing.SelectedIndexChanged += new System.EventHandler(this.rgAuditing_SelectedIndexChanged);
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("黑体", 15F);
            this.lblTitle.Location = new System.Drawing.Point(300, 14);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(59, 20);
            this.lblTitle.TabIndex = 2;
            this.lblTitle.Text = "title";
            // 
            // chkIncludeStopItem
            // 
            this.chkIncludeStopItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkIncludeStopItem.Enabled = false;
            this.chkIncludeStopItem.Location = new System.Drawing.Point(581, 20);
            this.chkIncludeStopItem.MenuManager = this.barManager1;
            this.chkIncludeStopItem.Name = "chkIncludeStopItem";
            this.chkIncludeStopItem.Properties.Caption = "包含已经停用";
            this.chkIncludeStopItem.Size = new System.Drawing.Size(93, 19);
            this.chkIncludeStopItem.TabIndex = 1;
            this.chkIncludeStopItem.Visible = false;
            this.chkIncludeStopItem.CheckedChanged += new System.EventHandler(this.chkIncludeStopItem_CheckedChanged);
            // 
            // AdvanceBaseItemForm
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(679, 491);
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.clPanel1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.KeyPreview = true;
            this.Name = "AdvanceBaseItemForm";
            this.Text = "AdvanceBaseItemForm";
            this.Load += new System.EventHandler(this.AdvanceBaseItemForm_Load);
            this.Shown += new System.EventHandler(this.AdvanceBaseItemForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AdvanceBaseItemForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tlView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clPanel1)).EndInit();
            this.clPanel1.ResumeLayout(false);
            this.clPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgAuditing.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeStopItem.Properties)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
		#endregion
        private BarManager barManager1;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarLargeButtonItem barLargeButtonItem1;
        /// <summary>
        /// Protected so that derived forms can reach the edit button; _checkgrant changes its
        /// caption to view mode.
        /// </summary>
        protected BarLargeButtonItem barEditItem;
        private BarLargeButtonItem barLargeButtonItem3;
        private BarLargeButtonItem barPrint;
        private BarLargeButtonItem barRefresh;
        private BarLargeButtonItem barColumnSettnigs;
        private BarLargeButtonItem barExport;
        private BarLargeButtonItem barExit;
        private BarLargeButtonItem barLargeButtonItem13;
        private System.Windows.Forms.ImageList imageList1;
        protected SplitContainerControl splitContainerControl1;
        /// <summary>
        /// The toolbar that InsertBarItem and GetBarItemByCaption walk through via
        /// LinksPersistInfo.
        /// </summary>
        protected DevExpress.XtraBars.Bar bar2;
        protected BarLargeButtonItem barAddItem;
        protected BarLargeButtonItem barDeleteItem;
        protected CLPanel clPanel1;
        protected CLTreeList tlView;
        private BarSubItem barSubItem1;
        protected CLCheckBox chkIncludeStopItem;
        protected BarLargeButtonItem barBatchUpdateItem;
        private BarLargeButtonItem barSearch;
        protected CLGrid grid;
        protected DevExpress.XtraGrid.Views.Grid.GridView gv;
        protected CLLabelSimple lblTitle;
        protected BarLargeButtonItem barAuditing;
        protected BarLargeButtonItem barUnauditing;
        /// <summary>
        /// Holds the audit filter values 1, 0, -1 and 2, where 2 shows all rows; it is enabled only
        /// when the table has an iauditing column.
        /// </summary>
        protected CLRadioGroup rgAuditing;
	}
}
