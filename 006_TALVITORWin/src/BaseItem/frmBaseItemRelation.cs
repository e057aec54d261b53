/*
 * Base form for editing master-data relation records: a tree of parent codes on the left filters
 * an editable grid on the right, and rbMode switches between add mode (index 0) and browse mode
 * (index 1). InitPara loads the query definition, applies the print, export and write grants,
 * builds the grid columns and runs SearchQuery. SearchQuery composes a where clause, rebinds the
 * grid and calls SetColumnProperty to attach editors and reference pickers. Reloads, tree moves,
 * mode switches and exit first go through TrySaveItem, which offers to save pending DataTable
 * changes through SaveItem, ValidateItem and _dalBaseUpdate. Load calls the virtual
 * InitGridColumns, and the table name, key names and _dalBaseUpdate are read here but never
 * assigned, so they must be set before InitPara runs.
 */
using TALVITOR.Utility;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using TALVITOR.Win.Forms;
using TALVITOR.Entity;
using TALVITOR.DAL.Designer;
using TALVITOR.DAL;
using TALVITOR.DBUtility;

namespace TALVITOR.Win.BaseItem
{
    /// <summary>
    /// frmBaseItemRelation 的摘要说明。
    /// 
    /// 档案关系基类窗口
    /// </summary>
    public partial class frmBaseItemRelation : CLForm
    {
        #region 私有变量
        /// <summary>
        /// Where clause built from the user's filter, including its own leading where keyword.
        /// SearchQuery rebuilds it only when asked to or when it is empty, and the filter dialog
        /// can replace it; _filterSqlbyUser is a bare condition that is joined to it with and, or
        /// prefixed with where when this clause is empty.
        /// </summary>
        protected string _filterSqlWhere = string.Empty;
        protected string _filterSqlbyUser = string.Empty;

        /// <summary>
        /// Menu identifier; InitPara passes its first two characters to LoadQuery and the whole
        /// value to the write-grant check, so it must be at least two characters long.
        /// </summary>
        protected string _menuId = string.Empty;


        /// <summary>
        /// Name under which InitPara loads the query definition.
        /// </summary>
        protected string _baseItemName = string.Empty;

        /// <summary>
        /// Table that carries the records; it qualifies the key in the add-mode filter, is the
        /// target of the existence queries and is passed to CreateSelectSql.
        /// </summary>
        protected string _baseItemTableName = string.Empty;

        /// <summary>
        /// 基础档案第一主键，通常是用来关联其他单据的主键，必须是基础档案的主键之一
        /// </summary>
        protected string _primaryFieldName1 = string.Empty;

        /// <summary>
        /// 基础档案第二主键,通常是指复合主键的情况下才有
        /// </summary>
        protected string _primaryFieldName2 = string.Empty;

        /// <summary>
        /// Optional table prefix for _parentFieldName in the tree filter; when empty the field name
        /// is used unqualified.
        /// </summary>
        protected string _parentTableName = string.Empty;

        /// <summary>
        /// Field matched by prefix against the Tag of the focused tree node in browse mode.
        /// </summary>
        protected string _parentFieldName = string.Empty;

        /// <summary>
        /// 查询定义
        /// </summary>
        protected QueryApply _dalQuery;

        /// <summary>
        /// 过滤器窗口
        /// </summary>
        protected TALVITOR.Win.Query.frmQueryFilter frmFilter;

        protected List<BaseItemGridColumn> lstParentColumns;
        #endregion


        #region 构造函数
        /// <summary>
        /// 构建一个空对象实例  用于设计器
        /// </summary>
        public frmBaseItemRelation()
        {
            // Designer-only construction: no query name or menu id is set, so InitPara cannot load
            // a definition from this instance.
            InitializeComponent();
        }

        /// <summary>
        /// 初始化实例
        /// </summary>
        /// <param name="baseItemName">基础档案名称</param>
        /// <param name="menuId">菜单标识</param>
        public frmBaseItemRelation(string baseItemName, string menuId)
        {
            // Only stores the two values; nothing is loaded until InitPara runs.
            InitializeComponent();
            try
            {
                _menuId = menuId;
                _baseItemName = baseItemName;
            }
            catch (Exception exc)
            {
                // Any exception here is reported, and the form is then disposed and closed, so the
                // caller is left with a disposed instance.
                MsgBox.ShowErrorMessage(exc.Message, this.Text);

                base.Dispose();
                
                base.Close();
            }
        }
        #endregion

        #region Initialize or Navigator method
        /// <summary>
        /// 初始化界面参数
        /// </summary>
        protected void InitPara()
        {
            //装载查询索引
            _dalQuery = new QueryApply();
            // Only the first two characters of the menu id reach LoadQuery; a menu id shorter than
            // two characters throws here.
            _dalQuery.LoadQuery(_baseItemName, _menuId.Substring(0, 2));

            // Administrators skip the grant lookup, so their print, preview and export buttons
            // keep the designer visibility.
            if (!LoginInformation.IsAdmin)
            {
                bool allowPrint = false, allowExport = false;
                // Both flags start false and are filled by reference, so if the lookup sets
                // neither, printing and export stay hidden.
                _dalQuery.CheckPrintDataGrant(LoginInformation.LoginUserId, ref allowPrint, ref allowExport);

                // Preview and print share one grant, so they are always shown or hidden together.
                barPrint.Visibility = barPrintview.Visibility = allowPrint ? BarItemVisibility.Always : BarItemVisibility.Never;

                barExport.Visibility = allowExport ? BarItemVisibility.Always : BarItemVisibility.Never;
                // Export is also disabled, not only hidden, because Print copies barExport.Enabled
                // into the printing system's AllowExport.
                barExport.Enabled = allowExport;
            }

            //初始化参数
            lblTitle.Text = this.Text = _dalQuery.QryCaption;
            // A zero or negative configured height keeps the designer row height of 23.
            if (_dalQuery.RowHeight > 0)
            {
                gvData.RowHeight = _dalQuery.RowHeight;
            }
            if (_dalQuery.FixRowHeight > 0)
            {
                //设置固定行高度
                gvData.ColumnPanelRowHeight = _dalQuery.FixRowHeight;
            }
            // The select SQL is regenerated with false here and with true after the column
            // settings dialog; the generated text is later read back through SelectSqlString.
            if (_dalQuery.AllowResetColumn)
            {
                _dalQuery.CreateSelectSql(false, _baseItemTableName);
            }

            // Batch adjustment is hidden when no query item is at once selected, visible and of
            // data type 4.
            if (_dalQuery.QueryItemsTable.Select("bselect=1 and bvisible=1 and idatatype=4").Length == 0)
            {
                barBetachAdjust.Visibility = BarItemVisibility.Never;
            }

            //设置网格显示行列
            grid.CreateGridColumns(_dalQuery.tblColsSetting, _dalQuery.FixRows, false);
            // The row number is drawn in the indicator column, and BestIndicatorWidth widens that
            // column to fit the numbers.
            grid.DrawRowIndex = true;
            grid.BestIndicatorWidth();


            //设置网格编辑模板
            if (!TALVITOR.DAL.User.Grant.HasMenuWriteGrant(_menuId, false))
            {
                // Without write grant every editing action is disabled and the view made
                // read-only; SearchQuery also keys the bottom new-item row on barSave.Enabled, so
                // no new row appears.
                barInsertRow.Enabled = false;
                barCopyRow.Enabled = false;
                barRemoveRow.Enabled = false;
                barClearRows.Enabled = false;
                barSave.Enabled = false;
                barBetachAddRows.Enabled = false;
                barBetachAdjust.Enabled = false;
                gvData.OptionsBehavior.Editable = false;
            }

            // true forces the browse-mode filter to be rebuilt from the user's stored conditions
            // on the first load.
            SearchQuery(true);
        }

