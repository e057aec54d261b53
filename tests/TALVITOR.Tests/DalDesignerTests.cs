using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using TALVITOR.DAL;
using TALVITOR.DAL.Designer;
using TALVITOR.DAL.EA;
using TALVITOR.DAL.Msg;
using TALVITOR.DBUtility;
using TALVITOR.Entity;
using Xunit;

namespace TALVITOR.Tests
{
    /// <summary>
    /// 003 Designer, EA and Msg jobs against the SQL Server stand-in's seeded account database
    /// (account.sql with its parts, db/account.designer.sql among them).
    /// </summary>
    [Collection("PubConstant")]
    public class DalDesignerTests : IClassFixture<SqlServerFixture>
    {
        readonly BaseData _db;
        readonly SqlServerFixture _server;

        public DalDesignerTests(SqlServerFixture server)
        {
            _server = server;
            server.UsePubConstant();
            LoginInformation.LoginUserId = 1;
            LoginInformation.LoginUserShowName = "admin";
            LoginInformation.IsAdmin = true;
            _db = new BaseData();
        }

        [Fact]
        public void Query_DesignIsSavedLoadedAndCopiedWithItsParameters()
        {
            Query q = new Query();
            int id = q.NewQueryId();
            DataRow m = q.TblMain.NewRow();
            m["iqryid"] = id; m["cqryname"] = "q" + id; m["csubid"] = "11";
            q.TblMain.Rows.Add(m);
            q.UpdateQuery();
            q.UpdateParaItems(new List<ParameterInfo> { new ParameterInfo("2", "年度", "2024") });

            // as frmQueryCopy saves: the copy (its procedure writes #temp tables) and its menu, each in its own transaction
            Query copy = new Query();
            TALVITOR.DAL.Sys.MenuItem menu = new TALVITOR.DAL.Sys.MenuItem();
            copy.BeginTran();
            menu.BeginTran();
            int copyId = copy.CopyQuery(id, "copy" + id);
            menu.CreateMyMenu("Q" + id, "copy" + id, true, 5, false, 1);
            copy.CommitTran();
            menu.CommitTran();
            Assert.True(menu.ExistMenuId("Q" + id));
            copy.LoadQuery(copyId);
            Assert.True(copyId > id);
            ParameterInfo p = Assert.Single(copy.LoadQueryParaItems());
            Assert.Equal("年度", p.ItemName);
            Assert.Equal("2024", p.ItemValue);
            Assert.Equal("2", p.ParaType);

            // the designer's instance loads the copy in place of its own query
            q.LoadQuery(copyId);
            Assert.Equal(copyId, Convert.ToInt32(Assert.Single(q.TblMain.Rows.Cast<DataRow>())["iqryid"]));
        }

        [Fact]
        public void QueryApply_DataScopeHoldsForEveryRowColumnFilterGroup()
        {
            _db.ExecuteNonQuery("INSERT INTO Customer (CusCode, CusName, GroupCode) VALUES ('01002', '华北批发', '01')"
                + " INSERT INTO qrydict (iQryId, cQueryName, cSub, cHjCaption, cPrimaryFactTable) VALUES (921, 'cusrows', '39', '客户', 'Customer')"
                + " INSERT INTO qrydict_detail (iqryid, iindex, cfldcode, cqryfield, bselect) VALUES (921, 1, 'CusCode', 'CusCode', 1)"
                + " INSERT INTO qrydict_detail (iqryid, iindex, cfldcode, cqryfield, cgroupby, bvisible) VALUES (921, 2, 'customer', 'CusCode', 'DataGrand', 0)"
                + " INSERT INTO qrydict_detail (iqryid, iindex, cfldcode, cqryfield, cgroupby, cfilter0, cValue2) VALUES (921, 3, 'cusrow', 'CusCode', 'Row', '= ''01002''', '= ''01001''')"
                // the money grant in use: selected columns with short field codes carry no price type
                + " INSERT INTO qrydict_detail (iqryid, iindex, cfldcode, cqryfield, cgroupby, bvisible) VALUES (921, 4, '@MONEY', 'CusCode', 'DataGrand', 0)"
                + " INSERT INTO sys_datagranttype (dmgranttypecode, dmgranttypename, dmisadminsetallow) VALUES ('@MONEY', '金额', 1)");
            DalDb.LogInSeeingOnlyCustomer("qr", "01001");
            try
            {
                QueryApply qa = new QueryApply();
                qa.LoadQuery("cusrows", "39");
                qa.CreateSelectSql(true);
                DataTable t = qa.ExecuteTable(string.Format(qa.SelectSqlString, qa.CreateFilterSql(FilterPart.Both), ""));
                Assert.Equal(new[] { "01001" }, ToArray(t, 0));
            }
            finally
            {
                DalDb.LogOutToAdmin();
            }
        }

