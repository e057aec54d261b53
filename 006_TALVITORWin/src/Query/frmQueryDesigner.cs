using System;
using System.Data;
using System.Windows.Forms;
using TALVITOR.Utility;
using TALVITOR.Win.Forms;

namespace TALVITOR.Win.Query
{
    /// <summary>
    /// 账表设计：编辑一个账表的栏目(QueryItemEdit)和来源表(QueryTableEdit)，确定后保存账表
    /// </summary>
    public partial class frmQueryDesigner : CLForm
    {
        private TALVITOR.DAL.Designer.Query _dalQuery;
        private string _subId;

        /// <summary>
        /// 账表设计
        /// </summary>
        /// <param name="qryId">账表编号</param>
        /// <param name="subId">外挂账表的子系统，保存后同步到其他账套；普通账表为空</param>
        public frmQueryDesigner(int qryId, string subId)
        {
            InitializeComponent();
            try
            {
                _subId = subId == null ? string.Empty : subId;
                _dalQuery = new TALVITOR.DAL.Designer.Query();
                _dalQuery.LoadQuery(qryId);
                if (_dalQuery.TblMain.Rows.Count == 0)
                {
                    throw new Exception("账表[" + qryId.ToString() + "]不存在！");
                }
                this.Text = "账表设计-" + TypeConvert.ToString(_dalQuery.TblMain.Rows[0]["cqrycaption"]);

                queryTableEdit1.Init(_dalQuery);
                queryTableEdit1.CreateSourceTableList();
                gridTable.DataSource = queryTableEdit1.tblSourceTableList;

                queryItemEdit1.Init(_dalQuery);
                queryItemEdit1.InitSourceTables();
                gridItem.DataSource = _dalQuery.TblItem;
                LoadFocusedItem();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, "账表设计");
                this.Close();
                this.Dispose();
            }
        }

        #region 栏目

        private void LoadFocusedItem()
        {
            DataRow dr = gvItem.GetDataRow(gvItem.FocusedRowHandle);
            if (dr != null)
            {
                queryItemEdit1.LoadItem(dr);
            }
        }

        /// <summary>
        /// Unsaved edits of the open item or table are saved before another one is opened or the
        /// query is saved; false means the save failed and was reported.
        /// </summary>
        private bool SaveChangedItem()
        {
            try
            {
                if (queryItemEdit1.HasChangeItem)
                {
                    queryItemEdit1.SaveItem();
                }
                if (queryTableEdit1.HasChangeItem)
                {
                    queryTableEdit1.SaveItem();
                }
                return true;
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
                return false;
            }
        }

        private void gvItem_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            if (SaveChangedItem())
            {
                LoadFocusedItem();
            }
        }

        private void btnAddItem_Click(object sender, EventArgs e)
        {
            if (SaveChangedItem())
            {
                queryItemEdit1.AddItem();
            }
        }

        private void btnDeleteItem_Click(object sender, EventArgs e)
        {
            if (queryItemEdit1.CurrentRowItem == null)
            {
                return;
            }
            try
            {
                queryItemEdit1.DeleteItem();
                LoadFocusedItem();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        private void btnSaveItem_Click(object sender, EventArgs e)
        {
            try
            {
                queryItemEdit1.SaveItem();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        #endregion

        #region 来源表

        private void LoadFocusedTable()
        {
            DataRow dr = gvTable.GetDataRow(gvTable.FocusedRowHandle);
            if (dr != null)
            {
                queryTableEdit1.LoadItem(TypeConvert.ToString(dr["ctblname"]), TypeConvert.ToString(dr["ctblalias"]));
            }
        }

        private void gvTable_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            if (!SaveChangedItem())
            {
                return;
            }
            try
            {
                LoadFocusedTable();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        private void btnAddTable_Click(object sender, EventArgs e)
        {
            if (SaveChangedItem())
            {
                queryTableEdit1.AddItem();
            }
        }

        private void btnDeleteTable_Click(object sender, EventArgs e)
        {
            try
            {
                queryTableEdit1.DeleteItem();
                LoadFocusedTable();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        private void btnSaveTable_Click(object sender, EventArgs e)
        {
            try
            {
                queryTableEdit1.SaveItem();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        private void queryTableEdit1_UpdatedItem(object sender, EventArgs e)
        {
            // Items pick their table from the source tables, which have just changed.
            queryItemEdit1.InitSourceTables();
        }

        #endregion

        private void btnEnter_Click(object sender, EventArgs e)
        {
            if (!SaveChangedItem())
            {
                return;
            }
            try
            {
                _dalQuery.UpdateQuery();
                // An external query is copied to the other account sets after it is saved.
                if (_subId.Length > 0)
                {
                    _dalQuery.AyncOtherAccountQuery(_subId, TypeConvert.ToString(_dalQuery.TblMain.Rows[0]["cqryname"]), false, false);
                }
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
                return;
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
