using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;
using TALVITOR.DAL;
using TALVITOR.DAL.BaseItem;
using TALVITOR.DAL.Sys;
using TALVITOR.DBUtility;
using TALVITOR.Win.DBIO;
using TALVITOR.Win.Designer;
using TALVITOR.Win.Sys;
using TALVITOR.Win.User;
using Xunit;

namespace TALVITOR.Tests
{
    /// <summary>
    /// The jobs of the screens the seeded menus open, driven on the stand-in's seeded account set
    /// (administrator logged in) under Xvfb; message boxes are answered Yes.
    /// </summary>
    [Collection("PubConstant")]
    public class MenuScreenTests : IClassFixture<SqlServerFixture>, IDisposable
    {
        private readonly BaseData db;
        private readonly Timer answer = new Timer { Interval = 100 };

        public MenuScreenTests(SqlServerFixture server)
        {
            server.UsePubConstant();
            LoginInformation.AccountCode = "001";
            LoginInformation.LoginUserId = 1;
            LoginInformation.IsAdmin = true;
            LoginInformation.LoginDate = DateTime.Today;
            db = new BaseData();
            answer.Tick += delegate
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
                if (box != null) box.DialogResult = DialogResult.Yes;
            };
            answer.Start();
        }

        public void Dispose()
        {
            answer.Dispose();
        }

        private static T Get<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        private static void Call(object o, string name, params object[] args)
        {
            o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null,
                args.Select(a => a == null ? typeof(object) : a.GetType()).ToArray(), null).Invoke(o, args);
        }

        [Fact]
        public void Grant_LoadsTheGrantsWithNothingToSave()
        {
            using (frmGrant f = new frmGrant())
            {
                Assert.Null(Get<DataTable>(f, "_tblSysGrants").GetChanges());
            }
        }

        [Fact]
        public void Grant_StartButtonLiesInItsPanel()
        {
            using (frmGrant f = new frmGrant())
            {
                Control start = Get<Control>(f, "btnStartGrant");
                Assert.True(start.Parent.ClientRectangle.Contains(start.Bounds));
            }
        }

        [Fact]
        public void DataRight_IsSwitchedOnAndGrantedToAUser()
        {
            using (frmDataGrantControl f = new frmDataGrantControl())
            {
                DataRow r = ((DataTable)Get<GridControl>(f, "gridItem").DataSource).Select("cgrantid='customer'")[0];
                Assert.Equal("客户", r["cgrantname"]);
                r["bcontrol"] = true;
                Call(f, "btnEnter_Click", null, EventArgs.Empty);
            }
            DataItemGrant dal = new DataItemGrant();
            using (frmDataGrantAccredit f = new frmDataGrantAccredit(dal, 7, "u7", "customer"))
            {
                DevExpress.XtraTreeList.Nodes.TreeListNode n = Get<TreeList>(f, "tlGrantData").Nodes[0];
                Assert.Equal("[01001]华东批发", n.GetDisplayText(0));
                n.SetValue("bread", true);
                Call(f, "SaveGrantDataItems");
            }
            Assert.Equal("01001", dal.LoadUserDataGrantList(7, "customer").Rows[0]["enumcodevalue"]);
        }

        [Fact]
        public void ExportData_OffersTheGroupsAndBaseTablesForThisMonth()
        {
            using (frmExportData f = new frmExportData())
            {
                Assert.Equal(DateTime.Today.ToString("yyyy-MM-01"), Get<Control>(f, "txtStartDate").Text);
                Assert.Equal("供应链业务数据", ((DataTable)Get<GridControl>(f, "gridOP").DataSource).Rows[0]["copstyle"]);
                Assert.Equal("Customer", ((DataTable)Get<GridControl>(f, "gridBase").DataSource).Rows[0]["ctblname"]);
            }
        }

        [Fact]
        public void MenuEdit_CreatesADirectoryUnderTheProposedCode()
        {
            using (frmMenuEdit f = new frmMenuEdit("11"))
            {
                Get<Control>(f, "cmenuname").Text = "报表";
                Call(f, "btnEnter_Click", null, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, f.DialogResult);
                Assert.Equal("报表", db.ExecuteScalar("select MENU_NAME from T_Open_Menu_1 where MENU_ID='" + f.MenuId + "'"));
            }
        }

        [Fact]
        public void VoucherType_ShowsAndSavesItsFlags()
        {
            using (frmVoucherType f = new frmVoucherType())
            {
                Assert.True(Get<CheckEdit>(f, "ballowreddata").Checked);
                Get<CheckEdit>(f, "balloweditimage").Checked = true;
                Call(f, "SaveVoucherType");
            }
            Assert.Equal(true, db.ExecuteScalar("select bAllowchangeimage from vDesVoucherType where cVoucherName='SaleOut'"));
        }

        [Fact]
        public void Customer_AddedOnTheEditFormIsInUse()
        {
            using (frmCustomerEdit f = new frmCustomerEdit(new Customer(), "2101"))
            {
                f.AddItem("02");
                f.Controls.Find("CusName", true)[0].Text = "零售一号";
                Call(f, "SaveItem");
            }
            Assert.Equal(false, db.ExecuteScalar("select bstopflag from Customer where CusName='零售一号'"));
        }
    }
}
