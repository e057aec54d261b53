/*
 * Builds a grid of filter editors from the filter-item rows of a QueryApply and turns what the
 * user enters into SQL. CreateFilterItems must run first, after dalQuery is set. It creates one
 * CLButtonEdit per user-settable item, or two for "between" items, and names each editor after the
 * item's cfldcode. The getters, setters and SQL builders then find editors again through
 * this.Controls by that name. CreateFilterSql produces where/having clauses for text queries, or
 * an EXEC-style parameter list for stored procedures. CreateOriginExceuteSql and
 * FillRenderTablebyPrintRows reuse the same editors to resolve placeholders and to fill a print
 * table.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;

using TALVITOR.Win.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;

using TALVITOR.Entity;
using TALVITOR.Utility;
using TALVITOR.DBUtility;
using TALVITOR.DAL.Designer;
using TALVITOR.Report;

namespace TALVITOR.Win.Query
{
    /// <summary>
    /// 查询条件容器
    /// </summary>
    public partial class QueryFilterApply : XtraUserControl
    {
        /// <summary>
        /// 查询格式化类实例化对象
        /// </summary>
        private QueryApply _dalQuery;


        /// <summary>
        /// 最多列数
        /// </summary>
        private int _maxColCount = 2;
        /// <summary>
        /// 查询条件宽度
        /// </summary>
        private int _txtWidth = 220;
        /// <summary>
        /// 查询条件标题最小宽度
        /// </summary>
        private int _captionMinWidth = 90;
        /// <summary>
        /// 创建查询条件后，是否自动调整大小
        /// </summary>
        private bool _autoSizeTofit = true;
        /// <summary>
        /// 查询条件跟顶部的距离
        /// </summary>
        private int _topIndent = 10;
        /// <summary>
        /// 查询条件跟左边的距离
        /// </summary>
        private int _leftIndent = 10;
        /// <summary>
        /// 行空白间距
        /// </summary>
        private int _rowSpace = 5;
        /// <summary>
        /// 列空白间距
        /// </summary>
        private int _colSpace = 20;
        /// <summary>
        /// 仅仅获取常用条件信息
        /// </summary>
        private bool _justGetUsuallyFilterItem = false;

        /// <summary>
        /// When false, an empty editor whose item must be filled is skipped instead of getting
        /// focus and raising an exception. In the stored-procedure path it is then passed as
        /// "=null" if the procedure has that parameter.
        /// </summary>
        private bool _throwException = true;
        /// <summary>
        /// 账表格式化
        /// </summary>
        [Browsable(false)]
        public QueryApply dalQuery
        {
            // Must hold a QueryApply with a non-zero QryId before CreateFilterItems is called.
            // Every SQL builder also dereferences it without a null check.
            get { return _dalQuery; }
            set { _dalQuery = value; }
        }


        /// <summary>
        /// 查询条件宽度
        /// </summary>
        [Browsable(true)]
        [DefaultValue(220)]        
        [Description("获取或设置筛选文本宽度")]
        public int FilterItemWidth
        {
            // Read only while editors are being built and laid out: it sets the editor width,
            // feeds the column count in AutoCalcCols and sets the horizontal step in CalcLocation.
            // Changing it after CreateFilterItems does not move or resize existing editors.
            get { return _txtWidth; }
            set { _txtWidth = value; }
        }
        /// <summary>
        /// 查询条件标题最小宽度
        /// </summary>
        [Browsable(true)]
        [DefaultValue(90)]
        [Description("获取或设置筛选文本标题最小宽度")]
        public int FilterItemCaptionMinWidth
        {
            // Copied into each new editor's CaptionMinWidth at creation time, so editors already
            // created keep the old value.
            get { return _captionMinWidth; }
            set { _captionMinWidth = value; }
        }
        /// <summary>
        /// 创建查询条件后，是否自动调整查询框大小
        /// </summary>
        [Browsable(true)]
        [DefaultValue(true)]        
        [Description("创建查询条件后，是否自动调整查询框大小，默认为是")]
        public bool AutoFitSize
        {
            // When true, CreateFilterItems sets this control's Height to fit the rows it laid out.
            // When false, the height set in the designer stays.
            get { return _autoSizeTofit; }
            set { _autoSizeTofit = value; }
        }
        /// <summary>
        /// 查询条件跟顶部的距离，默认为10
        /// </summary>
        [Browsable(true)]
        [DefaultValue(10)]
        [Description("获取或设置第一个查询条件跟顶部的距离，默认为10")]
        public int TopIndent
        {
            // Offset of row 0 in CalcLocation, and part of the height computed after layout.
            get { return _topIndent; }
            set
            {
                _topIndent = value;
            }
        }
        /// <summary>
        /// 查询条件跟左边的距离，默认为10
        /// </summary>
        [Browsable(true)]
        [DefaultValue(10)]
        [Description("获取或设置第一个查询条件跟左边的距离，默认为10")]
        public int LeftIndent
        {
            // Offset of column 0 in CalcLocation; AutoCalcCols also adds it to the available width
            // before dividing.
            get { return _leftIndent; }
            set
            {
                _leftIndent = value;
            }
        }
        /// <summary>
        /// 行空白间距
        /// </summary>
        [Browsable(true)]
        [DefaultValue(5)]
        [Description("获取或设置行空白间距，默认为5")]
        public int RowSpace
        {
            // Vertical gap added to the fixed 21-pixel editor height in CalcLocation, so rows are
            // 21 + RowSpace apart.
            get { return _rowSpace; }
            set { _rowSpace = value; }
        }
        /// <summary>
        /// 列空白间距
        /// </summary>
        [Browsable(true)]
        [DefaultValue(20)]
        [Description("获取或设置列空白间距，默认为20")]
        public int ColSpace
        {
            // Gap between column slots. It is also added to the width of a two-slot editor, so
            // that editor exactly covers both slots and the gap between them.
            get { return _colSpace; }
            set { _colSpace = value; }
        }
        /// <summary>
        /// 仅仅获取常用条件信息
        /// </summary>
        [Browsable(true)]
        [DefaultValue(false)]
        [Description("获取或设置筛选器是否用于常用条件的筛选，默认为否")]
        public bool IsUsuallyFilterContainer
        {
            // Passed to GetQueryFilterItem both when editors are built and when text-query SQL is
            // built. In the stored-procedure path it instead makes items with no editor be sent as
            // "=null" parameters.
            get { return _justGetUsuallyFilterItem; }
            set { _justGetUsuallyFilterItem = value; }
        }
        /// <summary>
        /// 当录入条件异常时，是否抛出错误
        /// </summary>
        [Browsable(true)]
        [DefaultValue(true)]
        [Description("获取或设置当录入条件异常时，是否抛出错误")]
        public bool ThrowException
        {
            // Consulted only when an editor's text is empty and its item is marked must-select,
            // that is, when AllowEmpty is false.
            get { return _throwException; }
            set { _throwException = value; }
        }

        /// <summary>
        /// The designer part only sets the font and a default size. Editors are added later by
        /// CreateFilterItems, not here.
        /// </summary>
        public QueryFilterApply()
        {            
            InitializeComponent();
        }

        /// <summary>
        /// 创建查询条件
        /// </summary>
        public void CreateFilterItems()
        {
            // A width of 0 makes AutoCalcCols fall back to this control's current Width.
            this.CreateFilterItems(0);
        }
        /// <summary>
        /// 创建查询条件
        /// </summary>
        public void CreateFilterItems(int width)
        {
            // Outside design mode a missing query definition is an error. In the designer the call
            // returns quietly, so the control can still be placed on a form.
            if (_dalQuery == null || _dalQuery.QryId == 0)
            {
                if (!this.DesignMode)
                {
                    throw new Exception("查询表类没有实例化或者没有读取账表信息！");
                }
                return;
            }
            // Every earlier editor is removed first, so calling this again rebuilds the grid
            // instead of adding duplicate names, which would confuse the name lookups.
            ClearFilterItems();
            //计算最大列数。即：获取控件实际宽度和查询条件宽度、列间距的计算关系
            AutoCalcCols(width);
            //获取共用条件信息
            DataRow[] rowsFilterItem = _dalQuery.GetQueryFilterItem(FilterPart.Common, _justGetUsuallyFilterItem);

            //当前行
            int curRow = 0;
            //当前列
            int curCol = 0;
            //循环绘制查询条件
            foreach (DataRow rowItem in rowsFilterItem)
            {                
                //只有需用户设定的才绘制！
                if (!TypeConvert.ToBool(rowItem["bfilterbyuser"]))
                {
                    // Items the user does not fill get no editor. The SQL builders still use their
                    // fixed filter text directly.
                    continue;
                }
                // A cfilter0 starting with "between" needs two values. The second editor is named
                // cfldcode + "_scd", and CreateTextCommandFilterSql looks for that name.
                if (rowItem["cfilter0"].ToString().StartsWith("between", StringComparison.OrdinalIgnoreCase))
                {
                    //增加两个文本：开始跟结束的时间
                    CreateFilterItem(rowItem, ref curRow, ref curCol, true,false);
                    // curRow and curCol are passed by ref so each call places its editor and
                    // advances the cursor for the next one.
                    CreateFilterItem(rowItem, ref curRow, ref curCol, true, true);
                }
                else
                {
                    CreateFilterItem(rowItem, ref curRow, ref curCol, false, false);
                }
            } //foreach 循环创建查询条件
            if (_autoSizeTofit)
            {
                // If the last row is partly filled (curCol != 0), it still counts as a row.
                // Example with defaults: 3 full rows leave curRow 3, curCol 0; the Y of row 3 is
                // 10 + 3*(21+5) = 88, giving Height 98.
                Point point = CalcLocation(curRow + (curCol == 0 ? 0 : 1), 0);
                this.Height = point.Y + 10;                
            }
        }

        /// <summary>
        /// 清除查询条件
        /// </summary>
        public void ClearFilterItems()
        {
            this.Controls.Clear();
        }
        /// <summary>
        /// 计算列数
        /// </summary>
        /// <param name="width"></param>
        private void AutoCalcCols(int width)
        {
            // Zero or a negative width means "use the control's current width".
            if (width <= 0)
            {
                width = this.Width;
            }
            // Integer division gives the number of column slots. Example with defaults and width
            // 505: (505 + 10) / (220 + 20) = 515 / 240 = 2 columns.
            _maxColCount = (width + _leftIndent) / (_txtWidth + _colSpace);
            // A width narrower than one slot divides to 0. It is clamped to 1 so the layout code
            // always has at least one column.
            if (_maxColCount == 0)
            {
                _maxColCount = 1;
            }
        }
        /// <summary>
        /// 计算查询条件控件的位置
        /// </summary>
        /// <param name="curRow">当前行</param>
        /// <param name="curCol">当前列</param>
        /// <returns></returns>
        private Point CalcLocation(int curRow, int curCol)
        {
            // The 21 matches the fixed editor height used in CreateFilterItem. Example with
            // defaults, row 2 and column 1: X = 10 + 1*240 = 250, Y = 10 + 2*26 = 62.
            return new Point(
                _leftIndent + curCol * (_txtWidth + _colSpace)
                , _topIndent + curRow * (21 + _rowSpace));
        }

        /// <summary>
        /// 创建查询条件
        /// </summary>
        /// <param name="rowFilterItem"></param>
        /// <param name="curRow"></param>
        /// <param name="curCol"></param>
        /// <param name="IsBetweenFilter">是否是区间筛选形式</param>
        /// <param name="IsSencondFilter">是否是第二个区间筛选条件</param>
        private void CreateFilterItem(DataRow rowFilterItem, ref int curRow, ref int curCol, bool IsBetweenFilter, bool IsSencondFilter)
        {
            // Each call creates exactly one editor; between items call this twice.
            CLButtonEdit txtFilter = new CLButtonEdit();
            txtFilter.CaptionMinWidth = _captionMinWidth;
            // Two counters drive the layout. col1 is how many slots must still be free in the
            // current row before the editor is placed. col2 is how far the cursor advances after
            // placing it.
            Size controlSize;

            //占全几格
            int col1 = 1;
            //第一列实际使用量
            int col2 = 1;

            // Between halves and items flagged bsingle take one slot. The first between half asks
            // for two free slots (col1 = 2) but advances one, so both halves land on the same row
            // whenever two slots fit.
            if(IsBetweenFilter || TypeConvert.ToBool(rowFilterItem["bsingle"]))
            {
                controlSize = new Size(_txtWidth, 21);
                //间隔筛选而且第一个条件
                if(IsBetweenFilter && !IsSencondFilter)
                {
                    col1 = 2;
                }
            }
            else
            {
                // Any other item spans two slots plus the gap between them, and both reserves and
                // advances two columns.
                controlSize = new Size(_txtWidth * 2 + _colSpace, 21);
                col2 = 2;
                col1 = 2;
            }


            
            //如果当前列数增加依据控件的实际宽度占用的列数超出允许的最大列数，自动切换到下一行
            if (_maxColCount > 1 && curCol + col1 > _maxColCount)
            {
                curRow += 1;
                curCol = 0;
            }
            Point location = CalcLocation(curRow, curCol);
            
            //设置大小与位置
            txtFilter.Size = controlSize;
            txtFilter.Location = location;
            //自动定位下一个控件位置
            if (curCol + col2 >= _maxColCount)
            {
                // Reaching or passing the last slot starts a fresh row for the next editor.
                // Example with 2 columns: first between half at column 0 advances to column 1; the
                // second half at column 1 gives 1 + 1 >= 2, so the next editor starts at row + 1,
                // column 0.
                curRow += 1;
                curCol = 0;
            }
            else
            {
                curCol = curCol + col2;
            }
            //界面显示部分的处理
            //名称以控件的名称为准
            if (IsSencondFilter)
            {
                // The name is the lookup key used later by GetDispValues, GetFactValues, the
                // SetValue methods and both SQL builders, so it must equal cfldcode, plus "_scd"
                // for the second half.
                txtFilter.Name = rowFilterItem["cfldcode"].ToString() + "_scd";
                txtFilter.Caption = "    至";
            }
            else
            {
                txtFilter.Name = rowFilterItem["cfldcode"].ToString();
                txtFilter.Caption = rowFilterItem["ccaption"].ToString();
            }
            
            //背景色
            txtFilter.BackColor = Color.Transparent;
            // Items flagged bmustsel become non-empty editors. The SQL builders read AllowEmpty to
            // decide whether an empty entry raises an exception.
            txtFilter.AllowEmpty = !TypeConvert.ToBool(rowFilterItem["bmustsel"]);

            //输入数据部分设置：是否是下拉框、日期类型还是通用文本编辑框
            int referType =TypeConvert.ToInt(rowFilterItem["irefertype"]);
            // Items with irefertype 0 or less keep the editor's default input type unless the data
            // type below changes it.
            if (referType > 0)
            {
                switch (referType)
                {
                    case (int)ReferTypeEnum.ReferenceFile://参照文件
                    case (int)ReferTypeEnum.PriceIndexList: //查询类
                    case (int)ReferTypeEnum.FlowList://流程选择器
                        txtFilter.AsTextEditType = TextEditTypeEnum.ButtonEdit;
                        // Reference items whose editor name starts with "cinvfree" take none of
                        // the row's reference settings. Their button click goes to
                        // invfree_ButtonClicked instead.
                        if (referType == (int)ReferTypeEnum.ReferenceFile && txtFilter.Name.StartsWith("cinvfree", StringComparison.OrdinalIgnoreCase))
                        {//自由项则要特殊处理
                            txtFilter.ButtonClicked += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(invfree_ButtonClicked);
                        }
                        else
                        {
                            txtFilter.ReferenceCode = TypeConvert.ToString(rowFilterItem["creferqry"]);
                            txtFilter.ReferenceFilterSql = TypeConvert.ToString(rowFilterItem["creferfilter"]);

                            // The reference filter SQL is copied from the row, and "@" variables
                            // in it are resolved now, at creation time. The values in force when
                            // the grid is built are the ones used.
                            txtFilter.ReferenceFilterStopItem = true;
                            if (txtFilter.ReferenceFilterSql.IndexOf('@') != -1)
                            {
                                txtFilter.ReferenceFilterSql = VariableHelper.GetVariableValue(txtFilter.ReferenceFilterSql);
                            }
                            //是否是多选
                            if (TypeConvert.ToString(rowFilterItem["cfilter0"]).TrimStart().StartsWith("in ", StringComparison.OrdinalIgnoreCase))
                            {
                                // An "in " filter takes a list of values. The SQL builders later
                                // split the comma-separated KeyValue into separate quoted items.
                                txtFilter.AllowReferenceMulti = true;
                            }
                        }
                        break;
                    case (int)ReferTypeEnum.ValueList: //值列表
                        txtFilter.AsTextEditType = TextEditTypeEnum.ComboBoxEdit;
                        string referList = TypeConvert.ToString(rowFilterItem["creferlist"]);
                        // A leading '|' in creferlist marks the list as editable and is stripped.
                        // Without it the combo becomes pick-only. Example: "|A|B" gives editable
                        // items A and B; "A|B" gives the same items but typing is disabled.
                        if (referList.Length > 0 && referList[0] == '|')
                        {
                            referList = referList.Substring(1);
                        }
                        else
                        {
                            txtFilter.TextEditStyle = TextEditStyles.DisableTextEditor;
                        }
                        txtFilter.Items.AddRange(referList.Split('|'));
                        break;
                    case (int)ReferTypeEnum.QueryList: //查询列表
                        txtFilter.AsTextEditType = TextEditTypeEnum.LookUpEdit;
                        // For query lists creferlist holds a SQL statement. The first result
                        // column serves as both display and value member, which is why SetValues
                        // sets EditValue directly for this editor type.
                        string queryKeyCaptionSql = TypeConvert.ToString(rowFilterItem["creferlist"]);
                        if (queryKeyCaptionSql.Length > 0)
                        {
                            try
                            {
                                DataTable tbl = _dalQuery.ExecuteTable(queryKeyCaptionSql);
                                DataRow newRow = tbl.NewRow();
                                // An added blank row gives the lookup an empty choice, so the user
                                // can clear the filter.
                                tbl.Rows.Add(newRow);
                                //将数据源定义成DataView对象
                                DataView dtView = new DataView(tbl);
                                (txtFilter.TextEditControl as LookUpEdit).Properties.DisplayMember = tbl.Columns[0].ColumnName;
                                (txtFilter.TextEditControl as LookUpEdit).Properties.ValueMember = tbl.Columns[0].ColumnName;
                                (txtFilter.TextEditControl as LookUpEdit).Properties.DataSource = dtView;
                                (txtFilter.TextEditControl as LookUpEdit).Properties.NullText = string.Empty;
                            }
                            catch
                            {
                                // If the statement fails, the editor falls back to a plain text
                                // box instead of an empty lookup.
                                txtFilter.AsTextEditType = TextEditTypeEnum.TextEdit;
                            }
                        }
                        break;
                    case (int)ReferTypeEnum.CacheList://缓存列表
                        txtFilter.AsTextEditType = TextEditTypeEnum.ComboBoxEdit;
                        txtFilter.TextEditStyle = TextEditStyles.DisableTextEditor;
                        string queryCacheListSql = TypeConvert.ToString(rowFilterItem["creferlist"]);
                        if (queryCacheListSql.Length > 0)
                        {
                            try
                            {
                                DataTable tbl = _dalQuery.ExecuteTable(queryCacheListSql);
                                // The leading empty item lets the user pick "no filter". If the
                                // query throws, the exception is swallowed and the combo has no
                                // items at all.
                                txtFilter.Items.Add(string.Empty);
                                foreach (DataRow r in tbl.Rows)
                                {
                                    txtFilter.Items.Add(r[0]);
                                }
                            }
                            catch
                            {
                            }
                        }
                        break;
                }
            }

            // This runs after the reference-type switch, so a Bool or DateTime data type replaces
            // whatever editor type was chosen above.
            DataTypeEnum dataType = (DataTypeEnum)TypeConvert.ToInt(rowFilterItem["idatatype"]);
            txtFilter.DataType = dataType;
            {
                switch (dataType)
                {
                    case DataTypeEnum.Bool://bool类型
                        txtFilter.AsTextEditType = TextEditTypeEnum.ComboBoxEdit;
                        txtFilter.TextEditStyle = TextEditStyles.DisableTextEditor;
                        // The SQL builders compare the editor text with these exact strings, "是"
                        // and "否", so changing the items means changing those comparisons too.
                        txtFilter.Items.AddRange(new object[] { string.Empty, "是", "否" });
                        break;
                    case DataTypeEnum.DateTime: //日期时间    
                        txtFilter.AsTextEditType = TextEditTypeEnum.DateEdit;
                        txtFilter.FormatType = FormatType.DateTime;
                        break;
                }
                if (TypeConvert.ToString(rowFilterItem["cformat"]).Length > 0)
                {
                    txtFilter.FormatString = VariableHelper.GetFactFormatString(TypeConvert.ToString(rowFilterItem["cformat"]));
                }

                //取得默认值
                string defaultValue = TypeConvert.ToString(rowFilterItem["cdefaultvalue"]);
                if (defaultValue.Length > 0)
                {
                    defaultValue = defaultValue.Trim();
                    if (defaultValue.StartsWith("select ", StringComparison.OrdinalIgnoreCase))
                    {
                        try
                        {
                            defaultValue = _dalQuery.GetDefaultSqlValue(defaultValue);
                        }
                        catch
                        { }
                    }
                    else
                    {
                        defaultValue = VariableHelper.GetDefaultValue(defaultValue);
                    }

                    if (defaultValue.Length > 0)
                    {
                        // Reference editors resolve the default through PerformReferenceBaseItem,
                        // so both the display text and the key are filled, not just the text.
                        if (txtFilter.ReferenceCode.Length > 0)
                        {
                            //参照型的设置基础值
                            txtFilter.PerformReferenceBaseItem(defaultValue);
                        }
                        else if (txtFilter.DataType == DataTypeEnum.DateTime
                            && txtFilter.FormatString.IndexOf("H",StringComparison.OrdinalIgnoreCase)>=0)
                        {
                            // When the date format shows hours, only the raw tokens "datenow" and
                            // "monthenddate" get a time added: the current time, or 23:59:59.
                            // Other defaults leave the text unset in this branch.
                            switch (TypeConvert.ToString(rowFilterItem["cdefaultvalue"]))
                            {
                                case "datenow":
                                    txtFilter.Text = DateTime.Parse(defaultValue + " " + DateTime.Now.ToString("HH:mm:ss")).ToString(txtFilter.FormatString);
                                    break;
                                case "monthenddate":
                                    txtFilter.Text = DateTime.Parse(defaultValue + " 23:59:59").ToString(txtFilter.FormatString);
                                    break;
                            }
                            // The filter text in the item row is rewritten from "? 23:59:59" to
                            // "?", because the editor value now carries its own time. This changes
                            // the DataRow itself, not a copy held in this method.
                            if (TypeConvert.ToString(rowFilterItem["cfilter0"]).IndexOf("? 23:59:59") >= 0)
                            {
                                rowFilterItem["cfilter0"] = TypeConvert.ToString(rowFilterItem["cfilter0"]).Replace("? 23:59:59", "?");
                            }
                        }
                        else
                        {
                            txtFilter.Text = defaultValue;
                        }
                    }
                }
            }
            // The editor is added only after it is fully configured, and its name makes it
            // reachable through Controls[name].
            this.Controls.Add(txtFilter);
        }
        /// <summary>
        /// 自由项按钮点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void invfree_ButtonClicked(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
        }

        /// <summary>
        /// 获取查询条件的显示值
        /// </summary>
        /// <param name="fldCode"></param>
        /// <returns></returns>
        public string GetDispValues(string fldCode)
        {
            // The keyed Controls indexer yields null when no child has that name, so unknown field
            // codes give an empty string instead of an exception.
            CLButtonEdit txtFilter = (CLButtonEdit)this.Controls[fldCode];
            if (txtFilter == null)
            {
                return "";
            }
            else
            {
                return txtFilter.Text;
            }
        }
        /// <summary>
        /// 获取查询条件的实际值
        /// </summary>
        /// <param name="fldCode"></param>
        /// <returns></returns>
        public string GetFactValues(string fldCode)
        {
            // Reference editors keep the code in KeyValue and the visible caption in Text. The
            // code is preferred, and Text is the fallback for plain editors.
            CLButtonEdit txtFilter = (CLButtonEdit)this.Controls[fldCode];
            if (txtFilter == null)
            {
                return "";
            }
            else
            {
                if (txtFilter.KeyValue.Length > 0)
                {
                    return txtFilter.KeyValue;
                }
                else
                {
                    return txtFilter.Text;
                }
            }
        }
        /// <summary>
        /// 设置查询条件的值
        /// </summary>
        /// <param name="fldCode"></param>
        /// <param name="dispvalue"></param>
        /// <param name="factvalue"></param>
        public void SetValues(string fldCode, string dispvalue, string factvalue)
        {
            CLButtonEdit txtFilter = (CLButtonEdit)this.Controls[fldCode];
            if (txtFilter == null)
            {
                return;
            }
            // For lookup editors the display and value columns are the same, so the display value
            // is enough to select the row, and factvalue is ignored.
            if (txtFilter.AsTextEditType == TextEditTypeEnum.LookUpEdit)
            {
                txtFilter.EditValue = dispvalue;
            }
            else
            {
                txtFilter.KeyValue = factvalue;
                txtFilter.Text = dispvalue;
            }            
        }
        /// <summary>
        /// 设置查询条件的值(单个值)
        /// </summary>
        /// <param name="fldCode"></param>
        /// <param name="value"></param>
        public void SetValue(string fldCode, string value)
        {
            CLButtonEdit txtFilter = (CLButtonEdit)this.Controls[fldCode];
            if (txtFilter == null)
            {
                return;
            }
            // Reference editors must go through PerformReferenceBaseItem so KeyValue is filled
            // too; plain editors just take the text.
            if (txtFilter.ReferenceCode.Length > 0)
            {
                //参照型的设置基础值
                txtFilter.PerformReferenceBaseItem(value);
            }
            else
            {
                txtFilter.Text = value;
            }            
        }
        /// <summary>
        /// 设置查询条件的值(根据字段名称设置)
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        public void SetValueByFieldName(string fieldName, string value)
        {
            // Single quotes are doubled because the name is embedded in a DataTable.Select filter
            // literal. Only the first matching user item is used.
            DataRow[] rows = _dalQuery.QueryItemsTable.Select("cqryfield='" + (fieldName ?? string.Empty).Replace("'", "''") + "' and bfilterbyuser=1");
            if(rows.Length==0)
            {
                return;
            }
            CLButtonEdit txtFilter = (CLButtonEdit)this.Controls[rows[0]["cfldcode"].ToString()];
            if (txtFilter == null)
            {
                return;
            }
            if (txtFilter.ReferenceCode.Length > 0)
            {
                //参照型的设置基础值
                txtFilter.PerformReferenceBaseItem(value);
            }
            else
            {
                txtFilter.Text = value;
            }
        }
        /// <summary>
        /// 生成筛选SQL
        /// </summary>
        /// <param name="filterPart"></param>
        /// <returns></returns>
        private string CreateTextCommandFilterSql(FilterPart filterPart)
        {
            // Common cannot be turned into SQL here; callers must ask for WhereClause or Having.
            if (filterPart == FilterPart.Common)
            {
                throw new Exception("请指定一种查询条件类型！");
            }
            DataRow[] rowsFilterItem = _dalQuery.GetQueryFilterItem(filterPart, _justGetUsuallyFilterItem);
            // Slot i gathers the AND-chain built from column cfilter{i} of every row. The four
            // chains are OR-ed together at the end.
            StringBuilder[] sql = new StringBuilder[] { new StringBuilder(), new StringBuilder(), new StringBuilder(), new StringBuilder() };
            string tblCode = string.Empty;
            string[] filters = new string[4];
            bool isBetween = false;
            // Rows are kept only when cgroupby equals the enum member's name, compared
            // case-insensitively, for example "WhereClause" or "Having".
            string cgroupBy = Enum.GetName(typeof(FilterPart), filterPart);

            foreach (DataRow rowItem in rowsFilterItem)
            {
                if (!TypeConvert.ToString(rowItem["cgroupby"]).Equals(cgroupBy, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                // Reset per row so a previous between item does not affect the next one.
                isBetween = false;
                string fldCode = rowItem["cfldcode"].ToString();

                //获取文件筛选器的值
                CLButtonEdit buttonEdit = null;
                filters[0] = rowItem["cfilter0"].ToString();
                //如果是用户填写的查询信息，则根据查询条件生成SQL文本
                if (TypeConvert.ToBool(rowItem["bfilterbyuser"]))
                {
                    // Only cfilter0 decides whether the item is a range. The same range handling
                    // then applies to every non-empty cfilter column of that row.
                    if (filters[0].IndexOf("between", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        isBetween = true;
                    }

                    buttonEdit = this.Controls[fldCode] as CLButtonEdit;

                    if (buttonEdit == null)
                    {
                        // A user item with no editor, for example one not created because of
                        // IsUsuallyFilterContainer, is left out of the SQL entirely.
                        continue;
                    }
                    if (buttonEdit != null && buttonEdit.Text.Length == 0)
                    {
                        // An empty entry is skipped when exceptions are off or the item allows
                        // empty. Otherwise the editor gets focus and the caption is named in the
                        // exception message.
                        if (!_throwException || buttonEdit.AllowEmpty)
                        {
                            continue;
                        }
                        buttonEdit.Focus();
                        throw new Exception("请输入" + TypeConvert.ToString(rowItem["ccaption"]) + "！");                                              
                    }
                }
                //没有字段来源且筛选仅为?的条件略过
                if (TypeConvert.ToString(rowItem["cqryfield"]).Length == 0
                    && filters[0]=="?")
                {
                    // An item with no source field and a bare "?" filter would produce nothing
                    // meaningful, so it is skipped.
                    continue;
                }
                filters[1] = rowItem["cfilter1"].ToString();
                filters[2] = rowItem["cfilter2"].ToString();
                filters[3] = rowItem["cfilter3"].ToString();

                //循环四个筛选器
                for (int i = 0; i < 4; i++)
                {
                    // An empty filter column adds nothing to its chain, so one row can take part
                    // in some chains and not others.
                    if (filters[i].Length > 0)
                    {
                        if (sql[i].Length > 0)
                        {
                            // Conditions inside one chain are joined by "and".
                            sql[i].Append(" and ");
                        }
                        //是否有表/视图的简称
                        tblCode = rowItem["ctblcode"].ToString();
                        if (tblCode.Length > 0)
                        {
                            sql[i].Append(tblCode);
                            sql[i].Append(".");
                        }
                        //加字段名称全称
                        sql[i].Append(TypeConvert.ToString(rowItem["cqryfield"]));

                        sql[i].Append(" ");


                        // "@" variables are resolved before the "?" placeholders are filled, so
                        // variable text is not mistaken for user input.
                        if (filters[i].IndexOf("@") >= 0)
                        {
                            //自定义变量替换
                            filters[i] = GetVariableValue(filters[i]);
                        }
                        //数值替换。只有用户填写的才可以替换
                        if (buttonEdit != null)
                        {
                            // With the second editor empty, every "?" gets the first value. With
                            // both filled, the text is split at the first "?", which must come
                            // after position 0. Example: "between '?' and '?'" with A and B gives
                            // "between 'A' and 'B'".
                            if (isBetween)//区间型的
                            {
                                string secondFilterValue = string.Empty;
                                CLButtonEdit buttonEdit2 = this.Controls[fldCode + "_scd"] as CLButtonEdit;
                                if(buttonEdit2!=null)
                                {
                                    if (buttonEdit2.ReferenceCode.Length > 0)
                                    {
                                        secondFilterValue = buttonEdit2.KeyValue;
                                    }
                                    else
                                    {
                                        secondFilterValue = buttonEdit2.Text;
                                    }
                                }
                                if(secondFilterValue.Length==0)
                                {
                                    if (buttonEdit.ReferenceCode.Length > 0)
                                    {
                                        sql[i].Append(filters[i].Replace("?", EscapeSqlLiteral(buttonEdit.KeyValue)));
                                    }
                                    else
                                    {
                                        sql[i].Append(filters[i].Replace("?", EscapeSqlLiteral(buttonEdit.Text)));
                                    }
                                }
                                else
                                {
                                    //between ? and ? 可以保证只替换第一个
                                    int firstIndexofPlaceholder = filters[i].IndexOf('?');
                                    if (firstIndexofPlaceholder > 0)
                                    {
                                        sql[i].Append(filters[i].Substring(0, firstIndexofPlaceholder));
                                        sql[i].Append(EscapeSqlLiteral(buttonEdit.ReferenceCode.Length > 0 ? buttonEdit.KeyValue : buttonEdit.Text));
                                        sql[i].Append(filters[i].Substring(firstIndexofPlaceholder + 1).Replace("?", EscapeSqlLiteral(secondFilterValue)));
                                    }
                                }

                            }
                            else if (buttonEdit.ReferenceCode.Length > 0)
                            {
                                string trimedFilter = filters[i].Trim();
                                // This prefix test is case-sensitive, unlike the other prefix
                                // checks here. An in-list written with a quoted placeholder
                                // expands the comma-separated key. Example: KeyValue "01,02" with
                                // "in ('?')" gives "in ('01','02')". Escaping happens before the
                                // commas are replaced.
                                if (trimedFilter.StartsWith("in "))
                                {
                                    if (trimedFilter.IndexOf("'?'") != -1)
                                    {
                                        sql[i].Append(filters[i].Replace("'?'", "'" + EscapeSqlLiteral(buttonEdit.KeyValue).Replace(",", "','") + "'"));
                                    }
                                    else
                                    {
                                        sql[i].Append(filters[i].Replace("?", EscapeSqlLiteral(buttonEdit.KeyValue)));
                                    }
                                }
                                else
                                {
                                    sql[i].Append(filters[i].Replace("?", EscapeSqlLiteral(buttonEdit.KeyValue)));
                                }
                            }
                            else
                            {
                                // Items that are neither range nor reference are handled by data
                                // type.
                                DataTypeEnum dataType = (DataTypeEnum)TypeConvert.ToInt(rowItem["idatatype"]);

                                if (dataType == DataTypeEnum.Bool)
                                {
                                    string tempFilter = filters[i].Trim();
                                    // An "iif(a,b)" filter chooses a for "是" and b otherwise. A
                                    // missing or empty b becomes "1=1", so "否" then filters
                                    // nothing. Substring(4, Length - 5) removes "iif(" and the
                                    // last character.
                                    if (tempFilter.Length>4 && tempFilter.StartsWith("iif(", StringComparison.OrdinalIgnoreCase))
                                    {
                                        string[] actions = tempFilter.Substring(4, tempFilter.Length - 5).Split(',');
                                        if (buttonEdit.Text == "是")
                                        {
                                            tempFilter = actions[0];
                                        }
                                        else if (actions.Length > 1)
                                        {
                                            tempFilter = actions[1];
                                            if (tempFilter.Length == 0)
                                            {
                                                tempFilter = "1=1";
                                            }
                                        }
                                        else
                                        {
                                            tempFilter = "1=1";
                                        }

                                    }
                                    else if (tempFilter.StartsWith("in", StringComparison.OrdinalIgnoreCase)
                                        && buttonEdit.Text == "否")
                                    {
                                        // A Bool "in" filter is negated for "否" instead of
                                        // choosing a branch.
                                        tempFilter = " not " + tempFilter;
                                    }

                                    if (tempFilter.Length > 0)
                                    {
                                        // "是" becomes the data layer's SQL true literal; anything
                                        // else becomes "0".
                                        sql[i].Append(tempFilter.Replace("?", buttonEdit.Text == "是" ? _dalQuery.GetBooleanValueInSql(true) : "0"));
                                    }
                                }
                                else if (dataType == DataTypeEnum.Numeric && buttonEdit.AsTextEditType == TextEditTypeEnum.ComboBoxEdit
                                    && buttonEdit.TextEditStyle == TextEditStyles.DisableTextEditor 
                                    && !TypeConvert.IsNumeric(buttonEdit.Text))
                                {
                                    //数值组合类型以选中序号作为值
                                    sql[i].Append(filters[i].Replace("?", buttonEdit.SelectedIndex.ToString()));
                                }
                                else
                                {
                                    sql[i].Append(filters[i].Replace("?", EscapeSqlLiteral(buttonEdit.Text)));
                                }
                            }
                        }
                        else
                        {
                            //直接追加！虽然大部分情况是这样，但是以后还是小心为妙：大部分需要填写的筛选条件应该都写到了CommandText里面！
                            sql[i].Append(filters[i]);
                        }
                    }
                } //for
            }//foreach
            //生成sql语句
            StringBuilder sqlResult = new StringBuilder();
            //组装sql
            for(int i=0;i<4;i++)
            {
                // Each non-empty chain is wrapped in parentheses and the chains are joined with
                // "or". Example: sql[0] = "a = 1 and b = 2" and sql[1] = "c = 3" give "(a = 1 and
                // b = 2) or (c = 3)".
                if (sql[i].Length > 0)
                {
                    if (sqlResult.Length > 0)
                    {
                        sqlResult.Append(" or ");
                    }
                    sqlResult.Append("(");
                    sqlResult.Append(sql[i].ToString());
                    sqlResult.Append(")");
                }
            }


            //生成查询条件参数
            if (sqlResult.Length > 0)
            {
                // The result carries its own keyword and leading space, so callers append it
                // directly after their select text.
                if (filterPart == FilterPart.WhereClause)
                {
                    return " where (" + sqlResult.ToString() + ")";
                }
                else
                {
                    return " having (" + sqlResult.ToString() + ")";                    
                }
            }
            else
            {
                // Nothing entered and no fixed filters give an empty string, with no keyword.
                return string.Empty;
            }
        }

        private string CreateStoreProcParameters()
        {
            //筛选部分的筛选最好只生成固定格式的SQL,比如and ? or ?
            DataRow[] rowsFilterItem = _dalQuery.GetQueryFilterItem(FilterPart.WhereClause, false);
            // Rows.Find needs a primary key on this table, so the parameter table is expected to
            // be keyed by parameter name with the "@" prefix.
            DataTable procParameterTbl = _dalQuery.LoadStoreProcParameters(_dalQuery.CommandText);
            StringBuilder storeProcParaters = new StringBuilder();
            StringBuilder filterSql = new StringBuilder();

            //是否需要生成@filtersql参数
            bool garndFilterSqlAppended = false;

            foreach (DataRow row in rowsFilterItem)
            {
                //参数名
                string paramName = "@" + TypeConvert.ToString(row["cqryfield"]);
                DataRow paraRow = procParameterTbl.Rows.Find(paramName);
                //用户填写条件
                if (TypeConvert.ToBool(row["bfilterbyuser"]))
                {
                    //查询条件控件名称与控件的一一关系已经确定
                    string ctrlName = row["cfldcode"].ToString();
                    //获取文件筛选器的值
                    CLButtonEdit buttonEdit = this.Controls[ctrlName] as CLButtonEdit;
                    if (buttonEdit == null)
                    {
                        // In a container that shows only usual items, user items without an editor
                        // are passed explicitly as null.
                        if (_justGetUsuallyFilterItem)
                        {
                            if (storeProcParaters.Length > 0)
                            {
                                storeProcParaters.Append(",");
                            }
                            storeProcParaters.Append(paramName);
                            storeProcParaters.Append("=null");
                        }
                        continue;
                    }
                    // An empty entry passes null only when the procedure has that parameter;
                    // otherwise the field is simply left out of the filter SQL.
                    if (buttonEdit.Text.Length == 0)
                    {
                        if (_throwException && !buttonEdit.AllowEmpty)
                        {
                            buttonEdit.Focus();
                            throw new Exception("请输入" + TypeConvert.ToString(row["ccaption"]) + "！");
                        }
                        if (paraRow != null)
                        {
                            if (storeProcParaters.Length > 0)
                            {
                                storeProcParaters.Append(",");
                            }
                            storeProcParaters.Append(paramName);
                            storeProcParaters.Append("=null");
                        }
                    }
                    else
                    {
                        string filterValue = TypeConvert.ToString(row["cfilter0"]);

                        //自定义变量替换
                        if (filterValue.IndexOf("@") >= 0)
                        {
                            filterValue = GetVariableValue(filterValue);
                        }
                        //数值替换
                        if (buttonEdit.ReferenceCode.Length > 0)
                        {
                            string trimedFilter = filterValue.Trim();
                            if(trimedFilter.StartsWith("in "))
                            {
                                if(trimedFilter.IndexOf("'?'")!=-1)
                                {
                                    // The list is escaped twice because it ends up inside a string
                                    // literal passed as a parameter. Example: KeyValue "01,02"
                                    // gives '''01'',''02''', which SQL reads as the text
                                    // '01','02'.
                                    filterValue = "'''" + EscapeSqlLiteral(EscapeSqlLiteral(buttonEdit.KeyValue)).Replace(",", "'',''") + "'''";
                                }
                                else
                                {
                                    // Without a quoted placeholder the whole key list is passed as
                                    // one quoted literal, for example '01,02'.
                                    filterValue = "'" + EscapeSqlLiteral(buttonEdit.KeyValue) + "'";
                                }
                            }
                            else
                            {
                                filterValue = filterValue.Replace("?", EscapeSqlLiteral(buttonEdit.KeyValue));
                            }
                            
                            //替换掉
                            filterValue = filterValue.Replace("?", EscapeSqlLiteral(buttonEdit.KeyValue));
                        }
                        else
                        {
                            DataTypeEnum dataType = (DataTypeEnum)TypeConvert.ToInt(row["idatatype"]);

                            if (dataType == DataTypeEnum.Bool)
                            {
                                filterValue = filterValue.Trim();
                                // Same iif selection as the text-query path, except a missing
                                // false branch yields no condition at all instead of "1=1".
                                if (filterValue.Length > 4 && filterValue.StartsWith("iif(", StringComparison.OrdinalIgnoreCase))
                                {
                                    string[] actions = filterValue.Substring(4, filterValue.Length - 5).Split(',');
                                    if (buttonEdit.Text == "是")
                                    {
                                        filterValue = actions[0];
                                    }
                                    else if (actions.Length > 1)
                                    {
                                        filterValue = actions[1];
                                    }
                                    else
                                    {
                                        filterValue = string.Empty;
                                    }
                                }
                                if (filterValue.Length > 0)
                                {
                                    filterValue = filterValue.Replace("?", buttonEdit.Text == "是" ? _dalQuery.GetBooleanValueInSql(true) : "0");
                                }
                            }
                            else if (dataType == DataTypeEnum.Numeric && buttonEdit.AsTextEditType == TextEditTypeEnum.ComboBoxEdit
                                            && buttonEdit.TextEditStyle == TextEditStyles.DisableTextEditor
                                            && !TypeConvert.IsNumeric(buttonEdit.Text))
                            {
                                filterValue = filterValue.Replace("?", buttonEdit.SelectedIndex.ToString());
                            }
                            else
                            {
                                filterValue = filterValue.Replace("?", EscapeSqlLiteral(buttonEdit.Text));
                            }
                        }

                        if (paraRow == null)
                        {
                            // Values with no matching parameter become "(alias.field filter)"
                            // terms in the @filtersql string.
                            if (filterSql.Length > 0)
                            {
                                filterSql.Append(" and ");
                            }
                            filterSql.Append("(");
                            string tblCode = TypeConvert.ToString(row["ctblcode"]);
                            if (tblCode.Length > 0)
                            {
                                filterSql.Append(tblCode);
                                filterSql.Append(".");
                            }
                            filterSql.Append(row["cqryfield"].ToString() + " " + filterValue);
                            filterSql.Append(")");
                        }
                        else
                        {
                            // Matching parameters get the filled filter text as their value, so
                            // cfilter0 for these items is expected to be just the value form, such
                            // as "?" or "'?'".
                            if (storeProcParaters.Length > 0)
                            {
                                storeProcParaters.Append(",");
                            }
                            storeProcParaters.Append(paramName);
                            storeProcParaters.Append("=");
                            storeProcParaters.Append(filterValue);
                        }
                    }
                }
                else
                {
                    //根据参数或字段信息确定其是追加的sql还是存储过程的参数！
                    string filterValue = TypeConvert.ToString(row["cfilter0"]).ToLower();
                    //如果不包括该参数，则追加在条件sql里面
                    if (paraRow == null)
                    {
                        if (filterSql.Length > 0)
                        {
                            filterSql.Append(" and ");
                        }
                        filterSql.Append("(");
                        string tblCode = TypeConvert.ToString(row["ctblcode"]);
                        if (tblCode.Length > 0)
                        {
                            filterSql.Append(tblCode);
                            filterSql.Append(".");
                        }
                        if (filterValue.IndexOf("@") != -1)
                        {
                            //自定义变量替换
                            filterValue = GetVariableValue(filterValue);
                        }
                        filterSql.Append(row["cqryfield"].ToString() + " " + filterValue);
                        filterSql.Append(")");
                    }
                    else
                    {
                        //自定义变量替换
                        if (filterValue.IndexOf("@") != -1)
                        {
                            // The "@filtersql" marker only sets a flag. The parameter itself is
                            // written once, after every item has been seen, so it includes all
                            // accumulated terms.
                            if (TypeConvert.ToString(row["cfilter0"]).ToLower() == "@filtersql")
                            {
                                garndFilterSqlAppended = true;
                                continue;
                            }
                            else
                            {
                                filterValue = GetVariableValue(filterValue);
                            }
                        }
                        if (storeProcParaters.Length > 0)
                        {
                            storeProcParaters.Append(",");
                        }

                        storeProcParaters.Append(paramName);
                        storeProcParaters.Append("=");
                        storeProcParaters.Append(filterValue);
                    }
                }
            } //循环处理数据填充的条件
            //处理数据域部分
            if (garndFilterSqlAppended)
            {
                // The data-grand restriction is added to the filter string. The whole string is
                // then quoted as a Unicode literal with its quotes doubled. Example: (t.code =
                // 'A') becomes @filtersql=N'(t.code = ''A'')'.
                string gandSql = _dalQuery.GetDataGrandSql();
                if (gandSql.Length > 0)
                {
                    if (filterSql.Length > 0)
                    {
                        filterSql.Append(" and ");
                    }
                    filterSql.Append(gandSql);
                }

                if (storeProcParaters.Length > 0)
                {
                    storeProcParaters.Append(",");
                }
                storeProcParaters.Append("@filtersql");
                storeProcParaters.Append("=N'");
                storeProcParaters.Append(filterSql.ToString().Replace("'", "''"));
                storeProcParaters.Append("'");
            }
            // Empty when the procedure receives no parameters from the filters.
            return storeProcParaters.ToString();
        }

        private static string EscapeSqlLiteral(string value)
        {
            // Doubles single quotes so a value stays inside its SQL string literal, for example
            // a'b becomes a''b. Null becomes an empty string.
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        private string GetVariableValue(string variableName)
        {
            // When @qryid appears, the whole text is lowercased and only @qryid is replaced with
            // the query id. The early return means VariableHelper is not applied to that text.
            if (variableName.IndexOf("@qryid",StringComparison.OrdinalIgnoreCase)!=-1)
            {
                return variableName.ToLower().Replace("@qryid", _dalQuery.QryId.ToString());
            }
            return VariableHelper.GetVariableValue(variableName);
        }

        public void CreateFilterSql(out string filtersqlWhere, out string filtersqlHaving)
        {
            // Text queries get separate where and having clauses, and the data-grand SQL is AND-ed
            // onto where. Example: " where (a=1)" plus grand g gives " where (a=1) and (g)"; with
            // no where it gives " where (g)". Stored procedures get the parameter list in
            // filtersqlWhere and an empty having.
            if (_dalQuery.CommandType == QueryCommandTypeEnum.Text)
            {
                filtersqlWhere = CreateTextCommandFilterSql(FilterPart.WhereClause);
                filtersqlHaving = CreateTextCommandFilterSql(FilterPart.Having);
                //加入数据域的设置
                string datagrandSql = _dalQuery.GetDataGrandSql();
                if (datagrandSql.Length > 0)
                {
                    if (filtersqlWhere.Length > 0)
                    {
                        filtersqlWhere = filtersqlWhere + " and ";
                    }
                    else
                    {
                        filtersqlWhere = " where ";
                    }
                    filtersqlWhere = filtersqlWhere + "(" + datagrandSql + ")";
                }
            }
            else
            {
                //存储过程
                filtersqlWhere= CreateStoreProcParameters();
                filtersqlHaving = string.Empty;
            }
        }
        /// <summary>
        /// 产生没有格式化的sql(正式报表未添加基础数据绑定下联功能)
        /// </summary>
        /// <returns></returns>
        public string CreateOriginExceuteSql()
        {            

            string filterSql = _dalQuery.OriginalSelectSql;
            // Only select text containing '[' is treated as having placeholders to fill from the
            // editors; otherwise it is returned unchanged.
            if (filterSql.IndexOf('[') != -1)
            {
                DataRow[] rowItems = _dalQuery.GetQueryFilterItem(FilterPart.Common, false);
                // Keys are field codes compared without regard to case. Hashtable.Add throws on a
                // duplicate key, so two user items sharing a cfldcode would fail here. The second
                // editor of a range is not included.
                Hashtable keyValues = Hashtable.Synchronized(new Hashtable(StringComparer.OrdinalIgnoreCase));
                foreach (DataRow rowItem in rowItems)
                {
                    if (TypeConvert.ToBool(rowItem["bfilterbyuser"]))
                    {
                        int dataType = TypeConvert.ToInt(rowItem["idatatype"]);

                        // Strings and dates are put in as entered; Bool becomes the SQL true
                        // literal or "0"; every other type becomes the entered value, with empty
                        // turned into "0", so numeric placeholders never resolve to blank.
                        if (dataType == (int)DataTypeEnum.String || dataType== (int)DataTypeEnum.DateTime)
                        {
                            keyValues.Add(rowItem["cfldcode"].ToString(), GetFactValues(rowItem["cfldcode"].ToString()));
                        }
                        else if (dataType == (int)DataTypeEnum.Bool)
                        {
                            string keyValue = GetFactValues(rowItem["cfldcode"].ToString());

                            if (keyValue.Equals("是"))
                            {
                                keyValue = _dalQuery.GetBooleanValueInSql(true);
                            }
                            else
                            {
                                keyValue = "0";
                            }
                            keyValues.Add(rowItem["cfldcode"].ToString(), keyValue);
                        }
                        else
                        {
                            string numCode = GetFactValues(rowItem["cfldcode"].ToString());

                            if (numCode.Length == 0)
                            {
                                numCode = "0";
                            }
                            keyValues.Add(rowItem["cfldcode"].ToString(), numCode);
                        }
                    }
                }
                return StringHelper.ResolveSqlFormulaByValue(filterSql, keyValues);
            }
            else
            {
                return filterSql;
            }
        }
        /// <summary>
        /// 通过打印单中的打印格式表格刷新数据信息
        /// </summary>
        /// <param name="renderTable"></param>
        /// <returns></returns>
        public void FillRenderTablebyPrintRows(DataRow[] rowsQueryItem, int tblFactWidth, ref RenderTable renderTable)
        {
            // Collects the widths given by the rows so the column widths can be fitted to
            // tblFactWidth at the end.
            int tblTotalWidth = 0;
            
            foreach (DataRow row in rowsQueryItem)
            {
                //net与java的行、列从0开始，cl从0开始
                int irow = TypeConvert.ToInt(row["irow"]);
                int icol = TypeConvert.ToInt(row["icol"]);
                int irowSpan = TypeConvert.ToInt(row["irowspan"]);
                int icolSpan = TypeConvert.ToInt(row["icolspan"]);

                // Print rows give zero-based irow and icol, which are used directly as indexes
                // into renderTable.
                TableCell curCell = renderTable[irow, icol];
                string fldName = TypeConvert.ToString(row["cfldcode"]);

                ///单元格的值获取
                if (TypeConvert.ToBool(row["bfilterbyuser"]))
                {
                    //查询条件
                    curCell.Text = GetDispValues(TypeConvert.ToString(row["cfldcode"]));
                }
                else
                {
                    // Fixed items may show an image looked up by iimgindex. Their text comes from
                    // the cqryfield token: "datenow" gives the login date, "user" gives the login
                    // user's display name, an app-setting key gives its cached value, and anything
                    // else is printed as written.
                    if (TypeConvert.ToInt(row["iimgindex"]) > 0)
                    {
                        byte[] bpicture = _dalQuery.GetSystemResourceImage(TypeConvert.ToInt(row["iimgindex"]));        
                        if(bpicture!=null)
                            curCell.Image = TypeConvert.BytetoImage(bpicture);
                    }
                    string cqryField = TypeConvert.ToString(row["cqryfield"]);
                    //对应的当前数据
                    //处理替换参数
                    switch (cqryField.ToLower())
                    {                            
                        case "datenow":
                            curCell.Text = LoginInformation.LoginDate.ToShortDateString();
                            break;
                        case "user":
                            curCell.Text = LoginInformation.LoginUserShowName;
                            break;
                        default:
                            if (PubConstant.AppSettingCache.ContainsKey(cqryField))
                            {
                                curCell.Text = PubConstant.AppSettingCache[cqryField].ToString();
                            }
                            else
                            {
                                curCell.Text = cqryField;
                            }
                            break;
                    }
                }
                //宽度处理
                if (TypeConvert.ToInt(row["iwidth"]) > 0)
                {
                    // Each row with a positive width sets its column width and adds to the running
                    // total used for fitting below.
                    int iwidth = TypeConvert.ToInt(row["iwidth"]);
                    renderTable.Cols[icol].Width = iwidth;
                    tblTotalWidth += iwidth;
                }
                //高度处理
                if (TypeConvert.ToInt(row["iheight"]) > 0)
                {
                    renderTable.Rows[irow].Height = TypeConvert.ToInt(row["iheight"]);    
                }
                    //需特殊处理的
                if (irowSpan != 1 || icolSpan != 1)
                {
                    //行跨越与列跨越
                    if (irowSpan > 1 || icolSpan > 1)
                    {
                        if (irowSpan == 0)
                        {
                            irowSpan = 1;
                        }
                        if (icolSpan == 0)
                        {
                            icolSpan = 1;
                        }
                        curCell.SpanColCount = icolSpan;
                        curCell.SpanRowCount = irowSpan;
                    }

                    //边框                        
                    curCell.HasBorder = TypeConvert.ToBool(row["bhasborder"]);
                    //是否居中
                    curCell.TextAlign = (TextAlignEnum)TypeConvert.ToInt(row["itextalign"]);
                    //获取中文字体名称
                    string fontCHName = TypeConvert.ToString(row["cfontfamily"]);
                    if (fontCHName.Length > 0)
                    {
                        curCell.Font = FontHelper.BuildFontbyFamily(fontCHName);
                    }
                }
            }
            //表格宽度自适应处理！
            if (tblFactWidth > 0)
            {
                // A total from 1 to 100 is read as percentages. Example: widths 30 and 70 give a
                // total of 100, so the columns become 30.00% and 70.00% of tblFactWidth.
                if (tblTotalWidth > 0 && tblTotalWidth <= 100)
                {
                    //说明是按照百分比计算的
                    renderTable.IsPercentWidth = true;
                    renderTable.Width = tblFactWidth;
                    //处理低度问题
                    for (int j = 0; j < renderTable.Cols.Count; j++)
                    {
                        renderTable.Cols[j].PercentWidth = Math.Round(renderTable.Cols[j].Width * 100.0 / tblTotalWidth, 2);
                    }
                }
                else
                {
                    // Otherwise the last column absorbs the difference. Example: widths 200 and
                    // 300 with tblFactWidth 520 make the last column 320.
                    if (tblTotalWidth != tblFactWidth)
                    {
                        //消除因为舍弃小数部分而出现的表格列宽度之和不等于表格宽度的情况
                        renderTable.IsPercentWidth = false;
                        if (renderTable.ColsCount > 0)
                        {
                            renderTable.Cols[renderTable.Cols.Count - 1].Width =
                                tblFactWidth - tblTotalWidth + renderTable.Cols[renderTable.Cols.Count - 1].Width;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 将当前查询框控件复制到指定的控件上，要求查询条件的控件名称相同
        /// </summary>
        /// <param name="filter"></param>
        public void CopyTo(QueryFilterApply filter)
        {
            // Only editors are copied, by name, into the target through SetValues. Names the
            // target lacks are ignored there, so both containers should be built from the same
            // query definition.
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is CLButtonEdit)
                {
                    filter.SetValues(ctrl.Name, ctrl.Text, ((CLButtonEdit)ctrl).KeyValue);
                }
            }
        }
    }
}
