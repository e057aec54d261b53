/*
 * Confirmation dialog that runs the account repair through the data layer when the start button is
 * clicked. If anything throws, the error is shown and the dialog stays open.
 */
using System;
using System.Windows.Forms;

namespace TALVITOR.Win.Sys
{
    /// <summary>
    /// 账套数据修复
    /// </summary>
    public partial class frmDBRepair : Forms.CLForm
    {
        public frmDBRepair()
        {
            InitializeComponent();
        }       

        private void btnEnter_Click(object sender, EventArgs e)
        {
            try
            {
                TALVITOR.DAL.Sys.Account dalAccount = new TALVITOR.DAL.Sys.Account();
                dalAccount.RepairAccount();

                // OK is set only after RepairAccount returns, so a caller that gets OK knows the
                // repair finished without an exception.
                DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {

                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }
    }
}
