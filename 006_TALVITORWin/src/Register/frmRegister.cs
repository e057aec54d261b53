/*
 * Registration dialog: when shown, it fills the read-only machine code from RegistHelper and
 * reports any existing license count; on confirm, it compares the typed key with one LicenseHelper
 * computes from the same version, machine code and count, closing with OK on a match.
 */
using System;
using System.Windows.Forms;
using TALVITOR.Utility.DEncrypt;
using TALVITOR.Utility;
using TALVITOR.Win.Forms;

namespace TALVITOR.Win.Register
{
    public partial class frmRegister : CLForm
    {
        /// <summary>
        /// Version used by both license calls; the constructor always overwrites this default.
        /// </summary>
        private int _version = 1;
        public frmRegister(int version)
            : base()
        {
            InitializeComponent();
            this._version = version;
        }

        private void frmRegister_Shown(object sender, EventArgs e)
        {
            RegistHelper reg = new RegistHelper();
            txtMacAddress.Text = reg.GetMacAddress();
            txtKey.Focus();
            int num = reg.GetLicenseNum(_version);
            if (num > 0)
            {
                lblText.Text = "你已注册，认证数为：" + num.ToString() + "。";
                btnEnter.Text = "重新注册(&E)";
            }
        }

        private void btnEnter_Click(object sender, EventArgs e)
        {
            if (txtKey.Text.Length == 0)
            {
                MsgBox.ShowErrorMessage("请输入注册码！", this.Text);
                return;
            }
            if (txtKey.Text.Length < 16)
            {
                MsgBox.ShowErrorMessage("请输入正确的注册码！", this.Text);
                return;
            }
            // The first 16 characters are the key, and any trailing text is the license count: an
            // entry of 16 characters plus "5" gives num 5, and no suffix keeps 1.
            string key = txtKey.Text.Substring(0, 16);
            int num = 1;
            if (txtKey.Text.Length > 16)
            {
                num = TypeConvert.ToInt(txtKey.Text.Substring(16));
            }
            RegistHelper reg = new RegistHelper();
            string key1 = LicenseHelper.CreateLicenseKey(_version, reg.GetMacAddress(), num, false);
            if (key == key1)
            {
                // Only after a match is the call repeated with the last argument true.
                LicenseHelper.CreateLicenseKey(_version, reg.GetMacAddress(), num, true);
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                MsgBox.ShowErrorMessage("错误的注册码！", this.Text);
            }
        }
    }
}