        [Fact]
        public void QueryDataAsync_ReturnsRowsInChunksAndTheRestOnCompletion()
        {
            List<int> chunks = new List<int>();
            int rest = -1;
            Exception error = null;
            ManualResetEvent done = new ManualResetEvent(false);
            SynchronizationContext.SetSynchronizationContext(null);
            QueryDataAsync q = new QueryDataAsync(DatabaseType.OperationDB);
            q.SQLString = "select TableName from Sys_AllTables where SortIndex <= 5";
            q.QueryChunkSize = 2;
            q.QueryChunkCompleted += (s, e) => chunks.Add(e.Results.Count);
            q.OnQueryError += (s, e) => error = e.ex;
            q.QueryCompleted += (s, e) => { rest = e.Results.Count; done.Set(); };
            q.StartQueryExecution();

            Assert.True(done.WaitOne(30000));
            Assert.Null(error);
            Assert.Equal(new[] { 2, 2 }, chunks);
            Assert.Equal(1, rest);

            done.Reset();
            q.SQLString = "select nothing from NoSuchTable";
            q.StartQueryExecution();
            Assert.True(done.WaitOne(30000));
            Assert.NotNull(error);

            // a cancelled instance runs again, and a new column name gets a new table
            q.CancelQuery();
            done.Reset();
            q.SQLString = "select TableNameCN from Sys_AllTables where SortIndex <= 5";
            q.StartQueryExecution();
            Assert.True(done.WaitOne(30000));
            Assert.Equal(1, rest);
            Assert.Equal("TableNameCN", q.tblResult.Columns[0].ColumnName);

            // a cancelled run still reading keeps its reader and rows: no next run starts before it ends
            ManualResetEvent chunk = new ManualResetEvent(false);
            q.QueryChunkSize = 1;
            q.QueryChunkCompleted += (s, e) => { chunk.Set(); Thread.Sleep(200); };
            done.Reset();
            q.StartQueryExecution();
            Assert.True(chunk.WaitOne(30000));
            q.CancelQuery();
            Assert.Throws<Exception>(() => q.StartQueryExecution());
            Assert.True(done.WaitOne(30000));
        }

        [Fact]
        public void Voucher_CopiesTheBaseCardAndVoucherApplySelectsItsBody()
        {
            _db.ExecuteNonQuery("SET IDENTITY_INSERT Card ON INSERT INTO Card (CardID, CardType, CardCaption, DetailTable) VALUES (1, 'PO', '采购订单', 'CardItem') SET IDENTITY_INSERT Card OFF"
                + " INSERT INTO CardItem (CardID, ItemCode, ItemName, CardSection, TabIndex, FieldName) VALUES (1, 'Name', '名称', 'B', 1, 'ItemName')"
                + " INSERT INTO CardItem (CardID, ItemCode, ItemName, CardSection, TabIndex, Expression) VALUES (1, 'Twice', '二倍', 'B', 2, 'CardItem.TabIndex*2')");
            int id = new Voucher().AddNewVoucher("PO", "采购订单2", true, false, false, 1, "", 0);

            VoucherApply va = new VoucherApply(new BaseData().Connect);
            va.LoadVoucherItems(va.GetCardCodeByCardName("采购订单2"));
            DataTable t = va.ExecuteTable(va.CreateDetailSelectSql(CardSection.BillView_Tag, false) + " where CardID=" + id + " order by TabIndex");
            Assert.Equal(new[] { "名称", "二倍" }, ToArray(t, 0));
            Assert.Equal(4, Convert.ToInt32(t.Rows[1]["Twice"]));
            Assert.Throws<Exception>(() => new Voucher().DeleteVoucher(1));
        }

