using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using TALVITOR.DAL.BaseItem;
using TALVITOR.DBUtility;
using TALVITOR.Utility;
using TALVITOR.Win.Forms;

namespace TALVITOR.Win.Reference
{
    /// <summary>
    /// 档案参照：按参照编码列出档案(hfloginform 设定)，可按上级分类、查找文本过滤，单选或多选后返回主键和显示列的值
    /// </summary>
    public partial class frmReferenceBaseItem : CLForm
    {
        private ReferenceBaseItem _dalRef;
        private string _referenceCode;
        private string _filterSql = string.Empty;
        private string _findValue = string.Empty;
        private string _parentCode = string.Empty;
        private bool _multiSelect = false;
        private DataTable _tblData;
        private List<DataRow> _selectedRows = new List<DataRow>();

        /// <summary>
        /// 参照档案编辑事件：用户在参照中要求编辑档案时触发，Cancel 为 false 时刷新参照数据
        /// </summary>
        public event CancelEventHandler EditingRefItem;

        public frmReferenceBaseItem(string referenceCode, string filterSql)
            : this(referenceCode, filterSql, string.Empty)
        {
        }

        public frmReferenceBaseItem(string referenceCode, string filterSql, string findValue)
            : this(referenceCode, filterSql, findValue, false)
        {
        }

        public frmReferenceBaseItem(string referenceCode, string filterSql, string findValue, bool filterStopItem)
            : this(referenceCode, filterSql, findValue, filterStopItem, DatabaseType.OperationDB)
        {
        }

        /// <summary>
        /// 档案参照。读取参照设定失败时抛出异常，由调用者显示
        /// </summary>
        /// <param name="referenceCode">参照编码(hfloginform.cbaseitem1)</param>
        /// <param name="filterSql">参照的过滤条件</param>
        /// <param name="findValue">查找文本，可带%通配符</param>
        /// <param name="filterStopItem">是否不显示停用的档案</param>
        /// <param name="dbType">档案所在的数据库</param>
        public frmReferenceBaseItem(string referenceCode, string filterSql, string findValue, bool filterStopItem, DatabaseType dbType)
        {
            InitializeComponent();
            _referenceCode = referenceCode;
            _dalRef = new ReferenceBaseItem(referenceCode);
            // Another database is reached by swapping the connection before anything is read.
            if (dbType != DatabaseType.OperationDB)
            {
                _dalRef.Connect = new CLConnection(PubConstant.GetConnectionString(dbType), PubConstant.GetDBProvider(dbType));
            }
            _dalRef.UseFilterStopItem = filterStopItem;
            _dalRef.FilterSqlByUser = filterSql == null ? string.Empty : filterSql;
            _filterSql = _dalRef.FilterSqlByUser;
            _dalRef.InitRefTablePara();

            this.Text = _dalRef.ReferenceName.Length > 0 ? _dalRef.ReferenceName + "参照" : "档案参照";
            if (_dalRef.FormWidth > 0 && _dalRef.FormHeight > 0)
            {
                this.Size = new System.Drawing.Size(_dalRef.FormWidth, _dalRef.FormHeight);
            }
            chkShowStop.Visible = _dalRef.AllowFilterStopItem && filterStopItem;

            CreateGridColumns();
            LoadParentTree();
            SetFindValue(findValue);
            LoadData();
        }

        #region 外部属性

        /// <summary>
        /// 参照编码
        /// </summary>
        public string ReferenctCode
        {
            get { return _referenceCode; }
        }

        /// <summary>
        /// 参照档案数据类
        /// </summary>
        public ReferenceBaseItem ReferenceBaseItem
        {
            get { return _dalRef; }
        }

        /// <summary>
        /// 是否允许选择多个档案：多选时表格前加选择列
        /// </summary>
        public bool MultiSelect
        {
            get { return _multiSelect; }
            set
            {
                if (_multiSelect == value)
                {
                    return;
                }
                _multiSelect = value;
                // The check column is made once and then only shown or hidden.
                if (_multiSelect)
                {
                    grid.CreateSelectColumnToGrid(false);
                    gvData.Columns["bselected"].Visible = true;
                    gvData.Columns["bselected"].VisibleIndex = 0;
                }
                else if (gvData.Columns["bselected"] != null)
                {
                    gvData.Columns["bselected"].Visible = false;
                }
            }
        }

        /// <summary>
        /// 所选档案的主键值(多选时为第一个)
        /// </summary>
        public string SelectedValueOfPrimary
        {
            get { return GetSelectedValue(0, PrimaryColumnName()); }
        }

