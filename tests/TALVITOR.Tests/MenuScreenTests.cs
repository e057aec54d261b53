using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using TALVITOR.DAL;
using TALVITOR.DAL.BaseItem;
using TALVITOR.DAL.Sys;
using TALVITOR.DAL.User;
using TALVITOR.DBUtility;
using TALVITOR.Entity;
using TALVITOR.Win.AccManager;
using TALVITOR.Win.DBIO;
using TALVITOR.Win.Designer;
using TALVITOR.Win.Sys;
using TALVITOR.Win.User;
using Xunit;
using static TALVITOR.Tests.Members;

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
        public void Grant_EditsAreSavedToTheAccountSetTheyWereMadeIn()
        {
            int id = DalDb.NewUser("g1", "x");
            using (frmGrant f = new frmGrant())
            {
                TreeList tree = Get<TreeList>(f, "tlRoleAndUser");
                tree.FocusedNode = tree.Nodes[1].Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().Single(n => Convert.ToInt32(n.Tag) == id);
                Get<DataTable>(f, "_tblSysGrants").Rows.Find("1101")["read"] = "√";
                // another account set picked with the edit pending; the save is answered Yes
                Get<DevExpress.XtraBars.BarEditItem>(f, "barAccount").EditValue = "[002]其他";
            }
            DataTable menus;
            UserEnum grade;
            new Grant().LoadUserMenuList("001", id, "11", out menus, out grade);
            Assert.Equal(new[] { "1101" }, menus.Rows.Cast<DataRow>().Select(m => m["cmenuid"].ToString()).ToArray());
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
        public void DataRight_SwitchingAwayFromAnAllGrantKeepsTheItemGrants()
        {
            DataItemGrant dal = new DataItemGrant();
            dal.ChangeGrantItemControlFlag("customer", true);
            dal.ChangeGrantItemControlFlag("credit", true);
            int id = DalDb.NewUser("dr2", "x");
            dal.InsertUserDataGrant(id, "credit", "*", true, true);
            dal.InsertUserDataGrant(id, "customer", "01001", true, true);
            try
            {
                using (frmDataGrantAccredit f = new frmDataGrantAccredit(dal, id, "dr2", "credit"))
                {
                    Get<TALVITOR.Win.Forms.CLButtonEdit>(f, "cmbGrants").SelectedIndex = Get<List<string>>(f, "lstGrant").IndexOf("customer");
                    Call(f, "SaveGrantDataItems");
                }
                Assert.Equal(new object[] { "01001" }, dal.LoadUserDataGrantList(id, "customer").Rows.Cast<DataRow>().Select(r => r["enumcodevalue"]).ToArray());
            }
            finally
            {
                dal.ChangeGrantItemControlFlag("customer", false);
                dal.DeleteUserDataGrant(id, "credit");
            }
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

        [Fact]
        public void DBManager_CarriesTheAccountSetOver()
        {
            db.ExecuteNonQuery("DELETE FROM z_log; DELETE FROM USRGAIAPARAM WHERE GRP_CODE='Audit' AND ITEM_CODE='CurtailSJ'");
            using (frmDBManager f = new frmDBManager("account"))
            {
                Call(f, "btnEnter_Click", null, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, f.DialogResult);
            }
            Assert.Equal("usp_Audit", db.ExecuteScalar("select objectname from z_log"));
            Assert.NotNull(db.ExecuteScalar("select VALUE from USRGAIAPARAM where GRP_CODE='Audit' and ITEM_CODE='CurtailSJ'"));
        }

        // The default account set cannot be deleted: without a backup step the refusal keeps the
        // screen open instead of reporting the delete as done.
        [Fact]
        public void DBManager_DeleteOfTheDefaultAccountSetIsRefused()
        {
            using (frmDBManager f = new frmDBManager("delete"))
            {
                f.Show();
                Get<CheckEdit>(f, "chkBackup").Checked = false;
                Call(f, "btnEnter_Click", null, EventArgs.Empty);
                Assert.True(f.Visible);
            }
        }

        [Fact]
        public void Grant_NewUserCopyingANewRoleIsInItAndOpensOnlyItsMenus()
        {
            // The role and the user as frmRoleEditor and frmUser save them; the role's two menus as frmGrant saves them.
            Role role = new Role();
            DataRow r = role.AddRole();
            r["crolecode"] = "05";
            r["crolename"] = "营业员";
            role.UpdateRole();
            UserUpdate users = new UserUpdate();
            DataRow u = users.AddUser();
            u["USERCODE"] = "clerk1";
            u["USERNAME"] = "营业员一";
            u["STATUS"] = 1;
            users.UpdateUser();
            int id = Convert.ToInt32(u["USERID"]);
            users.ChangePassword(id, "c1");
            Grant grant = new Grant();
            grant.UpdateRoleMenuGrant("001", "05", "1101", new List<string> { "read" });
            grant.UpdateRoleMenuGrant("001", "05", "1102", new List<string> { "read" });
            using (frmGrant f = new frmGrant())
            {
                TreeList tree = Get<TreeList>(f, "tlRoleAndUser");
                Assert.Contains(tree.Nodes[0].Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>(), n => "05".Equals(n.Tag));
                tree.FocusedNode = tree.Nodes[1].Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().Single(n => Convert.ToInt32(n.Tag) == id);
                Timer pick = new Timer { Interval = 50 };
                pick.Tick += delegate
                {
                    frmCopyGrant c = Application.OpenForms.OfType<frmCopyGrant>().FirstOrDefault(x => x.Visible);
                    if (c == null) return;
                    pick.Dispose();
                    GridView v = (GridView)Get<GridControl>(c, "grid").MainView;
                    v.FocusedRowHandle = Enumerable.Range(0, v.RowCount).First(i => "05".Equals(v.GetRowCellValue(i, "crolecode")));
                    Get<SimpleButton>(c, "btnEnter").PerformClick();
                };
                pick.Start();
                Call(f, "CopyGrant");
            }
            Assert.Equal("05", grant.LoadUserRoleList(id).Rows[0]["roleCode"]);
            Assert.True(new UserInfo().Verify("clerk1", "c1"));
            DataTable menus;
            UserEnum grade;
            grant.LoadUserMenuList("001", id, "11", out menus, out grade);
            Assert.Equal(new[] { "1101", "1102" }, menus.Rows.Cast<DataRow>().Select(m => m["cmenuid"].ToString()).ToArray());
        }

        [Fact]
        public void Customer_ListFollowsTheCustomerSwitchOfDataRights()
        {
            db.ExecuteNonQuery("IF NOT EXISTS (SELECT 1 FROM Customer WHERE CusCode='02001') INSERT INTO Customer (CusCode, CusName, GroupCode) VALUES ('02001', '零售客户甲', '02')");
            int id = DalDb.NewUser("dr1", "x");
            new DataItemGrant().InsertUserDataGrant(id, "customer", "01001", true, true);
            LoginInformation.IsAdmin = false;
            LoginInformation.LoginUserId = id;
            Func<string[]> list = () =>
            {
                using (TALVITOR.frmCustomer f = new TALVITOR.frmCustomer("2101"))
                {
                    f.Show();
                    Get<RadioGroup>(f, "rgAuditing").EditValue = 2;
                    Call(f, "SearchQuery");
                    DataTable rows = (DataTable)Get<GridControl>(f, "grid").DataSource;
                    return rows.Rows.Cast<DataRow>().Select(r => r["CusCode"].ToString()).ToArray();
                }
            };
            try
            {
                // 客户 unticked in 数据权限控制: every customer
                Assert.Equal(Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM Customer")), list().Length);
                new DataItemGrant().ChangeGrantItemControlFlag("customer", true);
                Assert.Equal(new[] { "01001" }, list());
            }
            finally
            {
                new DataItemGrant().ChangeGrantItemControlFlag("customer", false);
                LoginInformation.IsAdmin = true;
                LoginInformation.LoginUserId = 1;
            }
        }

        [Fact]
        public void Approver_HoldingTheCreditRightIsAcceptedByPassword()
        {
            using (frmDataGrantControl f = new frmDataGrantControl())
            {
                ((DataTable)Get<GridControl>(f, "gridItem").DataSource).Select("cgrantid='credit'")[0]["bcontrol"] = true;
                Call(f, "btnEnter_Click", null, EventArgs.Empty);
            }
            int approver = DalDb.NewUser("ap1", "a1");
            DalDb.NewUser("ap2", "a2");
            new DataItemGrant().InsertUserDataGrant(approver, "credit", "*", true, true);
            // 审批人确认 as menu 1111 opens it
            Func<string, string, DialogResult> confirm = (code, password) =>
            {
                using (frmApproverControl f = new frmApproverControl("超出信用额度，需要审批人确认", "审批控制", "credit"))
                {
                    Assert.Equal(new object[] { "ap1" }, Get<TALVITOR.Win.Forms.CLButtonEdit>(f, "txtApprover").Items.Cast<object>().ToArray());
                    Get<Control>(f, "txtApprover").Text = code;
                    Get<Control>(f, "txtPassword").Text = password;
                    Call(f, "btnEnter_Click", null, EventArgs.Empty);
                    return f.DialogResult;
                }
            };
            Assert.Equal(DialogResult.OK, confirm("ap1", "a1"));
            Assert.NotEqual(DialogResult.OK, confirm("ap2", "a2"));
            Assert.NotEqual(DialogResult.OK, confirm("ap1", "bad"));
        }

        // 流程设计: an item deleted on the canvas is offered for saving when the flow is left, also
        // for a new or copied flow (its property dialog filled in).
        [Theory, InlineData("TrySaveFlow"), InlineData("AddFlow"), InlineData("CopyAndAddFlow")]
        public void DesignerWorkFlow_DeletedItemIsSavedOnLeavingTheFlow(string leave)
        {
            TALVITOR.DAL.Designer.WorkFlow design = new TALVITOR.DAL.Designer.WorkFlow(WorkFlowType.MY_DESKTOP);
            int id = design.AddNewWorkFlow("删除项目", "", 1, 0, "", true);
            design.LoadWorkFlow(id);
            DataRow row = design.TblItem.NewRow();
            row["iflowid"] = id; row["iitemid"] = 1; row["citemsection"] = "F"; row["iitemtype"] = 1;
            row["icox"] = 10; row["icoy"] = 10; row["iwidth"] = 80; row["iheight"] = 2;
            design.TblItem.Rows.Add(row);
            design.UpdateData();
            using (TALVITOR.Win.DesignerWorkFlow.frmDesignerWorkFlow f = new TALVITOR.Win.DesignerWorkFlow.frmDesignerWorkFlow(WorkFlowType.MY_DESKTOP, id))
            {
                Call(f, "LoadFlow");
                TALVITOR.Win.DesignerHost.DesignerPanel canvas = Get<TALVITOR.Win.DesignerHost.DesignerPanel>(f, "dsgFlow");
                canvas.SelectControl(canvas.GetControl("label_1"));
                canvas.RemoveSelectedItem();
                answer.Tick += delegate
                {
                    Form p = Application.OpenForms.OfType<TALVITOR.Win.DesignerWorkFlow.frmWorkFlowProperty>().FirstOrDefault(o => o.Visible);
                    if (p == null) return;
                    Get<Control>(p, "txtFlowName").Text = "新流程";
                    Call(p, "btnEnter_Click", null, EventArgs.Empty);
                };
                Assert.NotEqual(false, Call(f, leave));
            }
            design.LoadWorkFlow(id);
            Assert.Equal(0, design.TblItem.Rows.Count);
        }

        // 流程设计: a picture label or menu button whose image was picked from a file (no library
        // index) keeps the image's bytes in its row, also when its properties are set again.
        [Fact]
        public void DesignerWorkFlow_PictureFromAFileIsSavedWithItsBytes()
        {
            TALVITOR.DAL.Designer.WorkFlow design = new TALVITOR.DAL.Designer.WorkFlow(WorkFlowType.MY_DESKTOP);
            int id = design.AddNewWorkFlow("图片标签", "", 1, 0, "", true);
            byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");
            using (TALVITOR.Win.DesignerWorkFlow.frmDesignerWorkFlow f = new TALVITOR.Win.DesignerWorkFlow.frmDesignerWorkFlow(WorkFlowType.MY_DESKTOP, id))
            {
                Call(f, "LoadFlow");
                answer.Tick += delegate
                {
                    Form p = Application.OpenForms.Cast<Form>().FirstOrDefault(o => o.Visible && o.Name.StartsWith("frmDesigner") && o.Name.EndsWith("Property"));
                    if (p == null) return;
                    Get<PictureEdit>(p, "picImage").Image = TALVITOR.Utility.TypeConvert.BytetoImage(png);
                    Call(p, "btnEnter_Click", null, EventArgs.Empty);
                };
                Call(f, "CreateNewOtherItem");
                Call(f, "dsgFlow_AfterSetItemProperty", Get<TALVITOR.Win.DesignerHost.DesignerPanel>(f, "dsgFlow").GetControl("label_1"), EventArgs.Empty);
                Call(f, "CreateNewMenuItem", "1101", "客户档案");
                Assert.True((bool)Call(f, "SaveFlow"));
            }
            design.LoadWorkFlow(id);
            Assert.All(design.TblItem.Rows.Cast<DataRow>(), r => Assert.IsType<byte[]>(r["pimage"]));
        }
    }
}