using System;
using System.Collections.Generic;
using System.Data;
using TALVITOR.DAL;
using TALVITOR.DAL.User;
using TALVITOR.DAL.Sys;
using TALVITOR.DBUtility;
using TALVITOR.Entity;
using Xunit;

namespace TALVITOR.Tests
{
    /// <summary>
    /// 003 User jobs (login, passwords, menu rights, roles) against the SQL Server stand-in.
    /// </summary>
    [Collection("PubConstant")]
    public class DalUserTests : IClassFixture<SqlServerFixture>
    {
        public DalUserTests(SqlServerFixture server)
        {
            DalDb.Use(server);
        }

        [Fact]
        public void UserInfo_ChangePasswordReplacesTheOldOne()
        {
            int id = DalDb.NewUser("pw1", "first");
            UserInfo user = new UserInfo();
            Assert.True(user.Verify(id, "first"));
            Assert.True(user.ChangePassword(id, "second"));
            Assert.True(user.Verify("pw1", "second"));
            Assert.False(user.Verify(id, "first"));
            Assert.False(user.ChangePassword(99999, "x"));
        }

        [Fact]
        public void Grant_GrantedOperationIsCheckedPerUserAndMenu()
        {
            int id = DalDb.NewUser("gr1", "x");
            Grant grant = new Grant();
            grant.UpdateUserMenuGrant("001", id, "Z101", new List<string> { "仅浏览" });
            Assert.True(Grant.HasMenuGrant(id, "Z101", "仅浏览", false));
            Assert.False(Grant.HasMenuGrant(id, "Z101", "修改", false));
            // without an account set the rights come from the role and user grant views
            Assert.Equal(new List<string> { "仅浏览" }, grant.GetUserGrantOfMenu(id, "", "Z101"));
            Assert.Throws<Exception>(() => Grant.HasMenuGrant(id, "Z102", "", true));
            // the administrator holds every operation the menu defines, and only those
            Assert.True(Grant.HasMenuGrant(1, "Z101", "修改", false));
            Assert.False(Grant.HasMenuGrant(1, "Z101", "删除", false));
        }

        [Fact]
        public void Grant_LoadsTheMenusOfAModuleTheUserMayOpen()
        {
            int id = DalDb.NewUser("mn1", "x");
            Grant grant = new Grant();
            grant.UpdateUserMenuGrant("001", id, "Z101", new List<string> { "修改" });
            DataTable menus;
            UserEnum grade;
            grant.LoadUserMenuList("001", id, "Z1", out menus, out grade);
            Assert.Equal(new[] { "Z101" }, Ids(menus));
            grant.LoadUserMenuList("001", 1, "Z1", out menus, out grade);
            Assert.Equal(new[] { "Z101", "Z102" }, Ids(menus));
            grant.LoadUserMenuList("002", id, "Z1", out menus, out grade);
            Assert.Empty(Ids(menus));
        }

        [Fact]
        public void Grant_AdministratorPassesOnlyOperationsTheMenuDefines()
        {
            LoginInformation.IsAdmin = true;
            try
            {
                Assert.True(Grant.HasMenuGrant("Z101", "修改", false));
                Assert.False(Grant.HasMenuGrant("Z101", "删除", false));
                Assert.Throws<Exception>(() => Grant.HasMenuGrant("Z101", "删除", true));
            }
            finally
            {
                LoginInformation.IsAdmin = false;
            }
        }

        [Fact]
        public void Grant_CopiesAUsersMenuRightsToAnotherUser()
        {
            int from = DalDb.NewUser("cp1", "x"), to = DalDb.NewUser("cp2", "x");
            Grant grant = new Grant();
            grant.UpdateUserMenuGrant("001", from, "Z101", new List<string> { "修改" });
            grant.CopyUserGrantFromUser("001", to, from);
            Assert.Equal(new List<string> { "修改" }, grant.GetUserGrantOfMenu(to, "001", "Z101"));
        }

        [Fact]
        public void Grant_ShowsTheMenuGrantsSavedForARoleAndForAUser()
        {
            int id = DalDb.NewUser("gs1", "x");
            Grant grant = new Grant();
            grant.UpdateRoleMenuGrant("001", "R5", "Z101", new List<string> { "修改" });
            grant.UpdateUserMenuGrant("001", id, "Z101", new List<string> { "仅浏览" });
            Assert.Equal(new[] { "Z101:修改" }, Grants(grant.LoadRoleGrant("R5", "001")));
            Assert.Equal(new[] { "Z101:仅浏览" }, Grants(grant.LoadUserGrant(id, "001")));
            grant.CopyRoleGrantFromUser("001", "R6", id);
            Assert.Equal(new[] { "Z101:仅浏览" }, Grants(grant.LoadRoleGrant("R6", "001")));
        }

        private static string[] Grants(DataTable t)
        {
            List<string> l = new List<string>();
            foreach (DataRow r in t.Rows) l.Add(r["cmenuid"] + ":" + r["coperate"]);
            return l.ToArray();
        }

        [Fact]
        public void PersonValidate_PersonLogsInByTheirOwnPassword()
        {
            BaseData db = new BaseData();
            db.ExecuteNonQuery("insert into TBHRPERSON(c_psncode,c_psnname,c_subsys_id) values('P01','张三','P01')");
            PersonValidate dal = new PersonValidate();
            Assert.False(dal.HadCreatePassword("P01"));
            dal.ChangePassword("P01", "8888");
            Assert.True(dal.VerifyPersonPassword("P01", "8888"));
            Assert.Equal("张三", dal.ValidateUserByPassword("P01", "张三", "8888"));
            Assert.Equal("", dal.ValidateUserByPassword("P01", "张三", "0000"));
            // without a person password only an administrator logs in with the system password
            Assert.Equal("系统管理员", dal.ValidateUserByPassword("", "系统管理员", "admin"));
        }

        private static string[] Ids(DataTable menus)
        {
            List<string> ids = new List<string>();
            foreach (DataRow r in menus.Rows) ids.Add(r["cmenuid"].ToString());
            return ids.ToArray();
        }
    }
}
