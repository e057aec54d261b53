using System;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using TALVITOR.DBUtility;
using TALVITOR.Win.Common;
using TALVITOR.Win.Sys;
using Xunit;

namespace TALVITOR.Tests
{
    /// <summary>
    /// The program's start (001 TALVITOR.exe): database settings, login and menu forms, against the
    /// SQL Server stand-in; screens under Xvfb.
    /// </summary>
    [Collection("PubConstant")]
    public class StartTests : IClassFixture<SqlServerFixture>
    {
        public StartTests(SqlServerFixture server)
        {
            // The settings file beside the program, written as the program reads it.
            PubConstant.SetDBIniSettings("127.0.0.1", server.Port, "sa", "sa", 1);
            AppRun.ConnectSystemDB();
        }

        [Fact]
        public void Login_AcceptsTheSeededAdministratorAndRefusesAWrongPassword()
        {
            Assert.True(AppRun.SelectAccount());
            Assert.Equal("001", LoginInformation.AccountCode);

            frmUserValidate frm = new frmUserValidate("登录");
            Assert.Equal("用户不存在,或者密码验证不通过！", Enter(frm, "admin", "wrong"));
            Assert.NotEqual(DialogResult.OK, frm.DialogResult);
            Assert.Null(Enter(frm, "admin", "admin"));
            Assert.Equal(DialogResult.OK, frm.DialogResult);

            AppRun.Login(frm.LoginUserId, frm.LoginUserCode, frm.LoginUserShowName);
            Assert.Equal(1, LoginInformation.LoginUserId);
            Assert.True(LoginInformation.IsAdmin);
            Assert.Equal(DateTime.Today.Year * 100 + DateTime.Today.Month, LoginInformation.AccPeriod);

            // The main window: a menu per module the user has menus in, filled from the granted menus.
            using (frmMain main = new frmMain())
            {
                BarManager bars = (BarManager)typeof(frmMain).GetField("barManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
                BarSubItem system = null;
                foreach (BarItem item in bars.Items)
                {
                    if (item.Name == "11") system = (BarSubItem)item;
                }
                Assert.Equal("系统管理", system.Caption);
                Assert.Equal(BarItemVisibility.Always, system.Visibility);
                Assert.Equal("修改密码", system.LinksPersistInfo[0].Item.Caption);
                Assert.Equal("TALVITOR.Win.User.frmChangeUserPassword()", system.LinksPersistInfo[0].Item.Description);
            }
        }

        [Fact]
        public void AppRun_BuildsTheFormOfAMenuCommand()
        {
            using (Form form = AppRun.BuildFormByMenu("1108", "SQL语句执行器", "TALVITOR.Win.Sys.frmExecuteSQL()", false))
            {
                Assert.IsType<frmExecuteSQL>(form);
                Assert.Equal("1108", form.Tag);
            }
            Assert.Throws<Exception>(() => AppRun.BuildFormByMenu("1108", "SQL", "TALVITOR.Win.Sys.frmNothing()", false));
        }

        /// <summary>
        /// Types the user and password into the login form and presses its OK button; returns the
        /// text of the message box the form showed (closed at once), or null.
        /// </summary>
        private static string Enter(frmUserValidate frm, string user, string password)
        {
            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            ((Control)typeof(frmUserValidate).GetField("txtUser", flags).GetValue(frm)).Text = user;
            ((Control)typeof(frmUserValidate).GetField("txtPassword", flags).GetValue(frm)).Text = password;
            string message = null;
            using (Timer timer = new Timer())
            {
                timer.Interval = 200;
                timer.Tick += delegate
                {
                    foreach (Form open in Application.OpenForms)
                    {
                        if (open.GetType().Name == "MessageBoxForm")
                        {
                            // Mono's message box keeps its text in this field.
                            message = (string)open.GetType().GetField("msgbox_text", flags).GetValue(open);
                            open.Close();
                            break;
                        }
                    }
                };
                timer.Start();
                typeof(frmUserValidate).GetMethod("btnEnter_Click", flags).Invoke(frm, new object[] { null, EventArgs.Empty });
            }
            return message;
        }
    }
}
