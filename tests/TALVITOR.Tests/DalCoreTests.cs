using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using TALVITOR.DAL;
using TALVITOR.DAL.Sys;
using TALVITOR.DAL.User;
using TALVITOR.DBUtility;
using TALVITOR.Entity;
using Xunit;

namespace TALVITOR.Tests
{
    /// <summary>
    /// Points the operation and system databases at the stand-in's seeded fgbssBase and
    /// TALVITOR_SYS (administrator admin/admin, account set 001).
    /// </summary>
    internal static class DalDb
    {
        public static void Use(SqlServerFixture server)
        {
            server.UsePubConstant();
            LoginInformation.AccountCode = "001";
            LoginInformation.IsAdmin = false;
            LoginInformation.IsShop = false;
            // A test module Z1: Z101 (operations 仅浏览, 修改) and Z102, in both catalogs.
            new BaseData().ExecuteNonQuery("IF NOT EXISTS (SELECT 1 FROM T_Open_Menu_1 WHERE MENU_ID='Z1') BEGIN "
                + "INSERT INTO T_Open_Menu_1(MENU_ID,MENU_NAME,MENU_PARENT_ID,MENU_GRADE,SHOW_INDEX,END_FLAG) VALUES('Z1','测试','Z1',0,1,0) "
                + "INSERT INTO T_Open_Menu_1(MENU_ID,MENU_NAME,MENU_PARENT_ID,MENU_GRADE,SHOW_INDEX,END_FLAG) VALUES('Z101','单据','Z1',1,1,1) "
                + "INSERT INTO T_Open_Menu_1(MENU_ID,MENU_NAME,MENU_PARENT_ID,MENU_GRADE,SHOW_INDEX,END_FLAG) VALUES('Z102','报表','Z1',1,2,1) "
                + "INSERT INTO T_Open_Menu_1_Grant(MENU_ID,OPERATE) VALUES('Z101','仅浏览') "
                + "INSERT INTO T_Open_Menu_1_Grant(MENU_ID,OPERATE) VALUES('Z101','修改') "
                + "INSERT INTO TALVITOR_SYS.dbo.CMENUDATA(MENUID,MENUNAME,MENUNAMECAPTION,SUBID,MENUTYPE,OPERATE) SELECT MENUID,MENUNAME,MENUNAMECAPTION,SUBID,MENUTYPE,OPERATE FROM CMENUDATA WHERE MENUID='Z101' END");
        }

        /// <summary>A new user with a password.</summary>
        public static int NewUser(string code, string password)
        {
            BaseData db = new BaseData();
            db.ExecuteNonQuery("insert into C_USER(USERCODE,USERNAME) values('" + code + "','" + code + " name')");
            int id = Convert.ToInt32(db.ExecuteScalar("select USERID from C_USER where USERCODE='" + code + "'"));
            new UserInfo().ChangePassword(id, password);
            return id;
        }

        /// <summary>Logs in a new non-admin user whose customer data right holds only the one customer.</summary>
        public static void LogInSeeingOnlyCustomer(string userCode, string cusCode)
        {
            int user = NewUser(userCode, "x");
            TALVITOR.DAL.Sys.DataItemGrant grants = new TALVITOR.DAL.Sys.DataItemGrant();
            grants.InsertUserDataGrant(user, "customer", cusCode, true, true);
            grants.ChangeGrantItemControlFlag("customer", true);
            // data rights are in use once a department grant type exists
            grants.ExecuteNonQuery("INSERT INTO sys_datagranttype (dmgranttypecode, dmgranttypename, refcode) VALUES ('dept', '部门', 'Department')");
            LoginInformation.IsAdmin = false;
            LoginInformation.LoginUserId = user;
        }

        /// <summary>Undoes LogInSeeingOnlyCustomer: data rights off again and the administrator logged in.</summary>
        public static void LogOutToAdmin()
        {
            TALVITOR.DAL.Sys.DataItemGrant grants = new TALVITOR.DAL.Sys.DataItemGrant();
            grants.ChangeGrantItemControlFlag("customer", false);
            grants.ExecuteNonQuery("DELETE FROM sys_datagranttype WHERE dmgranttypecode='dept'");
            LoginInformation.IsAdmin = true;
            LoginInformation.LoginUserId = 1;
        }
    }

