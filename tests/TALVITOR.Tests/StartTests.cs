using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using TALVITOR.DBUtility;
using TALVITOR.Win.Common;
using TALVITOR.Win.Query;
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

        // A report copied twice under 客户管理 (FrmBaseQuery → frmQueryCopy) gets a menu there for
        // each copy, the second after the first, and each menu opens its copy's columns and rows.
        [Fact]
        public void CopiedReport_OpensFromItsNewMenu()
        {
            Assert.True(AppRun.SelectAccount());
            LoginInformation.IsAdmin = true;
            foreach (string name in new[] { "客户档案一", "客户档案二" })
            {
                using (frmQueryCopy frm = new frmQueryCopy(801, new TALVITOR.DAL.Designer.Query()))
                {
                    ((Control)typeof(frmQueryCopy).GetField("txtNewQueryName", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm)).Text = name;
                    Assert.Equal("复制单据到我的账表完成！", Press(frm, "btnEnter_Click"));
                }
            }
            DataRow[] menus = new TALVITOR.DAL.Sys.MenuItem().LoadQueryMenu("21").Select("MENU_ID <> '21'", "SHOW_INDEX");
            Assert.Equal(new[] { "客户档案一", "客户档案二" }, menus.Skip(menus.Length - 2).Select(r => r["MENU_NAME"].ToString()).ToArray());
            DataRow menu = menus[menus.Length - 1];
            using (Form form = AppRun.BuildFormByMenu(menu["MENU_ID"].ToString(), "客户档案二", "", false))
            {
                form.Show();
                form.GetType().GetMethod("SearchQuery", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { true });
                Application.DoEvents();
                GridControl grid = (GridControl)form.Controls.Find("grid", true)[0];
                Assert.NotNull(((GridView)grid.MainView).Columns["CusName"]);
                Assert.Equal(Convert.ToInt32(new TALVITOR.DAL.Sys.MenuItem().ExecuteScalar("SELECT COUNT(*) FROM Customer")), grid.Controls.OfType<DataGridView>().Single().RowCount);
            }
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
            return Press(frm, "btnEnter_Click");
        }

        /// <summary>Runs the form's click handler; returns the text of the message box it showed (closed at once), or null.</summary>
        private static string Press(Form frm, string handler)
        {
            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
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
                frm.GetType().GetMethod(handler, flags).Invoke(frm, new object[] { null, EventArgs.Empty });
            }
            return message;
        }
    }
}