        [Fact]
        public void VoucherReport_IsSavedAndLoaded()
        {
            VoucherReport vr = new VoucherReport();
            DataRow m = vr.TblMain.NewRow();
            m["CardCode"] = "PO"; m["RDNAME"] = "采购单";
            vr.TblMain.Rows.Add(m);
            vr.UpdateData();
            long id = Convert.ToInt64(ScalarOf("SELECT MAX(RDID) FROM tblreportdesigner"));
            vr.LoadReport(id);
            DataRow item = vr.TblItem.NewRow();
            item["RDID"] = id; item["Code"] = "F1"; item["ITEMNAME"] = "单号";
            vr.TblItem.Rows.Add(item);
            vr.UpdateData();

            VoucherReport loaded = new VoucherReport();
            loaded.LoadReport(id);
            Assert.Equal("采购单", loaded.TblMain.Rows[0]["RDNAME"]);
            Assert.Equal("单号", loaded.FindItemRow("F1")["ITEMNAME"]);

            // the card's source items: category A1 holds item I1 on this card, category A2 none
            _db.ExecuteNonQuery("INSERT INTO tblvoucherCard (Id, CardCode, ITEMTYPEPARENTID) VALUES (1, 'PO', 7)"
                + " INSERT INTO tblItemType (Code, NAME, ParentId) VALUES ('A1', '颜色', 7)"
                + " INSERT INTO tblItemType (Code, NAME, ParentId) VALUES ('A2', '尺码', 7)"
                + " INSERT INTO tblItemTypeItem (CODE, NAME, ITEMTYPECODE, CardCodes) VALUES ('I1', '红', 'A1', 'PO')");
            loaded.LoadReport(id);
            Assert.Equal("I1", loaded.GetVoucherItemCode("A1", "红"));
        }

        [Fact]
        public void WorkFlowApply_KeepsOneDesktopPerUser()
        {
            WorkFlowApply wa = new WorkFlowApply(WorkFlowType.MY_DESKTOP);
            int id = wa.AddMyWorkFlow(3);
            Assert.True(id > 0);
            Assert.Equal(id, wa.AddMyWorkFlow(3));
            Assert.True(wa.CheckhHadMyDestop(3));
        }

        [Fact]
        public void ExpressPrint_DesignedTemplateIsCopiedAndReadByThePrintSide()
        {
            ExpressPrint ep = new ExpressPrint();
            long id = ep.AddExpressPrintModule("PO", "快递", "EMS面单", "", "", "", 230, 127, 5, 5, 5, 5, "ems.png");
            ep.LoadExpressPrintModule(id);
            DataRow r = ep.TblItem.NewRow();
            r["ExpId"] = id; r["ccarditemcode"] = 1; r["ItemText"] = "[单号]";
            ep.TblItem.Rows.Add(r);
            ep.UpdateData();
            long copy = ep.AddExpressPrintModule("PO", "快递", "EMS面单2", "", "", "", 100, 100, 0, 0, 0, 0, null);
            ep.CopyExpressPrintModule(id, copy);
            Assert.True(id >= 10000);
            Assert.Throws<Exception>(() => ep.DeleteExpressPrintModule(9999));

            ExpressPrintApply pa = new ExpressPrintApply();
            Assert.True(pa.LoadExpressPrintModule("EMS面单2"));
            Assert.Equal(230m, pa.PageWidth);
            Assert.Equal("[单号]", pa.tblReportItem.Rows[0]["itemtext"]);
            Assert.False(pa.LoadExpressPrintModule("none"));
            Assert.False(pa.HadPrintedOrder("快递", "PO1"));
            pa.InsertPrintLog("快递", "PO1", "admin");
            Assert.True(pa.HadPrintedOrder("快递", "PO1"));
        }

