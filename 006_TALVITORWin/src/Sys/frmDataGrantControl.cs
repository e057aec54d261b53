/*
 * Lists data-permission items from LoadDataGrants(0) in a grid whose check column edits each row's
 * bcontrol flag and shows the focused row's cmemo below. On confirm, it writes only the edited
 * rows back through DataItemGrant inside one transaction.
 */
using System;
using System.Windows.Forms;
using System.Data;
using TALVITOR.DAL.Sys;
using TALVITOR.Utility;

namespace TALVITOR.Win.Sys
{
    public partial class frmDataGrantControl : TALVITOR.Win.Forms.CLForm
    {

        private DataItemGrant _dalGrant;


        public frmDataGrantControl()
        {
            InitializeComponent();
            try
            {
                _dalGrant = new DataItemGrant();
                // A load failure is shown as a message and the form still opens, without a grid
                // data source.
                _init();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }
        private void _init()
        {
            DataTable dtDataAll=_dalGrant.LoadDataGrants(0);
            this.gridItem.DataSource = dtDataAll;
        }

        private void gvItem_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // A negative handle means no data row has focus, as when the table is empty or a group
            // row is focused; the description is cleared instead of reading a row.
            if (e.FocusedRowHandle < 0)
            {
                this.lblGrantMemo.Text = string.Empty;
                return;
            }
            DataRow dr = this.gvItem.GetDataRow(e.FocusedRowHandle);
            this.lblGrantMemo.Text = TypeConvert.ToString(dr["cmemo"]);
        }

        private void btnEnter_Click(object sender, EventArgs e)
        {
            // GetChanges returns only rows edited since loading, or null when nothing changed, so
            // untouched rows are never written.
            DataTable dtGrant = (this.gridItem.DataSource as DataTable).GetChanges();
            if(dtGrant==null)
            {
                this.Close(); return;
            }
            // Every flag update shares one transaction, so any failing row rolls back the earlier
            // ones and the dialog stays open for another try.
            this._dalGrant.BeginTran();
            try
            {
                foreach (DataRow dr in dtGrant.Rows)
                {
                    this._dalGrant.ChangeGrantItemControlFlag(
                            dr["cgrantid"].ToString(),
                            TypeConvert.ToBool( dr["bcontrol"]));
                }
                this._dalGrant.CommitTran();
                // OK is set only after a commit; closing with no edits leaves the default result.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                this._dalGrant.RollbackTran();
                MsgBox.ShowErrorMessage(ex.Message,"保存");
            }
        }
    }
}
