using System;
using TALVITOR.DBUtility;

namespace TALVITOR.DAL.User
{
    /// <summary>
    /// 功能授权(账套过滤、系统库前缀、菜单操作定义检查)
    /// </summary>
    public partial class Grant
    {
        /// <summary>
        /// 系统数据库表的前缀(如 sysdb.dbo.)
        /// </summary>
        public string SysSchema
        {
            get { return PubConstant.SysSchema; }
        }

        /// <summary>
        /// 账套过滤条件。accCode已由调用者转义；为空时返回空字符串(不按账套过滤)。
        /// </summary>
        /// <param name="accCode">账套编码</param>
        public string GetAccCodeForSql(string accCode)
        {
            if (string.IsNullOrEmpty(accCode))
                return string.Empty;
            return "accCode='" + accCode + "'";
        }

        /// <summary>
        /// 菜单是否定义了该操作
        /// </summary>
        public static bool CheckMenuHasGrant(Grant grant, string menuId, string grantName)
        {
            return grant.CheckMenuHasGrant(menuId, grantName);
        }

        /// <summary>
        /// 菜单是否定义了该操作，没有定义时按throwException抛出异常
        /// </summary>
        public static bool HasCMenuGrant(Grant grant, string menuId, string grantName, bool throwException)
        {
            if (grant.CheckMenuHasGrant(menuId, grantName))
                return true;
            if (throwException)
                throw new Exception("菜单(" + menuId + ")没有定义操作(" + grantName + ")，请联系系统管理员！");
            return false;
        }
    }
}
