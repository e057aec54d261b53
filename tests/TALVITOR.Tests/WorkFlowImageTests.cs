using System.Data;
using System.Linq;
using System.Windows.Forms;
using TALVITOR.DAL.Designer;
using TALVITOR.DAL.Sys;
using TALVITOR.DAL.User;
using TALVITOR.DBUtility;
using TALVITOR.Entity;
using TALVITOR.Utility;
using TALVITOR.Win.Designer;
using Xunit;

namespace TALVITOR.Tests
{
    /// <summary>
    /// The pictures of the flow designer (WorkFlow) and the desktop (WorkFlowApply): library images,
    /// FTP images and menu icon names, as the screens fetch them.
    /// </summary>
    [Collection("PubConstant")]
    public class WorkFlowImageTests : IClassFixture<SqlServerFixture>
    {
        private static readonly byte[] Png = System.Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

        public WorkFlowImageTests(SqlServerFixture server)
        {
            server.UsePubConstant();
            LoginInformation.AccountCode = "001";
            LoginInformation.LoginUserId = 1;
            LoginInformation.IsAdmin = true;
        }

        // An image added to the library is found in its screen (opened on its index, as the item
        // dialogs do) and fetched by that index on the designer and on the desktop.
        [Fact]
        public void LibraryImageIsPickedAndShownByDesignerAndDesktop()
        {
            int id = new ImageResource("card").CreateImage("logo", "star", Png, ".png", "");
            // The screen reports its faults in message boxes; these are closed so the assert fails.
            Timer closer = new Timer { Interval = 200 };
            closer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                    if (open.GetType().Name == "MessageBoxForm") { open.Close(); break; }
            };
            closer.Start();
            int other = new ImageResource("card").CreateImage("other", "moon", Png, ".png", "");
            using (frmImageResource frm = new frmImageResource("card", id, false))
            {
                Assert.Equal(id, frm.SelectedImageIndex);
                // a picture added to another existing class shows that class's list
                Members.Call(frm, "AddImage", "other", "sun", ".png", Png);
                Assert.Equal("other", Members.Get<Control>(frm, "cmbClass").Text);
                Assert.Equal(new[] { "moon", "sun" }, Members.Get<DevExpress.XtraEditors.ListBoxControl>(frm, "lstImage").Items.Cast<string>());
            }
            closer.Dispose();
            Assert.Equal(Png, new WorkFlow(WorkFlowType.MY_DESKTOP).GetOrderImage(id));
            Assert.Equal(Png, new WorkFlowApply(WorkFlowType.MY_DESKTOP).GetOrderImage(id));
        }

        // A menu button takes the menu's icon name; a menu without one gets "default".
        [Fact]
        public void MenuButtonTakesTheMenusIconName()
        {
            new Grant().ExecuteNonQuery("UPDATE T_Open_Menu_1 SET MENU_ICON='common_fun' WHERE MENU_ID='1104'");
            Assert.Equal("common_fun", new WorkFlow(WorkFlowType.MY_DESKTOP).GetMenuImageName("1104"));
            Assert.Equal("default", new WorkFlowApply(WorkFlowType.MY_DESKTOP).GetMenuImageName("1101"));
        }
    }
}
