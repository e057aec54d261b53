using System;
using System.Data;
using System.Windows.Forms;
using TALVITOR.Utility;
using TALVITOR.Win.Forms;

namespace TALVITOR.Win.Query
{
    /// <summary>
    /// 来源表选择：列出可做账表来源的表，返回所选表名和中文名
    /// </summary>
    public partial class frmRefSourceTable : CLForm
    {
        private DataTable _tblList;
        private string _selectedTableName = string.Empty;
        private string _selectedTableNameCN = string.Empty;

        /// <summary>
        /// 所选的表名
        /// </summary>
        public string SelectedTableName
        {
            get { return _selectedTableName; }
        }

        /// <summary>
        /// 所选表的中文名
        /// </summary>
        public string SelectedTableNameCN
        {
            get { return _selectedTableNameCN; }
        }

        public frmRefSourceTable(TALVITOR.DAL.Designer.Query dalQuery)
        {
            InitializeComponent();
            try
            {
                _tblList = dalQuery.LoadRefTableList();
                grid.DataSource = new DataView(_tblList);
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
                this.Close();
                this.Dispose();
            }
        }

        private void txtFind_EditValueChanged(object sender, EventArgs e)
        {
            // Typed text narrows the list to tables whose name or caption contains it.
            string text = txtFind.Text.Replace("'", "''").Replace("[", "[[]").Replace("%", "[%]").Replace("*", "[*]");
            (grid.DataSource as DataView).RowFilter = text.Length == 0 ? string.Empty
                : "TableName like '%" + text + "%' or TableNameCN like '%" + text + "%'";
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
                MsgBox.ShowErrorMessage("请选择来源表！", this.Text);
                return;
            }
            _selectedTableName = TypeConvert.ToString(dr["TableName"]);
            _selectedTableNameCN = TypeConvert.ToString(dr["TableNameCN"]);
            if (_selectedTableNameCN.Length == 0)
            {
                _selectedTableNameCN = _selectedTableName;
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
