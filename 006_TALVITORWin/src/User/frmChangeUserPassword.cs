/*
 * Lets the logged-in user change their own password. The two new entries must match before
 * UserInfo verifies the old password for LoginUserId, and only then is the new password stored.
 */
using System;
using System.Windows.Forms;

using TALVITOR.DAL.User;
using TALVITOR.DBUtility;
using TALVITOR.Win.Forms;

namespace TALVITOR.Win.User
{
    public partial class frmChangeUserPassword : CLForm
    {
        public frmChangeUserPassword()
        {
            InitializeComponent();
        }

        private void btnEnter_Click(object sender, EventArgs e)
        {
            //  新密码确认，判断用户输入口令和确认口令是否一致
            if (txtNewPassword0.Text != txtNewPassword1.Text)
            {
                // A mismatch returns before any database call and puts the focus back on the first
                // new-password field.
                MsgBox.ShowErrorMessage("密码确认错误，请重新输入！", "密码");
                txtNewPassword0.Focus();
                return;
            }

            try
            {
                //  初始化对象
                UserInfo cls = new UserInfo();
                
                //  判断  旧密码  和  该用户的真实密码  是否一致
                if (cls.Verify(LoginInformation.LoginUserId, txtOldPassword.Text))
                {
                    cls.ChangePassword(LoginInformation.LoginUserId, txtNewPassword0.Text);     //  修改密码
                    // The form closes only after ChangePassword returns; if it throws, the catch
                    // shows the error and the dialog stays open.
                    this.Close();
                }
                else
                {
                    MsgBox.ShowWarningMessage("旧密码认证错误，请输入用户" + TALVITOR.DBUtility.LoginInformation.LoginUserShowName + " 的密码！", "密码");
                    txtOldPassword.Focus();
                }
            }
            catch (Exception err)
            {
                MsgBox.ShowErrorMessage(err.Message, this.Text);
            }
        }
    }
}