        [Fact]
        public void GridReport_IsAddedAndOffersTheItemsOfItsQuery()
        {
            _db.ExecuteNonQuery("INSERT INTO qrydict_detail (iqryid, iindex, cfldcode, ccaption, bselect) VALUES (3, 1, 'cinvcode', '存货编码', 1)");
            GridReport gr = new GridReport();
            long id = gr.AddPrintModule("INV", "存货表", "", "", true, false, false, "", 20, true, "", "");
            gr.LoadReport(id);
            gr.TblMain.Rows[0]["QryId"] = 3;
            gr.UpdateData();

            GridReport loaded = new GridReport();
            loaded.LoadReport(id);
            Assert.Equal("存货表", loaded.TblMain.Rows[0]["RepeortName"]);
            Assert.Equal("cinvcode", loaded.GetVoucherItemCode("存货编码", ""));
        }

        [Fact]
        public void GridReport_CopyGivesTheTargetTheQueriesOfTheSource()
        {
            GridReport gr = new GridReport();
            long source = gr.AddPrintModule("CP", "源", "", "", false, false, false, "", 20, true, "", "");
            long target = gr.AddPrintModule("CP", "目标", "", "", false, false, false, "", 20, true, "", "");
            _db.ExecuteNonQuery("INSERT INTO SysRptQuerys (RTP_ID, RtpName, QryId, QryTitle) VALUES (" + source + ", '源', 3, '存货')");
            gr.CopyPrintModule(source, target);
            Assert.Equal("存货", ScalarOf("SELECT QryTitle FROM SysRptQuerys WHERE RTP_ID=" + target));
            Assert.Equal(1, Convert.ToInt32(ScalarOf("SELECT COUNT(*) FROM SysRptQuerys WHERE RTP_ID=" + source)));
        }

        [Fact]
        public void EAFlow_TakesADesignedFlowFromSubmitToAudit()
        {
            EAFlowDesigner d = new EAFlowDesigner();
            d.LoadFlowTables(0);
            AddRow(d.tbl_Flow, 1, "F1", "采购审批", "", "00000");
            AddRow(d.tbl_Position, 11, 1, 1, "主管", 1);
            AddRow(d.tbl_Position, 12, 1, 2, "经理", 1);
            AddRow(d.tbl_AuditPerson, 21, 1, 11, "u1");
            AddRow(d.tbl_AuditPerson, 22, 1, 12, "u2");
            d.UpdateFlowTables();
            _db.ExecuteNonQuery("INSERT INTO CL_EA_Order_Object (EAOID, EAOValue, EAOType, EAFID) VALUES ('PO', '采购订单', 'Voucher', 1)");

            EAFlow ea = new EAFlow("采购订单");
            int easId = ea.InsertEAStream(1, 0, "PO001", "", "PO001", 10, 100, 0, "u0", "2024-01-02");
            Assert.Throws<Exception>(() => ea.CheckUserHadAuditGrant("PO001", "u2"));
            ea.CheckUserHadAuditGrant("PO001", "u1");
            // the audit marks this document's newest message read, not the same user's message on another one
            ea.CreateMessage(7, 1, "请审批", "", "PO002", "采购订单", easId + 1, "admin", false);
            ea.CreateMessage(7, 1, "请审批", "", "PO001", "采购订单", easId, "admin", false);
            Assert.Equal("40318", ea.AuditEAStream("PO001", "PO001", "u1", "01", "ok", "2024-01-03"));
            Assert.Equal("1,0", Convert.ToInt32(ScalarOf("SELECT isRead FROM tblEAFeedback WHERE ordercode='PO001'")) + "," + Convert.ToInt32(ScalarOf("SELECT isRead FROM tblEAFeedback WHERE ordercode='PO002'")));
            Assert.Equal("40326", ea.AuditEAStream("PO001", "PO001", "u2", "01", "ok", "2024-01-04"));
            Assert.Equal("40326", ea.GetEAStreamStatus("PO001"));
        }

