using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;
using TALVITOR.Utility;
using TALVITOR.Win.Forms;

namespace TALVITOR.Win.Designer
{
    /// <summary>
    /// 栏目设置：设置账表各栏目的显示、标题、宽度、排序方式和顺序，确定后保存到账表项目(qrydict_detail)
    /// </summary>
    public partial class frmColumnSettings : CLForm
    {
        /// <summary>
        /// 可在本窗体中修改的栏目设置列
        /// </summary>
        private static readonly string[] EditColumns = new string[] { "bvisible", "ccaption", "icolwidth", "icolpos", "corder" };

        private DataTable _tblColsSetting;
        private DataTable _tblEdit;

        /// <summary>
        /// 栏目设置
        /// </summary>
        /// <param name="tblColsSetting">账表的栏目设置(QueryApply.tblColsSetting)</param>
        public frmColumnSettings(DataTable tblColsSetting)
        {
            InitializeComponent();
            try
            {
                _tblColsSetting = tblColsSetting;
                // The dialog edits a copy in display order, so Cancel leaves the caller's table as
                // it was.
                _tblEdit = tblColsSetting.Clone();
                foreach (DataRow dr in tblColsSetting.Select("", "icolpos"))
                {
                    _tblEdit.ImportRow(dr);
                }
                _tblEdit.AcceptChanges();
                grid.DataSource = _tblEdit;
                if (!_tblEdit.Columns.Contains("corder"))
                {
                    HidenColumn("corder");
                }
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
                this.Close();
                this.Dispose();
            }
        }

        /// <summary>
        /// 隐藏不允许设置的栏(如排序)
        /// </summary>
        /// <param name="colName">栏目设置列名</param>
        public void HidenColumn(string colName)
        {
            foreach (DevExpress.XtraGrid.Columns.GridColumn gc in gvData.Columns)
            {
                if (gc.FieldName.Equals(colName, StringComparison.OrdinalIgnoreCase))
                {
                    gc.Visible = false;
                }
            }
        }

        private void MoveFocusedRow(int step)
        {
            grid.FinishEditing();
            int index = gvData.FocusedRowHandle;
            int target = index + step;
            if (index < 0 || target < 0 || target >= _tblEdit.Rows.Count)
            {
                return;
            }
            // The two rows swap places in the table, and the grid follows the moved row.
            DataRow dr = _tblEdit.Rows[index];
            object[] values = dr.ItemArray;
            DataRow drNew = _tblEdit.NewRow();
            drNew.ItemArray = values;
            _tblEdit.Rows.Remove(dr);
            _tblEdit.Rows.InsertAt(drNew, target);
            gvData.FocusedRowHandle = target;
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            MoveFocusedRow(-1);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            MoveFocusedRow(1);
        }

        private void btnEnter_Click(object sender, EventArgs e)
        {
            if (!grid.FinishEditing())
            {
                return;
            }
            try
            {
                // The list order becomes the column position, 1 for the first row.
                for (int i = 0; i < _tblEdit.Rows.Count; i++)
                {
                    if (TypeConvert.ToInt(_tblEdit.Rows[i]["icolpos"]) != i + 1)
                    {
                        _tblEdit.Rows[i]["icolpos"] = i + 1;
                    }
                    if (TypeConvert.ToInt(_tblEdit.Rows[i]["icolwidth"]) < 0)
                    {
                        throw new Exception(TypeConvert.ToString(_tblEdit.Rows[i]["ccaption"]) + "的宽度不能小于0！");
                    }
                }
                SaveSettings();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Each changed setting is written to its query item (iqryid, cfldcode) and copied to the
        /// caller's table, all in one transaction.
        /// </summary>
        private void SaveSettings()
        {
            List<string> cols = new List<string>();
            foreach (string col in EditColumns)
            {
                if (_tblEdit.Columns.Contains(col))
                {
                    cols.Add(col);
                }
            }
            StringBuilder sb = new StringBuilder("update qrydict_detail set ");
            for (int i = 0; i < cols.Count; i++)
            {
                sb.Append(i > 0 ? "," : "").Append(cols[i]).Append("=@").Append(cols[i]);
            }
            sb.Append(" where iqryid=@iqryid and cfldcode=@cfldcode");

            TALVITOR.DAL.BaseData dal = new TALVITOR.DAL.BaseData();
            dal.BeginTran();
            try
            {
                foreach (DataRow dr in _tblEdit.Rows)
                {
                    if (dr.RowState == DataRowState.Unchanged)
                    {
                        continue;
                    }
                    List<SqlParameter> pars = new List<SqlParameter>();
                    foreach (string col in cols)
                    {
                        pars.Add(new SqlParameter("@" + col, dr[col]));
                    }
                    pars.Add(new SqlParameter("@iqryid", dr["iqryid"]));
                    pars.Add(new SqlParameter("@cfldcode", dr["cfldcode"]));
                    dal.ExecuteNonQuery(sb.ToString(), CommandType.Text, pars.ToArray());
                }
                dal.CommitTran();
            }
            catch
            {
                dal.RollbackTran();
                throw;
            }

            foreach (DataRow dr in _tblEdit.Rows)
            {
                DataRow drSource = _tblColsSetting.Rows.Find(dr["cfldcode"]);
                if (drSource == null)
                {
                    continue;
                }
                foreach (string col in cols)
                {
                    drSource[col] = dr[col];
                }
            }
            _tblColsSetting.AcceptChanges();
        }
    }
}
