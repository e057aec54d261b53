using System;
using System.Data;
using System.Data.SqlClient;
using TALVITOR.DAL.User;

namespace TALVITOR.DAL.Sys
{
    /// <summary>
    /// 审批人：拥有某类数据授权(sys_usergrant.granttypecode=审批类型)的用户，凭密码当场授权。
    /// </summary>
    public class Approver : BaseData
    {
        /// <summary>
        /// 加载某审批类型的审批人工号列表(停用用户除外)
        /// </summary>
        /// <param name="style">审批类型(数据授权类型编码)</param>
        public DataTable LoadApprovers(string style)
        {
            return ExecuteTable("SELECT u.USERCODE FROM dbo.VW_USER u WHERE u.STATUS=1 AND EXISTS (SELECT 1 FROM sys_usergrant g WHERE g.userid=u.USERID AND g.granttypecode=@Style) ORDER BY u.USERCODE",
                CommandType.Text, new SqlParameter[] { new SqlParameter("@Style", style) });
        }

        /// <summary>
        /// 验证审批人密码并返回其审批授权(sys_usergrant中该类型的记录)
        /// </summary>
        /// <param name="style">审批类型</param>
        /// <param name="userCode">审批人工号</param>
        /// <param name="password">审批人密码</param>
        public DataTable GetApproverGrant(string style, string userCode, string password)
        {
            UserInfo user = new UserInfo(_conn);
            int userId = user.GetUserID(userCode);
            if (userId <= 0 || !user.Verify(userId, password))
                throw new Exception("审批人不存在,或者密码验证不通过！");
            DataTable tbl = ExecuteTable("SELECT * FROM sys_usergrant WHERE userid=@UserId AND granttypecode=@Style",
                CommandType.Text, new SqlParameter[] { new SqlParameter("@UserId", userId), new SqlParameter("@Style", style) });
            if (tbl.Rows.Count == 0)
                throw new Exception("审批人(" + userCode + ")没有此项审批权限！");
            return tbl;
        }
    }
}