        [Fact]
        public void MessgeHelper_CreatesMessagesFromATemplateAndOnATrigger()
        {
            _db.ExecuteNonQuery("INSERT INTO CL_sys_CLMsgTemplate (citemcode, iitemtype, csql, cmsgformat, Repeatable, AllRows) VALUES ('T1', 0, 'select TableName, TableNameCN from Sys_AllTables where IsVoucherClass=1', '表[TableName]:[TableNameCN]', 1, 1)"
                + " INSERT INTO CL_sys_CLMsgTemplate (citemcode, iitemtype, ctablename, itriggertime, cmsgformat, citemname) VALUES ('T2', 1, 'Sys_Account', " + (int)DataActionEnum.Insert + ", '新账户[AccountName]', '账户')"
                + " INSERT INTO t_user_msg_config (template_code, user_id, is_conditions) VALUES ('T2', 7, '')"
                + " INSERT INTO t_user_msg_config (template_code, user_id, is_conditions) VALUES ('T2', 8, 'select 1 where ''{ItemCode}''=''Sys_Account''')");
            MessgeHelper mh = new MessgeHelper();
            Assert.True(mh.CreateMessage(mh.LoadMessageTemplate(0, 0).Rows[0], 5, ""));
            Assert.Equal(3, mh.LoadMyMessageList(5).Rows.Count);
            Assert.Equal("表Card:表单", ScalarOf("SELECT description FROM CL_sys_CLMessage WHERE receiver='5' AND description LIKE '%Card:%'"));

            MessgeHelper trigger = new MessgeHelper(new BaseData().Connect, "Sys_Account");
            Assert.True(trigger.NeedAutoCreateMessage);
            DataTable acc = _db.ExecuteTable("SELECT * FROM Sys_Account WHERE 1=0");
            acc.Columns.Add("ItemCode");
            DataRow a = acc.NewRow(); a["AccountCode"] = "A1"; a["AccountName"] = "甲"; a["ItemCode"] = "Sys_Account";
            acc.Rows.Add(a);
            trigger.CreateTriggerMessage(acc);
            Assert.Equal("新账户甲", ScalarOf("SELECT description FROM CL_sys_CLMessage WHERE receiver='7'"));
            // a receiver's condition takes the row's ItemCode (a table name) for {ItemCode}
            Assert.Equal("新账户甲", ScalarOf("SELECT description FROM CL_sys_CLMessage WHERE receiver='8'"));
        }

