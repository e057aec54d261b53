/*
 * Keeps each message template's chosen user and role recipients in the fgbssBase config tables,
 * and supplies the user, role, menu and voucher tables used to pick them. The insert methods only
 * add rows, so replacing a template's recipients means calling the matching Clear method first and
 * then inserting once per selection. Each value is placed directly into the SQL text: string
 * values are wrapped in single quotes after any quotes inside them are doubled, and user ids are
 * written as bare numbers. Menu data is read through a separate system connection, while all other
 * queries go through this instance's own data access.
 */
using System;
using System.Data;
using TALVITOR.DAL.User;
using TALVITOR.DAL.BaseItem;
using TALVITOR.DBUtility;
using TALVITOR.Utility;

namespace TALVITOR.DAL.Msg
{
    /// <summary>
    /// 系统消息模版管理
    /// </summary>
    public class SystemMessageTemplate : CommonBaseItem
    {
        #region ======== 初始化函数 ========
        /// <summary>
        /// 属性定义初始化
        /// </summary>
        /// <summary>
        /// 系统消息模版(CL_sys_CLMsgTemplate)
        /// </summary>
        public SystemMessageTemplate()
            : base("CL_sys_CLMsgTemplate")
        {
            _Init();
        }

        private void _Init()
        {
        }
        #endregion

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value stays inside its quoted SQL literal; for
            // example, O'Neil becomes O''Neil. A null comes back as null, and it appears as an
            // empty string when concatenated or formatted into SQL.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 获取用户树
        /// </summary>
        public DataTable LoadUsers()
        {
            UserInfo oUser = new UserInfo();
            // The result of UserInfo.LoadUsers(true) is cast to DataTable, so any other returned
            // type fails at the cast.
            return (DataTable)oUser.LoadUsers(true);
        }

        /// <summary>
        /// 获取角色树
        /// </summary>
        public DataTable LoadRoles()
        {
            UserInfo oUser = new UserInfo();
            return (DataTable)oUser.LoadRoles();
        }

        /// <summary>
        /// 读取消息模版已选择的用户
        /// </summary>
        public DataTable LoadTemplateUsers(string itemCode)
        {
            // Although this is a left join, the b.valid<>0 test in the WHERE clause drops rows
            // with no matching user or an invalid one. As a result, only valid users are returned.
            string strSql = @"select a.user_id AS iuserid,a.is_conditions AS ccondition from fgbssBase..t_user_msg_config a left join fgbssBase..t_user b on (a.user_id=b.user_id) where a.template_code='" + EscapeSql(itemCode) + @"' and b.valid<>0";
            return this.ExecuteTable(strSql);
        }

        /// <summary>
        /// 读取消息模版已选择的角色
        /// </summary>
        public DataTable LoadTemplateRoles(string itemCode)
        {
            // Unlike the user query, no validity filter is applied to the joined rows here.
            string strSql = @"select a.role_code AS crolecode,a.is_conditions AS ccondition from fgbssBase..t_role_msg_config a left join fgbssBase..t_user_role b on (a.role_code=b.role_code) where a.template_code='" + EscapeSql(itemCode) + "'";
            return this.ExecuteTable(strSql);
        }

        /// <summary>
        /// 清空消息模版已选择的用户
        /// </summary>
        public void ClearTemplateUsers(string itemCode)
        {
            string strSql = @"delete from fgbssBase..t_user_msg_config where template_code='{0}'";
            // Deletes every user row for the template code, leaving it with no user recipients
            // until the inserts run.
            ExecuteNonQuery(string.Format(strSql,EscapeSql(itemCode)));
        }

