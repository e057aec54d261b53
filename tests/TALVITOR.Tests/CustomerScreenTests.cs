using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using TALVITOR.DAL;
using TALVITOR.DBUtility;
using TALVITOR.Win.Forms;
using TALVITOR.Win.Reference;
using Xunit;
using static TALVITOR.Tests.Members;

namespace TALVITOR.Tests
{
    /// <summary>
    /// The jobs of the customer screens (客户管理) on the stand-in's seeded account set, with the
    /// administrator logged in; a dialog the screen opens is filled in by the test, message boxes
    /// are answered Yes.
    /// </summary>
    [Collection("PubConstant")]
    public class CustomerScreenTests : IClassFixture<SqlServerFixture>, IDisposable
    {
        private readonly BaseData db;
        private readonly Timer answer = new Timer { Interval = 100 };
        private string dialogName;
        private Action<Form> fillDialog;
        private string message;
        // 客户档案 and its twin 客户档案(简), which share the list jobs.
        private static readonly Func<Form>[] CustomerLists = { () => new frmCustomer("2101"), () => new frmCustomerSmp("2102") };

        public CustomerScreenTests(SqlServerFixture server)
        {
            server.UsePubConstant();
            LoginInformation.AccountCode = "001";
            LoginInformation.LoginUserId = 1;
            LoginInformation.IsAdmin = true;
            LoginInformation.LoginUserCode = "admin";
            LoginInformation.LoginDate = DateTime.Today;
            db = new BaseData();
            answer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                {
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        message = message ?? (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                        f.DialogResult = DialogResult.Yes;
                    }
                    else if (f.GetType().Name == dialogName)
                    {
                        dialogName = null;
                        try { fillDialog(f); }
                        catch { f.DialogResult = DialogResult.Cancel; }
                    }
                }
            };
            answer.Start();
        }

        public void Dispose()
        {
            answer.Dispose();
        }

        private void OnDialog(string name, Action<Form> fill)
        {
            dialogName = name;
            fillDialog = fill;
        }

        private static DataTable Rows(Form f)
        {
            return (DataTable)Get<GridControl>(f, "grid").DataSource;
        }

        [Fact]
        public void CustomerSmp_RefusesAnEmptyNameThenAddsAnUnauditedCustomerOfTheFocusedClass()
        {
            using (frmCustomerSmp f = new frmCustomerSmp("2102"))
            {
                f.Show();
                TreeList tl = Get<TreeList>(f, "tlView");
                tl.FocusedNode = tl.Nodes[0].Nodes.Cast<TreeListNode>().Single(n => n.Tag.ToString() == "02");
                Call(f, "AddItem");
                Control name = f.Controls.Find("CusName", true)[0];
                Assert.False((bool)Call(f, "SaveItem"));
                name.Text = "零售二号";
                Assert.True((bool)Call(f, "SaveItem"));
            }
            DataRow r = db.ExecuteTable("select GroupCode, iauditing from Customer where CusName='零售二号'").Rows[0];
            Assert.Equal(new object[] { "02", 0 }, r.ItemArray);
        }

        [Fact]
        public void CustomerSmp_FindsByCodeOrName()
        {
            using (frmCustomerSmp f = new frmCustomerSmp("2102"))
            {
                f.Show();
                Get<Control>(f, "txtFindChar").Text = "华东";
                Call(f, "SearchQuery", true);
                Assert.Equal("01001", Rows(f).Rows.Cast<DataRow>().Single()["CusCode"]);
            }
        }

        [Fact]
        public void Customer_FilterNarrowsTheListByName()
        {
            db.ExecuteNonQuery("insert into Customer (CusCode, CusName, GroupCode, iauditing, bstopflag) values ('01002', N'华南批发', '01', 1, 0)");
            db.ExecuteNonQuery("insert into Customer (CusCode, CusName, GroupCode, iauditing, bstopflag) values ('01003', N'华北批发', '01', 1, 0)");
            using (frmCustomer f = new frmCustomer("2101"))
            {
                f.Show();
                OnDialog("frmQueryFilter", d =>
                {
                    d.Controls.Find("CusName", true)[0].Text = "华南";
                    Call(d, "btnEnter_Click", null, EventArgs.Empty);
                });
                Call(f, "SearchQueryAdvance");
                Assert.Equal("01002", Rows(f).Rows.Cast<DataRow>().Single()["CusCode"]);
            }
        }

