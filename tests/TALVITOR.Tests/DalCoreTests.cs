using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using TALVITOR.DAL;
using TALVITOR.DAL.Sys;
using TALVITOR.DAL.User;
using TALVITOR.DBUtility;
using TALVITOR.Entity;
using Xunit;

namespace TALVITOR.Tests
{
    // TEMPORARY until SqlServerFixture exists.
    public class DalTempSqlServerFixture : IDisposable
    {
        public readonly int Port;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "sqltest_" + Guid.NewGuid().ToString("N"));
        private readonly Process process;
        public DalTempSqlServerFixture()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            process = Process.Start(new ProcessStartInfo("dotnet", "/tmp/sqlsrv/SqlServer.dll " + Port + " " + dir + " /work/main/db") { UseShellExecute = false });
            for (int i = 0; i < 300; i++)
            {
                try { new TcpClient("127.0.0.1", Port).Close(); return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            throw new InvalidOperationException("no server");
        }
        public void Dispose()
        {
            if (!process.HasExited) { process.Kill(); process.WaitForExit(); }
        }
    }

    /// <summary>
    /// 003 core, Sys and User jobs against the SQL Server stand-in, on the seeded system database
    /// TALVITOR_SYS and account-set database TALVITOR_001 (administrator admin/admin).
    /// </summary>
    [Collection("PubConstant")]
    public class DalCoreTests : IClassFixture<DalTempSqlServerFixture>
    {
        public DalCoreTests(DalTempSqlServerFixture server)
        {
            PubConstant.BuildSqlConnectionString(DatabaseType.SystemDB, "TALVITOR_SYS", "127.0.0.1", server.Port, "sa", "sa");
            PubConstant.BuildSqlConnectionString(DatabaseType.OperationDB, "TALVITOR_001", "127.0.0.1", server.Port, "sa", "sa");
            LoginInformation.AccountCode = "001";
            LoginInformation.IsAdmin = false;
            LoginInformation.IsShop = false;
        }

        /// <summary>A new user with a password.</summary>
        private static int NewUser(string code, string password)
        {
            BaseData db = new BaseData();
            db.ExecuteNonQuery("insert into C_USER(USERCODE,USERNAME) values('" + code + "','" + code + " name')");
            int id = Convert.ToInt32(db.ExecuteScalar("select USERID from C_USER where USERCODE='" + code + "'"));
            new UserInfo().ChangePassword(id, password);
            return id;
        }

        [Fact]
        public void UserInfo_LogsInSeededAdministratorByPassword()
        {
            UserInfo user = new UserInfo();
            Assert.True(user.Verify("admin", "admin"));
            Assert.False(user.Verify("admin", "Admin"));
            Assert.False(user.Verify("nobody", "admin"));
            DataRow row = user.LoadUser("admin").Rows[0];
            Assert.Equal(1, Convert.ToInt32(row["iuserid"]));
            Assert.Equal(0, Convert.ToInt32(row["bstopflag"]));
            Assert.Equal(new List<string> { "01" }, user.LoadUserRoleList(1));
        }

        [Fact]
        public void UserInfo_ChangePasswordReplacesTheOldOne()
        {
            int id = NewUser("pw1", "first");
            UserInfo user = new UserInfo();
            Assert.True(user.Verify(id, "first"));
            Assert.True(user.ChangePassword(id, "second"));
            Assert.True(user.Verify("pw1", "second"));
            Assert.False(user.Verify(id, "first"));
            Assert.False(user.ChangePassword(99999, "x"));
        }

        [Fact]
        public void UserUpdate_AddsAUserWithItsIdentityAndRoles()
        {
            UserUpdate dal = new UserUpdate();
            DataRow row = dal.AddUser();
            row["USERCODE"] = "uu1";
            row["USERNAME"] = "uu1 name";
            dal.UpdateUser();
            int id = Convert.ToInt32(row["USERID"]);
            Assert.True(id > 1);
            Assert.True(dal.ExistUserCode("uu1", 0));
            Assert.False(dal.ExistUserCode("uu1", id));
            dal.AddUserRole(id, new List<string> { "01" });
            Assert.True(new UserInfo().CheckUserIsRole(id, "01"));
            dal.DeleteUser(id);
            Assert.Equal(0, new UserInfo().GetUserID("uu1"));
        }

        [Fact]
        public void Grant_GrantedOperationIsCheckedPerUserAndMenu()
        {
            int id = NewUser("gr1", "x");
            Grant grant = new Grant();
            grant.UpdateUserMenuGrant("001", id, "1102", new List<string> { "仅浏览" });
            Assert.True(Grant.HasMenuGrant(id, "1102", "仅浏览", false));
            Assert.False(Grant.HasMenuGrant(id, "1102", "修改", false));
            Assert.Throws<Exception>(() => Grant.HasMenuGrant(id, "1101", "", true));
            // the administrator holds every operation the menu defines, and only those
            Assert.True(Grant.HasMenuGrant(1, "1102", "修改", false));
            Assert.False(Grant.HasMenuGrant(1, "1102", "删除", false));
        }

        [Fact]
        public void Grant_LoadsTheMenusOfAModuleTheUserMayOpen()
        {
            int id = NewUser("mn1", "x");
            Grant grant = new Grant();
            grant.UpdateUserMenuGrant("001", id, "1102", new List<string> { "修改" });
            DataTable menus;
            UserEnum grade;
            grant.LoadUserMenuList("001", id, "11", out menus, out grade);
            Assert.Equal(new[] { "1102" }, Ids(menus));
            grant.LoadUserMenuList("001", 1, "11", out menus, out grade);
            Assert.Equal(new[] { "1101", "1102" }, Ids(menus));
            grant.LoadUserMenuList("002", id, "11", out menus, out grade);
            Assert.Empty(Ids(menus));
        }

        private static string[] Ids(DataTable menus)
        {
            List<string> ids = new List<string>();
            foreach (DataRow r in menus.Rows) ids.Add(r["cmenuid"].ToString());
            return ids.ToArray();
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
            int id = NewUser("dg1", "x");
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
            db.ExecuteNonQuery("insert into base_UplItem(UplItemName) values('Sys_FTPResource')");
            db.ExecuteNonQuery("insert into GNDataExchangeTaskInfo_Auto(ExchangeID,BaseItemName,DataAction,VchCodeTableName,PrimaryField) values('cfg1','Sys_FTPResource',0,'Sys_FTPResource','ResourceIndex')");
            DataExchangeTask task = new DataExchangeTask(db.Connect, "Sys_FTPResource");
            Assert.True(task.NeedExchange);
            Assert.True(task.CreateNewExchangeTask("7", DataActionEnum.Insert));
            Assert.True(task.CreateNewExchangeTask("7", DataActionEnum.Insert));
            Assert.True(task.ExistExchangeTask("7", DataActionEnum.Insert));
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
            mgr.ExecuteNonQuery("delete from TALVITOR_T2.dbo.z_log");
            mgr.RestoreDatabase("TALVITOR_T2", bak);
            Assert.Equal("before", mgr.ExecuteScalar("select descript from TALVITOR_T2.dbo.z_log"));
            acc.SetAccountStatus("T2", true);
            Assert.Equal(1, acc.LoadStopAccounts().Rows.Count);
            acc.DeleteAccountItem("T2");
            mgr.DeleteDatabase("TALVITOR_T2");
            Assert.False(mgr.ExistDBName("TALVITOR_T2"));
            Assert.Equal("001", acc.GetDefaultAccountCode());
        }
    }
}
