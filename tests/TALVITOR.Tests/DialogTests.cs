using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using TALVITOR.DAL;
using TALVITOR.DBUtility;
using TALVITOR.Win.DesignerHost;
using TALVITOR.Win.Forms;
using TALVITOR.Win.FTP;
using TALVITOR.Win.Query;
using TALVITOR.Win.Reference;
using TALVITOR.Win.User;
using Xunit;

namespace TALVITOR.Tests
{
    // The dialogs 006's screens open, driven as a user would under Xvfb, on the stand-in's seeded
    // account set (administrator logged in).
    [Collection("PubConstant")]
    public class DialogTests : IClassFixture<SqlServerFixture>, IDisposable
    {
        private readonly BaseData db;
        private readonly Timer answer = new Timer { Interval = 100 };

        public DialogTests(SqlServerFixture server)
        {
            server.UsePubConstant();
            LoginInformation.AccountCode = "001";
            LoginInformation.LoginUserId = 1;
            LoginInformation.LoginUserCode = "admin";
            LoginInformation.IsAdmin = true;
            db = new BaseData();
            // Message boxes are answered Yes, so a question goes on and an error shows in the
            // asserts instead of waiting for a click.
            answer.Tick += delegate
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
                if (box == null) return;
                box.DialogResult = DialogResult.Yes;
            };
            answer.Start();
            db.ExecuteNonQuery("DELETE FROM Customer; DELETE FROM BDTableColumn WHERE TableCode='Customer'; "
                + "INSERT INTO Customer(CusCode,CusName,Phone) VALUES('C001','东方商行','111'); "
                + "INSERT INTO Customer(CusCode,CusName,Phone) VALUES('C002','南方超市','222'); "
                + "INSERT INTO Customer(CusCode,CusName,Phone) VALUES('C003','北方百货','333'); "
                + "INSERT INTO BDTableColumn(TableCode,ColumName,UserCode,[Order],ColumCaption,Visible,Width) VALUES('Customer','CusCode','',1,'编码',1,90); "
                + "INSERT INTO BDTableColumn(TableCode,ColumName,UserCode,[Order],ColumCaption,Visible,Width) VALUES('Customer','CusName','',2,'名称',1,150); "
                + "INSERT INTO BDTableColumn(TableCode,ColumName,UserCode,[Order],ColumCaption,Visible,Width) VALUES('Customer','Phone','',3,'电话',1,90)");
        }

        public void Dispose()
        {
            answer.Dispose();
        }