        /// <summary>
        /// 设置显示状态
        /// </summary>
        /// <param name="colName"></param>
        /// <param name="visible"></param>
        /// <returns></returns>
        protected bool SetColumnVisible(string colName, bool visible)
        {
            // Rows.Find searches by primary key, so tblColsSetting must have its field code as
            // primary key or Find throws.
            DataRow drCol = this._dalQuery.tblColsSetting.Rows.Find(colName);
            // Returns false when the column is unknown or already in the requested state, so
            // callers can refresh only when something changed.
            if (drCol != null && TypeConvert.ToBool(drCol["bvisible"]) != visible)
            {
                // Print visibility follows screen visibility, so a hidden column is also left out
                // of printing.
                drCol["bvisible"] = drCol["bprint"] = visible;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 执行默认查询
        /// </summary>
        protected virtual void SearchQuery(bool rebuildFilterSql)
        {
            // The wait dialog is closed in the finally block, so it also disappears when the query
            // or binding throws.
            MsgBox.CreateWaitDialog("请耐心等待", "正在读取数据");
            try
            {
                // Example: _filterSqlWhere " where a=1", _filterSqlbyUser "b=2" and focused node
                // Tag "01" yield " where a=1 and b=2 and t.f like '01%'" when _parentTableName is
                // t and _parentFieldName is f.
                string filterSql = string.Empty;
                //重建过滤条件
                if (rbMode.SelectedIndex == 1)
                {
                    //列表模式不能修改,只有浏览模式才进行修改。
                    if (rebuildFilterSql || _filterSqlWhere.Length == 0)
                    {
                        //根据用户的过滤条件,重建查询条件
                        _filterSqlWhere = _dalQuery.CreateFilterSql(FilterPart.FilterByUserCondition | FilterPart.FilterByCustomerLayout);

                    }

                    // The user's part is reused as is unless a rebuild was requested, so a filter
                    // chosen in SearchQueryAdvance survives plain refreshes and tree moves.
                    filterSql = _filterSqlWhere;

                    // This extra condition carries no where keyword; the branch adds either and or
                    // where in front of it.
                    if (_filterSqlbyUser.Length > 0)
                    {
                        if (filterSql.Length > 0)
                        {
                            filterSql += " and ";
                        }
                        else
                        {
                            filterSql = " where ";
                        }
                        filterSql += _filterSqlbyUser;
                    }

                    // Level 0 is the root, which applies no parent restriction; deeper nodes
                    // restrict by a prefix match on their Tag.
                    if (tlParent.FocusedNode != null && tlParent.FocusedNode.Level > 0)
                    {
                        if (filterSql.Length > 0)
                        {
                            filterSql += " and ";
                        }
                        else
                        {
                            filterSql = " where ";
                        }
                        // Single quotes in the Tag are doubled so the code stays inside the SQL
                        // literal; the trailing % makes every code that starts with the node's
                        // code match.
                        filterSql += (_parentTableName.Length > 0 ? _parentTableName + "." : "") + _parentFieldName + " like '" + tlParent.FocusedNode.Tag.ToString().Replace("'", "''") + "%'";
                    }
                }
                else
                {
                    // Add mode ignores the filters and the tree and selects only rows whose first
                    // key is empty.
                    filterSql = " where " + _baseItemTableName + "." + _primaryFieldName1 + "=''";
                }

                //查询数据
                DataTable table = _dalQuery.ExecuteTable(
                    string.Format(
                    _dalQuery.SelectSqlString
                    , filterSql
                    , string.Empty
                    ));

                //设置网格
                if (grid.DataSource != null) //区分第一次查询,避免grid.ReloadDataSource()的bug
                {
                    //清理资源！
                    foreach (GridColumn gc in gvData.Columns)
                    {
                        // Editors created by an earlier SetColumnProperty are disposed and the
                        // repository list emptied, because SetColumnProperty creates a fresh set
                        // on every load; otherwise items from each reload would pile up.
                        if (gc.ColumnEdit != null)
                        {
                            gc.ColumnEdit.Dispose();
                        }
                    }
                    //删除所有仓库定义
                    grid.RepositoryItems.Clear();

                    (grid.DataSource as DataTable).Dispose();
                    // The old table is disposed before the new one is bound, so any reference kept
                    // to the previous DataSource is stale after a reload.
                    grid.DataSource = null;
                }

                //设置网格为默认的新增行的模式
                gvData.OptionsView.NewItemRowPosition = NewItemRowPosition.None;

                // The new-item row was turned off just before binding and is restored afterwards
                // only when saving is allowed, so read-only users never get an add row.
                grid.DataSource = table;
                // Must run after binding, because it looks the columns up in the view by field
                // name.
                this.SetColumnProperty();
                // The indicator is resized again because the number of rows, and so the width of
                // the row numbers, may have changed.
                grid.BestIndicatorWidth();

                //重新设置行的位置方式
                if (barSave.Enabled)
                {
                    gvData.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
                }
            }
            finally
            {
                // Runs on success and on failure alike.
                MsgBox.StopWaitDialog();
            }
        }

        /// <summary>
        /// 执行带条件的查询
        /// </summary>
        private void SearchQueryAdvance()
        {
            #region 过滤器
            // The filter form is created once and reused while it is alive, so conditions entered
            // earlier are still there when it opens again.
            if (frmFilter == null || frmFilter.IsDisposed)
            {
                frmFilter = new TALVITOR.Win.Query.frmQueryFilter(this._dalQuery);
                // A filter form that disposed itself during construction means it could not start,
                // and the search is abandoned.
                if (frmFilter.IsDisposed)
                {
                    return;
                }
            }
            #endregion

            if (frmFilter.ShowDialog() == DialogResult.OK)
            {
                // doing stops rbMode_SelectedIndexChanged from saving and searching when the mode
                // is switched to browse below, so exactly one query runs, with the chosen filter.
                doing = true;
                try
                {
                    // Filters apply only in browse mode, so a filtered search always switches the
                    // form into it.
                    rbMode.SelectedIndex = 1;

                    // The dialog's where clause replaces the stored one, and false keeps
                    // SearchQuery from overwriting it with a rebuilt clause.
                    _filterSqlWhere = frmFilter.FilterSqlWhere;

                    SearchQuery(false);
                }
                catch
                {
                    throw;
                }
                finally
                {
                    // Reset in finally so a failed query does not leave mode changes suppressed
                    // for good.
                    doing = false;
                }
            }
        }
        

        /// <summary>
        /// 模式切换时,自动刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        bool doing = false;
        /// <summary>
        /// Ignores changes made by code while doing is set and any change before _dalBaseUpdate
        /// exists, which covers mode changes during setup.
        /// </summary>
        private void rbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (doing || _dalBaseUpdate == null)
            {
                return;
            }

            // TrySaveItem(true) discards the edits when the user declines to save, so the old
            // mode's unsaved rows are not carried into the new query.
            try
            {
                //保存
                if (!TrySaveItem(true))
                {
                    // A failed save or validation leaves the data in place and skips the reload,
                    // though the radio group keeps its new index.
                    return;
                }

                // false keeps the stored filter; a switch to add mode replaces it with the
                // empty-key condition anyway.
                SearchQuery(false);

            }
            catch (Exception exc)
            {
                MsgBox.ShowErrorMessage(exc.Message, this.Text);
            }
        }

        /// <summary>
        /// 设置查询字段的属性
        /// </summary>
        protected void SetColumnProperty()
        {
            // Only selected query items are considered; items whose column is not in the grid are
            // skipped in the loop.
            DataRow[] drs = _dalQuery.QueryItemsTable.Select("bselect=1");

            //结果表
            string resultTableName = _dalQuery.PrimaryTable;

            // Works on the main view, which the designer sets to gvData.
            GridView gv = grid.MainView as GridView;

            //设置显示格式
            foreach (DataRow dr in drs)
            {
                // The field code doubles as the grid column name, because the grid columns were
                // generated from the same query definition.
                string colName = dr["cfldcode"].ToString();
                GridColumn gc = gv.Columns[colName];
                if (gc == null) continue;

                // Editability is granted only to fields from the query's primary table, compared
                // without regard to case; joined lookup fields stay read-only and are skipped by
                // Tab.
                DataTypeEnum dataType = (DataTypeEnum)TypeConvert.ToInt(dr["idatatype"]);

                //设置字段可编辑
                gc.OptionsColumn.TabStop = gc.OptionsColumn.AllowEdit = TypeConvert.ToString(dr["ctblcode"]).Equals(resultTableName, StringComparison.OrdinalIgnoreCase);

                if (gc.OptionsColumn.AllowEdit)
                {
                    // Numeric and integer columns get text editors typed for their kind; other
                    // types keep the default editor unless a reference case below applies.
                    if (dataType == DataTypeEnum.Numeric)
                    {
                        grid.CreateRepositoryItemText(gc, DataTypeEnum.Numeric);
                    }
                    else if (dataType == DataTypeEnum.Integer)
                    {
                        grid.CreateRepositoryItemText(gc, DataTypeEnum.Int);
                    }

                    // The lower-cased code is used for the switch and for the key comparison, so
                    // multiple selection is enabled only if _primaryFieldName1 is also held in
                    // lower case.
                    string colCode = colName.ToLower();
                    // A reference query named in the definition takes priority over the built-in
                    // field names, and its own filter and fact table are used.
                    if (TypeConvert.ToString(dr["creferqry"]).Length > 0)
                    {
                        CreateRepositoryItem(gc
                            , colCode
                            , TypeConvert.ToString(dr["creferqry"])
                            , TypeConvert.ToString(dr["creferfilter"])
                            , _primaryFieldName1 == colCode
                            , _dalQuery.GetReferenceFactTableName(TypeConvert.ToString(dr["creferqry"])));

                    }
                    else
                    {
                        //常用
                        switch (colCode)
                        {
                            // Each case maps a well-known field code to a fixed reference query
                            // and its fact table; the class cases pass an empty filter instead of
                            // the configured creferfilter.
                            case "cinvcode":
                                CreateRepositoryItem(
                                    gc
                                    , colCode
                                    , "ref_inventory"
                                    , TypeConvert.ToString(dr["creferfilter"])
                                    , _primaryFieldName1 == colCode
                                    , "inventory");
                                break;
                            case "ccuscode":
                                CreateRepositoryItem(
                                    gc
                                    , colCode
                                    , "ref_customer"
                                    , TypeConvert.ToString(dr["creferfilter"])
                                    , _primaryFieldName1 == colCode
                                    , "customer");
                                break;
                            case "cshopcode":
                                CreateRepositoryItem(
                                    gc
                                    , colCode
                                    , "ref_shop"
                                    , TypeConvert.ToString(dr["creferfilter"])
                                    , _primaryFieldName1 == colCode
                                    , "shop");
                                break;
                            case "cpsncode":
                                CreateRepositoryItem(
                                    gc
                                    , colCode
                                    , "ref_person"
                                    , TypeConvert.ToString(dr["creferfilter"])
                                    , _primaryFieldName1 == colCode
                                    , "person");
                                break;
                            case "ccusccode":
                                CreateRepositoryItem(
                                    gc
                                    , colCode
                                    , "ref_customerclass"
                                    , string.Empty
                                    , _primaryFieldName1 == colCode
                                    , "customerclass");
                                break;
                            case "cinvccode":
                                CreateRepositoryItem(
                                    gc
                                    , colCode
                                    , "ref_inventoryclass"
                                    , string.Empty
                                    , _primaryFieldName1 == colCode
                                    , "inventoryclass");
                                break;
                            case "cshopccode":
                                CreateRepositoryItem(
                                    gc
                                    , colCode
                                    , "ref_shopclass"
                                    , string.Empty
                                    , _primaryFieldName1 == colCode
                                    , "shopclass");
                                break;
                            case "cwhcode":
                                CreateRepositoryItem(
                                    gc
                                    , colCode
                                    , "ref_warehouse"
                                    , TypeConvert.ToString(dr["creferfilter"])
                                    , _primaryFieldName1 == colCode
                                    , "warehouse");
                                break;
                            default:
                                // Start and end time columns without a reference get a time
                                // editor; any other column keeps what was set above.
                                if (colCode.Equals("dstarttime", StringComparison.OrdinalIgnoreCase)
                                    || colCode.Equals("dendtime", StringComparison.OrdinalIgnoreCase))
                                {
                                    grid.CreateRepositoryItemTimeEdit(gc);
                                }

                                break;

                        }
                    }
                }

                // The display format is applied to every selected column, editable or not.
                string displayFormat = TypeConvert.ToString(dr["cformat"]);
                if (displayFormat.Length > 0)
                {
                    //设置仓库自定义格式
                    grid.SetColumnFormat(gc, displayFormat);
                }
            }

        }

        /// <summary>
        /// 创建参照模型并绑定字段
        /// </summary>
        /// <param name="gc"></param>
        /// <param name="fieldName"></param>
        /// <param name="referenceCode"></param>
        /// <param name="referenceFilter"></param>
        /// <param name="multiSelect"></param>
        /// <returns></returns>
        private CLRepositoryItemButtonEdit CreateRepositoryItem(GridColumn gc, string fieldName, string referenceCode, string referenceFilter, bool multiSelect, string tableName)
        {
            //常用
            CLRepositoryItemButtonEdit riButtonEdit = new CLRepositoryItemButtonEdit();
            // ReferenceCode names the picker query and ReferenceFilterSql restricts it;
            // GetReferFilter later reads the filter back from the column editor.
            riButtonEdit.ReferenceCode = referenceCode;
            riButtonEdit.ReferenceFilterSql = referenceFilter;
            // The first key column allows picking several values; every other reference column
            // picks one.
            riButtonEdit.MultiSelect = multiSelect;
            if (tableName.Length > 0)
            {
                // The first mapping ties the edited column to the picked field; the loop then maps
                // each other selected field of the same table that has a grid column, so one pick
                // fills the whole group, for example the inventory name next to the inventory
                // code.
                riButtonEdit.lstSelectGridColumnNames.Add(new ReferenceGridColumn(gc.FieldName,fieldName));

                // The column's own field is excluded by the cfldcode condition, so it is not
                // mapped twice.
                DataRow[] drCols = this._dalQuery.QueryItemsTable.Select("bselect=1 and ctblcode='" + tableName + "' and cfldcode<>'" + gc.FieldName + "'");
                foreach (DataRow dr in drCols)
                {
                    GridColumn gcTemp = this.gvData.Columns[dr["cfldcode"].ToString()];
                    if (gcTemp != null)
                    {
                        //加入选择的字段
                        riButtonEdit.lstSelectGridColumnNames.Add(new ReferenceGridColumn(dr["cfldcode"].ToString(), dr["cqryfield"].ToString()));
                    }
                }
            }

            // The editor is registered with the grid before assignment; SearchQuery disposes these
            // editors and clears the list before the next load.
            grid.RepositoryItems.AddRange(new RepositoryItem[] { riButtonEdit });
            gc.ColumnEdit = riButtonEdit;
            return riButtonEdit;
        }

        /// <summary>
        /// 获取指定字段的过滤参照条件
        /// </summary>
        /// <param name="fldCode"></param>
        /// <returns></returns>
        private string GetReferFilter(string fldCode)
        {
            // Returns an empty filter when the column is missing, has no editor, or its editor is
            // not a reference button edit.
            GridColumn gc = gvData.Columns[fldCode];
            if (gc == null || gc.ColumnEdit == null)
            {
                return string.Empty;
            }
            CLRepositoryItemButtonEdit riButtonEdit = gc.ColumnEdit as CLRepositoryItemButtonEdit;
            if (riButtonEdit == null)
            {
                return string.Empty;
            }
            return riButtonEdit.ReferenceFilterSql;
        }

        /// <summary>
        /// 排除非焦点移动时执行查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tlParent_BeforeFocusNode(object sender, BeforeFocusNodeEventArgs e)
        {
            //新增模式不需要管理!
            if (rbMode.SelectedIndex == 0)
            {
                // In add mode the tree only changes focus: nothing is saved and nothing is
                // reloaded.
                return;
            }

            // Unlike the mode switch this passes false, so declining to save keeps the edits while
            // the focus still moves and the reload then replaces the grid.
            try
            {
                //保存
                if (!TrySaveItem(false))
                {
                    // Setting CanFocus to false keeps focus on the current node, so AfterFocusNode
                    // does not run and the unsaved grid stays as it is.
                    e.CanFocus = false;
                    return;
                }
            }
            catch (Exception exc)
            {
                // A save error also blocks the move, so unsaved data is never replaced silently.
                e.CanFocus = false;
                MsgBox.ShowErrorMessage(exc.Message, this.Text);
            }
        }

        private void tlParent_AfterFocusNode(object sender, NodeEventArgs e)
        {
            //新增模式不需要管理!
            if (rbMode.SelectedIndex == 0)
            {
                return;
            }

            try
            {
                // Reloads with the stored user filter plus the new node's prefix condition.
                SearchQuery(false);
            }
            catch (Exception exc)
            {
                MsgBox.ShowErrorMessage(exc.Message, this.Text);
            }
        }

        private void gvData_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            // Only columns with a custom editor are handled; for key columns and cinvfree columns
            // the value is pushed into the row at once so the stored record can be loaded.
            if (gvData.FocusedColumn.ColumnEdit != null)
            {
                //修正自定义参照找到的值
                string fldName = gvData.FocusedColumn.FieldName;
                if (fldName == _primaryFieldName1 || fldName == _primaryFieldName2 || fldName.StartsWith("cinvfree"))
                {
                    // A negative handle is the uncommitted new-item row; committing it first gives
                    // the row a data row that SetFocusedValue and the reload can write to.
                    if (gvData.FocusedRowHandle < 0)
                    {
                        gvData.UpdateCurrentRow();
                    }

                    gvData.SetFocusedValue(e.Value);

                    //恢复原始数据
                    RefrenceOriginalData(gvData.FocusedRowHandle);
                }
            }
        }