    /// <summary>
    /// 003 core and Sys jobs against the SQL Server stand-in.
    /// </summary>
    [Collection("PubConstant")]
    public class DalCoreTests : IClassFixture<SqlServerFixture>
    {
        public DalCoreTests(SqlServerFixture server)
        {
            DalDb.Use(server);
        }

        [Fact]
        public void Approver_GrantsOnlyWithThePasswordOfAnApprover()
        {
            new DataItemGrant().InsertUserDataGrant(1, "credit", "5000", true, true);
            Approver dal = new Approver();
            Assert.Equal("admin", dal.LoadApprovers("credit").Rows[0][0]);
            Assert.Equal(0, dal.LoadApprovers("discount").Rows.Count);
            Assert.Equal("5000", dal.GetApproverGrant("credit", "admin", "admin").Rows[0]["enumcodevalue"]);
            Assert.Throws<Exception>(() => dal.GetApproverGrant("credit", "admin", "bad"));
            Assert.Throws<Exception>(() => dal.GetApproverGrant("discount", "admin", "admin"));
        }

        [Fact]
        public void AppSetting_SavesLoadsAndCachesModuleSettings()
        {
            AppSetting dal = new AppSetting();
            Assert.True(dal.SetValue("11", "TestItem", "v1"));
            Assert.False(dal.SetValue("11", "TestItem", "v1"));
            Assert.Equal("v1", dal.GetValue("11", "TestItem"));
            PubConstant.AppSettingCache.Clear();
            ModuleHelper.StartModule(ModuleEnum.Base);
            Assert.Equal("v1", PubConstant.GetAppSetting("testitem"));
            Assert.Equal(new DateTime(2024, 1, 1), ModuleHelper.GetModuleStartDate(ModuleEnum.Base));
            ModuleHelper.StartModule(ModuleEnum.KPI);
            Assert.Equal(new DateTime(2024, 1, 1), ModuleHelper.GetModuleStartDate(ModuleEnum.KPI));
            dal.UpdateSystemStartDate("2025-01-01");
            Assert.Equal("2025-01-01", dal.GetValue("SystemStartDate"));
            Assert.Equal("2025-01-01", dal.GetValue("11", "11FirstDate"));
            dal.UpdateSystemStartDate("2024-01-01");
        }

        [Fact]
        public void BaseData_InsertLogWritesASystemLogRow()
        {
            BaseData dal = new BaseData();
            dal.InsertLog("TestObject", "K'1", "desc", "tester");
            DataTable t = dal.ExecuteTable("select loguser, objectvalue from z_log where objectname='TestObject'");
            Assert.Equal("tester", t.Rows[0]["loguser"]);
            Assert.Equal("K'1", t.Rows[0]["objectvalue"]);
        }

        [Fact]
        public void DataItemGrant_FilterFollowsTheUsersGrantedValues()
        {
            int id = DalDb.NewUser("dg1", "x");
            DataItemGrant dal = new DataItemGrant();
            dal.ExecuteNonQuery("insert into sys_datagranttype(dmgranttypecode,refcode,dmdatatableidfield,dmdatatablenamefield) values('wh','sys_warehous','whcode','whname')");
            Assert.Equal("", dal.CreateGrantFilterSql(id, "nogrant", false));
            dal.InsertUserDataGrant(id, "wh", "W1", true, false);
            Assert.Equal("(sys_warehous.whcode = 'W1')", dal.CreateGrantFilterSql(id, "wh", false));
            dal.InsertUserDataGrant(id, "wh", "W2", true, true);
            Assert.Equal("(t.whcode in (select enumcodevalue from sys_usergrant where userid=" + id + " and granttypecode='wh') or t.whcode is null)",
                dal.CreateGrantFilterSql(id, "wh", "t", true));
            Assert.True(dal.CheckHadWriteGrant(id, "wh", "W2"));
            Assert.False(dal.CheckHadWriteGrant(id, "wh", "W1"));
            dal.DeleteUserDataGrant(id, "wh");
            dal.InsertUserDataGrant(id, "wh", "*", true, true);
            Assert.Equal("", dal.CreateGrantFilterSql(id, "wh", false));
        }

