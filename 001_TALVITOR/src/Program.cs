using System;
using System.Windows.Forms;
using TALVITOR.Win;
using TALVITOR.Win.Common;
using TALVITOR.Win.Designer;

namespace TALVITOR
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点：连接数据库、选择账套、用户登录、启动模块，然后运行主窗体。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                SkinHelper.ApplyDefaultSkinStyle();
                AppRun.ConnectSystemDB();
                if (!AppRun.SelectAccount())
                {
                    return;
                }
                // frmUserValidate checks the code, the password and the stop flag, and shows its
                // own message on a refusal; the dialog stays open until OK or cancel.
                frmUserValidate frmLogin = new frmUserValidate("系统登录 - " + DBUtility.LoginInformation.AccountName);
                if (frmLogin.IsDisposed || frmLogin.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                AppRun.Login(frmLogin.LoginUserId, frmLogin.LoginUserCode, frmLogin.LoginUserShowName);
                AppRun.MainForm = new frmMain();
                Application.Run(AppRun.MainForm);
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, "系统启动");
            }
        }
    }
}
