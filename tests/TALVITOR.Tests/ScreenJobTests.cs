using System;
using System.Data;
using TALVITOR.DAL;
using TALVITOR.DAL.Designer;
using TALVITOR.DAL.EA;
using TALVITOR.DAL.User;
using TALVITOR.DBUtility;
using TALVITOR.Entity;
using Xunit;

namespace TALVITOR.Tests
{
    /// <summary>
    /// The jobs of 006's flow, query and role screens and of the approval flow design, through the
    /// DAL calls the screens make, with the column names the screens read and write.
    /// </summary>
    [Collection("PubConstant")]
    public class ScreenJobTests : IClassFixture<SqlServerFixture>
    {
        public ScreenJobTests(SqlServerFixture server)
        {
            server.UsePubConstant();
            LoginInformation.AccountCode = "001";
            LoginInformation.LoginUserId = 1;
            LoginInformation.IsAdmin = true;
        }

        [Fact]
        public void DesignedDesktopFlowIsShownOnTheDesktop()
        {
            WorkFlowApply desk = new WorkFlowApply(WorkFlowType.MY_DESKTOP);
            WorkFlow design = new WorkFlow(WorkFlowType.MY_DESKTOP);
            design.LoadWorkFlow(desk.AddMyWorkFlow(1));
            Assert.True(design.LoadUserAllMenuList(1).Select("cmenuid='1101'").Length == 1);
            DataRow row = design.TblItem.NewRow();
            row["iflowid"] = design.TblMain.Rows[0]["iflowid"]; row["iitemid"] = 1; row["citemsection"] = "F"; row["iitemtype"] = 0;
            row["cmenuid"] = "1101"; row["citemcaption"] = "修改密码"; row["icox"] = 40; row["iwidth"] = 85;
            design.TblItem.Rows.Add(row);
            design.TblMain.Rows[0]["cflowname"] = "我的桌面";
            design.UpdateData();

            desk.LoadWorkFlow(Convert.ToInt32(desk.LoadWorkFlowList(1, false).Rows[0]["FLOW_ID"]));
            Assert.Equal("我的桌面", desk.tblMain.Rows[0]["cflowname"]);
            DataRow shown = desk.FindItemRow(1);
            Assert.Equal(new object[] { "1101", "修改密码", 40, 85 }, new[] { shown["cmenuid"], shown["citemcaption"], shown["icox"], shown["iwidth"] });
        }

        private static DataRow Item(Query design, int id, int index, string code, string field, string table)
        {
            DataRow r = design.TblItem.NewRow();
            r["iqryid"] = id; r["iindex"] = index; r["cfldcode"] = code; r["cqryfield"] = field; r["ctblcode"] = table; r["bselect"] = true; r["bvisible"] = true;
            return r;
        }

        [Fact]
        public void ApprovalScopeOfAUserShowsTheUserName()
        {
            EAFlowDesigner d = new EAFlowDesigner();
            d.ExecuteNonQuery("INSERT INTO CL_EA_Order_Object (EAOID, EAOValue, EAOType, EAFID) VALUES ('SO', '销售订单', 'Voucher', 3)"
                + " INSERT INTO CL_EA_Flow_Object_Scope (EAFID, EAFOID, EAFOSEntityClassCode, EAFOSEntityID) VALUES (3, 'SO', 'User', 'admin')");

            Assert.Equal("系统管理员", d.LoadFlowObjectScope("SO", 3).Rows[0]["EntityName"]);
            Assert.Equal("系统管理员", d.GetUserName("admin", false));
        }
    }
}
