using System;
using System.Collections.Generic;
using System.Data;
using TALVITOR.DAL;
using TALVITOR.DAL.BaseItem;
using TALVITOR.DAL.BaseItemChain;
using TALVITOR.DAL.Designer;
using TALVITOR.DAL.Msg;
using TALVITOR.DBUtility;
using Xunit;
using Xunit.Abstractions;

namespace TALVITOR.Tests
{
    [Collection("PubConstant")]
    public class DalProbeTmpTests : IClassFixture<SqlServerFixture>
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        public DalProbeTmpTests(SqlServerFixture server) { server.UsePubConstant(); LoginInformation.IsAdmin = true; LoginInformation.LoginUserCode = "admin";  }
        void Try(string n, Action a) { try { a(); sb.AppendLine(n + ": OK"); } catch (Exception e) { sb.AppendLine(n + ": " + e.GetType().Name + ": " + e.Message + (n=="ref"? e.StackTrace:"")); } }
        [Fact]
        public void Probe()
        {
            Try("ref", () => { var r = new ReferenceBaseItem("Customer"); r.InitRefTablePara(); sb.AppendLine(r.LoadBaseItemData("x", false, false).Rows.Count.ToString()); });
            Try("grid", () => { var g = new GridReportApply(); sb.AppendLine(g.LoadOrderPrintLog("a", "b").Rows.Count.ToString()); });
            Try("gridlog", () => { var g = new GridReportApply(); sb.AppendLine(g.LoadOrderLog("a", "b").Rows.Count.ToString()); });
            Try("smt", () => { var s = new SystemMessageTemplate(); sb.AppendLine(s.LoadTemplateUsers("x").Rows.Count.ToString()); });
            Try("shopmt", () => { var s = new ShopMessageTemplate(); sb.AppendLine(s.LoadTemplateRoles("x").Rows.Count.ToString()); });
            Try("fc", () => { var s = new ForeignCurrency(); sb.AppendLine(s.LoadDataList().Rows.Count.ToString()); });
            Assert.True(false, sb.ToString());
        }
    }
}