        [Fact]
        public void PhoneMessage_QueuesAndSendsThroughTheHandler()
        {
            PhoneMessage pm = new PhoneMessage();
            Assert.Equal(1, pm.CreateMessage("", "您好", "13800138000"));
            Assert.Equal(0, pm.CreateMessage("", "您好", "13800138000"));
            List<string> sent = new List<string>();
            pm.OnSendMessage += (s, e) => { sent.Add(e.Phone + ":" + e.Content); e.Success = true; };
            pm.LoadMessageToWaitList();

            Assert.True(pm.SendMessageFromWaitList());
            Assert.Equal(new[] { "13800138000:您好" }, sent);
            Assert.Null(ScalarOf("SELECT ID FROM tm_msg"));
            Assert.Equal("成功", ScalarOf("SELECT Status FROM tm_MsgTask_Log WHERE Phone='13800138000'"));

            // a message whose send time is still ahead waits
            pm.CreateMessage(DateTime.Now.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss"), "明天见", "13800138001");
            pm.LoadMessageToWaitList();
            Assert.False(pm.SendMessageFromWaitList());
            Assert.Single(sent);
            _db.ExecuteNonQuery("DELETE FROM tm_msg WHERE Phone='13800138001'");
        }

        // A group's Sql with more columns than the phone fills each member's message; tm_msg may
        // also hold the ExecuteSqlWhenSend column.
        [Fact]
        public void PhoneMessage_GroupMessageIsQueuedForEachMember()
        {
            if (!_db.ExistCol("tm_msg", "ExecuteSqlWhenSend")) _db.ExecuteNonQuery("ALTER TABLE tm_msg ADD ExecuteSqlWhenSend nvarchar(1000) NULL");
            _db.ExecuteNonQuery("INSERT INTO members (MemberID, MemberName, Phone) VALUES ('G1', '张三', '13500135001')");
            PhoneMessage pm = new PhoneMessage();
            pm.AddNewMemberTemplate("老会员", "select MemberName, Phone from members where MemberID = 'G1'", "Phone");
            Assert.Equal(1, pm.BatchCreateGroupMemberMessage("老会员", "", "[MemberName]您好"));
            Assert.Equal("张三您好", ScalarOf("SELECT Content FROM tm_msg WHERE Phone='13500135001'"));
            Assert.Equal(1, pm.CreateMessage("", "再会", "13500135001"));
            _db.ExecuteNonQuery("DELETE FROM tm_msg WHERE Phone='13500135001'");
        }

        [Fact]
        public void PhoneMessage_TriesAFailingMessageThreeTimes()
        {
            PhoneMessage pm = new PhoneMessage();
            pm.CreateMessage("", "再见", "13900139000");
            int calls = 0;
            pm.OnSendMessage += (s, e) => { calls++; e.Success = calls == 5; };
            pm.LoadMessageToWaitList();

            Assert.False(pm.SendMessageFromWaitList());
            Assert.Equal(3, calls);
            Assert.Null(ScalarOf("SELECT ID FROM tm_msg WHERE Phone='13900139000'"));

            // a message that gets through on its second try is logged as sent
            pm.CreateMessage("", "再见", "13700137000");
            pm.LoadMessageToWaitList();
            Assert.True(pm.SendMessageFromWaitList());
            Assert.Equal("成功", ScalarOf("SELECT Status FROM tm_MsgTask_Log WHERE Phone='13700137000'"));

            // a landline can't take a message: it is logged as failed once and not sent again
            pm.CreateMessage("", "再见", "021-12345678");
            pm.LoadMessageToWaitList();
            pm.SendMessageFromWaitList();
            Assert.Null(ScalarOf("SELECT ID FROM tm_msg WHERE Phone='021-12345678'"));
        }

        // A template's Sql takes its LastSendTime for ?; the run keeps the largest ID it sent to.
        [Fact]
        public void PhoneMessage_TemplateSendsOnlyToRowsAfterItsLastValue()
        {
            _db.ExecuteNonQuery("INSERT INTO members (MemberID, MemberName, Phone) VALUES ('M1', 'a', '13600136001'), ('M2', 'b', '13600136002'), ('M3', 'c', '13600136003')");
            PhoneMessage pm = new PhoneMessage();
            pm.AddNewTemplate("新会员", "欢迎", "select MemberID, Phone from members where MemberID > '?'", "Phone", "MemberID", "00:00:00", "23:59:59", 0, false);
            _db.ExecuteNonQuery("UPDATE tm_MsgTemplate SET LastSendTime='M1' WHERE Name='新会员'");
            Assert.Equal(2, pm.CreateMessage());
            Assert.Equal("M3", ScalarOf("SELECT LastSendTime FROM tm_MsgTemplate WHERE Name='新会员'"));
            _db.ExecuteNonQuery("DELETE FROM tm_msg WHERE Content='欢迎'");
        }

        [Fact]
        public void PhoneMessage_AddsTemplates()
        {
            PhoneMessage pm = new PhoneMessage();
            pm.AddNewTemplate("生日", "生日快乐", "select Phone from members", "Phone", "", "08:00", "20:00", 0, true);
            pm.AddNewTemplate("回访", "谢谢", "select Phone from members", "select 1", "Phone", "", "08:00", "20:00", 0, true);
            Assert.Equal("生日快乐", pm.LoadTemplateInfo("生日").Rows[0]["MsgFormat"]);
            Assert.Equal("select 1", pm.LoadTemplateInfo("回访").Rows[0]["SqlWhenSend"]);
        }

        [Fact]
        public void GridReportApply_ListsThePrintLogWithThePrintingUser()
        {
            GridReportApply dal = new GridReportApply();
            Assert.True(dal.InsertPrintLog("销售单", "S01", "admin") > 0);
            DataRow log = dal.LoadOrderPrintLog("销售单", "S01").Rows[0];
            Assert.Equal("系统管理员", log["USERNAME"]);
            Assert.Equal(1, dal.GetPrintCountOfVoucher("销售单", "S01"));
        }

        [Fact]
        public void ShopMessageTemplate_SavesAndLoadsTheReceivingRoles()
        {
            ShopMessageTemplate dal = new ShopMessageTemplate();
            dal.InsertTemplateRole("M1", "R1", "a='x'", "a is x");
            Assert.Equal("a='x'", dal.LoadTemplateRoles("M1").Rows[0]["c_condition"]);
            dal.ClearTemplateRoles("M1");
            Assert.Equal(0, dal.LoadTemplateRoles("M1").Rows.Count);
        }

        // A desktop flow that 流程设计 saves for no user is on every user's desktop.
        [Fact]
        public void WorkFlowApply_ListsTheDesignersDesktopFlowForEveryUser()
        {
            int id = new WorkFlow(WorkFlowType.MY_DESKTOP).AddNewWorkFlow("桌面流程", "", 1, 0, "", true);
            Assert.Contains(id, new WorkFlowApply(WorkFlowType.MY_DESKTOP).LoadWorkFlowList(2, false).Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["FLOW_ID"])));
        }

