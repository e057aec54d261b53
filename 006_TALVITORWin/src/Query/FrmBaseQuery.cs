/*
 * Loads a saved query definition into a QueryApply object and turns it into a filter panel, a
 * toolbar and a result grid, with a chart for chart reports. The constructor calls _init, which
 * sets captions, hides buttons by permission, picks the grid view and creates columns; the filter
 * items are built later, when the form is first shown. Every toolbar click goes through
 * barManager1_ItemClick, which runs search, advanced filter, column settings, print, export,
 * design, copy or drill-through. SearchQuery turns the filter into WHERE and HAVING text, runs a
 * stored procedure or a formatted select, binds a DataView, then applies formats, formulas,
 * summaries and the chart. _dalQuery, _curQueryFilter, the two filter strings and gvMain are state
 * shared by these steps, and _init must run before any search because it sets gvMain and the
 * column settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Text;

using TALVITOR.Entity;
using TALVITOR.Utility;
using TALVITOR.DAL;
using TALVITOR.DAL.Designer;
using TALVITOR.DBUtility;
using TALVITOR.Report;
using TALVITOR.Win.Forms;
using TALVITOR.Win.Designer;

using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;


namespace TALVITOR.Win.Query
{
    public partial class frmBaseQuery : CLForm
    {
        /// <summary>
        /// Holds the loaded definition: column settings table, query items, connection and SQL
        /// text. Nearly every method reads it. The protected constructor leaves it null, and
        /// frmBaseQuery_Load reads its caption at run time, so a subclass using that constructor
        /// must assign it before the form loads.
        /// </summary>
        protected QueryApply _dalQuery;
        /// <summary>
        /// Filter whose values the last search used, either the inline queryFilter or the advanced
        /// dialog's filter; Print fills its header, top, bottom and footer blocks from it.
        /// </summary>
        protected QueryFilterApply _curQueryFilter;
        /// <summary>
        /// Advanced filter dialog, kept between calls and recreated only when null or disposed.
        /// </summary>
        private frmQueryFilter frmFilter;
        /// <summary>
        /// The GridView currently set as grid.MainView, either gvData or gvBanded; it is reassigned
        /// by _initGridStyle, and search, chart, export and drill-through code all read rows
        /// through it.
        /// </summary>
        protected GridView gvMain;
        /// <summary>
        /// View over the latest result table; BuildLineChart takes the data type of the argument
        /// column from its table.
        /// </summary>
        protected DataView dvSource;
        /// <summary>
        /// Created only for chart reports and docked into pan over the grid. For other reports it
        /// stays null, and barShowGrid is then hidden, so ShowGridOrChart is not reached.
        /// </summary>
        private CLChartControl chart;


        /// <summary>
        /// 查询条件控件可见性
        /// </summary>
        public bool ShowQueryFilter
        {
            // Reports Enabled; the setter keeps Enabled and Visible equal.
            get
            {
                return this.queryFilter.Enabled;
            }
            set
            {
                this.queryFilter.Enabled = value;
                this.queryFilter.Visible = value;
                // Both heights are zeroed even when value is true. frmBaseQuery_Shown gives
                // clPanel2 the filter's height again only while the filter is enabled, so a
                // disabled filter leaves no empty strip.
                this.queryFilter.Height = 0;
                this.clPanel2.Height = 0;
            }
        }

        /// <summary>  当前使用的Filter条件 /// </summary>
        public QueryFilterApply QueryFilter
        {
            get
            {
                return _curQueryFilter;
            }
        }

        /// <summary>
        /// WHERE and HAVING fragments built from a filter. An empty _filterSqlWhere makes
        /// SearchQuery rebuild both even when asked not to. For stored procedures, the WHERE string
        /// is appended after the procedure name as its argument text.
        /// </summary>
        protected string _filterSqlWhere = string.Empty;
        protected string _filterSqlHaving = string.Empty;

        /// <summary> 用户子菜单ID，用于权限检查 /// </summary>
        protected string _subId = string.Empty;


        /// <summary>
        /// Creates the controls only: no query is loaded and _init does not run, so _dalQuery stays
        /// null until a subclass sets it.
        /// </summary>
        protected frmBaseQuery()
        {
            InitializeComponent();
        }


        /// <summary>
        /// 创建外挂账表
        /// </summary>
        /// <param name="queryName">外挂账表名称</param>
        /// <param name="subId">子功能ID</param>
        public frmBaseQuery(string queryName, string subId)
        {
            // The wait dialog opens before the controls are built and is stopped in finally, so it
            // closes whether loading succeeds or fails.
            MsgBox.CreateWaitDialog("请耐心等待", "正在初始化查询表");
            InitializeComponent();
            try
            {
                _subId = subId;
                _dalQuery = new QueryApply();
                // An exception from LoadQuery or _init is shown as a message and the form is
                // closed and disposed inside its own constructor, so a caller must check
                // IsDisposed on the new instance, as RelationQuery does.
                _dalQuery.LoadQuery(queryName, subId);
                _init();
            }
            catch (Exception e)
            {
                MsgBox.ShowErrorMessage(e.Message, "初始化查询表");
                this.Close();
                this.Dispose();
            }
            finally
            {
                MsgBox.StopWaitDialog();
            }
        }

        /// <summary>
        /// 初始化条件、列设置、Proc查询
        /// </summary>
        private void _init()
        {
            // The query caption becomes both the window title and the centred label above the
            // filter.
            this.Text = this.lblQueryName.Text =  _dalQuery.QryCaption;

            // The design and copy buttons are visible only to administrators.
            this.barCopyQuery.Visibility = this.barDesinger.Visibility = LoginInformation.IsAdmin ? BarItemVisibility.Always : BarItemVisibility.Never;
            // Print and export rights are checked for non-admin users unless the sub ID is "OT".
            // When CheckPrintDataGrant returns false, the buttons keep their designer visibility.
            if (!LoginInformation.IsAdmin && _subId != "OT")
            {
                bool canPrint = false;
                bool canExport = false;
                if (_dalQuery.CheckPrintDataGrant(LoginInformation.LoginUserId, ref canPrint, ref canExport))
                {
                    this.barPrint.Visibility = this.barPrintview.Visibility = canPrint ? BarItemVisibility.Always : BarItemVisibility.Never;
                    this.barExport.Visibility = canExport ? BarItemVisibility.Always : BarItemVisibility.Never;
                    // Enabled follows the grant as well because Print copies barExport.Enabled
                    // into the printing system's AllowExport, so exporting from the preview
                    // follows the same right.
                    this.barExport.Enabled = canExport;
                }
            }

            // The drill-through button is hidden in the designer and shown only here.
            // grid_DoubleClick tests this same visibility before it drills through.
            if (_dalQuery.AllowRelation)
            {
                this.barRelationOrder.Visibility = BarItemVisibility.Always;
            }

            // The filter control needs the query before its items are created in
            // frmBaseQuery_Shown or later calls.
            queryFilter.dalQuery = _dalQuery;

            // Builds the select text from the current settings before the grid style is chosen;
            // SetColumnSettings calls it again with true after the user edits columns.
            _dalQuery.CreateSelectSql(false);

            // Must run before _initDEVGrid so that the columns are created on the chosen main view
            // and gvMain already points at it.
            _initGridStyle();

            //图形报表，自动打开汇总
            if (_dalQuery.IsChartReport)
            {
                // A chart report always has automatic grouping on, and it gets the grid/chart
                // toggle button.
                if (!this._dalQuery.AllowAutoGroup)
                {
                    this._dalQuery.AllowAutoGroup = true;
                }
                this.barShowGrid.Visibility = BarItemVisibility.Always;
            }
            else
            {
                this.barShowGrid.Visibility = BarItemVisibility.Never;
            }
            // The chart is created after the grid columns, and CreateChartControl hides the grid,
            // so a chart report opens on the chart until barShowGrid is pressed.
            _initDEVGrid();
            if (_dalQuery.IsChartReport)
            {
                CreateChartControl();
            }
            // Until the advanced dialog is used, the inline filter is the current one.
            _curQueryFilter = queryFilter;
        }

        /// <summary>
        /// Creates columns through the overridable InitGridColumns, then makes the grid visible
        /// again. When _init is rerun, this undoes a hide left by an earlier CreateChartControl
        /// before a new chart may hide it again.
        /// </summary>
        private void _initDEVGrid()
        {
            InitGridColumns();
            grid.Visible = true;
        }

        /// <summary>
        /// Row heights apply only when positive, so zero keeps the designer height of 30. FixRows
        /// above 1 selects the banded view and anything else selects the plain view. For example,
        /// FixRows 2 switches to gvBanded, and a later redesign to 1 switches back. gvMain is read
        /// again on every call because search, export and chart code use it. The two height
        /// settings here touch only gvData.
        /// </summary>
        private void _initGridStyle()
        {
            //行高设置
            if (_dalQuery.RowHeight > 0)
            {
                gvData.RowHeight = _dalQuery.RowHeight;
            }
            if (_dalQuery.FixRowHeight > 0)
            {
                gvData.ColumnPanelRowHeight = _dalQuery.FixRowHeight;
            }
            if (_dalQuery.FixRows > 1)
            {
                if (grid.MainView == gvData)
                {
                    grid.MainView = gvBanded;
                }
            }
            else if (grid.MainView == gvBanded)
            {
                grid.MainView = gvData;
            }
            gvMain = grid.MainView as GridView;
        }

        /// <summary>
        /// Filter items are created only while the control has no children, so a second Shown does
        /// not duplicate them. Their layout width is the parent's width when the form has a parent,
        /// else the form's own width. clPanel2 then grows to the filter's height. Errors are
        /// reported here and not thrown, so the form still appears.
        /// </summary>
        private void frmBaseQuery_Shown(object sender, EventArgs e)
        {
            try
            {
                if (this.queryFilter.Enabled)
                {
                    if (this.queryFilter.Controls.Count == 0)
                    {
                        this.queryFilter.CreateFilterItems(this.Parent != null ? this.Parent.Width : this.Width);
                    }
                    this.clPanel2.Height = this.queryFilter.Height;
                }
                this.lblQueryName.Left = (this.Width - this.lblQueryName.Width) / 2;
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, "条件创建");
            }
        }

        /// <summary>
        /// Sets the caption again at run time. It is skipped in design mode, where no query has
        /// been loaded.
        /// </summary>
        private void frmBaseQuery_Load(object sender, EventArgs e)
        {
            if (!this.DesignMode)
            {
                this.Text = _dalQuery.QryCaption;
            }
        }

        /// <summary>
        /// 执行分析
        /// </summary>
        /// <param name="rebuildFilterSql">是否重建查询语句</param>
        protected virtual void SearchQuery(bool rebuildFilterSql)
        {
            // rebuildFilterSql true rereads the inline filter; false reuses strings left by the
            // advanced dialog or an earlier search. Exceptions pass to the caller (for toolbar
            // clicks that is barManager1_ItemClick), and the wait dialog is stopped in finally.
            MsgBox.CreateWaitDialog("请耐心等待", "正在统计分析数据");
            try
            {
                // A rebuild also reapplies the grid style and makes the inline filter current, so
                // values from the advanced dialog are dropped.
                if (rebuildFilterSql || _filterSqlWhere.Length == 0)
                {
                    queryFilter.CreateFilterSql(out _filterSqlWhere, out _filterSqlHaving);
                    _initGridStyle();
                    _curQueryFilter = queryFilter;
                }

                DataTable dt = null;
                // Open returns a flag, and the connection is closed in finally only when that flag
                // is true.
                bool isClosed = _dalQuery.Connect.Open();
                try
                {
                    // Pre-run SQL comes from the current filter when the query has original select
                    // text. Text that contains "select " but not " into " is run as a query whose
                    // rows are merged into the result later. Anything else runs for its side
                    // effects only. For example, "select a from t" gives rows, while "select a
                    // into #t from t" goes to ExecuteNonQuery.
                    if (_curQueryFilter != null && _dalQuery.OriginalSelectSql.Length > 0)
                    {
                        String exSql = _curQueryFilter.CreateOriginExceuteSql();
                        if (exSql.Length > 0)
                        {
                            if (exSql.IndexOf("select ", StringComparison.OrdinalIgnoreCase) != -1 && exSql.IndexOf(" into ", StringComparison.OrdinalIgnoreCase) == -1)
                            {
                                dt = _dalQuery.ExecuteTable(exSql);
                            }
                            else
                            {
                                _dalQuery.ExecuteNonQuery(exSql);
                            }
                        }
                    }

                    DataTable dtData = null;
                    // The stored procedure is called as "exec " + procedure text + " " + the WHERE
                    // string. An empty or column-less result disposes the old bound table, clears
                    // the grid and returns early. Formats, summaries, the chart and
                    // AfterSearchQuery then do not run, but the connection and the wait dialog are
                    // still closed in the finally blocks.
                    if (_dalQuery.CommandType == TALVITOR.Entity.QueryCommandTypeEnum.StoreProc)
                    {
                        dtData = FillData("exec " + _dalQuery.SelectSqlString + " " + this._filterSqlWhere);
                        if (dtData == null || dtData.Columns.Count == 0)
                        {
                            if (grid.DataSource != null)
                            {
                                (grid.DataSource as DataView).Table.Dispose();
                                grid.DataSource = null;
                            }
                            return;
                        }
                        // Expands 'var' column settings to match the returned columns. The view is
                        // then sorted by the corder settings.
                        RebuildStoreprocColumnSettings(dtData);

                        dvSource = new DataView(dtData, string.Empty, this.CreateSortBySql(), DataViewRowState.CurrentRows);
                    }
                    else
                    {
                        // SelectSqlString is a format string: {0} receives the WHERE text and {1}
                        // the HAVING text. GetSelectSql then replaces @ placeholders. Only when
                        // pre-run rows exist are they merged in and the corder sort applied;
                        // otherwise the view keeps the table's own row order.
                        dtData = FillData(GetSelectSql(string.Format(_dalQuery.SelectSqlString, _filterSqlWhere, this._filterSqlHaving)));
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            dtData.Merge(dt);
                            dvSource = new DataView(dtData, string.Empty, this.CreateSortBySql(), DataViewRowState.CurrentRows);
                        }
                        else
                        {
                            dvSource = new DataView(dtData);
                        }
                    }
                }
                catch
                {
                    throw;
                }
                finally
                {
                    if (isClosed)
                    {
                        _dalQuery.Connect.Close();
                    }
                }
                // The old table is disposed only after the new data is ready, so a failed query
                // leaves the previous results in the grid.
                if (grid.DataSource != null)
                {
                    (grid.DataSource as DataView).Table.Dispose();
                    grid.DataSource = null;
                }              

                // The steps after binding work on the new columns, in this order: formats, formula
                // columns from tblColsSetting, best fit, row height, indicator width, then group
                // summaries.
                grid.DataSource = dvSource;

                //栏目设置
                SetColumnFormat();
                //插入Formula列
                grid.CalcGridFormulaColumns(_dalQuery.tblColsSetting);

                //是否自动调整栏目宽度
                grid.TryBestFitColumns();
                //行高设置
                if (_dalQuery.RowHeight > 0)
                {
                    // _initGridStyle sets the height on gvData only; setting it on gvMain here
                    // also covers the banded view.
                    gvMain.RowHeight = _dalQuery.RowHeight;
                }

                grid.BestIndicatorWidth();
                GroupSummary();

                //图形报表
                if (_dalQuery.IsChartReport)
                {
                    // The chart reads the display text of the bound rows, so it has to come after
                    // binding and formatting.
                    this.BuildLineChart();
                }
                // Hook for subclasses. It runs only after a search that produced data.
                this.AfterSearchQuery();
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

        private void SearchQueryAdvance()
        {
            // The dialog is reused; when its constructor fails it disposes itself, and the method
            // then does nothing.
            if (frmFilter == null || frmFilter.IsDisposed)
            {
                frmFilter = new frmQueryFilter(_dalQuery);
                if (frmFilter.IsDisposed)
                {
                    return;
                }
            }
            // The inline values are copied into the dialog first, so it opens showing what the
            // panel holds.
            queryFilter.CopyTo(frmFilter.queryFilterApply1);
            if (frmFilter.ShowDialog() == DialogResult.OK)
            {
                // When the query was redesigned inside the dialog, the form is set up again and
                // its filter items are rebuilt.
                if (frmFilter.ReDesigner)
                {
                    this._init();
                    this.queryFilter.CreateFilterItems();
                    this.clPanel2.Height = this.queryFilter.Height;
                }
                _filterSqlHaving = frmFilter.FilterSqlHaving;
                _filterSqlWhere = frmFilter.FilterSqlWhere;
                // The dialog's filter becomes current and is mirrored into the inline panel.
                // SearchQuery(false) then keeps the dialog's strings. If the dialog's WHERE text
                // is empty, the rebuild reads the inline panel, which now holds the same values.
                _curQueryFilter = frmFilter.queryFilterApply1;
                _curQueryFilter.CopyTo(queryFilter);
                SearchQuery(false);
            }
        }

        /// <summary>
        /// 用SQL语句填充数据集
        /// </summary>
        /// <param name="sqlSelect">SQL语句</param>
        /// <returns>数据集</returns>
        protected virtual DataTable FillData(string sqlSelect)
        {
           // Both the stored-procedure path and the select path of SearchQuery fetch rows through
           // here, so an override changes how either kind of query is read.
           return _dalQuery.ExecuteTable(sqlSelect, 1000000);
        }

        /// <summary>
        /// 带@参数SQL语句转换为正确的SQL语句
        /// </summary>
        /// <param name="sqlSelect"></param>
        /// <returns></returns>
        protected string GetSelectSql(string sqlSelect)
        {
            // Replacement happens only when '@' appears after the first character. Each
            // WHERE-clause filter item whose "@" + cfldcode occurs in the text is replaced with
            // the filter's value text. For example, "where c = @ccuscode" becomes "where c = " +
            // GetFactValues("ccuscode").
            if(sqlSelect.IndexOf('@')>0)
            {
                DataRow[] rows = _dalQuery.GetQueryFilterItem(FilterPart.WhereClause, false);
                foreach (DataRow r in rows)
                {
                    if (sqlSelect.IndexOf("@" + r["cfldcode"].ToString()) > 0)
                    {
                        sqlSelect = sqlSelect.Replace("@" + r["cfldcode"].ToString(),
                            queryFilter.GetFactValues(r["cfldcode"].ToString()));
                    }
                }
                return sqlSelect;
            }
            return sqlSelect;
        }

        /// <summary>
        /// 排序设置语句
        /// </summary>
        /// <returns>排序SQL片断</returns>
        private string CreateSortBySql()
        {
            // Takes the setting rows with a non-empty corder, in icolpos order, and joins them as
            // "field direction". For example, cdate "desc" at position 1 and ccode "asc" at
            // position 3 give "cdate desc,ccode asc". When no row has an order, the result is an
            // empty string and the DataView is left unsorted.
            StringBuilder sb = new StringBuilder();
            DataRow[] rows = _dalQuery.tblColsSetting.Select("corder>''", "icolpos");
            foreach (DataRow r in rows)
            {
                if (sb.Length > 0)
                {
                    sb.Append(",");
                }
                sb.Append(r["cfldcode"]);
                sb.Append(" ");
                sb.Append(r["corder"].ToString());
            }
            return sb.ToString();
        }

        /// <summary>
        /// Empty in the base form; SearchQuery calls it last, after binding and charting.
        /// </summary>
        protected virtual void AfterSearchQuery()
        {
        }

        /// <summary>
        /// 重新构造列信息
        /// </summary>
        private DataTable RebuildStoreprocColumnSettings(DataTable tbldata)
        {
            // Query items with cgroupby 'var' are templates. Every returned column whose name
            // starts with a template's code gets a copy of that template's settings row, with the
            // code set to the column name and the '?' in the caption replaced by the rest of the
            // name. For example, template "qty" with caption "?月" and returned columns qty1 and
            // qty2 give rows qty1 "1月" and qty2 "2月". The template is then removed. The work is
            // done on a copy, so _dalQuery.tblColsSetting keeps the templates.
            DataRow[] varColRows = _dalQuery.QueryItemsTable.Select("cgroupby='var'");
            DataTable tbl = null;
            if (varColRows.Length > 0)
            {
                tbl = _dalQuery.tblColsSetting.Copy();
                bool isContinuation = false;//列是否连续
                if (varColRows.Length > 1)
                {   //判断列是否连续
                    // Walks the settings in icolpos order and sets isContinuation when two 'var'
                    // items sit next to each other. For example, a, v1, v2, b gives true, and a,
                    // v1, b, v2 gives false. With only one 'var' item, the flag stays false.
                    DataRow[] qryItems = tbl.Select("", "icolpos");
                    isContinuation = false;
                    int varCount = 0;
                    bool vflag = false;
                    foreach (DataRow r in qryItems)
                    {
                        DataRow rr = _dalQuery.FindRow(r["cfldcode"].ToString());
                        if (TypeConvert.ToString(rr["cgroupby"]).Equals("var", StringComparison.OrdinalIgnoreCase))
                        {
                            if (!vflag)
                            {
                                vflag = true;
                                varCount++;
                            }
                            else
                            {
                                isContinuation = true;
                            }
                        }
                        else if (vflag)
                        {
                            vflag = false;
                            varCount++;
                        }
                    }
                }
                string rowname = string.Empty;
                string reportname = string.Empty;
                DataRow varcolrow = null;
                DataRow newrow = null;

                int colseq = -1;
                // Adjacent templates: all new rows go after the last 'var' item in the query-item
                // selection. colseq -1 means append; that happens when the row is not found or is
                // already the last row. For example, with 5 rows and the template at index 4,
                // colseq would be 5, which is not below Count, so rows are appended.
                if (isContinuation)
                {//连续可变列,插入到最后一个可变列之后
                    varcolrow = tbl.Rows.Find(varColRows[varColRows.Length - 1]["cfldcode"].ToString());
                    colseq = -1;
                    if (varcolrow != null)
                    {
                        colseq = tbl.Rows.IndexOf(varcolrow) + 1;
                        if (colseq == 0 || colseq >= tbl.Rows.Count)
                        {
                            colseq = -1;
                        }
                    }
                    foreach (DataColumn dc in tbldata.Columns)
                    {
                        rowname = dc.ColumnName;
                        bool findrow = false;
                        foreach (DataRow r in varColRows)
                        {
                            // Matching is by prefix and the first matching template wins, so
                            // template order decides the match when one code is the prefix of
                            // another.
                            if (rowname.IndexOf(r["cfldcode"].ToString()) == 0)
                            {
                                rowname = r["cfldcode"].ToString();
                                reportname = r["ccaption"].ToString();
                                findrow = true;
                                break;
                            }
                        }
                        if (findrow)
                        {
                            varcolrow = tbl.Rows.Find(rowname);
                            if (varcolrow != null)
                            {
                                object[] items = varcolrow.ItemArray;
                                newrow = tbl.NewRow();
                                newrow.ItemArray = items;
                                newrow["cfldcode"] = dc.ColumnName;
                                // Every occurrence of the template code is removed from the column
                                // name to get the suffix; "qty2" minus "qty" leaves "2".
                                newrow["ccaption"] = reportname.Replace("?", dc.ColumnName.Replace(rowname, ""));
                                if (colseq >= 0)
                                {
                                    tbl.Rows.InsertAt(newrow, colseq++);
                                }
                                else
                                {
                                    tbl.Rows.Add(newrow);
                                }
                            }
                        }
                    }
                    //删除原有可变列
                    foreach (DataRow r in varColRows)
                    {
                        varcolrow = tbl.Rows.Find(r["cfldcode"].ToString());
                        if (varcolrow != null)
                        {
                            varcolrow.Delete();
                        }
                    }
                    tbl.AcceptChanges();
                }
                else
                {
                    // Separate templates: each one's generated rows are inserted at its own
                    // position, in returned-column order, and cqryfield is also set to the new
                    // column name.
                    foreach (DataRow r in varColRows)
                    {
                        rowname = r["cfldcode"].ToString();
                        reportname = r["ccaption"].ToString();
                        varcolrow = tbl.Rows.Find(rowname);
                        if (varcolrow != null)
                        {
                            // colseq starts at the template's index, so the copies go in front of
                            // it and push it down. For example, a template at index 2 with qty1
                            // and qty2 gives qty1 at 2, qty2 at 3 and the template at 4, which is
                            // then deleted.
                            colseq = tbl.Rows.IndexOf(varcolrow);
                            foreach (DataColumn dc in tbldata.Columns)
                            {
                                if (dc.ColumnName.IndexOf(rowname) == 0)
                                {
                                    object[] items = varcolrow.ItemArray;
                                    newrow = tbl.NewRow();
                                    newrow.ItemArray = items;
                                    newrow["cfldcode"] = dc.ColumnName;
                                    newrow["cqryfield"] = dc.ColumnName;
                                    newrow["ccaption"] = reportname.Replace("?", dc.ColumnName.Replace(rowname, ""));
                                    tbl.Rows.InsertAt(newrow, colseq++);
                                }
                            }
                            varcolrow.Delete();
                        }
                    }
                }
                // Delete only marks the rows; AcceptChanges removes them before the columns are
                // rebuilt from the expanded copy.
                tbl.AcceptChanges();
                grid.CreateGridColumns(tbl, _dalQuery.FixRows, false);
            }
            else
            {
                // With no 'var' items, the settings stay as they are and the grid columns are not
                // recreated.
                tbl = _dalQuery.tblColsSetting;
            }
            return tbl;
        }

        /// <summary>
        /// 设置查询结果列显示样式
        /// </summary>
        protected void SetColumnFormat()
        {
            // The second argument tells the grid whether the result came from a stored procedure.
            grid.SetColumnFormatByQueryItem(_dalQuery.QueryItemsTable, _dalQuery.CommandType == TALVITOR.Entity.QueryCommandTypeEnum.StoreProc);
        }

        /// <summary>
        /// 汇总设置
        /// </summary>
        protected void GroupSummary()
        {
            // Summaries are built from both the query items and the column settings.
            grid.CreateSummaryByQueryItem(this._dalQuery.QueryItemsTable, this._dalQuery.tblColsSetting);
        }

        /// <summary>
        /// 图形账表
        /// </summary>
        private void CreateChartControl()
        {

            // Any earlier chart is cleared and disposed first, so rerunning _init does not stack
            // charts in pan. The diagram and label of the new control are reused when present,
            // otherwise created. The grid is hidden because the chart fills the same panel. Setup
            // is bracketed by BeginInit and EndInit.
            XYDiagram xyDiagram = null;
            SideBySideBarSeriesLabel sideBySideBarSeriesLabel = null;
            if (chart != null)
            {
                chart.ClearCache();
                chart.Dispose(); chart = null;
            }
            chart = new CLChartControl();
            if (chart.Diagram == null)
            {
                xyDiagram = new XYDiagram();
            }
            else
            {
                xyDiagram = chart.Diagram as XYDiagram;
            }
            if (chart.SeriesTemplate.Label == null)
            {
                sideBySideBarSeriesLabel = new SideBySideBarSeriesLabel();
            }
            else
            {
                sideBySideBarSeriesLabel = chart.SeriesTemplate.Label as SideBySideBarSeriesLabel;
            }
            this.grid.Visible = false;
            ((System.ComponentModel.ISupportInitialize)(chart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel)).BeginInit();
            // 
            // xyDiagram
            // 
            xyDiagram.AxisX.GridLines.Visible = true;
            xyDiagram.AxisX.Interlaced = true;
            xyDiagram.AxisX.Range.ScrollingRange.SideMarginsEnabled = true;
            xyDiagram.AxisX.Range.SideMarginsEnabled = true;
            xyDiagram.AxisX.Title.Text = "";
            xyDiagram.AxisX.VisibleInPanesSerializable = "-1";


            xyDiagram.AxisY.Range.AlwaysShowZeroLevel = false;
            xyDiagram.AxisY.Range.ScrollingRange.SideMarginsEnabled = true;
            xyDiagram.AxisY.Range.SideMarginsEnabled = true;
            xyDiagram.AxisY.Title.Text = "";
            xyDiagram.AxisY.Title.Visible = true;
            xyDiagram.AxisY.VisibleInPanesSerializable = "-1";

            this.chart.RuntimeSelection = true;
            this.chart.Diagram = xyDiagram;
            this.chart.Location = new System.Drawing.Point(0, 0);
            this.chart.Name = "chart";
            // The chart starts with no series; BuildLineChart supplies them after each search.
            this.chart.SeriesSerializable = new Series[0];
            sideBySideBarSeriesLabel.LineVisible = true;
            this.chart.SeriesTemplate.Label = sideBySideBarSeriesLabel;
            this.chart.Dock = DockStyle.Fill;
            this.pan.Controls.Add(this.chart);
            ((System.ComponentModel.ISupportInitialize)(xyDiagram)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chart)).EndInit();
        }


        /// <summary> 分组报表和图形报表切换 /// </summary>
        private void ShowGridOrChart()
        {
            // barShowGrid is a check button: pressed shows the grid, released shows the chart.
            if (barShowGrid.Down)
            {
                grid.Visible = true;
                chart.Visible = false;
            }
            else
            {
                chart.Visible = true;
                grid.Visible = false;
            }
        }

        /// <summary> 显示图形报表 /// </summary>
        private void BuildLineChart()
        {
            // A chart report needs at least two visible column settings, else it throws. Because
            // the grid is already bound by then, SearchQuery fails after the data is shown.
            DataRow[] rows = _dalQuery.tblColsSetting.Select("bvisible=1");

            if (rows.Length < 2)
            {
                throw new Exception("图形查询表,可见列不能少于2列,无法创建图形,查询失败!");
            }
            // An empty parameter string leaves the chart unchanged.
            if (this._dalQuery.ChartParaString.Length == 0)
            {
                return;
            }
            string[] fieldInfos = _dalQuery.ChartParaString.Split(new char[] { ',' });
            int chartStyle = 0;
            int groupFlag = 0;
            string colName = string.Empty;
            string argument = string.Empty;
            string valueDataMember = string.Empty;
            string valusDataAggregate = string.Empty;
            List<string> valueMetaField = new List<string>();
            _dalQuery.GetChartParameters(_dalQuery.ChartParaString, ref chartStyle, ref groupFlag, ref colName, ref argument, ref valueDataMember
                , ref valusDataAggregate, ref valueMetaField);
            // GetChartParameters must produce at least one value field.
            if (valueMetaField.Count == 0)
            {
                throw new Exception("图形报表参数设置不正确，请重新设计查询表！");
            }
            List<string> seriesName = new List<string>();

            // Each point is added as series name, argument text, value text. Values are grid
            // display texts, so grid formatting applies to them.
            DataTable tblSeriesPoint = this.chart.CreateSeriesPointDataTable();
            // With group flag 0, the series come from the distinct values of colName and every
            // point uses the first value field. For example, rows (east, Jan, 5) and (west, Jan,
            // 7) give series east and west.
            if (groupFlag == 0)
            {
                if ( colName.Length ==0||!ExistsColName(colName))
                {
                    throw new Exception("系列对象列名称错误！");
                }
                string seriesValueDataMember = valueMetaField[0];
                // Style 2 puts all rows into one unnamed series, with colName as the argument.
                if (chartStyle == 2)
                {////饼图,不需要创建系列对象
                    seriesName.Add(string.Empty);
                    for (int i = 0; i < gvMain.RowCount; i++)
                    {
                        tblSeriesPoint.Rows.Add(string.Empty, 
                            gvMain.GetRowCellDisplayText(i, colName),
                            gvMain.GetRowCellDisplayText(i, seriesValueDataMember));
                    }
                }
                else
                {
                    for (int i = 0; i < gvMain.RowCount; i++)
                    {
                        if (!seriesName.Contains(gvMain.GetRowCellDisplayText(i, colName)))
                        { 
                            seriesName.Add(gvMain.GetRowCellDisplayText(i, colName));
                        }
                        tblSeriesPoint.Rows.Add(gvMain.GetRowCellDisplayText(i, colName),
                            gvMain.GetRowCellDisplayText(i, argument),
                            gvMain.GetRowCellDisplayText(i, seriesValueDataMember))
                            ;
                    }
                }
            }
            else
            {
                // Otherwise each value field becomes a series. A 'var' field expands to every grid
                // column whose field name starts with its code, with one series per column named
                // by its caption. Any other field uses its single column.
                for (int i = 0; i < valueMetaField.Count; i++)
                {
                    DataRow frow = _dalQuery.FindRow(valueMetaField[i]);
                    if (frow != null)
                    {
                        if (TypeConvert.ToString(frow["cgroupby"]) == "var")
                        {   //动态字段
                            foreach (GridColumn col in gvMain.Columns)
                            {
                                if (col.FieldName.IndexOf(valueMetaField[i])==0)
                                {
                                    seriesName.Add(col.Caption);
                                    for (int j = 0; j < gvMain.RowCount; j++)
                                    {
                                        tblSeriesPoint.Rows.Add(col.Caption,
                                            gvMain.GetRowCellDisplayText(j, argument),
                                            gvMain.GetRowCellDisplayText(j, col));
                                    }
                                }
                            }
                        }
                        else
                        {   //非动态字段
                            GridColumn col = gvMain.Columns[valueMetaField[i]];
                            seriesName.Add(col.Caption);
                            for (int j = 0; j < gvMain.RowCount; j++)
                            {
                                tblSeriesPoint.Rows.Add(col.Caption,
                                    gvMain.GetRowCellDisplayText(j, argument),
                                    gvMain.GetRowCellDisplayText(j, col));
                            }
                        }
                    }
                }
            }
            // The argument axis type comes from the data type of the argument column in the result
            // table.
            chart.BuildChart(chartStyle, valueDataMember, valusDataAggregate,
                dvSource.Table.Columns[argument].DataType, seriesName, tblSeriesPoint);
        }

        /// <summary> 栏目设置 /// </summary>
        protected virtual void InitGridColumns()
        {
            // Overridable column setup; _initDEVGrid and SetColumnSettings both call it.
            grid.CreateGridColumns(_dalQuery.tblColsSetting, _dalQuery.FixRows, false);
        }

        /// <summary> 栏目设置 /// </summary>
        protected virtual void SetColumnSettings()
        {
            // The dialog receives _dalQuery.tblColsSetting itself. When its constructor fails it
            // is disposed, and nothing happens.
            frmColumnSettings frmCol = new frmColumnSettings(_dalQuery.tblColsSetting);
            if (frmCol.IsDisposed)
            {
                return;
            }
            // The order column is hidden in the dialog when auto grouping is on and the grid does
            // not allow sorting.
            if (_dalQuery.AllowAutoGroup && !gvData.OptionsCustomization.AllowSort)
            {
                frmCol.HidenColumn("corder");
            }
            if (frmCol.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // After OK, the select text and the columns are regenerated and the search
                    // reruns with the existing filter strings. Errors are shown, not thrown.
                    _dalQuery.CreateSelectSql(true);
                    InitGridColumns();
                    SearchQuery(false);
                }
                catch (Exception e)
                {
                    MsgBox.ShowErrorMessage(e.Message, this.Text);
                }
            }
        }

        /// <summary>
        /// 预览或打印
        /// </summary>
        protected virtual void Print(bool preview)
        {
            // Nothing to print until a search has bound data.
            if (grid.DataSource == null)
                return;

            if (this._curQueryFilter == null)
            {
                _curQueryFilter = queryFilter;
            }
            // The shared default printing system is used, so page settings are loaded again and
            // the document name is set on every call.
            CLPrintingSystem printingSystem1 = CLPrintingSystem.DefaultPrintingSystem;
            printingSystem1.DocumentName = this.Text;
            printingSystem1.LoadPageSettings();

            printingSystem1.AllowExport = this.barExport.Enabled;
            int width;

            RenderTable table = null;
            bool printRowid = _dalQuery.AllowPrintRowid;
            // The grid becomes the body table, with optional row numbers, page totals and a grand
            // total.
            table = grid.ToRenderTable(printRowid);
            //设置底部
            {
                table.NeedPageSum = _dalQuery.NeedPageSum;
                table.NeedSum = _dalQuery.NeedSum;
                table.PageSumCaption = _dalQuery.PageSumCaption;
                table.SumCaption = _dalQuery.SumCaption;
                table.PageSumRowHeight = _dalQuery.PageSumRowHeight;
                if (_dalQuery.PageSumFontFamily.Length > 0)
                {
                    table.PageSumFont = FontHelper.BuildFontbyFamily(_dalQuery.PageSumFontFamily);
                }
            }
            // The body's width sizes every header, top, bottom and footer block.
            width = table.Width;

            // Each block is printed only when both its row and column counts are positive, filled
            // from the print items of its section. Without a header grid, a plain title with the
            // document name is used. Blocks go out in this order: page header, top, body, bottom,
            // page footer.
            if (_dalQuery.HeaderRows > 0 && _dalQuery.HeaderCols > 0)
            {//列头
                RenderTable header = new RenderTable(_dalQuery.HeaderRows, _dalQuery.HeaderCols);
                header.HasBorder = false;
                DataRow[] rows = _dalQuery.GetQueryPringItem(ReportSectionEnum.Header);
                _curQueryFilter.FillRenderTablebyPrintRows(rows, width, ref header);
                printingSystem1.Header.RenderTable(header);
            }
            else
            {
                printingSystem1.RenderTitle(printingSystem1.DocumentName, width);
            }

            if (_dalQuery.TopRows > 0 && _dalQuery.TopCols > 0)
            {
                RenderTable top = new RenderTable(_dalQuery.TopRows, _dalQuery.TopCols);
                top.HasBorder = false;
                DataRow[] rows = _dalQuery.GetQueryPringItem(ReportSectionEnum.Top);
                _curQueryFilter.FillRenderTablebyPrintRows(rows, width, ref top);
                printingSystem1.RenderTable(top);
            }
            printingSystem1.RenderTable(table);

            if (_dalQuery.BottomRows > 0 && _dalQuery.BottomCols > 0)
            {
                RenderTable bottom = new RenderTable(_dalQuery.BottomRows, _dalQuery.BottomCols);
                bottom.HasBorder = false;
                DataRow[] rows = _dalQuery.GetQueryPringItem(ReportSectionEnum.Bottom);
                _curQueryFilter.FillRenderTablebyPrintRows(rows, width, ref bottom);
                printingSystem1.RenderTable(bottom);
            }

            if (_dalQuery.FooterRows > 0 && _dalQuery.FooterCols > 0)
            {
                RenderTable footer = new RenderTable(_dalQuery.FooterRows, _dalQuery.FooterCols);
                footer.HasBorder = false;
                DataRow[] rows = _dalQuery.GetQueryPringItem(ReportSectionEnum.Footer);
                _curQueryFilter.FillRenderTablebyPrintRows(rows, width, ref footer);
                printingSystem1.Footer.RenderTable(footer);
            }

            PrintDocument(printingSystem1, preview);
        }

        /// <summary>
        /// Overridable last step; the base version opens PrintDialog for a preview and otherwise
        /// prints directly.
        /// </summary>
        public virtual void PrintDocument(CLPrintingSystem doc, bool preview)
        {
            if (preview)
            {
                doc.PrintDialog();
            }
            else
            {
                doc.Print();
            }
        }

        /// <summary>
        /// 导出
        /// </summary>
        protected virtual void Export()
        {
            SaveFileDialog sdlg = new SaveFileDialog();
            sdlg.FileName = this.Text;
            // FilterIndex is 1-based and follows this list: 1 xls, 2 txt, 3 pdf, 4 htm.
            sdlg.Filter = "Excel文件|*.xls|文本文件|*.txt|PDF文件|*.pdf|网页|*.htm";
            if (DialogResult.OK == sdlg.ShowDialog())
            {
                // A visible bselected column is hidden during the export and shown again in
                // finally, even when the export throws.
                bool oldSelected = gvMain.Columns["bselected"] != null && gvMain.Columns["bselected"].Visible;
                if (oldSelected)
                {
                    gvMain.Columns["bselected"].Visible = false;
                }
                try
                {
                    switch (sdlg.FilterIndex)
                    {
                        case 1:
                            grid.ExportToXls(sdlg.FileName, new DevExpress.XtraPrinting.XlsExportOptions(DevExpress.XtraPrinting.TextExportMode.Text, true, true));
                            break;
                        case 2:
                            grid.ExportToText(sdlg.FileName);
                            break;
                        case 3:
                            grid.ExportToPdf(sdlg.FileName);
                            break;
                        case 4:
                            grid.ExportToHtml(sdlg.FileName);
                            break;
                    }
                }
                catch
                {
                    throw;
                }
                finally
                {
                    if (oldSelected)
                    {
                        gvMain.Columns["bselected"].Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// 设计账表
        /// </summary>
        private void DesignerQuery()
        {
            // The designer gets the sub ID only when it is "OT", otherwise an empty string.
            frmQueryDesigner queryDesigner = new frmQueryDesigner(_dalQuery.QryId, _subId == "OT" ? _subId : "");
            if (queryDesigner.IsDisposed)
            {
                return;
            }
            if (queryDesigner.ShowDialog() == DialogResult.OK)
            {
                MsgBox.CreateWaitDialog("请耐心等待", "正在重新创建查询表");
                try
                {
                    if (frmFilter != null)
                    {
                        queryDesigner.Dispose();
                        queryDesigner = null;
                    }
                    // After OK, the definition is reloaded from storage, the form is set up again,
                    // the filter items and panel height are rebuilt, and the search reruns with a
                    // fresh filter.
                    _dalQuery.Reload();
                    this._init();
                    this.queryFilter.CreateFilterItems();
                    this.clPanel2.Height = this.queryFilter.Height;
                    this.SearchQuery(true);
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

        private void CoypQuery()
        {
            // After a successful copy, the menu items for this sub ID are reloaded; errors from
            // the reload are ignored.
            frmQueryCopy frm = new frmQueryCopy(this._dalQuery.QryId, new TALVITOR.DAL.Designer.Query());
            if (frm == null || frm.IsDisposed) return;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    TALVITOR.Win.Common.FunHelper.ReloadSubMenuItem(this._subId, string.Empty);
                }
                catch
                {
                }
            }
        }

        /// <summary>搜索</summary>
        private void barSearchChar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            FindChar(TypeConvert.ToString(txtSearchChar.EditValue));
        }

        /// <summary>
        /// Search position and the last searched text, kept between clicks and passed by ref so
        /// grid.FindChar can update them.
        /// </summary>
        int curRow;
        int curCol;
        string pretext = string.Empty;
        /// <summary>搜索指定字符</summary>
        private void FindChar(string text)
        {
            // Empty or null search text does nothing.
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            grid.FindChar(text, ref curRow, ref curCol, ref pretext);
        }

        /// <summary>
        /// 得到在GridView当前聚焦行对应的列的文本信息
        /// </summary>
        /// <param name="colName">列</param>
        /// <returns>列的文本信息</returns>
        public string GetFocusedRowCellDisplayText(string colName)
        {
            // A negative handle means no data row has focus, and an empty string is returned.
            if(gvMain.FocusedRowHandle<0)
            {
                return String.Empty;
            }
            return gvMain.GetFocusedRowCellDisplayText(colName);
        }

        /// <summary> 联查 /// </summary>
        protected virtual void RelationOrder()
        {
            // Drill-through runs only with a focused data row, a relation object other than
            // "order" (case ignored) and a relation column.
            if (gvMain.FocusedRowHandle < 0)
            {
                return;
            }
            if (_dalQuery.RelationObject.Length > 0 && !_dalQuery.RelationObject.Equals("order", StringComparison.OrdinalIgnoreCase)
                && _dalQuery.RelationColumn.Length > 0)
            {
                RelationQuery();
            }
        }

        /// <summary>
        /// 关联账表,其他账表请重写此函数，可完成除Order表的其他关联功能
        /// </summary>
        protected virtual void RelationQuery()
        {
            if (gvMain.FocusedRowHandle < 0)
            {
                return;
            }
            // The relation column must exist in the grid, since its value is read from the focused
            // row.
            string rColumn = _dalQuery.RelationColumn;
            if (!ExistsColName(rColumn))
            {
                return;
            }
            //检查权限
            if (!LoginInformation.IsAdmin && HasGrant(_dalQuery.Sub,_dalQuery.RelationObject, string.Empty, false).Length == 0)
            {
                MsgBox.ShowErrorMessage("你没有操作" + _dalQuery.RelationObject + "的权限！", this.Text);
                return;
            }
            MsgBox.CreateWaitDialog("正在打开" + _dalQuery.RelationObject);
            try
            {
                DataRow row = this._dalQuery.FindRow(rColumn);

                if (row == null)
                {
                    return;
                }

                // The target form comes from an overridable factory; a failed constructor leaves
                // it disposed, and the method stops.
                frmBaseQuery frm = CreateRelationQueryForm(_dalQuery.RelationObject, _subId);
                if (frm == null || frm.IsDisposed) return;

                frm.queryFilter.Size = queryFilter.Size;
                frm.queryFilter.CreateFilterItems();
                // The filter items are created before the values are copied, so the new form has
                // items to receive them.
                queryFilter.CopyTo(frm.queryFilter);
                //设置ID值
                string qryField = row["cqryfield"].ToString();
                // Without a target column, the value goes to the filter item with the same
                // cqryfield; otherwise it goes to the named target.
                if (_dalQuery.RelationTargetColumn.Length == 0)
                {
                    frm.queryFilter.SetValueByFieldName(qryField, GetFocusedRowCellDisplayText(rColumn));
                }
                else
                {
                    frm.queryFilter.SetValue(_dalQuery.RelationTargetColumn, GetFocusedRowCellDisplayText(rColumn));
                }

                //如果是订单，则赋值存货代码的自由项
                if (row["cqryfield"].ToString().Equals("cinvcode", StringComparison.OrdinalIgnoreCase))
                {
                    DataRow[] freeRows = _dalQuery.QueryItemsTable.Select("cqryfield like 'cinvfree%' and bselect = 1 and bvisible = 1 and buse = 1");
                    foreach (DataRow r in freeRows)
                    {
                        if (!ExistsColName(r["cfldcode"].ToString()))
                        {
                            continue;
                        }
                        frm.queryFilter.SetValueByFieldName(r["cqryfield"].ToString(), GetFocusedRowCellDisplayText(r["cfldcode"].ToString()));
                    }
                }
                // The new form's _filterSqlWhere starts empty, so SearchQuery(false) still builds
                // the filter strings from the values just set.
                frm.SearchQuery(false);//执行查询
                // The new form becomes an MDI child when this form is one, otherwise it is shown
                // modally.
                if (this.MdiParent != null)//显示
                {
                    frm.MdiParent = this.MdiParent;
                    frm.Show();
                }
                else
                {
                    frm.ShowDialog();
                }
            }
            catch (Exception e)
            {
                MsgBox.ShowErrorMessage(e.Message, this.Text);
                return;
            }
            finally
            {
                MsgBox.StopWaitDialog();
            }
        }

        /// <summary>创建单据查询账表 /// </summary>
        protected virtual frmBaseQuery CreateRelationQueryForm(string qryName, string subId)
        {
            // The base version opens a plain frmBaseQuery by query name; subclasses can return
            // their own form type.
            return new frmBaseQuery(qryName, subId);
        }

        /// <summary>
        /// 创建单据窗口的实现方法，请子类重构此方法
        /// </summary>
        /// <returns>单据窗口实例</returns>
        protected virtual CLForm CreateOrderForm(string menuid, string voucherName, string voucherShowName, out int loadstyle)
        {
            // The base version always throws, so any caller needs a subclass override.
            throw new Exception("请先实例化窗体创建类IOrderCreator！");
        }

        /// <summary> 判断指定的列是否存在 /// </summary>
        protected bool ExistsColName(string colName)
        {
            // Checks by field name in the grid's default view.
            GridView gv = grid.DefaultView as GridView;
            return gv.Columns[colName] != null;
        }

        /// <summary>
        /// 查询子系统对某一对象的操作权限
        /// </summary>
        /// <param name="subId">子系统ID</param>
        /// <param name="orderName">对象</param>
        /// <param name="grantName">操作名称</param>
        protected string HasGrant(string subId, string orderName, string grantName, bool throwException)
        {
            throw new Exception("请实现HasGrant！");
        }

        /// <summary>
        /// 新增菜单按钮
        /// </summary>
        /// <param name="itemName">按钮名称</param>
        /// <param name="positionOfBarItem">插入的标志按钮。</param>
        /// <param name="beginGroup">是否设置分组线,为true在插入的按钮前画线</param>
        /// <returns>BarButtonItem菜单按钮</returns>
        protected BarButtonItem AddNewBarItem(string itemName, BarItem positionOfBarItem, bool beginGroup)
        {
            BarButtonItem newBarItem = new BarButtonItem();
            newBarItem.Caption = itemName;
            // The ID comes from the manager, so it does not clash with the designer IDs. The
            // generated name matches no case in barManager1_ItemClick, so callers must handle the
            // new item's ItemClick themselves. With a null position, the item is registered but
            // not placed on bar2.
            newBarItem.Id = barManager1.GetNewItemId();
            newBarItem.Name ="newBarItem_" + newBarItem.Id.ToString();
            barManager1.Items.Add(newBarItem);
            if (positionOfBarItem != null)
            {
                InsertBarItem(positionOfBarItem, newBarItem, beginGroup);
            }
            return newBarItem;
        }

        /// <summary>
        /// 在指定位置的菜单按钮处插入菜单按钮
        /// </summary>
        /// <param name="positionOfBarItem">BarItem</param>
        /// <param name="newBarItem">需插入的BarItem</param>
        /// <param name="beginGroup">在插入按钮前是否出现分割线</param>
        protected void InsertBarItem(BarItem positionOfBarItem, BarItem newBarItem, bool beginGroup)
        {
            // Finds the link whose item has the marker's ID and inserts the new link in front of
            // it; beginGroup draws a separator before it.
            int markId = positionOfBarItem.Id; //查找已存在的标志位置
            int i = -1;
            if (positionOfBarItem != null)
            {
                for (i = 0; i < bar2.LinksPersistInfo.Count; i++)
                {

                    if (bar2.LinksPersistInfo[i].Item.Id == markId)
                    {
                        break;
                    }
                }
            }
            if (i == -1)
            {
                bar2.LinksPersistInfo.Add(new LinkPersistInfo(newBarItem, beginGroup));
            }
            else
            {
                bar2.LinksPersistInfo.Insert(i, new LinkPersistInfo(newBarItem, beginGroup)); //插入按钮
            }
        }

        /// <summary>
        /// 获根据标题取菜单按钮对象
        /// </summary>
        /// <param name="barCaption">菜单按钮标题</param>
        /// <returns>BarButtonItem按钮对象</returns>
        protected BarButtonItem GetBarItemByCaption(string barCaption)
        {
            // Returns the first link with exactly this caption, or null when none matches or its
            // item is not a BarButtonItem.
            for (int i = 0; i < bar2.LinksPersistInfo.Count; i++)
            {
                if (bar2.LinksPersistInfo[i].Item.Caption == barCaption)
                {
                    return bar2.LinksPersistInfo[i].Item as BarButtonItem;
                }
            }
            return null;
        }

        private void barManager1_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // A focused button editor in the filter is made to finish its edit first; when
                // that fails, the click is dropped. It is told when the click is Exit.
                if (queryFilter.ActiveControl is CLButtonEdit)
                {
                    CLButtonEdit edit = queryFilter.ActiveControl as CLButtonEdit;
                    if (edit.Focused)
                    {
                        if (!edit.FinishEditing(e.Item.Name == "barExit"))
                        {
                            return;
                        }
                    }
                }
                // Dispatch is by item Name. Any exception thrown by an action, including the
                // rethrows in SearchQuery, ends here as a message box.
                switch (e.Item.Name)
                {
                    case "barSearch":
                        this.SearchQuery(true);
                        break;
                    case "barSearchAdvance":
                        this.SearchQueryAdvance();
                        break;
                    case "barRefresh":
                        this.SearchQuery(false);
                        break;
                    case "barRelationOrder":
                        this.RelationOrder();
                        break;
                    case "barSetColumn":
                        this.SetColumnSettings();
                        break;
                    case "barPrintview":
                        this.Print(true);
                        break;
                    case "barPrint":
                        this.Print(false);
                        break;
                    case "barExport":
                        this.Export();
                        break;
                    case "barDesinger":
                        this.DesignerQuery();
                        break;
                    case "barCopyQuery":
                        this.CoypQuery();
                        break;
                    case "barExit":
                        this.Close();
                        break;
                    case "barShowGrid":
                        this.ShowGridOrChart();
                        break;
                }
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        private void grid_DoubleClick(object sender, EventArgs e)
        {
            // A double-click drills through only when the button is visible and the clicked row is
            // the focused row. PerformClick makes it take the same path as a toolbar click.
            if (barRelationOrder.Visibility == BarItemVisibility.Always 
                && (grid.DefaultView as GridView).FocusedRowHandle == grid.MouseRow)
            {
                barRelationOrder.PerformClick();
            }
        }

        private void gvData_CustomDrawRowIndicator(object sender, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
        {
            // Numbers data rows from 1, so handle 0 shows "1". Negative handles are left to the
            // default drawing.
            int ihandle = e.RowHandle;
            if (ihandle < 0)
            {
                return;
            }
            ihandle++;
            e.Info.DisplayText = ihandle.ToString();
        }

        private void gvData_EndGrouping(object sender, EventArgs e)
        {
            // Every regroup expands all groups, so data rows stay visible without clicking through
            // each group.
            this.gvData.ExpandAllGroups();
        }
    }
}