        [Fact]
        public void Customer_NonAdminSeesOnlyTheCustomersOfTheGrantedClass()
        {
            db.ExecuteNonQuery("insert into Customer (CusCode, CusName, GroupCode, iauditing, bstopflag) values ('01101', N'批发三号', '01', 1, 0)");
            db.ExecuteNonQuery("insert into Customer (CusCode, CusName, GroupCode, iauditing, bstopflag) values ('02101', N'零售三号', '02', 1, 0)");
            // the query's data-grant item limits the list by class; data rights are in use once a department grant type exists
            db.ExecuteNonQuery("insert into sys_datagranttype (dmgranttypecode, dmgranttypename, dmisadminsetallow, refcode, dmdatatableidfield) values ('cusclass', N'客户分类', 1, 'customerclass', 'cuscode')");
            db.ExecuteNonQuery("insert into sys_datagranttype (dmgranttypecode, dmgranttypename, refcode) values ('dept', N'部门', 'Department')");
            db.ExecuteNonQuery("insert into qrydict_detail (iqryid, iindex, cfldcode, ccaption, cqryfield, ctblcode, cgroupby) values (801, 6, 'cusclass', N'客户分类', 'GroupCode', 'Customer', 'DataGrand')");
            int user = DalDb.NewUser("c21", "x");
            db.ExecuteNonQuery("insert into sys_usergrant (userid, granttypecode, enumcodevalue) values (" + user + ", 'cusclass', '02')");
            LoginInformation.IsAdmin = false;
            LoginInformation.LoginUserId = user;
            try
            {
                foreach (Func<Form> open in CustomerLists)
                {
                    using (Form f = open())
                    {
                        f.Show();
                        DataRow[] rows = Rows(f).Select();
                        Assert.Contains(rows, r => (string)r["CusCode"] == "02101");
                        Assert.All(rows, r => Assert.Equal("02", r["GroupCode"]));
                    }
                }
            }
            finally
            {
                db.ExecuteNonQuery("delete from qrydict_detail where iqryid=801 and iindex=6");
                db.ExecuteNonQuery("delete from sys_datagranttype where dmgranttypecode in ('cusclass', 'dept')");
                LoginInformation.IsAdmin = true;
                LoginInformation.LoginUserId = 1;
            }
        }

        [Fact]
        public void Customer_NonAdminWithoutPrintGrantHasNoPrintOrExport()
        {
            db.ExecuteNonQuery("insert into sys_datagranttype (dmgranttypecode, dmgranttypename, dmisadminsetallow) values ('print', N'打印', 1)");
            LoginInformation.IsAdmin = false;
            LoginInformation.LoginUserId = DalDb.NewUser("c22", "x");
            try
            {
                foreach (Func<Form> open in CustomerLists)
                {
                    using (Form f = open())
                    {
                        f.Show();
                        Assert.Equal(BarItemVisibility.Never, Get<BarItem>(f, "barPrint").Visibility);
                        Assert.False(Get<BarItem>(f, "barExport").Enabled);
                    }
                }
            }
            finally
            {
                db.ExecuteNonQuery("delete from sys_datagranttype where dmgranttypecode='print'");
                LoginInformation.IsAdmin = true;
                LoginInformation.LoginUserId = 1;
            }
        }

        // 批量更改 of a joined sub-table's mnemonic over all rows reads and matches that table's rows on its join key.
        [Fact]
        public void Customer_BatchUpdateOfASubTableMnemonicMatchesItsJoinKey()
        {
            db.ExecuteNonQuery("create table CusExt (ExtCode nvarchar(50) not null primary key, ccusname nvarchar(100), ccussmpname nvarchar(20))");
            db.ExecuteNonQuery("insert into CusExt values ('01001', N'华东批发', '')");
            db.ExecuteNonQuery("insert into qrydict_table (iQryId, iOrder, cFieldName, cJoinType, cJoinTable, cJoinColumn1, cJoinColumn2) values (801, 1, 'Customer', 'left join', 'CusExt', 'CusCode', 'ExtCode')");
            db.ExecuteNonQuery("insert into qrydict_detail (iqryid, iindex, cfldcode, ccaption, cqryfield, ctblcode) values (801, 7, 'ccussmpname', N'助记码', 'ccussmpname', 'CusExt')");
            try
            {
                foreach (Func<Form> open in CustomerLists)
                {
                    using (Form f = open())
                    {
                        f.Show();
                        db.ExecuteNonQuery("update CusExt set ccussmpname=''");
                        Call(f, "BatchUpdateItem", 0, "ccussmpname", 0, null, "", "", true, "ccusname");
                        Assert.Equal("HDPF", db.ExecuteScalar("select ccussmpname from CusExt"));
                    }
                }
            }
            finally
            {
                db.ExecuteNonQuery("delete from qrydict_table where iQryId=801; delete from qrydict_detail where iqryid=801 and iindex=7");
            }
        }

