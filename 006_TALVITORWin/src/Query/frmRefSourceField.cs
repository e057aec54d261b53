using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using TALVITOR.Utility;
using TALVITOR.Win.Forms;

namespace TALVITOR.Win.Query
{
    /// <summary>
    /// 来源字段选择：列出一个或几个来源表的字段，返回所选字段名和中文名
    /// </summary>
    public partial class frmRefSourceField : CLForm
    {
        private DataTable _tblList;
        private string _selectedFieldName = string.Empty;
        private string _selectedFieldNameCN = string.Empty;

        /// <summary>
        /// 所选的字段名
        /// </summary>
        public string SelectedFieldName
        {
            get { return _selectedFieldName; }
        }

        /// <summary>
        /// 所选字段的中文名
        /// </summary>
        public string SelectedFieldNameCN
        {
            get { return _selectedFieldNameCN; }
        }

        public frmRefSourceField(TALVITOR.DAL.Designer.Query dalQuery, string tableName)
            : this(dalQuery, new List<string>(new string[] { tableName }))
        {
        }

        /// <summary>
        /// 来源字段选择：几个表的字段依次列在一起
        /// </summary>
        public frmRefSourceField(TALVITOR.DAL.Designer.Query dalQuery, List<string> tableNames)
        {
            InitializeComponent();
            try
            {
                foreach (string tableName in tableNames)
                {
                    if (tableName == null || tableName.Length == 0)
                    {
                        continue;
                    }
                    DataTable tbl = dalQuery.LoadSourceField(tableName);
                    if (_tblList == null)
                    {
                        _tblList = tbl;
                    }
                    else
                    {
                        _tblList.Merge(tbl, false, MissingSchemaAction.Add);
                    }
                }
                if (_tblList == null)
                {
                    throw new Exception("请先选择来源表！");
                }
                this.Text = "字段选择-" + string.Join(",", tableNames.ToArray());
                grid.DataSource = new DataView(_tblList);
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, "字段选择");
                this.Close();
                this.Dispose();
            }
        }

        private void txtFind_EditValueChanged(object sender, EventArgs e)
        {
            // Typed text narrows the list to fields whose name or caption contains it.
            string text = txtFind.Text.Replace("'", "''").Replace("[", "[[]").Replace("%", "[%]").Replace("*", "[*]");
            (grid.DataSource as DataView).RowFilter = text.Length == 0 ? string.Empty
                : "cfieldname like '%" + text + "%' or cfieldnamecn like '%" + text + "%'";
        }

        private void grid_DoubleClick(object sender, EventArgs e)
        {
            if (grid.MouseRow >= 0)
            {
                btnEnter_Click(sender, e);
            }
        }

        private void btnEnter_Click(object sender, EventArgs e)
        {
            DataRow dr = gvData.GetDataRow(gvData.FocusedRowHandle);
            if (dr == null)
            {
                MsgBox.ShowErrorMessage("请选择字段！", this.Text);
                return;
            }
            _selectedFieldName = TypeConvert.ToString(dr["cfieldname"]);
            _selectedFieldNameCN = TypeConvert.ToString(dr["cfieldnamecn"]);
            if (_selectedFieldNameCN.Length == 0)
            {
                _selectedFieldNameCN = _selectedFieldName;
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