        #region 多页面参照档案支持
        /// <summary>
        /// 需要反读档案数据
        /// </summary>
        protected bool _needCheckOriginData = false;

        /// <summary>
        /// 基础档案更新对象
        /// </summary>
        protected TableData _dalBaseUpdate;

        /// <summary>
        /// 恢复指定行的原始数据
        /// </summary>
        /// <param name="frow"></param>
        protected virtual void RefrenceOriginalData(int frow)
        {
            //不需要恢复原始数据的情况
            if (!_needCheckOriginData || rbMode.SelectedIndex == 1)
            {
                // Only add mode with _needCheckOriginData set reloads stored data; browse mode
                // already shows the stored rows.
                return;
            }

            //主表不存在数据的情况
            if (gvData.GetRowCellDisplayText(frow, _primaryFieldName1).Length == 0)
            {
                // Both keys must be filled before the database is consulted, so a half-entered
                // composite key never triggers a lookup.
                return;
            }

            //复合主键的情况下,第二主键未输入不参照
            if (_primaryFieldName2.Length > 0 && gvData.GetRowCellDisplayText(frow, _primaryFieldName2).Length == 0)
            {
                return;
            }

            //构建过滤条件
            StringBuilder filterSql = new StringBuilder();
            filterSql.Append(" where ");
            // Example: first key cinvcode with value A'1 gives " where T.cinvcode='A''1'", T being
            // _baseItemTableName; the second key adds " and T.k2='…'" in the same way.
            filterSql.Append(_baseItemTableName + "." + this._primaryFieldName1 + "='" + gvData.GetRowCellDisplayText(frow, _primaryFieldName1).Replace("'", "''") + "'");
            if (_primaryFieldName2.Length > 0)
            {
                filterSql.Append(" and ");
                filterSql.Append(_baseItemTableName + "." + this._primaryFieldName2 + "='" + gvData.GetRowCellDisplayText(frow, _primaryFieldName2).Replace("'", "''") + "'");
            }

            // A cheap existence query runs first, and only when it returns a row is the full
            // select run with the same where clause.
            try
            {
                //只要结果条目数量大于0则表示找到
                if (_dalBaseUpdate.ExecuteScalar("select top 1 0 from " + _baseItemTableName + filterSql.ToString()) != null)
                {
                    //进行数据刷新
                    DataTable table = _dalBaseUpdate.ExecuteTable(
                        string.Format(
                        _dalQuery.SelectSqlString
                        , filterSql.ToString()
                        , string.Empty
                        ));
                    // Every column of the result is written into the grid row, overwriting what
                    // the user typed in those columns with the stored values.
                    if (table.Rows.Count > 0)
                    {
                        DataRow dr = table.Rows[0];
                        foreach (DataColumn dc in table.Columns)
                        {
                            gvData.SetRowCellValue(frow, dc.ColumnName, dr[dc]);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Errors are only reported, so validation goes on with whatever the row holds.
                MsgBox.ShowErrorMessage(exc.Message, this.Text);
            }

        }
        #endregion

        #region 保存
        protected virtual bool ValidateItem()
        {
            // Pending editor input is committed first, so the checks below see the values the user
            // typed.
            if (!grid.FinishEditing(false))
            {
                return false;
            }

            string primaryFld1 = _primaryFieldName1, primaryFld2 = _primaryFieldName2;

            DataRow drRow = null;
            // Only added or modified rows are checked; unchanged rows loaded from the database
            // pass without a query.
            for (int fRow = 0; fRow < gvData.RowCount; fRow++)
            {
                //当前条目
                drRow = gvData.GetDataRow(fRow);
                if (drRow == null) continue;

                if (drRow.RowState == DataRowState.Added || drRow.RowState == DataRowState.Modified)
                {
                    //第一主键不存在
                    if (gvData.GetRowCellDisplayText(fRow, primaryFld1).Length == 0)
                    {
                        // A missing key reports the column caption and moves the focus to the
                        // offending cell, stopping at the first problem found.
                        MsgBox.ShowErrorMessage("请录入" + gvData.Columns[primaryFld1].Caption + "！", this.Text);
                        gvData.FocusedRowHandle = fRow;
                        gvData.FocusedColumn = gvData.Columns[primaryFld1];
                        gvData.Focus();
                        return false;
                    }

                    //第二主键不存在
                    if (primaryFld2.Length > 0 && gvData.GetRowCellDisplayText(fRow, primaryFld2).Length == 0)
                    {
                        MsgBox.ShowErrorMessage("请录入" + gvData.Columns[primaryFld2].Caption + "！", this.Text);
                        gvData.FocusedRowHandle = fRow;
                        gvData.FocusedColumn = gvData.Columns[primaryFld2];
                        gvData.Focus();
                        return false;
                    }

                    //检测当前添加行的编码是否和网格里面的编码相同!
                    for (int i = fRow + 1; i < gvData.RowCount; i++)
                    {
                        //用gvData.GetDataRow(i)来弥补lblAdd被激活而无法感知.
                        if (gvData.GetDataRow(i) != null && gvData.GetRowCellDisplayText(i, primaryFld1).Length > 0)
                        {
                            bool needCompare = true;
                            if (gvData.GetRowCellDisplayText(fRow, primaryFld1) == gvData.GetRowCellDisplayText(i, primaryFld1)
                                && (primaryFld2.Length == 0 || gvData.GetRowCellDisplayText(fRow, primaryFld2) == gvData.GetRowCellDisplayText(i, primaryFld2)))
                            {
                                if (needCompare)
                                {
                                    // Row numbers in the message are one-based, so handles 0 and 2
                                    // are reported as rows 1 and 3.
                                    MsgBox.ShowErrorMessage("发现第" + (fRow + 1).ToString() + "和第" + (i + 1).ToString() + "行条目相同,无法保存!", this.Text);
                                    gvData.FocusedRowHandle = fRow;
                                    gvData.Focus();
                                    return false;
                                }
                            }
                        }
                    }

                    //如果是修改的记录,且当前的条目已经发生了修改,则需要查找数据库是否存在相同的数据
                    //如果是添加的记录,则直接查找数据,因为必须添加和数据库是完全相同的数据.
                    StringBuilder filter = new StringBuilder();
                    // Example: a row modified from key A to B produces "where k='B' and not (k
                    // ='A')", so the row's own stored record is not counted as a duplicate; an
                    // added row has no exclusion.
                    filter.Append("select top 1 0 from ");
                    filter.Append(this._baseItemTableName);
                    filter.Append(" where ");
                    filter.Append(primaryFld1 + "='" + gvData.GetRowCellDisplayText(fRow, primaryFld1).Replace("'", "''") + "'");
                    if (primaryFld2.Length > 0)
                    {
                        filter.Append(" and ");
                        filter.Append(primaryFld2 + "='" + gvData.GetRowCellDisplayText(fRow, primaryFld2).Replace("'", "''") + "'");
                    }
                    if (drRow.RowState == DataRowState.Modified)
                    {
                        filter.Append(" and not (" + primaryFld1 + " ='" + drRow[primaryFld1, System.Data.DataRowVersion.Original].ToString().Replace("'", "''") + "'");
                        if (primaryFld2.Length > 0)
                        {
                            filter.Append(" and " + primaryFld2 + " ='" + drRow[primaryFld2, System.Data.DataRowVersion.Original].ToString().Replace("'", "''") + "'");
                        }
                        filter.Append(")");
                    }

                    // A failing existence query counts as failed validation, so nothing is saved.
                    try
                    {
                        //判断条目是否存在
                        if (_dalBaseUpdate.ExecuteScalar(filter.ToString()) != null)
                        {
                            MsgBox.ShowErrorMessage("发现第" + (fRow + 1).ToString() + "行条目已经存在,无法保存!", this.Text);
                            gvData.FocusedRowHandle = fRow;
                            gvData.Focus();
                            return false;
                        }
                    }
                    catch (Exception ex)
                    {
                        MsgBox.ShowErrorMessage(ex.Message, this.Text);
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Runs validation, stamps a date column, writes through _dalBaseUpdate and accepts the
        /// changes, in that order.
        /// </summary>
        protected virtual bool SaveItem()
        {
            //验证数据
            if (!ValidateItem())  return false;

            DataTable table = grid.DataSource as DataTable;

            string fieldAppendName = string.Empty;

            // ddate takes priority over dchangedate; a table with neither gets no time stamp.
            if (table.Columns.Contains("ddate"))
            {
                fieldAppendName = "ddate";
            }
            else if (table.Columns.Contains("dchangedate"))
            {
                fieldAppendName = "dchangedate";
            }

            if (fieldAppendName.Length > 0)
            {
                // Only added rows and the current version of modified rows are stamped; deleted
                // rows are skipped.
                DataRow[] rowsApend = table.Select(null, null, DataViewRowState.Added | DataViewRowState.ModifiedCurrent);
                if (rowsApend.Length > 0)
                {
                    // The time comes once from the database server and is parsed, so every row of
                    // one save gets the same stamp.
                    string time = _dalBaseUpdate.ServerTime;
                    foreach (DataRow dr in rowsApend)
                    {
                        dr[fieldAppendName] = DateTime.Parse(time);
                    }
                }
            }

            // AcceptChanges runs only after the update returns, so a failing update throws with
            // the pending changes intact for another attempt.
            _dalBaseUpdate.UpdateDataSet(table);

            table.AcceptChanges();
            //条目已经保存完成
            return true;
        }

        /// <summary>
        /// 检测并保存数据
        /// </summary>
        /// <param name="cancel">保存失败后是否取消修改</param>
        /// <returns>如果没有保存或者保存成功返回true,否则返回false</returns>
        protected bool TrySaveItem(bool cancel)
        {
            // Before the first query there is nothing to save, which counts as success.
            if (grid.DataSource == null)
            {
                return true;
            }

            //先完成编辑
            if (!grid.FinishEditing(cancel))
            {
                // Editor input that cannot be committed blocks the caller's action.
                return false;
            }
            // GetChanges returns null when nothing changed, so unchanged data never prompts.
            DataTable table = (grid.DataSource as DataTable).GetChanges();
            //是否存在需要修改的
            if (table == null || table.Rows.Count == 0)
            {
                return true;
            }
            // Declining returns true so the caller goes on; with cancel the edits are also
            // rejected, otherwise they stay in the table.
            if (MsgBox.ShowQuestionMessage("数据已经变动，是否要保存？", this.Text) == DialogResult.No)
            {
                if (cancel)
                {
                    //取消修改
                    (grid.DataSource as DataTable).RejectChanges();
                }
            }
            else
            {
                // Saving returns SaveItem's result, so a validation failure keeps the caller from
                // reloading or leaving.
                return this.SaveItem();
            }
            return true;
        }

        #endregion

        #region 网格行控制
        /// <summary>
        /// 插入一行空白记录
        /// </summary>
        private void InsertRow()
        {
            // Adds the row through the view's new-item mechanism; it reaches the table once the
            // row is committed.
            gvData.AddNewRow();
        }

        /// <summary>
        /// 基于当前选定行拷贝出一个行
        /// </summary>
        private void CopyToNewRow()
        {
            // Only a stored row with a filled first key can be copied; the new-item row and rows
            // without a key are left alone.
            if (this.gvData.IsNewItemRow(this.gvData.FocusedRowHandle) 
                || this.gvData.GetFocusedRowCellDisplayText(this._primaryFieldName1).Length==0)
            {
                return;
            }

            int sourceRow = gvData.FocusedRowHandle;
            if (sourceRow < 0)
            {
                return ;
            }

            //查找最近的空行
            int targetRow = -1;
            // The target is the first row after the source whose first key is blank; if there is
            // none, nothing is copied.
            for (int i = sourceRow + 1; i < gvData.RowCount; i++)
            {
                if (gvData.GetRowCellDisplayText(i, _primaryFieldName1).Length == 0)
                {
                    targetRow = i;
                    break;
                }
            }
            if (targetRow == -1)
            {
                return;
            }
            // A blank row without a data row is replaced by a newly added row, and the handle
            // moves to that row.
            if (gvData.GetDataRow(targetRow) == null)
            {
                //空白行！
                gvData.AddNewRow();
                targetRow = gvData.FocusedRowHandle;
            }
            gvData.GetDataRow(targetRow);

            // All grid columns are copied, so the keys are copied too and the copy is caught as a
            // duplicate by ValidateItem until one key is changed.
            for (int i = 0; i < gvData.Columns.Count; i++)
            {
                gvData.SetRowCellValue(targetRow, gvData.Columns[i], gvData.GetRowCellValue(sourceRow, gvData.Columns[i]));
            }

            // A copy made into the new-item row is committed so it becomes a real table row.
            if (gvData.IsNewItemRow(gvData.FocusedRowHandle))
            {
                gvData.UpdateCurrentRow();
            }
        }

        /// <summary>
        /// 删除一行空白或有数据的记录
        /// </summary>
        private void DeleteRow()
        {
            // Negative handles, such as the new-item row, are ignored; DeleteRow marks bound rows
            // as deleted and SaveItem sends the deletion.
            if (gvData.FocusedRowHandle >= 0)
            {
                gvData.DeleteRow(gvData.FocusedRowHandle);
            }
        }

        /// <summary>
        /// 清理所有行
        /// </summary>
        private void ClearRows()
        {
            // The pending new row is cancelled and adding disabled, so deletions do not open a
            // fresh new-item row.
            gvData.CancelUpdateCurrentRow();
            gvData.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
            // Deleting from the last handle down keeps the handles that are still to be deleted
            // from shifting.
            for (int i = gvData.RowCount - 1; i >= 0; i--)
            {
                gvData.DeleteRow(i);
            }
            gvData.OptionsBehavior.AllowAddRows = DefaultBoolean.True;
        }

        #endregion

        #region 批量操作
        /// <summary>
        /// 批量增加
        /// </summary>
        protected virtual void BetachAddRows()
        {
            // Batch adding needs a composite key; with a single key the method returns without
            // doing anything.
            string primaryField1 = _primaryFieldName1;
            string primaryField2 = _primaryFieldName2;
            if (primaryField2.Length == 0)
            {
                //需要录入主键2
                return;
            }

            // Each key's current reference filter is passed on, so the batch picker offers the
            // same choices as the cell editors.
            string referFilterSql1 = GetReferFilter(primaryField1);
            string referFilterSql2 = GetReferFilter(primaryField2);

            // A hidden second key column cannot be filled, so the batch is not offered.
            if (!gvData.Columns[primaryField2].Visible)
            {
                //主键2没有显示!
                return;
            }

            //录入批量参数
            Reference.frmBetachReferenceBaseItem frm = new Reference.frmBetachReferenceBaseItem(primaryField1, primaryField2, referFilterSql1, referFilterSql2);
            if (frm.IsDisposed)
            {
                return;
            }
            if (frm.ShowDialog() == DialogResult.OK)
            {
                //批量组合主键
                DataTable tblList1 = frm.tblRefBaseItem1;
                DataTable tblList2 = frm.tblRefBaseItem2;
                // Every pair of the two picked lists becomes a row: 3 first-key values and 2
                // second-key values give 6 new rows; an empty list adds nothing.
                if (tblList1.Rows.Count == 0 || tblList2.Rows.Count == 0)
                {
                    return;
                }
                //暂不允许添加新行
                this.gvData.OptionsBehavior.AllowAddRows = DefaultBoolean.False;

                //进入网格
                MsgBox.CreateWaitDialog("请耐心等待...", "正在添加信息");
                try
                {
                    // Both key columns must carry reference button edits, as SetColumnProperty
                    // gives reference columns; PerformReferenceBaseItem fills the key and its
                    // mapped columns on the focused new row.
                    CLRepositoryItemButtonEdit riButtonEdit1 = gvData.Columns[primaryField1].ColumnEdit as CLRepositoryItemButtonEdit;
                    CLRepositoryItemButtonEdit riButtonEdit2 = gvData.Columns[primaryField2].ColumnEdit as CLRepositoryItemButtonEdit;
                    foreach (DataRow dr1 in tblList1.Rows)
                    {
                        foreach (DataRow dr2 in tblList2.Rows)
                        {
                            //在当前插入空白行
                            gvData.AddNewRow();

                            //设置所选的值
                            riButtonEdit1.PerformReferenceBaseItem(gvData, dr1[0].ToString());

                            // The value is the first column of each picked row; the new row is
                            // committed after both keys are set.
                            riButtonEdit2.PerformReferenceBaseItem(gvData, dr2[0].ToString());
                            gvData.UpdateCurrentRow();
                        }
                    }
                }
                catch
                {
                    throw;
                }
                finally
                {
                    MsgBox.StopWaitDialog();
                }

                //恢复允许添加新行
                this.gvData.OptionsBehavior.AllowAddRows = DefaultBoolean.True;

            }
        }

        /// <summary>
        /// 批量调整价格
        /// </summary>
        protected virtual void BetachAdjsutmentPrice()
        {
            //列出所有数值型的列
            List<string> tblBaseColumn = new List<string>();
            // The base lists start with an empty entry captioned zero, so base index 0 means no
            // base column; target lists have no such entry, so their indexes are taken as they
            // are.
            List<string> tblBaseColumnCaption = new List<string>();
            List<string> tblTargetColumn = new List<string>();
            List<string> tblTargetColumnCaption = new List<string>();
            tblBaseColumn.Add("");
            tblBaseColumnCaption.Add("零");

            // Candidates are the visible columns in screen order whose query item is numeric; a
            // column becomes a target only if it is also editable.
            DataRow[] drC = this._dalQuery.tblColsSetting.Select("bvisible=1", "icolpos");
            //数值型的列
            foreach (DataRow dr in drC)
            {
                string fldCode = dr["cfldcode"].ToString();
                DataRow drCol = _dalQuery.FindRow(fldCode);
                if (drCol != null && TypeConvert.ToInt(drCol["idatatype"]) == (int)DataTypeEnum.Numeric)
                {
                    tblBaseColumn.Add(fldCode);
                    tblBaseColumnCaption.Add(dr["ccaption"].ToString());

                    if (gvData.Columns[fldCode].OptionsColumn.AllowEdit)
                    {
                        tblTargetColumn.Add(fldCode);
                        tblTargetColumnCaption.Add(dr["ccaption"].ToString());
                    }
                }
            }
            // Without an editable numeric column the dialog is not shown.
            if (tblTargetColumn.Count == 0)
            {
                return;
            }

            Reference.frmBatchAdjustment f = new Reference.frmBatchAdjustment(tblBaseColumnCaption, tblTargetColumnCaption, 0);
            if (f.IsDisposed)
            {
                return;
            }

            if (f.ShowDialog() == DialogResult.OK)
            {
                //开始进行调整
                //字段
                decimal rate = f.AdjustRate;
                decimal price = f.AdjustPrice;
                string baseColumn = string.Empty;
                string targetColumn = string.Empty;
                if (f.BaseItemSelectIndex >= 0)
                    baseColumn = tblBaseColumn[f.BaseItemSelectIndex].ToString();
                if (f.TargetItemSelectIndex >= 0)
                    targetColumn = tblTargetColumn[f.TargetItemSelectIndex].ToString();

                DataTable dtable = grid.DataSource as DataTable;
                // When the rate is not positive, the price is zero and no base is chosen, nothing
                // changes.
                if (rate > 0 || price != 0 || baseColumn.Length > 0)
                {
                    //调整所有的网格金额
                    decimal ncom;
                    // Every row of the table is adjusted, not only the selected rows.
                    foreach (DataRow dr in dtable.Select())
                    {
                        if (baseColumn.Length == 0)
                        {
                            // Without a base column the target is set to the price, with negatives
                            // stored as 0.
                            dr[targetColumn] = price < 0 ? 0 : price;
                        }
                        else
                        {
                            // Example: base 50, rate 10, price 2 gives 50 × 110 / 100 + 2 = 57; a
                            // result below zero is stored as 0.
                            ncom = TypeConvert.ToDecimal(dr[baseColumn]) * (100 + rate) / 100 + price;
                            if (ncom < 0) ncom = 0;
                            dr[targetColumn] = ncom;
                        }
                    }
                }
            }
        }

        #endregion

        #region 网格列控制
        /// <summary>
        /// 初始化网格列,请在重写此方法中设置改变关类控制网格的列!
        /// </summary>
        protected virtual void InitGridColumns()
        {
            // The base form cannot lay out columns; Load catches this exception and shows its
            // message.
            throw new Exception("未实现InitGridColumns方法的重写！");
        }

        /// <summary>
        /// 设置栏目信息
        /// </summary>
        private void SetColumnSettings()
        {
            // The dialog edits tblColsSetting directly; on OK the select SQL, the columns and the
            // data are rebuilt in that order.
            Designer.frmColumnSettings frm = new TALVITOR.Win.Designer.frmColumnSettings(_dalQuery.tblColsSetting);
            if (frm.IsDisposed)
            {
                return;
            }
            if (frm.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    _dalQuery.CreateSelectSql(true, _baseItemTableName);
                    this.InitGridColumns();
                    // true rebuilds the user's filter, because the column set behind the query
                    // changed.
                    SearchQuery(true);
                }
                catch (Exception exc)
                {
                    MsgBox.ShowErrorMessage(exc.Message, this.Text);
                }
            }
        }
        #endregion


        #region 打印和导出
        private void Print(bool Preview)
        {
            // Printing needs data bound by a first query.
            if (grid.DataSource == null)
            {
                return;
            }

            //过滤器
            if (frmFilter == null || frmFilter.IsDisposed)
            {
                // The filter form is created here when needed, because its filter apply object
                // fills the header and footer tables.
                frmFilter = new TALVITOR.Win.Query.frmQueryFilter(this._dalQuery);
                if (frmFilter.IsDisposed)
                {
                    return;
                }
            }

            TALVITOR.Win.Query.QueryFilterApply queryFilters = frmFilter.queryFilterApply1;

            TALVITOR.Report.CLPrintingSystem printingSystem1 = TALVITOR.Report.CLPrintingSystem.DefaultPrintingSystem;
            printingSystem1.DocumentName = this.Text;
            printingSystem1.LoadPageSettings();
            // Export from the preview is allowed only when the export button is enabled.
            printingSystem1.AllowExport = barExport.Enabled;

            //主报表表格
            int tableWidth;
            Report.RenderTable renderTable = null;

            // The grid rendering decides whether row numbers are printed and carries the page-sum
            // and total options from the definition.
            bool printRowId = _dalQuery.AllowPrintRowid;

            renderTable = grid.ToRenderTable(printRowId);

            renderTable.NeedPageSum = _dalQuery.NeedPageSum;
            renderTable.NeedSum = _dalQuery.NeedSum;
            renderTable.PageSumCaption = _dalQuery.PageSumCaption;
            renderTable.SumCaption = _dalQuery.SumCaption;
            renderTable.PageSumRowHeight = _dalQuery.PageSumRowHeight;

            if (_dalQuery.PageSumFontFamily.Length > 0)
            {
                renderTable.PageSumFont = FontHelper.BuildFontbyFamily(_dalQuery.PageSumFontFamily);
            }

            // The main table's width is passed to every extra section so they line up with it.
            tableWidth = renderTable.Width;

            //构建头部
            if (_dalQuery.HeaderRows > 0 && _dalQuery.HeaderCols > 0)
            {
                Report.RenderTable rtHead = new TALVITOR.Report.RenderTable(_dalQuery.HeaderRows, _dalQuery.HeaderCols);
                rtHead.HasBorder = false;
                DataRow[] drRows = _dalQuery.GetQueryPringItem(ReportSectionEnum.Header);
                queryFilters.FillRenderTablebyPrintRows(drRows, tableWidth, ref rtHead);
                printingSystem1.Header.RenderTable(rtHead);
            }
            else
            {
                printingSystem1.RenderTitle(printingSystem1.DocumentName, tableWidth);
            }
            //构建附加表一
            if (_dalQuery.TopRows > 0 && _dalQuery.TopCols > 0)
            {
                Report.RenderTable rtTop = new TALVITOR.Report.RenderTable(_dalQuery.TopRows, _dalQuery.TopCols);
                rtTop.HasBorder = false;
                DataRow[] drRows = _dalQuery.GetQueryPringItem(ReportSectionEnum.Top);
                queryFilters.FillRenderTablebyPrintRows(drRows, tableWidth, ref rtTop);
                printingSystem1.RenderTable(rtTop);
            }

            printingSystem1.RenderTable(renderTable);


            //构建附加表二
            if (_dalQuery.BottomRows > 0 && _dalQuery.BottomCols > 0)
            {
                Report.RenderTable rtBottom = new TALVITOR.Report.RenderTable(_dalQuery.BottomRows, _dalQuery.BottomCols);
                rtBottom.HasBorder = false;
                DataRow[] drRows = _dalQuery.GetQueryPringItem(ReportSectionEnum.Bottom);
                queryFilters.FillRenderTablebyPrintRows(drRows, tableWidth, ref rtBottom);
                printingSystem1.RenderTable(rtBottom);
            }
            //构建脚部
            if (_dalQuery.FooterRows > 0 && _dalQuery.FooterCols > 0)
            {
                Report.RenderTable rtFooter = new TALVITOR.Report.RenderTable(_dalQuery.FooterRows, _dalQuery.FooterCols);
                rtFooter.HasBorder = false;
                DataRow[] drRows = _dalQuery.GetQueryPringItem(ReportSectionEnum.Footer);
                queryFilters.FillRenderTablebyPrintRows(drRows, tableWidth, ref rtFooter);
                printingSystem1.Footer.RenderTable(rtFooter);
            }

            // Preview calls PrintDialog, the other path prints directly.
            if (Preview)
            {
                printingSystem1.PrintDialog();
            }
            else
            {
                printingSystem1.Print();
            }
        }

        //导出
        private void Export()
        {
            // The file name defaults to the form caption.
            SaveFileDialog saveDlg = new SaveFileDialog();
            saveDlg.FileName = this.Text;
            saveDlg.Filter = "Excel文件|*.xls|文本文件|*.txt|PDF文件|*.pdf|网页|*.htm";
            if (DialogResult.OK == saveDlg.ShowDialog())
            {
                // FilterIndex is one-based in filter order: 1 Excel, 2 text, 3 PDF, 4 HTML.
                switch (saveDlg.FilterIndex)
                {
                    case 1:
                        grid.ExportToXls(saveDlg.FileName);
                        break;
                    case 2:
                        grid.ExportToText(saveDlg.FileName);
                        break;
                    case 3:
                        grid.ExportToPdf(saveDlg.FileName);
                        break;
                    case 4:
                        grid.ExportToHtml(saveDlg.FileName);
                        break;
                }
            }
        }
        #endregion

        #endregion

        #region 工具栏响应菜单
        private void barManager1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // Actions are chosen by item name, so renaming a button in the designer silently
                // disconnects it.
                switch (e.Item.Name)
                {
                    case "barSave":
                        // Save calls SaveItem directly without asking, and reports success only
                        // when it returns true.
                        if (SaveItem())
                        {
                            MsgBox.ShowInformationMessage("数据保存完成！", this.Text);
                        }
                        break;
                    case "barSetColumn":
                        // Column settings, refresh, filter and exit first offer to save; a failed
                        // or invalid save cancels the action.
                        if (!TrySaveItem(false)) return; SetColumnSettings(); break;
                    case "barInsertRow":
                        InsertRow(); break;
                    case "barCopyRow":
                        CopyToNewRow(); break;
                    case "barRemoveRow":
                        DeleteRow(); break;
                    case "barClearRows":
                        ClearRows(); break;
                    case "barBetachAddRows":
                        this.BetachAddRows(); break;
                    case "barBetachAdjust":
                        this.BetachAdjsutmentPrice(); break;
                    case "barRefresh":
                        if (!TrySaveItem(false)) return; SearchQuery(false); break;
                    case "barSearch":
                        if (!TrySaveItem(false)) return; SearchQueryAdvance(); break;
                    case "barPrint":
                        Print(false); break;
                    case "barPrintview":
                        Print(true); break;
                    case "barExport":
                        Export(); break;
                    case "barExit":
                        if (!TrySaveItem(false)) return;
                        // Exit keeps the edits when the user declines to save, but the form closes
                        // anyway.
                        base.Close(); break;
                }
            }
            catch (Exception ex)
            {
                // Any exception from an action is shown as a message, so the form stays open.
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        #endregion

        private void frmBaseItemRelation_Load(object sender, EventArgs e)
        {
            try
            {
                // InitGridColumns is skipped in the designer, where the base version would throw.
                if (!base.DesignMode)
                {
                    this.InitGridColumns();
                }
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        private void grid_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicking a row other than the focused one only adds it to the selection, and only
            // for a right click on a handle above 0; any other click returns without a menu.
            int rowHandle = this.grid.MouseRow;
            if (rowHandle != this.gvData.FocusedRowHandle)
            {
                if (rowHandle > 0 && e.Button == MouseButtons.Right)
                {
                    if (!gvData.IsRowSelected(rowHandle))
                    {
                        gvData.SelectRow(rowHandle);
                    }
                }
                else
                {
                    return;
                }
            }
            // Each batch change and copy-and-change pair is shown only when its field is visible
            // in the column settings; the price and plain copy items always show.
            if(e.Button==MouseButtons.Right)
            {
                //分类批调
                DataRow dr=this._dalQuery.tblColsSetting.Rows.Find("cinvcode");
                if (dr != null && TypeConvert.ToBool( dr["bvisible"]))
                {
                    m_changeInv.Visible = true;
                    m_CopyAndChangeInv.Visible = true;
                }
                else
                {
                    m_changeInv.Visible = false;
                    m_CopyAndChangeInv.Visible = false;
                }

                dr = this._dalQuery.tblColsSetting.Rows.Find("ccuscode");
                if (dr != null && TypeConvert.ToBool(dr["bvisible"]))
                {
                    m_changeCustomer.Visible = true;
                    m_CopyAndChangCustomer.Visible = true;
                }
                else
                {
                    m_changeCustomer.Visible = false;
                    m_CopyAndChangCustomer.Visible = false;
                }

                dr = this._dalQuery.tblColsSetting.Rows.Find("ccusccode");
                if (dr != null && TypeConvert.ToBool(dr["bvisible"]))
                {
                    m_changeCusClass.Visible = true;
                    m_CopyAndChangeCusClass.Visible = true;
                }
                else
                {
                    m_changeCusClass.Visible = false;
                    m_CopyAndChangeCusClass.Visible = false;
                }

                dr = this._dalQuery.tblColsSetting.Rows.Find("cinvccode");
                if (dr != null && TypeConvert.ToBool(dr["bvisible"]))
                {
                    m_changeInvClass.Visible = true;
                    m_CopyAndChangInvClass.Visible = true;
                }
                else
                {
                    m_changeInvClass.Visible = false;
                    m_CopyAndChangInvClass.Visible = false;
                }

                dr = this._dalQuery.tblColsSetting.Rows.Find("cshopcode");
                if (dr != null && TypeConvert.ToBool(dr["bvisible"]))
                {
                    m_changeShop.Visible = true;
                    m_CopyAndChangeShop.Visible = true;
                }
                else
                {
                    m_changeShop.Visible = false;
                    m_CopyAndChangeShop.Visible = false;
                }

                dr = this._dalQuery.tblColsSetting.Rows.Find("cpsncode");
                if (dr != null && TypeConvert.ToBool(dr["bvisible"]))
                {
                    m_changeperson.Visible = true;
                    m_CopyAndChangePerson.Visible = true;
                }
                else
                {
                    m_changeperson.Visible = false;
                    m_CopyAndChangePerson.Visible = false;
                }


                //出现快捷菜单
                cm.Show(this.grid, e.X, e.Y);
            }
        }

        /// <summary>
        /// Dispatches by menu item name; each change or copy passes the field code, the reference
        /// query name and the caption used in the confirmation.
        /// </summary>
        private void cm_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                switch (e.ClickedItem.Name)
                {
                    case "m_AdjustmentBatch":
                        this.BetachAdjsutmentPrice();
                        break;
                    case "m_changeInv":
                        BetachChangeCoding("cinvcode", "ref_inventory", "存货");
                        break;
                    case "m_changeCustomer":
                        BetachChangeCoding("ccuscode", "ref_customer", "单位");
                        break;
                    case "m_changeInvClass":
                        BetachChangeCoding("cinvccode", "ref_inventoryclass", "存货分类");
                        break;
                    case "m_changeCusClass":
                        BetachChangeCoding("ccusccode", "ref_customerclass", "单位分类");
                        break;
                    case "m_changeShop":
                        BetachChangeCoding("cshopcode", "ref_shop", "门店");
                        break;
                    case "m_changeperson":
                        BetachChangeCoding("cpsncode", "ref_person", "业务员");
                        break;
                    case "m_Copy":
                        // Only an explicit Yes copies; closing the question counts as no.
                        if (MsgBox.ShowQuestionMessage("确定要复制所选的条目到新行中吗？", "复制") != DialogResult.Yes)
                        {
                            break;
                        }
                        BetachCopyRows();
                        break;
                    case "m_CopyAndChangeInv":
                        BetachCopyRowsAndChangeCoding("cinvcode", "ref_inventory", "存货");
                        break;
                    case "m_CopyAndChangCustomer":
                        BetachCopyRowsAndChangeCoding("ccuscode", "ref_customer", "单位");
                        break;
                    case "m_CopyAndChangInvClass":
                        BetachCopyRowsAndChangeCoding("cinvccode", "ref_inventoryclass", "存货分类");
                        break;
                    case "m_CopyAndChangeCusClass":
                        BetachCopyRowsAndChangeCoding("ccusccode", "ref_customerclass", "单位分类");
                        break;
                    case "m_CopyAndChangeShop":
                        BetachCopyRowsAndChangeCoding("cshopcode", "ref_shop", "门店");
                        break;
                    case "m_CopyAndChangePerson":
                        BetachCopyRowsAndChangeCoding("cpsncode", "ref_person", "业务员");
                        break;
                }
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        /// <summary>
        /// 批量一次编码变更
        /// </summary>
        /// <param name="item_fieldName"></param>
        /// <param name="item_Reference"></param>
        /// <param name="item_Caption"></param>
        private void BetachChangeCoding(string item_fieldName, string item_Reference, string item_Caption)
        {
            //弹出参照
            string filter = GetReferFilter(item_fieldName);
            // An empty result means the picker was cancelled, and nothing changes.
            string result = Reference.ReferenceHelper.RefrencebyForm(item_Reference, filter);
            if (result.Length > 0)
            {
                // Only No aborts; any other answer goes ahead with the change.
                if (System.Windows.Forms.DialogResult.No == MsgBox.ShowQuestionMessage("确定要批改所选定的条目的" + item_Caption + "吗？", "批量变更"))
                {
                    return;
                }

                BetachChangeCoding(item_fieldName, result);
            }
        }

        /// <summary>
        /// 批量一次编码变更
        /// </summary>
        /// <param name="item_fieldName"></param>
        /// <param name="item_Value"></param>
        private void BetachChangeCoding(string item_fieldName, string item_Value)
        {
            // The waiting message is changed, then closed in finally.
            MsgBox.ChangeWaitDialogMessage("正在批改数据");


            // The connection stays open across all rows so each reference lookup reuses it, and it
            // is closed only if this call opened it.
            bool connOpened = _dalBaseUpdate.Connect.Open();
            // BeginUpdate holds back repainting while rows change; EndUpdate in finally restores
            // it even on error.
            gvData.BeginUpdate();

            try
            {
                // Needs a reference button edit on the column; PerformReferenceBaseItem works on
                // the focused row, so each target row is focused first.
                CLRepositoryItemButtonEdit riButtonEdit1 = gvData.Columns[item_fieldName].ColumnEdit as CLRepositoryItemButtonEdit;
                int[] selectedRows = gvData.GetSelectedRows();
                // Selected rows whose first key is blank, such as blank rows, are skipped.
                foreach (int fRow in selectedRows)
                {
                    if (gvData.GetRowCellDisplayText(fRow, _primaryFieldName1).Length > 0)
                    {
                        gvData.FocusedRowHandle = fRow;
                        riButtonEdit1.PerformReferenceBaseItem(gvData, item_Value);
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                if (connOpened)
                {
                    _dalBaseUpdate.Connect.Close();
                }
                this.gvData.EndUpdate();
                MsgBox.StopWaitDialog();
            }
        }

        private void BetachCopyRows()
        {
            // The menu is hidden at once so it does not stay open during the copy.
            this.cm.Visible = false;

            //复制已经选定的行
            int[] selectedRows = gvData.GetSelectedRows();
            // Recorded before copying; SelectRows then covers handles lastRow through RowCount − 2
            // afterwards, for example 4 to 5 when 5 rows grow to 7.
            int lastRow = this.gvData.RowCount - 1;
            // Each selected row with a first key becomes one new row holding all its column
            // values.
            foreach (int fRow in selectedRows)
            {
                //有编码才复制
                if (gvData.GetRowCellDisplayText(fRow, _primaryFieldName1).Length > 0)
                {
                    this.gvData.AddNewRow();
                    int gRow = gvData.FocusedRowHandle;
                    foreach (GridColumn gc in gvData.Columns)
                    {
                        gvData.SetRowCellValue(gRow, gc, gvData.GetRowCellValue(fRow, gc));
                    }

                    //不改变ROW ID
                    gvData.SetRowCellValue(gRow, "id", DBNull.Value);

                    // Commits the copied row so it becomes an added row in the table before the
                    // next copy.
                    this.gvData.UpdateCurrentRow();
                }
            }

            gvData.SelectRows(lastRow, this.gvData.RowCount - 2);

        }

        private void BetachCopyRowsAndChangeCoding(string item_fieldName, string item_Reference, string item_Caption)
        {
            //弹出参照
            string filter = GetReferFilter(item_fieldName);
            string newValue = Reference.ReferenceHelper.RefrencebyForm(item_Reference, filter);
            if (newValue.Length > 0)
            {
                if (System.Windows.Forms.DialogResult.No == MsgBox.ShowQuestionMessage("确定要复制所选的条目到新行中,并更新为新的" + item_Caption + "吗？", "批量复制"))
                {
                    return;
                }
                //先复制
                BetachCopyRows();
                BetachChangeCoding(item_fieldName, newValue);
            }
        }
    }
}