        public string SelectedValueOfDisp1
        {
            get { return GetSelectedValue(1, _dalRef.DispCol1); }
        }

        public string SelectedValueOfDisp2
        {
            get { return GetSelectedValue(2, _dalRef.DispCol2); }
        }

        public string SelectedValueOfDisp3
        {
            get { return GetSelectedValue(3, _dalRef.DispCol3); }
        }

        /// <summary>
        /// 所选各档案的主键值
        /// </summary>
        public List<string> SelectedListValueOfPrimary
        {
            get { return GetSelectValueList(PrimaryColumnName()); }
        }

        #endregion

        #region 取选择结果

        /// <summary>
        /// 所选档案指定列的值
        /// </summary>
        public string GetSelectedValue(string colName)
        {
            return GetSelectedValue(-1, colName);
        }

        /// <summary>
        /// 所选各档案指定列的值
        /// </summary>
        public List<string> GetSelectValueList(string colName)
        {
            List<string> lst = new List<string>();
            string factName = FactColumnName(colName);
            foreach (DataRow dr in _selectedRows)
            {
                lst.Add(factName.Length > 0 ? TypeConvert.ToString(dr[factName]) : string.Empty);
            }
            return lst;
        }

        /// <summary>
        /// 所选各档案指定列的值，以逗号分隔
        /// </summary>
        public string GetSelectValueListString(string colName)
        {
            return string.Join(",", GetSelectValueList(colName).ToArray());
        }

        /// <summary>
        /// A named column missing from the result falls back to the column at fallbackIndex (the
        /// key is first and the display columns follow, as in the reference query), or "".
        /// </summary>
        private string GetSelectedValue(int fallbackIndex, string colName)
        {
            if (_selectedRows.Count == 0)
            {
                return string.Empty;
            }
            DataRow dr = _selectedRows[0];
            string factName = FactColumnName(colName);
            if (factName.Length > 0)
            {
                return TypeConvert.ToString(dr[factName]);
            }
            if (colName.Length == 0 && fallbackIndex > 0)
            {
                return string.Empty;
            }
            if (fallbackIndex >= 0 && fallbackIndex < dr.Table.Columns.Count && !dr.Table.Columns[fallbackIndex].ColumnName.Equals("bselected"))
            {
                return TypeConvert.ToString(dr[fallbackIndex]);
            }
            return string.Empty;
        }

        private string PrimaryColumnName()
        {
            return _dalRef.PrimaryKey;
        }

        /// <summary>
        /// Column names may come qualified ("Customer.CusCode"); the result table holds the part
        /// after the last dot.
        /// </summary>
        private string FactColumnName(string colName)
        {
            if (_tblData == null || colName == null || colName.Length == 0)
            {
                return string.Empty;
            }
            if (_tblData.Columns.Contains(colName))
            {
                return colName;
            }
            int dot = colName.LastIndexOf('.');
            if (dot >= 0 && _tblData.Columns.Contains(colName.Substring(dot + 1)))
            {
                return colName.Substring(dot + 1);
            }
            return string.Empty;
        }

        #endregion

        #region 加载数据

        private void CreateGridColumns()
        {
            gvData.Columns.Clear();
            DataTable tblCols = _dalRef.TblColsSetting;
            if (tblCols == null)
            {
                return;
            }
            int visibleIndex = 0;
            foreach (DataRow dr in tblCols.Select("", "Order"))
            {
                if (!TypeConvert.ToBool(dr["Visible"]) || (tblCols.Columns.Contains("IsHide") && TypeConvert.ToBool(dr["IsHide"])))
                {
                    continue;
                }
                GridColumn gc = new GridColumn();
                gc.FieldName = TypeConvert.ToString(dr["ColumName"]);
                gc.Caption = TypeConvert.ToString(dr["ColumCaption"]);
                gc.Width = TypeConvert.ToInt(dr["Width"]) > 0 ? TypeConvert.ToInt(dr["Width"]) : 100;
                gc.OptionsColumn.AllowEdit = false;
                gc.Visible = true;
                gc.VisibleIndex = visibleIndex++;
                gvData.Columns.Add(gc);
            }
        }

        private void LoadParentTree()
        {
            DataTable tblParent = _dalRef.TblParent;
            bool hasParent = tblParent != null && tblParent.Columns.Count >= 2;
            tlParent.Visible = splitterControl1.Visible = hasParent;
            if (hasParent)
            {
                tlParent.FillTreeNodeUnbound("全部", tblParent, true, true);
            }
        }