        // 流程设计's 删除流程 takes the flow itself away, not only its steps.
        [Fact]
        public void WorkFlow_DeleteRemovesTheFlowsMainRow()
        {
            WorkFlow wf = new WorkFlow(WorkFlowType.Normal);
            int id = wf.AddNewWorkFlow("待删流程", "", 1, 0, "", true);
            wf.DeleteWorkFlow(id);
            Assert.Null(ScalarOf("SELECT FlowId FROM FlowMainType WHERE FlowId=" + id));
        }

        // A copy made for the default user id (-1) is saved for no user, as a new flow is.
        [Fact]
        public void WorkFlow_CopyForTheDefaultUserIsListedForEveryDesigner()
        {
            WorkFlow wf = new WorkFlow(WorkFlowType.Normal);
            int id = wf.AddNewWorkFlow("源流程", "", 1, -1, "", false);
            int copy = wf.CopyAndAddNewWorkFlow(id, "复制流程", "", 2, -1, "", false);
            Assert.Contains(copy, wf.LoadWorkFlowListForDesigner(2).Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["iflowid"])));
        }

        // Receivers saved as the template screen saves them reopen with its column names, and the
        // template's message reaches each of them once, however often it is made.
        [Fact]
        public void SystemMessageTemplate_ReceiversGetTheTemplatesMessageOnce()
        {
            _db.ExecuteNonQuery("INSERT INTO C_USER (USERCODE, USERNAME, STATUS) VALUES ('m2', '乙', 1)"
                + " INSERT INTO CL_sys_CLMsgTemplate (citemcode, citemname, iitemtype, igrouptype, csql, cmsgformat) VALUES ('T9', '提醒', 0, 3, 'select 1 AS n', '请盘点')");
            int user2 = Convert.ToInt32(ScalarOf("SELECT USERID FROM C_USER WHERE USERCODE='m2'"));
            SystemMessageTemplate dal = new SystemMessageTemplate();
            dal.InsertTemplateUser("T9", 1, "n=1", "n=1");
            dal.InsertTemplateUser("T9", user2, "", "");
            dal.InsertTemplateRole("T9", "01", "", "");
            DataTable users = dal.LoadTemplateUsers("T9");
            Assert.Equal(new[] { "1:n=1", user2 + ":" }, ToArray(users, 0).Zip(ToArray(users, 1), (u, c) => u + ":" + c).ToArray());
            Assert.Equal("01", dal.LoadTemplateRoles("T9").Rows[0]["crolecode"]);

            MessgeHelper mh = new MessgeHelper();
            DataRow template = mh.LoadMessageTemplate(0, 3).Rows[0];
            Assert.True(mh.CreateMessage(template));
            Assert.False(mh.CreateMessage(template));
            Assert.Equal(new[] { "1", user2.ToString() }, ToArray(_db.ExecuteTable("SELECT receiver FROM CL_sys_CLMessage WHERE description='请盘点' ORDER BY receiver"), 0));
        }

        object ScalarOf(string sql)
        {
            return _db.ExecuteScalar(sql);
        }

        static void AddRow(DataTable t, params object[] values)
        {
            DataRow r = t.NewRow();
            for (int i = 0; i < values.Length; i++)
                r[i] = values[i];
            t.Rows.Add(r);
        }

        static string[] ToArray(DataTable t, int col)
        {
            List<string> l = new List<string>();
            foreach (DataRow r in t.Rows)
                l.Add(Convert.ToString(r[col]));
            return l.ToArray();
        }
    }
}