        /// <summary>Runs act on the dialog T once it shows and ready says so.</summary>
        private static void When<T>(Action<T> act, Func<T, bool> ready = null) where T : Form
        {
            Timer t = new Timer { Interval = 50 };
            t.Tick += delegate
            {
                T f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible);
                if (f == null || (ready != null && !ready(f))) return;
                t.Dispose();
                act(f);
            };
            t.Start();
        }

        private static T Find<T>(Form f, string name) where T : Control
        {
            return (T)f.Controls.Find(name, true)[0];
        }

        private static GridView View(Form f, string grid)
        {
            return (GridView)Find<GridControl>(f, grid).MainView;
        }

        private static void Click(Form f, string button)
        {
            Find<SimpleButton>(f, button).PerformClick();
        }

        // The find text narrows the list; the focused row's key and display columns come back.
        [Fact]
        public void Reference_ReturnsTheChosenRowFoundByText()
        {
            When<frmReferenceBaseItem>(f =>
            {
                Assert.Equal(1, View(f, "grid").RowCount);
                Click(f, "btnEnter");
            });
            string key = "", name = "", phone = "", none = "";
            Assert.True(ReferenceHelper.RefrenceCodingbyForm("Customer", "%南%", "", ref key, ref name, ref phone, ref none));
            Assert.Equal(new[] { "C002", "南方超市", "222", "" }, new[] { key, name, phone, none });
        }

        // Multi selection under a filter returns the ticked keys.
        [Fact]
        public void Reference_MultiSelectReturnsTheTickedRows()
        {
            When<frmReferenceBaseItem>(f =>
            {
                DataTable rows = (DataTable)Find<GridControl>(f, "grid").DataSource;
                Assert.Equal(2, rows.Rows.Count);
                foreach (DataRow dr in rows.Rows) dr["bselected"] = true;
                Click(f, "btnEnter");
            });
            frmReferenceBaseItem frm = null;
            Assert.Equal(new[] { "C001", "C003" }, ReferenceHelper.RefrenceMultibyForm("Customer", ref frm, "CusCode<>'C002'"));
            Assert.Equal("东方商行,北方百货", frm.GetSelectValueListString("CusName"));
        }

        // Each key field gets its list from the reference whose key it is.
        [Fact]
        public void BetachReference_CollectsAListPerKeyField()
        {
            frmBetachReferenceBaseItem frm = new frmBetachReferenceBaseItem("CusCode", "CusCode", "", "CusCode='C003'");
            When<frmBetachReferenceBaseItem>(f =>
            {
                When<frmReferenceBaseItem>(r => { View(r, "grid").FocusedRowHandle = 1; Click(r, "btnEnter"); });
                Click(f, "btnSelect1");
                When<frmReferenceBaseItem>(r => Click(r, "btnEnter"));
                Click(f, "btnSelect2");
                Click(f, "btnEnter");
            });
            Assert.Equal(DialogResult.OK, frm.ShowDialog());
            Assert.Equal("C002", frm.tblRefBaseItem1.Rows[0][0]);
            Assert.Equal("北方百货", frm.tblRefBaseItem2.Rows[0][1]);
        }

        [Fact]
        public void SelectOption_ReturnsTheChosenIndex()
        {
            frmSelectOption frm = new frmSelectOption("选择引入模式", new List<string> { "覆盖现有数据", "追加到现有数据" });
            When<frmSelectOption>(f =>
            {
                Find<RadioGroup>(f, "rgOption").SelectedIndex = 1;
                Click(f, "btnEnter");
            });
            Assert.Equal(DialogResult.OK, frm.ShowDialog());
            Assert.Equal(1, frm.SelectedIndex);
        }

        /// <summary>Report 901 over Customer: three columns.</summary>
        private void SeedQuery()
        {
            db.ExecuteNonQuery("DELETE FROM qrydict WHERE iQryId=901; DELETE FROM qrydict_detail WHERE iqryid=901; "
                + "INSERT INTO qrydict(iQryId,cQueryName,cSub,cHjCaption,iCommandType,cPrimaryFactTable) VALUES(901,'q901','11','客户查询',1,'Customer'); "
                + "INSERT INTO qrydict_detail(iqryid,iindex,cfldcode,ccaption,bselect,cqryfield,icolpos) VALUES(901,1,'CusCode','编码',1,'CusCode',1); "
                + "INSERT INTO qrydict_detail(iqryid,iindex,cfldcode,ccaption,bselect,cqryfield,icolpos) VALUES(901,2,'CusName','名称',1,'CusName',2); "
                + "INSERT INTO qrydict_detail(iqryid,iindex,cfldcode,ccaption,bselect,cqryfield,icolpos) VALUES(901,3,'Phone','电话',1,'Phone',3)");
        }

        // Hidden, renamed and moved columns are stored, so the report's reload shows them.
        [Fact]
        public void ColumnSettings_StoresVisibilityCaptionAndOrder()
        {
            SeedQuery();
            TALVITOR.DAL.Designer.QueryApply query = new TALVITOR.DAL.Designer.QueryApply();
            query.LoadQuery(901);
            TALVITOR.Win.Designer.frmColumnSettings frm = new TALVITOR.Win.Designer.frmColumnSettings(query.tblColsSetting);
            When<TALVITOR.Win.Designer.frmColumnSettings>(f =>
            {
                GridView view = View(f, "grid");
                view.SetRowCellValue(2, "bvisible", false);
                view.SetRowCellValue(1, "ccaption", "客户");
                view.FocusedRowHandle = 1;
                Click(f, "btnUp");
                Click(f, "btnEnter");
            });
            Assert.Equal(DialogResult.OK, frm.ShowDialog());
            query.CreateSelectSql(true);
            DataRow[] rows = query.tblColsSetting.Select("", "icolpos");
            Assert.Equal("CusName,CusCode,Phone", string.Join(",", rows.Select(r => r["cfldcode"])));
            Assert.Equal("客户", rows[0]["ccaption"]);
            Assert.False((bool)rows[2]["bvisible"]);
        }

        // An item edited in the designer is saved with the report.
        [Fact]
        public void QueryDesigner_SavesAnEditedItem()
        {
            SeedQuery();
            frmQueryDesigner frm = new frmQueryDesigner(901, "");
            When<frmQueryDesigner>(f =>
            {
                GridView view = View(f, "gridItem");
                view.FocusedRowHandle = Enumerable.Range(0, view.RowCount).First(i => (string)view.GetRowCellValue(i, "cfldcode") == "Phone");
                Find<CLButtonEdit>(f, "ccaption").Text = "联系电话";
                Click(f, "btnSaveItem");
                Click(f, "btnEnter");
            });
            Assert.Equal(DialogResult.OK, frm.ShowDialog());
            Assert.Equal("联系电话", db.ExecuteScalar("SELECT ccaption FROM qrydict_detail WHERE iqryid=901 AND cfldcode='Phone'"));
        }

        // Redesigning from the filter reloads the report the caller shares and tells it so.
        [Fact]
        public void QueryFilter_RedesignReloadsTheReport()
        {
            SeedQuery();
            TALVITOR.DAL.Designer.QueryApply query = new TALVITOR.DAL.Designer.QueryApply();
            query.LoadQuery(901);
            frmQueryFilter frm = new frmQueryFilter(query);
            When<frmQueryFilter>(f =>
            {
                When<frmQueryDesigner>(d =>
                {
                    Find<CLButtonEdit>(d, "ccaption").Text = "代码";
                    Click(d, "btnSaveItem");
                    Click(d, "btnEnter");
                });
                Click(f, "btnDesigner");
                Click(f, "btnEnter");
            });
            Assert.Equal(DialogResult.OK, frm.ShowDialog());
            Assert.True(frm.ReDesigner);
            Assert.Equal("代码", query.FindRow("CusCode")["ccaption"]);
        }

        [Fact]
        public void RefSourceTable_ReturnsTheTableFoundByItsCaption()
        {
            frmRefSourceTable frm = new frmRefSourceTable(new TALVITOR.DAL.Designer.Query());
            When<frmRefSourceTable>(f =>
            {
                Find<TextEdit>(f, "txtFind").Text = "角色";
                Assert.Equal(1, View(f, "grid").RowCount);
                Click(f, "btnEnter");
            });
            Assert.Equal(DialogResult.OK, frm.ShowDialog());
            Assert.Equal(new[] { "CL_ROLE", "角色" }, new[] { frm.SelectedTableName, frm.SelectedTableNameCN });
        }

        // The fields of several tables are listed together; the find text narrows them.
        [Fact]
        public void RefSourceField_ReturnsTheFieldChosenAmongTables()
        {
            frmRefSourceField frm = new frmRefSourceField(new TALVITOR.DAL.Designer.Query(), new List<string> { "C_USER", "CL_ROLE" });
            When<frmRefSourceField>(f =>
            {
                Find<TextEdit>(f, "txtFind").Text = "名称";
                View(f, "grid").FocusedRowHandle = 1;
                Click(f, "btnEnter");
            });
            Assert.Equal(DialogResult.OK, frm.ShowDialog());
            Assert.Equal(new[] { "ROLE_NAME", "角色名称" }, new[] { frm.SelectedFieldName, frm.SelectedFieldNameCN });
        }

        // An item without a dialog of its own gets the general one; its changes reach the item.
        [Fact]
        public void DesignerPanel_SetsAnOtherItemsTextAndBounds()
        {
            DesignerPanel panel = new DesignerPanel();
            CLButtonEdit edit = panel.CreateEditText("txt1", true, true, "备注", new Point(10, 10), new Size(120, 20), 0, false, false, false);
            bool after = false;
            panel.AfterSetItemProperty += delegate { after = true; };
            panel.SelectControl(edit);
            When<frmDesignerItemProperty>(f =>
            {
                Find<CLButtonEdit>(f, "txtContent").Text = "说明";
                Find<CLButtonEdit>(f, "txtLeft").Text = "40";
                Find<CLButtonEdit>(f, "txtWidth").Text = "200";
                Click(f, "btnEnter");
            });
            panel.SetItemProperty();
            Assert.True(after);
            Assert.Equal("说明", edit.Text);
            Assert.Equal(new Rectangle(40, 10, 200, 20), edit.Bounds);
        }

        // A picture whose image the user clears is kept as an empty picture.
        [Fact]
        public void OtherItemProperty_PictureWithItsImageClearedIsAccepted()
        {
            CLPictureBox pic = new CLPictureBox { Image = new Bitmap(4, 4) };
            using (frmDesignerOtherItemProperty f = new frmDesignerOtherItemProperty(pic))
            {
                f.Show();
                Click(f, "btnClearImage");
                Click(f, "btnEnter");
                Assert.Equal(DialogResult.OK, f.DialogResult);
            }
            Assert.Null(pic.Image);
        }

        [Fact]
        public void DesignerPanel_NewMenuButtonTakesItsMenuAndCaption()
        {
            When<frmDesignerMenuButtonProperty>(f =>
            {
                Find<CLButtonEdit>(f, "txtCaption").Text = "客户档案";
                Click(f, "btnEnter");
            });
            CLMenuButton button = new DesignerPanel().CreateNewMenuButtonItem("0101", "客户");
            Assert.Equal(new[] { "0101", "客户", "客户档案" }, new[] { button.MenuId, button.MenuName, button.Text });
            Assert.Equal(new Rectangle(50, 50, 85, 58), button.Bounds);
        }

        // A 通用流程 (saved for no user) is offered with the user's own flows; the one picked comes back.
        [Fact]
        public void OpenWorkFlow_ReturnsThePickedCommonFlow()
        {
            TALVITOR.DAL.Designer.WorkFlow flow = new TALVITOR.DAL.Designer.WorkFlow(TALVITOR.Entity.WorkFlowType.Normal);
            int id = flow.AddNewWorkFlow("进货流程" + Environment.TickCount, "", 1, 0, "", true);
            TALVITOR.Win.DesignerWorkFlow.frmOpenWorkFlow frm = new TALVITOR.Win.DesignerWorkFlow.frmOpenWorkFlow(flow);
            When<TALVITOR.Win.DesignerWorkFlow.frmOpenWorkFlow>(f =>
            {
                GridView view = View(f, "grid");
                view.FocusedRowHandle = Enumerable.Range(0, view.RowCount).First(i => Convert.ToInt32(view.GetRowCellValue(i, "iflowid")) == id);
                Click(f, "btnEnter");
            });
            Assert.Equal(DialogResult.OK, frm.ShowDialog());
            Assert.Equal(id, frm.FlowId);
        }

        // The reports chosen for a flow are stored as its Q items; other menus are not offered.
        [Fact]
        public void SelectQueryForFlow_StoresTheChosenReports()
        {
            db.ExecuteNonQuery("DELETE FROM T_Open_Menu_1 WHERE MENU_ID LIKE 'Z7%'; "
                + "INSERT INTO T_Open_Menu_1(MENU_ID,MENU_NAME,MENU_PARENT_ID,MENU_GRADE,SHOW_INDEX,END_FLAG) VALUES('Z7','报表','Z7',0,1,0); "
                + "INSERT INTO T_Open_Menu_1(MENU_ID,MENU_NAME,MENU_PARENT_ID,MENU_GRADE,SHOW_INDEX,END_FLAG,MENU_COMMAND) VALUES('Z701','客户查询','Z7',1,1,1,'TALVITOR.Win.Query.frmBaseQuery(q901,@subid)'); "
                + "INSERT INTO T_Open_Menu_1(MENU_ID,MENU_NAME,MENU_PARENT_ID,MENU_GRADE,SHOW_INDEX,END_FLAG,MENU_COMMAND) VALUES('Z702','参数','Z7',1,2,1,'TALVITOR.Win.Sys.frmSystemSettings()')");
            TALVITOR.DAL.Designer.WorkFlow flow = new TALVITOR.DAL.Designer.WorkFlow(TALVITOR.Entity.WorkFlowType.Normal);
            int id = flow.AddNewWorkFlow("报表流程" + Environment.TickCount, "", 1, 1, "", true);
            TALVITOR.Win.DesignerWorkFlow.frmSelectQueryForFlow frm = new TALVITOR.Win.DesignerWorkFlow.frmSelectQueryForFlow(TALVITOR.Entity.WorkFlowType.Normal, id);
            When<TALVITOR.Win.DesignerWorkFlow.frmSelectQueryForFlow>(f =>
            {
                CLTreeList tree = Find<CLTreeList>(f, "tlMenu");
                Assert.Null(tree.FindNodeByTagValue("Z702"));
                tree.FocusedNode = tree.FindNodeByTagValue("Z701");
                Click(f, "btnInsert");
                Click(f, "btnEnter");
            });
            Assert.Equal(DialogResult.OK, frm.ShowDialog());
            flow.LoadWorkFlow(id);
            DataRow[] items = flow.TblItem.Select("citemsection='Q'");
            Assert.Equal("Z701", Assert.Single(items)["cmenuid"]);
            Assert.Equal("客户查询", items[0]["citemcaption"]);
        }

        [Fact]
        public void Role_DeletesTheChosenRole()
        {
            db.ExecuteNonQuery("DELETE FROM CL_ROLE WHERE ROLE_CODE='r9'; INSERT INTO CL_ROLE(ROLE_CODE,ROLE_NAME) VALUES('r9','临时角色')");
            frmRole frm = new frmRole();
            When<frmRole>(f =>
            {
                GridView view = View(f, "grid");
                view.FocusedRowHandle = Enumerable.Range(0, view.RowCount).First(i => (string)view.GetRowCellValue(i, "ROLE_CODE") == "r9");
                Click(f, "btnDelete");
                Click(f, "btnClose");
            });
            frm.ShowDialog();
            Assert.Null(db.ExecuteScalar("SELECT 1 FROM CL_ROLE WHERE ROLE_CODE='r9'"));
        }

        // 角色编辑 opened on its own saves the role filled in.
        [Fact]
        public void RoleEditor_OnItsOwnAddsTheRole()
        {
            db.ExecuteNonQuery("DELETE FROM CL_ROLE WHERE ROLE_CODE='r8'");
            using (frmRoleEditor f = new frmRoleEditor())
            {
                Find<CLButtonEdit>(f, "crolecode").Text = "r8";
                Find<CLButtonEdit>(f, "crolename").Text = "角色八";
                Members.Call(f, "btnEnter_Click", null, EventArgs.Empty);
            }
            Assert.Equal("角色八", db.ExecuteScalar("SELECT ROLE_NAME FROM CL_ROLE WHERE ROLE_CODE='r8'"));
        }

        [Fact]
        public void User_AddsAUserWithItsPassword()
        {
            db.ExecuteNonQuery("DELETE FROM C_USER WHERE USERCODE='u9'");
            frmUser frm = new frmUser();
            When<frmUser>(f =>
            {
                Click(f, "btnAdd");
                Find<CLButtonEdit>(f, "txtUserCode").Text = "u9";
                Find<CLButtonEdit>(f, "txtUserName").Text = "用户九";
                Find<CLButtonEdit>(f, "txtPassword0").Text = Find<CLButtonEdit>(f, "txtPassword1").Text = "p9";
                Click(f, "btnSave");
                Click(f, "btnClose");
            });
            frm.ShowDialog();
            int id = Convert.ToInt32(db.ExecuteScalar("SELECT USERID FROM C_USER WHERE USERCODE='u9' AND USERNAME='用户九' AND STATUS=1"));
            Assert.True(new TALVITOR.DAL.User.UserInfo().Verify(id, "p9"));
        }
    }

    // The FTP upload queue left when the background upload ends is sent by the progress dialog.
    [Collection("PubConstant")]
    public class FtpQueueDialogTests : IClassFixture<FtpServerFixture>
    {
        private readonly FtpServerFixture server;

        public FtpQueueDialogTests(FtpServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void EndFtpUploadAsync_UploadsTheQueueLeft()
        {
            UseServer();
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "queued");
            FTPHelper helper = new FTPHelper();
            helper.UploadFtpResourceFileAsync(9301, "card", "", file, 0);
            helper.StartFtpUploadAsync(false);
            // a timer pass still running as the uploads end: the dialog waits for it
            System.Threading.Tasks.Task pass = System.Threading.Tasks.Task.Run(() => { lock (helper) System.Threading.Thread.Sleep(1500); });
            System.Threading.Thread.Sleep(200);
            bool shown = false;
            When(f => { shown = pass.IsCompleted; f.Close(); });
            helper.EndFtpUploadAsync();
            Assert.True(shown);
            Assert.Empty(helper.UploadTaskQueue);
            Assert.Equal("queued", File.ReadAllText(Path.Combine(server.Root, "resourcefile", "card", "default", "9301" + Path.GetExtension(file))));
            PubConstant.FTPServer = PubConstant.FTPPassword = string.Empty;
            File.Delete(file);
            File.Delete(Path.Combine(helper.LocalDirectory, "9301" + Path.GetExtension(file)));
        }

        // A resource queued while a timer pass holds the queue is added once the pass is over.
        [Fact]
        public void UploadFtpResourceFileAsync_WaitsForTheTimerPass()
        {
            string file = Path.GetTempFileName();
            FTPHelper helper = new FTPHelper();
            helper.LoadUploadTaskFromFile();
            int before = helper.UploadTaskQueue.Count;
            System.Threading.Tasks.Task queued;
            lock (helper)
            {
                queued = System.Threading.Tasks.Task.Run(() => helper.UploadFtpResourceFileAsync(9302, "card", "", file, 0));
                Assert.False(queued.Wait(2000));
            }
            queued.Wait();
            Assert.Equal(before + 1, helper.UploadTaskQueue.Count);
            File.Delete(file);
            File.Delete(Path.Combine(helper.LocalDirectory, "9302" + Path.GetExtension(file)));
        }

        // The image jobs wait for a timer pass as well, so the pass can't switch their folder midway.
        [Fact]
        public void ResourceJobs_WaitForTheTimerPass()
        {
            UseServer();
            string file = Path.GetTempFileName();
            FTPHelper helper = new FTPHelper();
            System.Threading.Tasks.Task[] jobs;
            lock (helper)
            {
                jobs = new[] {
                    System.Threading.Tasks.Task.Run(() => helper.UploadFtpResourceFile(9303, "card", "", file)),
                    System.Threading.Tasks.Task.Run(() => helper.DownloadFtpResourceFile(9304, "card", "", ".png")),
                    System.Threading.Tasks.Task.Run(() => helper.DeleteFtpResourceFile(9304, "card", "", ".png")) };
                Assert.Equal(-1, System.Threading.Tasks.Task.WaitAny(jobs, 2000));
            }
            System.Threading.Tasks.Task.WaitAll(jobs);
            Assert.True(File.Exists(Path.Combine(server.Root, "resourcefile", "card", "default", "9303" + Path.GetExtension(file))));
            PubConstant.FTPServer = PubConstant.FTPPassword = string.Empty;
            File.Delete(file);
            File.Delete(Path.Combine(helper.LocalDirectory, "9303" + Path.GetExtension(file)));
        }

        private void UseServer()
        {
            PubConstant.FTPServer = "127.0.0.1";
            PubConstant.FTPPort = server.Port;
            PubConstant.FTPUser = FtpServerFixture.User;
            PubConstant.FTPPassword = FtpServerFixture.Password;
        }

        private static void When(Action<Form> act)
        {
            Timer t = new Timer { Interval = 50 };
            t.Tick += delegate
            {
                Form f = Application.OpenForms.OfType<frmFtpUploadByTaskQueue>().FirstOrDefault(x => x.Visible);
                if (f == null || f.Controls.Find("lblMessage", true)[0].Text != "上传完成。") return;
                t.Dispose();
                act(f);
            };
            t.Start();
        }
    }
}