        private void SetFindValue(string findValue)
        {
            _findValue = findValue == null ? string.Empty : findValue;
            // The wildcards callers wrap around the value are not shown to the user.
            txtFind.Text = _findValue.Trim('%');
        }

        private void LoadData()
        {
            _tblData = _dalRef.LoadBaseItemData(_parentCode, _findValue, chkShowStop.Checked, false);
            if (_multiSelect && !_tblData.Columns.Contains("bselected"))
            {
                DataColumn dc = _tblData.Columns.Add("bselected", typeof(bool));
                foreach (DataRow dr in _tblData.Rows)
                {
                    dr[dc] = false;
                }
            }
            grid.DataSource = _tblData;
            lblCount.Text = "共" + _tblData.Rows.Count.ToString() + "条";
        }

        /// <summary>
        /// 刷新参照数据(只在过滤条件变化时重新读取)
        /// </summary>
        public void RefreshData(string filterSql)
        {
            RefreshData(filterSql, string.Empty, false);
        }

        /// <summary>
        /// 刷新参照数据(过滤条件或查找文本变化时重新读取)
        /// </summary>
        public void RefreshData(string filterSql, string findValue)
        {
            RefreshData(filterSql, findValue, false);
        }

        /// <summary>
        /// 刷新参照数据
        /// </summary>
        /// <param name="filterSql">参照的过滤条件</param>
        /// <param name="findValue">查找文本</param>
        /// <param name="refresh">条件没有变化时是否也重新读取</param>
        public void RefreshData(string filterSql, string findValue, bool refresh)
        {
            filterSql = filterSql == null ? string.Empty : filterSql;
            findValue = findValue == null ? string.Empty : findValue;
            bool changed = filterSql != _filterSql || findValue != _findValue;
            _filterSql = _dalRef.FilterSqlByUser = filterSql;
            SetFindValue(findValue);
            if (changed || refresh || _tblData == null)
            {
                LoadData();
            }
            else if (_multiSelect)
            {
                // A reused list starts with nothing ticked.
                foreach (DataRow dr in _tblData.Rows)
                {
                    dr["bselected"] = false;
                }
            }
        }

        #endregion

        #region 事件

        private void btnFind_Click(object sender, EventArgs e)
        {
            try
            {
                _findValue = txtFind.Text.Trim();
                LoadData();
                grid.Focus();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        private void txtFind_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                btnFind_Click(sender, e);
            }
        }

        private void chkShowStop_CheckedChanged(object sender, EventArgs e)
        {
            btnFind_Click(sender, e);
        }

        private void tlParent_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            if (e.Node == null)
            {
                return;
            }
            try
            {
                _parentCode = TypeConvert.ToString(e.Node.Tag);
                LoadData();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (EditingRefItem == null)
            {
                return;
            }
            try
            {
                CancelEventArgs args = new CancelEventArgs();
                EditingRefItem(this, args);
                if (!args.Cancel)
                {
                    LoadData();
                }
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        private void grid_DoubleClick(object sender, EventArgs e)
        {
            // In single selection a double-clicked data row is taken at once.
            if (!_multiSelect && grid.MouseRow >= 0)
            {
                btnEnter_Click(sender, e);
            }
        }

        private void grid_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && !_multiSelect)
            {
                e.Handled = true;
                btnEnter_Click(sender, e);
            }
        }

        private void frmReferenceBaseItem_Shown(object sender, EventArgs e)
        {
            btnEdit.Visible = EditingRefItem != null;
            grid.Focus();
        }

        private void btnEnter_Click(object sender, EventArgs e)
        {
            grid.FinishEditing();
            _selectedRows.Clear();
            if (_multiSelect)
            {
                foreach (DataRow dr in _tblData.Rows)
                {
                    if (TypeConvert.ToBool(dr["bselected"]))
                    {
                        _selectedRows.Add(dr);
                    }
                }
            }
            // With nothing ticked, the focused row is the choice.
            if (_selectedRows.Count == 0)
            {
                DataRow dr = gvData.GetDataRow(gvData.FocusedRowHandle);
                if (dr != null)
                {
                    _selectedRows.Add(dr);
                }
            }
            if (_selectedRows.Count == 0)
            {
                MsgBox.ShowErrorMessage("请选择档案！", this.Text);
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        #endregion
    }
}