        /// <summary>
        /// 增加消息模版已选择的用户
        /// </summary>
        public void InsertTemplateUser(string itemCode, int userId, string condition, string conditionText)
        {
            // Here condition and conditionText are escaped inline rather than through EscapeSql. A
            // null in either one throws at this line.
            condition = condition.Replace("'", "''");
            conditionText = conditionText.Replace("'", "''");

            string strSql = @"insert into fgbssBase..t_user_msg_config(template_code,user_id,is_receiver,is_conditions,is_condtext)
values('{0}',{1},1,'{2}','{3}')";
            // is_receiver is always written as 1, and userId is inserted unquoted as a number.
            ExecuteNonQuery(string.Format(strSql,EscapeSql(itemCode),userId.ToString(),condition,conditionText));
        }

        /// <summary>
        /// 清空消息模版已选择的角色
        /// </summary>
        public void ClearTemplateRoles(string itemCode)
        {
            // Deletes every role row for the template code, which is needed before re-inserting
            // because InsertTemplateRole only appends.
            string strSql = "delete from fgbssBase..t_role_msg_config where template_code='" + EscapeSql(itemCode) + "'";
            ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 增加消息模版已选择的角色
        /// </summary>
        public void InsertTemplateRole(string itemCode, string roleCode, string condition, string conditionText)
        {
            condition = condition.Replace("'", "''");
            conditionText = conditionText.Replace("'", "''");

            string strSql = @"insert into fgbssBase..t_role_msg_config(template_code,role_code,is_conditions,is_condtext)
values('{0}','{1}','{2}','{3}')";
            // Role rows have no is_receiver column, and roleCode is quoted and escaped as text.
            ExecuteNonQuery(string.Format(strSql,EscapeSql(itemCode),EscapeSql(roleCode),condition,conditionText));
        }

        /// <summary>
        /// 获取菜单模块树
        /// </summary>
        public DataTable LoadSub()
        {
            // Creates a new BaseData from PubConstant's system connection string and provider,
            // instead of calling this instance's ExecuteTable.
            BaseData myBase = new BaseData(PubConstant.SysConnectionString, PubConstant.SysDBProvider);
            return (DataTable)myBase.ExecuteTable("select code,name from t_sys_sub");
        }

        /// <summary>
        /// 获取菜单树
        /// </summary>
        public DataTable LoadMenud(string subId)
        {
            BaseData myBase = new BaseData(PubConstant.SysConnectionString, PubConstant.SysDBProvider);
            return (DataTable)myBase.ExecuteTable("select menu_id,menu_name from t_sys_menud where sub_id='" + EscapeSql(subId) + "'");
        }


        /// <summary>
        /// 获取可用单据类型表
        /// </summary>
		public DataTable LoadVoucherTypes()
        {
            string strSql = "select voucher_code,voucher_name from t_user_message_voucher";
            return this.ExecuteTable(strSql);
        }

        /// <summary>
        /// 获取单据显示名称
        /// </summary>
        private string GetVoucherShowName(string voucherName)
        {
            // Each of the three voucher getters reads a single column from the
            // t_user_message_voucher row with a matching voucher_code. The scalar result is then
            // passed through TypeConvert.ToString.
            string strSql = "select voucher_value from t_user_message_voucher where voucher_code='" + EscapeSql(voucherName) + "'";
            return TALVITOR.Utility.TypeConvert.ToString(ExecuteScalar(strSql));
        }

        /// <summary>
        /// 获取单据的主键字段
        /// </summary>
        public string GetVoucherPrimaryField(string voucherName)
        {
            string strSql = "select voucher_field from t_user_message_voucher where voucher_code='" + EscapeSql(voucherName) + "'";
            return TALVITOR.Utility.TypeConvert.ToString(ExecuteScalar(strSql));
        }

        /// <summary>
        /// 获取单据的表名
        /// </summary>
        public string GetVoucherTableName(string voucherName)
        {
            string strSql = "select voucher_table from t_user_message_voucher where voucher_code='" + EscapeSql(voucherName) + "'";
            return TALVITOR.Utility.TypeConvert.ToString(ExecuteScalar(strSql));
        }
    }
}