        [Fact]
        public void DataExchangeTask_QueuesOneTaskPerKeyAndAction()
        {
            BaseData db = new BaseData();
            db.ExecuteNonQuery("insert into base_UplItem(UplItemName) values('Item7')");
            db.ExecuteNonQuery("insert into GNDataExchangeTaskInfo_Auto(ExchangeID,BaseItemName,DataAction,PrimaryField) values('cfg1','Item7',0,'id')");
            DataExchangeTask task = new DataExchangeTask(db.Connect, "Item7");
            Assert.True(task.NeedExchange);
            Assert.True(task.CreateNewExchangeTask("7", DataActionEnum.Insert));
            Assert.True(task.CreateNewExchangeTask("7", DataActionEnum.Insert));
            Assert.True(task.ExistExchangeTask("7", DataActionEnum.Insert));
            Assert.Throws<Exception>(() => task.CreateNewExchangeTask("", DataActionEnum.Update));
            Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar("select count(*) from GNDataExchangeTaskInfo_Auto where BaseItemPrimaryValue='7'")));
            Assert.True(task.RemoveExchangeTask("7", DataActionEnum.Insert));
            Assert.False(task.ExistExchangeTask("7", DataActionEnum.Insert));
            Assert.False(new DataExchangeTask(db.Connect, "NotAnUploadItem").NeedExchange);
        }

        [Fact]
        public void Account_CreatesBacksUpRestoresAndDeletesAnAccountSetDatabase()
        {
            string dir = Path.Combine(Path.GetTempPath(), "acc_" + Guid.NewGuid().ToString("N"));
            SQLDBManager mgr = new SQLDBManager(PubConstant.GetConnectionString(DatabaseType.SystemDB), DBProviderEnum.SqlServer);
            Assert.True(mgr.CreateDataBase("TALVITOR_T2", dir));
            Assert.True(mgr.ExistDBName("TALVITOR_T2"));
            Account acc = new Account();
            acc.CreateAccount("T2", "测试账套", "TALVITOR_T2", "", "", "", false);
            Assert.True(acc.ExistsDBName("TALVITOR_T2"));
            acc.RepairAccount("T2");
            string bak = Path.Combine(dir, "t2.bak");
            mgr.ExecuteNonQuery("insert into TALVITOR_T2.dbo.z_log(logdate,descript) values(getdate(),'before')");
            mgr.BackupDatabase("TALVITOR_T2", bak, false);
            mgr.BackupDatabase("TALVITOR_T2", "", false);
            Assert.True(File.Exists(Path.Combine(mgr.GetDBPath("TALVITOR_T2"), "TALVITOR_T2.bak")));
            mgr.ExecuteNonQuery("delete from TALVITOR_T2.dbo.z_log");
            Assert.Equal("TALVITOR_T2", mgr.GetRestoreFiles(bak).Rows[0]["DatabaseName"]);
            mgr.RestoreDatabase("TALVITOR_T2", bak);
            Assert.Equal("before", mgr.ExecuteScalar("select descript from TALVITOR_T2.dbo.z_log"));
            acc.SetAccountStatus("T2", true);
            Assert.Equal(1, acc.LoadStopAccounts().Rows.Count);
            acc.DeleteAccountItem("T2");
            File.WriteAllText(Path.Combine(dir, "TALVITOR_T2CopyAttach.mdf"), "x");
            Assert.ThrowsAny<Exception>(() => mgr.AttachDatabase("TALVITOR_T2", Path.Combine(dir, "TALVITOR_T2.mdf")));
            Assert.True(File.Exists(Path.Combine(dir, "TALVITOR_T2CopyAttach.mdf")));
            string mdf = Convert.ToString(mgr.ExecuteScalar("select filename from master.dbo.sysdatabases where name='TALVITOR_T2'"));
            mgr.DetachDatabase("TALVITOR_T2");
            mgr.AttachDatabase("TALVITOR_T2", mdf);
            Assert.True(mgr.ExistDBName("TALVITOR_T2"));
            mgr.DeleteDatabase("TALVITOR_T2");
            Assert.False(mgr.ExistDBName("TALVITOR_T2"));
            Assert.Equal("001", acc.GetDefaultAccountCode());
            mgr.CreateDataBase("TALVITOR_T3", dir);
            Assert.ThrowsAny<Exception>(() => mgr.CreateAndCopyDataDb("TALVITOR_T3", dir, "fgbssBase"));
            Assert.True(mgr.ExistDBName("TALVITOR_T3"));
            mgr.DeleteDatabase("TALVITOR_T3");
            Assert.True(mgr.CreateAndCopyDataDb("TALVITOR_T4", dir, "fgbssBase"));
            Assert.Equal("1.0", mgr.ExecuteScalar("select VALUE from TALVITOR_T4.dbo.USRGAIAPARAM where GRP_CODE='system' and ITEM_CODE='Version'"));
            mgr.DeleteDatabase("TALVITOR_T4");
            Directory.Delete(dir, true);
        }

        [Fact]
        public void Account_RebuildsInitialisesAndClosesTheAccountSet()
        {
            Account acc = new Account();
            acc.InitAccountData("001", 2024, false, false);
            acc.CarryOverData("001", 2024, "2024-06-30", "admin", false);
            acc.RepairAccount("001");
            BaseData db = new BaseData();
            Assert.Equal("2024", db.ExecuteScalar("select VALUE from USRGAIAPARAM where GRP_CODE='Audit' and ITEM_CODE='StartYear'"));
            Assert.Equal("2024-06-30", db.ExecuteScalar("select VALUE from USRGAIAPARAM where GRP_CODE='Audit' and ITEM_CODE='CurtailSJ'"));
            Assert.NotNull(db.ExecuteScalar("select VALUE from USRGAIAPARAM where GRP_CODE='system' and ITEM_CODE='RepairDate'"));
        }

        [Fact]
        public void MenuItem_CreatesTheNextMenuOfAParent()
        {
            MenuItem dal = new MenuItem();
            Assert.Equal("Z103", dal.NewMenuID("Z1"));
            Assert.Equal("Z10101", dal.NewMenuID("Z101"));
            Assert.Equal(3, dal.NewMenuOrderIndex("Z1"));
            dal.CreateMyMenu("Z103", "我的菜单", true, 0, false, 3);
            Assert.True(dal.ExistMenuId("Z103"));
            Assert.True(dal.ExistsMenuName("Z104", "我的菜单"));
            dal.DeleteMyMenu("Z103");
            Assert.Equal(new[] { "Z1", "Z101", "Z102" }, Column(dal.LoadMenuList("Z1", false), "MENU_ID"));
        }

        private static string[] Column(DataTable t, string name)
        {
            List<string> values = new List<string>();
            foreach (DataRow r in t.Rows) values.Add(r[name].ToString());
            return values.ToArray();
        }

        [Fact]
        public void SysLog_LoadsTheUserLogByFilter()
        {
            BaseData db = new BaseData();
            db.ExecuteNonQuery("insert into TB_LOG_USER(PERS_ID,CAPTION) values('p1','登录')");
            db.ExecuteNonQuery("insert into TB_LOG_USER(PERS_ID,CAPTION) values('p2','登录')");
            Assert.Equal(new[] { "p1" }, Column(new SysLog().LoadLog("T.PERS_ID='p1'"), "PERS_ID"));
        }

        [Fact]
        public void Version_StampsAndReadsTheVersionDate()
        {
            TALVITOR.DAL.Sys.Version dal = new TALVITOR.DAL.Sys.Version();
            Assert.Equal(new DateTime(2000, 1, 1), dal.GetVersionDate());
            dal.UpdateVersion(new DateTime(2024, 5, 6));
            Assert.Equal(new DateTime(2024, 5, 6), dal.GetVersionDate());
            Assert.Equal(new DateTime(2000, 1, 1), dal.GetVersionDate(3));
            dal.UpdateVersion(3, new DateTime(2024, 7, 8));
            Assert.Equal(new DateTime(2024, 7, 8), dal.GetVersionDate(3));
        }

        [Fact]
        public void MonthEnd_GetPeriodMakesTheNextYearFromTheDayAfterTheLastOne()
        {
            MonthEnd dal = new MonthEnd();
            Assert.Equal(202702, dal.GetPeriod(new DateTime(2027, 2, 10)));
            DateTime start, end;
            dal.GetPeriodAccDate(202701, out start, out end);
            Assert.Equal(new DateTime(2027, 1, 1), start);
            Assert.Equal(new DateTime(2027, 1, 31), end);
        }

        [Fact]
        public void MonthEnd_ClosesJanuaryAfterThePreviousDecember()
        {
            MonthEnd dal = new MonthEnd();
            dal.ExecuteNonQuery("insert into SYS_INFORMATION(SUBID,USERMASTER) values('T1',202412)");
            dal.AccountPeriod("T1", 202501);
            Assert.Equal(202501, Convert.ToInt32(dal.ExecuteScalar("select USERMASTER from SYS_INFORMATION where SUBID='T1'")));
        }

        [Fact]
        public void MonthEnd_ExistPeriodOfYearIsFalseWithoutPeriodsFromThatYearOn()
        {
            MonthEnd dal = new MonthEnd();
            dal.GetPeriod(new DateTime(2027, 2, 10));
            Assert.True(dal.ExistPeriodOfYear(2027));
            Assert.False(dal.ExistPeriodOfYear(2099));
        }

        [Fact]
        public void FTPResource_CreatesAResourceAndQueuesItForThePOS()
        {
            BaseData db = new BaseData();
            db.ExecuteNonQuery("insert into base_UplItem(UplItemName) values('Sys_FTPResource')");
            db.ExecuteNonQuery("insert into GNDataExchangeTaskInfo_Auto(ExchangeID,BaseItemName,DataAction,PrimaryField) values('cfg2','Sys_FTPResource',0,'ResourceIndex')");
            FTPResource dal = new FTPResource("card");
            int id = dal.CreateResource("logo", "a.png", true, "png", "");
            Assert.True(id > 0);
            Assert.Equal("card/logo", dal.LoadResource(id).Rows[0]["ResourcePath"]);
            Assert.True(dal.ExistResourceName("a.png"));
            Assert.Equal(id, dal.GetResourceId("logo", "a.png"));
            dal.DeleteResource(id);
            Assert.False(dal.ExistResourceName("a.png"));
            Assert.NotNull(db.ExecuteScalar("select ExchangeID from GNDataExchangeTaskInfo_Auto where BaseItemPrimaryValue='" + id + "' and DataAction=3"));
        }

        [Fact]
        public void ImageResource_StoresAndReplacesImageBytes()
        {
            ImageResource dal = new ImageResource("card");
            int id = dal.CreateImage("logo", "b.png", new byte[] { 1, 2, 255 }, "png", "");
            Assert.Equal(new byte[] { 1, 2, 255 }, (byte[])dal.LoadImage(id).Rows[0]["IMAGE_DATA"]);
            dal.EditImage(id, new byte[] { 7 }, "jpg");
            Assert.Equal(new byte[] { 7 }, (byte[])dal.LoadImage(id).Rows[0]["IMAGE_DATA"]);
            Assert.Equal(new[] { "b.png" }, Column(dal.LoadImageList("logo"), "IMAGE_NAME"));
            dal.DeleteImage(id);
            Assert.False(dal.ExistImageName("b.png"));
        }

        [Fact]
        public void GeneralUpdateTable_AddsLoadsAndDeletesRowsByKey()
        {
            GeneralUpdateTable dal = new GeneralUpdateTable("tbl_cardexchangemode");
            DataRow row = dal.AddRow();
            row["itemname"] = "金卡";
            row["itemdesc"] = "gold";
            dal.UpdateRow();
            Assert.Equal("gold", new GeneralUpdateTable("tbl_cardexchangemode").LoadRow("金卡")["itemdesc"]);
            Assert.Equal(231, dal.GetSqlDataType("ItemDesc"));
            dal.DeleteRow("金卡");
            Assert.Null(dal.LoadRow("金卡"));
        }

        [Fact]
        public void TableDataWithIdentity_WritesTheNewIdentityBackToTheRow()
        {
            TableDataWithIdentity dal = new TableDataWithIdentity("tbl_OrderMain");
            DataRow first = dal.NewMainRow();
            first["IsAudit"] = 0;
            dal.UpdateDataSet();
            DataRow second = dal.NewMainRow();
            second["IsAudit"] = 1;
            dal.UpdateDataSet();
            Assert.Equal(Convert.ToInt32(first["ID"]) + 1, Convert.ToInt32(second["ID"]));
            Assert.Equal("ID", dal.IdentityColName);
        }

        [Fact]
        public void MainDetailTableData_LoadsADocumentWithItsLinesAndNumbersVouchers()
        {
            MainDetailTableData dal = new MainDetailTableData("T_Open_Menu_1", "T_Open_Menu_1_Grant");
            dal.LoadVoucher("Z101");
            Assert.Equal("单据", dal.RowMain["MENU_NAME"]);
            Assert.Equal(2, dal.tblDetailUpdate.Rows.Count);
            dal.tblDetailUpdate.Rows[0].Delete();
            dal.UpdateDataSet();
            Assert.Equal(1, Convert.ToInt32(new BaseData().ExecuteScalar("select count(*) from T_Open_Menu_1_Grant where MENU_ID='Z101'")));
            long id = dal.NewVoucherID();
            Assert.Equal(id + 2, dal.NewVoucherID(2));
        }

        [Fact]
        public void SQLTableManager_BuildsDdlThatTheServerRuns()
        {
            SQLTableManager ddl = new SQLTableManager();
            SQLTableColumn[] cols = {
                new SQLTableColumn { colname = "id", datatype = "int", identity = true },
                new SQLTableColumn { colname = "name", datatype = "nvarchar", size = 20, allownull = true, defaultvalue = "'x'" } };
            BaseData db = new BaseData();
            db.ExecuteNonQuery(ddl.CreateTable("t_ddl", cols, new[] { "id" }));
            db.ExecuteNonQuery("insert into t_ddl default values");
            Assert.Equal("x", db.ExecuteScalar("select name from t_ddl"));
            db.ExecuteNonQuery(ddl.AddColumns("t_ddl", new[] { new SQLTableColumn { colname = "qty", datatype = "int", defaultvalue = "0" } }));
            Assert.True(db.ExistCol("t_ddl", "qty"));
            db.ExecuteNonQuery(ddl.DropTable("t_ddl"));
            Assert.False(db.ExistTable("t_ddl"));
        }
        [Fact]
        public void VoucherTableData_NumbersDocumentsAndChecksClosedMonths()
        {
            VoucherTableData dal = new VoucherTableData("tbl_OrderMain", "", "");
            DataRow row = dal.NewMainRow();
            row["IsAudit"] = 0;
            dal.UpdateDataSet();
            long id = Convert.ToInt64(dal.ExecuteScalar("select max(ID) from tbl_OrderMain"));
            Assert.Equal(id + 1, dal.NewVoucherID());
            Assert.Equal(id + 3, dal.NewVoucherID(2));
            Assert.Equal("SO0001", dal.NewCode("SO", 4, 1));
            Assert.Equal("SO0002", dal.NewCode("SO", 4, 1));
            dal.RemoveNewCode("SO0002");
            Assert.Equal("SO0002", dal.NewCode("SO", 4, 1));
            Assert.False(dal.MonthIsEnd(new DateTime(2024, 3, 5), "31"));
            dal.ExecuteNonQuery("insert into Sys_PeriodMonth(SubID,YearMonth,IsEnd) values('31',202403,1)");
            Assert.True(dal.MonthIsEnd(new DateTime(2024, 3, 5), "31"));
            dal.LoadVoucher(id);
            Assert.Equal(0, Convert.ToInt32(dal.RowMain["IsAudit"]));
        }

        [Fact]
        public void DataItemIO_ExportsTheDocumentsAndClearsThem()
        {
            DataItemIO dal = new DataItemIO();
            dal.ExecuteNonQuery("insert into get_getincomebill(billcode,billdate,goods_amount) values('XS1','2024-02-01',100)");
            dal.ExecuteNonQuery("insert into get_getincomebill_sub(billcode,rowno,invcode,qty) values('XS1',1,'A',2)");
            dal.ExecuteNonQuery("insert into pay_pushBill(billcode,billdate) values('CG1','2024-02-02')");
            dal.ExecuteNonQuery("insert into pay_pushBillDetail(billcode,rowno,invcode,qty) values('CG1',1,'A',5)");
            DataSet ds = new DataSet();
            dal.LoadOperateDataForExport(ds, "2024-01-01", "2024-12-31", true, true, true, true, true);
            Assert.Equal(11, ds.Tables.Count);
            Assert.Equal(1, ds.Tables["view_exportGetIncomeBillSubStock"].Rows.Count);
            Assert.Equal("CG1", ds.Tables["exp_pushBill"].Rows[0]["billcode"]);
            Assert.Equal(1, Convert.ToInt32(dal.ExecuteScalar("select count(*) from exp_getIncomeBill")));
            dal.ClearData();
            Assert.Equal(0, Convert.ToInt32(dal.ExecuteScalar("select count(*) from get_getincomebill")));
        }

        [Fact]
        public void DataItemIO_ImportMergesRowsByKey()
        {
            DataItemIO dal = new DataItemIO();
            dal.ExecuteNonQuery("insert into base_codeTable(codeName,code,name) values('area','01','N')");
            dal.ExecuteNonQuery("insert into base_codeTable(codeName,code,name) values('area','02','S')");
            DataTable t = dal.CreateEmptyImportExcelDataTable("base_codeTable");
            t.TableName = "base_codeTable";
            t.Rows.Add("area", "01", "N1");
            t.Rows.Add("area", "03", "E");
            DataSet ds = new DataSet();
            ds.Tables.Add(t);
            Assert.Equal("删除记录数：1；新增记录数：1；修改记录数：1；", dal.ImportItemData(ds, "base_codeTable", true));
            Assert.Equal(new[] { "E", "N1" }, Column(dal.LoadExpSelectCode("area"), "name"));
            Assert.Equal("", dal.ImportItemData(ds, "base_codeTable", true));
        }

        [Fact]
        public void DataItemIO_ImportFromTheBackupCopiesEachColumn()
        {
            DataItemIO dal = new DataItemIO();
            dal.ExecuteNonQuery("create table gk_t(code nvarchar(10), qty int default 0)");
            dal.ExecuteNonQuery("create table gk_b(code nvarchar(10), qty int)");
            dal.ExecuteNonQuery("insert into gk_b(code,qty) values('A',5)");
            dal.ImportFromGKBaking("gk_t", "gk_b");
            Assert.Equal(5, Convert.ToInt32(dal.ExecuteScalar("select qty from gk_t where code='A'")));
        }

        [Fact]
        public void DataItemIO_ImportOperationDataKeepsAStoredDocumentWhoseWriteFails()
        {
            DataItemIO dal = new DataItemIO();
            dal.ExecuteNonQuery("create table op_m(code nvarchar(10) primary key, memo nvarchar(10))");
            dal.ExecuteNonQuery("create table op_d(id int identity primary key, code nvarchar(10), qty int not null)");
            dal.ExecuteNonQuery("insert into op_m(code,memo) values('D1','a');insert into op_m(code,memo) values('D2','a')");
            dal.ExecuteNonQuery("insert into op_d(code,qty) values('D1',1);insert into op_d(code,qty) values('D2',1)");
            DataSet ds = new DataSet();
            DataTable m = ds.Tables.Add("op_m");
            m.Columns.Add("code");
            m.Columns.Add("memo");
            m.Rows.Add("D1", "b");
            m.Rows.Add("D2", "b");
            DataTable d = ds.Tables.Add("op_d");
            d.Columns.Add("id", typeof(int));
            d.Columns.Add("code");
            d.Columns.Add("qty", typeof(int));
            d.Rows.Add(1, "D1", 2);
            d.Rows.Add(2, "D2", null);
            Assert.ThrowsAny<Exception>(() => dal.ImportOperationData(ds, "op_m", "op_d", true));
            Assert.Equal(2, Convert.ToInt32(dal.ExecuteScalar("select qty from op_d where code='D1'")));
            Assert.Equal(1, Convert.ToInt32(dal.ExecuteScalar("select qty from op_d where code='D2'")));
            Assert.Equal("a", dal.ExecuteScalar("select memo from op_m where code='D2'"));
            ds.Tables.Remove("op_d");
            Assert.Equal("", dal.ImportOperationData(ds, "op_m", "op_d", true));
        }

        [Fact]
        public void DataItemIO_SavesTheExcelImportTemplate()
        {
            DataItemIO dal = new DataItemIO();
            DataTable fields = dal.LoadImportExcelFields("base_codeTable");
            fields.Columns.Add("COL_REMARK");
            fields.Columns.Add("COL_SORTID", typeof(int));
            fields.Columns.Add("IS_SELECTED", typeof(int));
            foreach (DataRow r in fields.Rows) r["IS_SELECTED"] = r["COLUMN_NAME"].ToString() == "name" ? 0 : 1;
            dal.UpdateImportExcelFields("base_codeTable", fields);
            Assert.Equal(new[] { "codeName", "code" }, Column(dal.ExecuteTable("select COLUMN_NAME from FND_ExcellInterPortCode where codeType='base_codeTable'"), "COLUMN_NAME"));
            dal.ExecuteNonQuery("insert into base_tableName(code,name) values('base_codeTable','自选条件')");
            Assert.Equal("自选条件", dal.LoadTableList().Rows[0]["name"]);
        }
    }
}
