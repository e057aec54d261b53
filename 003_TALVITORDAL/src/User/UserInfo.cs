using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using TALVITOR.DBUtility;
using TALVITOR.Utility;
using TALVITOR.Utility.DEncrypt;

namespace TALVITOR.DAL.User
{
    /// <summary>
    /// 系统用户信息：登录验证、用户与角色查询、修改密码。
    /// 用户表dbo.C_USER(视图dbo.VW_USER)、角色dbo.C_ROLE、用户角色dbo.C_USERROLE与UserUpdate相同。
    /// </summary>
    public class UserInfo : BaseData
    {
        /// <summary>
        /// 用户列表的字段(与界面使用的字段名一致)
        /// </summary>
        private const string UserColumns = "USERID AS iuserid,USERCODE AS cusercode,USERNAME AS cusername,CASE WHEN STATUS=1 THEN 0 ELSE 1 END AS bstopflag";

        /// <summary>
        /// 构造函数(业务数据库)
        /// </summary>
        public UserInfo()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="connection">连接(与调用者共享事务)</param>
        public UserInfo(CLConnection connection)
            : base(connection)
        {
        }

        private static SqlParameter[] Params(params object[] nameValues)
        {
            SqlParameter[] p = new SqlParameter[nameValues.Length / 2];
            for (int i = 0; i < p.Length; i++)
            {
                p[i] = new SqlParameter((string)nameValues[2 * i], nameValues[2 * i + 1] ?? DBNull.Value);
            }
            return p;
        }

        #region 用户

        /// <summary>
        /// 加载用户列表
        /// </summary>
        /// <param name="includeStopUser">是否包括已停用的用户</param>
        public DataTable LoadUsers(bool includeStopUser)
        {
            return ExecuteTable("SELECT " + UserColumns + " FROM dbo.VW_USER" + (includeStopUser ? "" : " WHERE STATUS=1") + " ORDER BY USERCODE");
        }

        /// <summary>
        /// 按用户工号加载用户(没有时返回空表)
        /// </summary>
        public DataTable LoadUser(string userCode)
        {
            return ExecuteTable("SELECT " + UserColumns + " FROM dbo.VW_USER WHERE USERCODE=@UserCode", CommandType.Text, Params("@UserCode", userCode));
        }

        /// <summary>
        /// 按用户工号取用户ID，没有时返回0
        /// </summary>
        public int GetUserID(string userCode)
        {
            return TypeConvert.ToInt(ExecuteScalar("SELECT USERID FROM dbo.VW_USER WHERE USERCODE=@UserCode", CommandType.Text, Params("@UserCode", userCode)));
        }

        /// <summary>
        /// 按用户工号取用户ID，没有时返回0
        /// </summary>
        public int GetUserId(string userCode)
        {
            return GetUserID(userCode);
        }

        /// <summary>
        /// 按用户名称取用户ID，没有时返回0
        /// </summary>
        public int GetUserIDByUserName(string userName)
        {
            return TypeConvert.ToInt(ExecuteScalar("SELECT USERID FROM dbo.VW_USER WHERE USERNAME=@UserName", CommandType.Text, Params("@UserName", userName)));
        }

        /// <summary>
        /// 按用户工号取用户名称
        /// </summary>
        public string GetUserName(string userCode)
        {
            return TypeConvert.ToString(ExecuteScalar("SELECT USERNAME FROM dbo.VW_USER WHERE USERCODE=@UserCode", CommandType.Text, Params("@UserCode", userCode)));
        }

        /// <summary>
        /// 按用户ID取用户名称
        /// </summary>
        public string GetUserName(int userId)
        {
            return TypeConvert.ToString(ExecuteScalar("SELECT USERNAME FROM dbo.VW_USER WHERE USERID=@UserId", CommandType.Text, Params("@UserId", userId)));
        }

        #endregion

        #region 角色

        /// <summary>
        /// 加载角色列表
        /// </summary>
        public DataTable LoadRoles()
        {
            return ExecuteTable("SELECT ROLECODE AS crolecode,ROLENAME AS crolename FROM dbo.C_ROLE ORDER BY ROLECODE");
        }

        /// <summary>
        /// 取角色名称
        /// </summary>
        public string GetRoleName(string roleCode)
        {
            return TypeConvert.ToString(ExecuteScalar("SELECT ROLENAME FROM dbo.C_ROLE WHERE ROLECODE=@RoleCode", CommandType.Text, Params("@RoleCode", roleCode)));
        }

        /// <summary>
        /// 用户所属的角色编码列表
        /// </summary>
        public List<string> LoadUserRoleList(int userId)
        {
            List<string> list = new List<string>();
            foreach (DataRow row in ExecuteTable("SELECT ROLECODE FROM dbo.C_USERROLE WHERE USERID=@UserId ORDER BY ROLECODE", CommandType.Text, Params("@UserId", userId)).Rows)
            {
                list.Add(TypeConvert.ToString(row[0]));
            }
            return list;
        }

        /// <summary>
        /// 角色包含的用户ID列表
        /// </summary>
        public List<int> LoadRoleUserList(string roleCode)
        {
            List<int> list = new List<int>();
            foreach (DataRow row in ExecuteTable("SELECT USERID FROM dbo.C_USERROLE WHERE ROLECODE=@RoleCode ORDER BY USERID", CommandType.Text, Params("@RoleCode", roleCode)).Rows)
            {
                list.Add(TypeConvert.ToInt(row[0]));
            }
            return list;
        }

        /// <summary>
        /// 用户是否属于该角色
        /// </summary>
        public bool CheckUserIsRole(int userId, string roleCode)
        {
            return null != ExecuteScalar("SELECT ROLECODE FROM dbo.C_USERROLE WHERE USERID=@UserId AND ROLECODE=@RoleCode", CommandType.Text, Params("@UserId", userId, "@RoleCode", roleCode));
        }

        #endregion

        #region 密码

        /// <summary>
        /// 按用户工号验证密码，用户不存在时返回false
        /// </summary>
        public bool Verify(string userCode, string password)
        {
            int userId = GetUserID(userCode);
            if (userId <= 0)
                return false;
            return Verify(userId, password);
        }

        /// <summary>
        /// 验证用户密码。密码由HashEncode生成，SQL Server中保存为二进制，其它数据库保存为16进制字符串(同UserUpdate.ChangePassword)。
        /// 数据库中密码为空时只允许空密码。
        /// </summary>
        public bool Verify(int userId, string password)
        {
            DataTable tbl = ExecuteTable("SELECT PASSWORD FROM dbo.C_USER WHERE USERID=@UserId", CommandType.Text, Params("@UserId", userId));
            if (tbl.Rows.Count == 0)
                return false;
            object value = tbl.Rows[0][0];
            byte[] dbPassword = value as byte[];
            if (dbPassword == null && TypeConvert.ToString(value).Length > 0)
                dbPassword = TypeConvert.HexToByte(TypeConvert.ToString(value));
            if (dbPassword == null || dbPassword.Length == 0)
                return string.IsNullOrEmpty(password);
            return new HashEncode().ComparePasswords(dbPassword, password);
        }

        /// <summary>
        /// 修改用户密码(保存为二进制，同UserUpdate.ChangePassword)，用户不存在时返回false
        /// </summary>
        public bool ChangePassword(int userId, string newPassword)
        {
            byte[] password = new HashEncode().CreateDbPassword(newPassword);
            return ExecuteNonQuery("UPDATE dbo.C_USER SET PASSWORD=@Password WHERE USERID=@UserId", CommandType.Text, Params("@Password", password, "@UserId", userId)) > 0;
        }

        #endregion
    }
}