        [Fact]
        public void ClassPickList_ListsTheClassesAndReturnsThePickedOne()
        {
            using (frmReferenceBaseItem f = new frmReferenceBaseItem("customerclass", string.Empty))
            {
                f.Show();
                GridView gv = (GridView)Get<GridControl>(f, "grid").MainView;
                Assert.Equal(2, gv.RowCount);
                gv.FocusedRowHandle = 1;
                Call(f, "btnEnter_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "02", "零售客户" }, new[] { f.SelectedValueOfPrimary, f.SelectedValueOfDisp1 });
            }
        }

        [Fact]
        public void CustomerPrice_BatchAddRelatesEachPickedCustomerToEachPickedItem()
        {
            using (frmCustomerPrice f = new frmCustomerPrice("2105"))
            {
                f.Show();
                OnDialog("frmBetachReferenceBaseItem", d =>
                {
                    ((frmBetachReferenceBaseItem)d).tblRefBaseItem1.Rows.Add("01001", "华东批发");
                    ((frmBetachReferenceBaseItem)d).tblRefBaseItem2.Rows.Add("001", "矿泉水");
                    ((frmBetachReferenceBaseItem)d).tblRefBaseItem2.Rows.Add("002", "绿茶");
                    Call(d, "btnEnter_Click", null, EventArgs.Empty);
                });
                Call(f, "BetachAddRows");
                Assert.Equal(new[] { "01001|001", "01001|002" },
                    Rows(f).Rows.Cast<DataRow>().Select(r => r["CusCode"] + "|" + r["InvCode"]).ToArray());
            }
        }

        [Fact]
        public void CustomerPrice_SavesAKeyTypedIntoTheNewItemRow()
        {
            using (frmCustomerPrice f = new frmCustomerPrice("2105"))
            {
                f.Show();
                GridControl grid = Get<GridControl>(f, "grid");
                GridView gv = (GridView)grid.MainView;
                Application.DoEvents();
                Call(grid.Controls.OfType<DataGridView>().Single(), "OnCellMouseDown", new DataGridViewCellMouseEventArgs(0, 0, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)));
                gv.FocusedColumn = gv.Columns["CusCode"];
                Call(grid.Controls.OfType<DataGridView>().Single(), "OnKeyPress", new KeyPressEventArgs('0'));
                grid.Controls.OfType<DevExpress.XtraEditors.BaseEdit>().Single(c => c.Visible).Text = "01001";
                gv.FocusedColumn = gv.Columns["InvCode"];
                gv.SetFocusedValue("002");
                gv.SetRowCellValue(gv.FocusedRowHandle, "Price", 3.5m);
                Assert.True((bool)Call(f, "SaveItem"));
            }
            Assert.Equal(3.5m, Convert.ToDecimal(db.ExecuteScalar("select Price from CusInvPrice where CusCode='01001' and InvCode='002'")));
        }

