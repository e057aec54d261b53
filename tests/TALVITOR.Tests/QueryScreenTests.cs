using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using TALVITOR.DAL.Designer;
using TALVITOR.DAL.Sys;
using TALVITOR.DBUtility;
using TALVITOR.Win.Common;
using Xunit;

namespace TALVITOR.Tests
{
    /// <summary>
    /// The designed-report screen (frmBaseQuery) opened by its menu command and run with a filter
    /// condition typed in, as a user does, on a query saved through the designer's DAL.
    /// </summary>
    [Collection("PubConstant")]
    public class QueryScreenTests : IClassFixture<SqlServerFixture>
    {
        public QueryScreenTests(SqlServerFixture server)
        {
            server.UsePubConstant();
            LoginInformation.AccountCode = "001";
            LoginInformation.LoginUserId = 1;
            LoginInformation.IsAdmin = true;
        }

        [Fact]
        public void DesignedReportShowsTheFilteredRowsWithTheirSum()
        {
            Query design = new Query();
            int id = design.NewQueryId();
            DataRow m = design.TblMain.NewRow();
            m["iqryid"] = id; m["cqryname"] = "tables"; m["cqrycaption"] = "数据表"; m["csubid"] = "39"; m["cprimarytable"] = "Sys_AllTables"; m["icommandtype"] = 0;
            design.TblMain.Rows.Add(m);
            Item(design, id, 1, "TableName")["bselect"] = true;
            DataRow sum = Item(design, id, 2, "SortIndex");
            sum["bselect"] = true; sum["bneedsum"] = true; sum["ineedsum"] = 1;
            DataRow filter = Item(design, id, 3, "IsVoucherClass");
            filter["cgroupby"] = "WhereClause"; filter["bfilterbyuser"] = true; filter["busuallyfilter"] = true; filter["cfilter0"] = "=?";
            design.UpdateQuery();

            using (Form f = FunHelper.BuildFormByCommand("3901", "数据表", "TALVITOR.Win.Query.frmBaseQuery(tables,@subid)"))
            {
                f.Show();
                Application.DoEvents();
                f.Controls.Find("IsVoucherClass", true).Single().Text = "1";
                f.GetType().GetMethod("SearchQuery", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { true });
                Application.DoEvents();
                GridControl grid = (GridControl)f.Controls.Find("grid", true)[0];
                Assert.Equal(3, grid.Controls.OfType<DataGridView>().Single().RowCount);
                Assert.Equal("12", ((GridView)grid.MainView).Columns["SortIndex"].SummaryText);
            }
        }

        [Fact]
        public void DesignedReportWithADataScopeAndNoFilterShowsTheGrantedRows()
        {
            Query design = new Query();
            int id = design.NewQueryId();
            DataRow m = design.TblMain.NewRow();
            m["iqryid"] = id; m["cqryname"] = "customers"; m["cqrycaption"] = "客户"; m["csubid"] = "39"; m["cprimarytable"] = "Customer"; m["icommandtype"] = 0;
            design.TblMain.Rows.Add(m);
            Item(design, id, 1, "CusCode")["bselect"] = true;
            DataRow scope = Item(design, id, 2, "customer");
            scope["cqryfield"] = "CusCode"; scope["cgroupby"] = "DataGrand"; scope["bvisible"] = false;
            design.UpdateQuery();
            DalDb.LogInSeeingOnlyCustomer("q1", "01001");
            try
            {
                using (Form f = FunHelper.BuildFormByCommand("3902", "客户", "TALVITOR.Win.Query.frmBaseQuery(customers,@subid)"))
                {
                    f.Show();
                    Application.DoEvents();
                    f.GetType().GetMethod("SearchQuery", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { true });
                    Application.DoEvents();
                    GridControl grid = (GridControl)f.Controls.Find("grid", true)[0];
                    Assert.Equal(1, grid.Controls.OfType<DataGridView>().Single().RowCount);
                }
            }
            finally
            {
                DalDb.LogOutToAdmin();
            }
        }

        private static DataRow Item(Query design, int id, int index, string code)
        {
            DataRow r = design.TblItem.NewRow();
            r["iqryid"] = id; r["iindex"] = index; r["cfldcode"] = code; r["ccaption"] = code; r["cqryfield"] = code; r["idatatype"] = 4; r["bvisible"] = true;
            design.TblItem.Rows.Add(r);
            return r;
        }
    }
}