        [Fact]
        public void CustomerPrice_BatchAdjustmentAddsRateAndAmountToThePricesAndSaves()
        {
            db.ExecuteNonQuery("insert into CusInvPrice (CusCode, InvCode, PriceType, InvUnit, SDate, EDate, Price) values ('09001', '001', 2, '', '2026-01-01', '2099-12-31', 1)");
            db.ExecuteNonQuery("insert into CusInvPrice (CusCode, InvCode, PriceType, InvUnit, SDate, EDate, Price) values ('09001', '002', 2, '', '2026-01-01', '2099-12-31', 2)");
            db.ExecuteNonQuery("insert into CusInvPrice (CusCode, InvCode, PriceType, InvUnit, SDate, EDate, Price) values ('09001', '003', 2, '', '2026-01-01', '2099-12-31', 3)");
            using (frmCustomerPrice f = new frmCustomerPrice("2105"))
            {
                f.Show();
                Get<CLRadioGroup>(f, "rbMode").SelectedIndex = 1;
                // a row deleted before the adjustment is left out of it
                Rows(f).Select("CusCode='09001' and InvCode='003'")[0].Delete();
                OnDialog("frmBatchAdjustment", d =>
                {
                    Get<CLButtonEdit>(d, "cmbBasePrice").SelectedIndex = 1;
                    Get<CLButtonEdit>(d, "cmbTargetPrice").SelectedIndex = 0;
                    Get<CLButtonEdit>(d, "dRate").Text = "10";
                    Get<CLButtonEdit>(d, "dSum").Text = "5";
                    Call(d, "btnEnter_Click", null, EventArgs.Empty);
                });
                Call(f, "BetachAdjsutmentPrice");
                // a table with a date stamp column gets the stamp on the rows it saves
                Rows(f).Columns.Add("ddate", typeof(DateTime));
                Assert.True((bool)Call(f, "SaveItem"));
                Assert.All(Rows(f).Select("CusCode='09001'"), r => Assert.IsType<DateTime>(r["ddate"]));
            }
            Assert.Equal("6.10,7.20", string.Join(",", db.ExecuteTable("select Price from CusInvPrice where CusCode='09001' order by InvCode")
                .Rows.Cast<DataRow>().Select(r => Convert.ToDecimal(r[0]).ToString("0.00"))));
        }

        [Fact]
        public void CustomerPrice_RefusesAnEditedRowThatRepeatsASavedPair()
        {
            db.ExecuteNonQuery("insert into CusInvPrice (CusCode, InvCode, PriceType, InvUnit, SDate, EDate, Price) values ('09002', '001', 2, '', '2026-01-01', '2099-12-31', 1)");
            db.ExecuteNonQuery("insert into CusInvPrice (CusCode, InvCode, PriceType, InvUnit, SDate, EDate, Price) values ('09002', '002', 2, '', '2026-01-01', '2099-12-31', 2)");
            using (frmCustomerPrice f = new frmCustomerPrice("2105"))
            {
                f.Show();
                Get<CLRadioGroup>(f, "rbMode").SelectedIndex = 1;
                GridView gv = (GridView)Get<GridControl>(f, "grid").MainView;
                int row = Enumerable.Range(0, gv.RowCount).Single(i => gv.GetRowCellDisplayText(i, "CusCode") == "09002" && gv.GetRowCellDisplayText(i, "InvCode") == "002");
                gv.SetRowCellValue(row, "InvCode", "001");
                Assert.False((bool)Call(f, "SaveItem"));
            }
            Assert.Contains("行条目已经存在", message);
            Assert.Equal(2, Convert.ToInt32(db.ExecuteScalar("select count(*) from CusInvPrice where CusCode='09002'")));
        }

        [Fact]
        public void CustomerPrice_StaysOnTheNodeWithTheEditsWhenTheSaveIsRefused()
        {
            db.ExecuteNonQuery("insert into CusInvPrice (CusCode, InvCode, PriceType, InvUnit, SDate, EDate, Price) values ('09003', '001', 2, '', '2026-01-01', '2099-12-31', 1)");
            db.ExecuteNonQuery("insert into CusInvPrice (CusCode, InvCode, PriceType, InvUnit, SDate, EDate, Price) values ('09003', '002', 2, '', '2026-01-01', '2099-12-31', 2)");
            using (frmCustomerPrice f = new frmCustomerPrice("2105"))
            {
                f.Show();
                Get<CLRadioGroup>(f, "rbMode").SelectedIndex = 1;
                TreeList tl = Get<TreeList>(f, "tlParent");
                TreeListNode first = tl.AppendNode(null, null);
                tl.AppendNode(null, null);
                GridView gv = (GridView)Get<GridControl>(f, "grid").MainView;
                int row = Enumerable.Range(0, gv.RowCount).Single(i => gv.GetRowCellDisplayText(i, "CusCode") == "09003" && gv.GetRowCellDisplayText(i, "InvCode") == "002");
                gv.SetRowCellValue(row, "InvCode", "001");
                tl.FocusedNode = tl.Nodes[1];
                Assert.Same(first, tl.FocusedNode);
                Assert.NotNull(Rows(f).GetChanges());
            }
            Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar("select count(*) from CusInvPrice where CusCode='09003' and InvCode='002'")));
        }
    }
}
