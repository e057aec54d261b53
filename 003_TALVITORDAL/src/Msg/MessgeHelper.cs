/*
 * Generates, stores and reads messages for a database message center. A template row holds a
 * condition query and a message text. The CreateMessage overloads run that query, pick recipients
 * through LoadMessageUserIdAndFilter, fill `[Column]` placeholders from each source row and insert
 * one message per recipient. The trigger path is different: a constructor given a source table
 * caches that table's trigger templates, and CreateTriggerMessage matches changed DataRows against
 * them by action type. The reading side keeps a queue of unread message IDs in the instance, and
 * marking a message as read either sets a flag or moves the row to the "H" history table. `_Init`
 * picks the table names once, by POS mode, and every query then uses them.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using TALVITOR.DBUtility;
using TALVITOR.Utility;
using System.Collections;
using System.Collections.Generic;
using TALVITOR.DAL.User;
using TALVITOR.Entity;

namespace TALVITOR.DAL.Msg
{
    /// <summary>
    /// 消息中心功能类
    /// </summary>
    public class MessgeHelper : BaseData
    {
        #region 常量
        /// <summary>
        /// 系统消息生成模版表(接收用户、角色分别在其后加User、Role的表中)
        /// </summary>
        const string conSystemCLMSGTemplate = "CL_sys_CLMsgTemplate";
        /// <summary>
        /// 系统消息表(已读消息在其后加H的表中)
        /// </summary>
        const string conSystemCLMessage = "CL_sys_CLMessage";
        /// <summary>
        /// 存储过程：用户及其角色可用的消息模版(@UserID,@RoleList)
        /// </summary>
        const string conSystemCLMSGTemplateListNew = "CL_sys_MsgTemplateListNew";
        /// <summary>
        /// 存储过程：POS用户可用的消息模版(@UserID)
        /// </summary>
        const string conROC_SP_CL_MsgTemplateListNew = "ROC_SP_CL_MsgTemplateListNew";
        #endregion

        #region 变量
        /// <summary>
        /// Template table name; `_Init` may switch it to the POS table. Recipient lookups append
        /// "User" and "Role" to this name, and the trigger path updates its LASTVALUE column.
        /// </summary>
        string _tableNameTemplate = conSystemCLMSGTemplate;
        /// <summary>
        /// Message table name; read-history queries append "H" to it. `SetMessageIsShowed` compares
        /// it with the default constant to decide between updating a flag and moving the row.
        /// </summary>
        string _tableNameMessage = conSystemCLMessage;
        /// <summary>
        /// Set only by the table-name constructors, before `_Init` runs. When it is null or empty,
        /// no trigger templates are loaded and NeedAutoCreateMessage stays false.
        /// </summary>
        string _tableNameSource;
        string _voucherName = string.Empty;

        /// <summary>
        /// 是否有触发消息模版可用根据此值决定是否启用自动生成消息
        /// </summary>
        bool _needAutoCreateMessage;
        
        /// <summary>
        /// 提供给第三方提供数据源SQL,返回单据最后修改人,最后修改时间,当前状态三个字段
        /// </summary>
        public string OrderStatusQuerySql = "";

        /// <summary>
        /// 本地缓存的消息生成模版表
        /// </summary>
        DataTable _tblMessageTemplate;

        /// <summary>
        /// 角色列表缓存，","表示尚未从数据库读取
        /// </summary>
        string roleList = ",";
        /// <summary>
        /// IDs of unread messages for menu display, created lazily by AppendMyMessageForList.
        /// GetMyNextMessageInfo puts each shown ID back at the tail, so repeated calls rotate
        /// through the queue.
        /// </summary>
        Queue<Int64> lstMsgIdForRead;
        /// <summary>
        /// Highest MessageID already queued, so each refresh only fetches newer messages;
        /// ClearMyMessageList resets it to 0.
        /// </summary>
        Int64 lastMsgIdForRead;
        /// <summary>
        /// Together with htPreItemCodeUsers, forms a one-entry cache that maps the last template ID
        /// to its recipient table.
        /// </summary>
        string preItemCode;
        Hashtable htPreItemCodeUsers;

        /// <summary>
        /// 数据库是否存在系统消息(-1:未检测 0:不存在 1:存在)
        /// </summary>
        static int needCreateMessage = -1;
        #endregion

        #region 构造函数
        /// <summary>
        /// 消息中心功能类
        /// </summary>
        public MessgeHelper()
            : base()
        {
            // `_Init` runs after the base constructor, so the connection is ready for its
            // ExistTable and ExecuteTable calls.
            _Init();
        }

        /// <summary>
        /// 消息中心功能类(使用指定的连接)
        /// </summary>
        /// <param name="connection">数据连接</param>
        public MessgeHelper(CLConnection connection)
            : base(connection)
        {
            _Init();
        }

        /// <summary>
        /// 消息中心功能类，加载指定表的触发消息模版
        /// </summary>
        /// <param name="connection">数据连接</param>
        /// <param name="tableName">触发消息的业务表(模版的Source)</param>
        public MessgeHelper(CLConnection connection, string tableName)
            : this(connection, tableName, string.Empty)
        {
        }

        /// <summary>
        /// 消息中心功能类，加载指定表及单据的触发消息模版
        /// </summary>
        /// <param name="connection">数据连接</param>
        /// <param name="tableName">触发消息的业务表(模版的Source)</param>
        /// <param name="voucherName">单据名称，为空时不按单据过滤</param>
        public MessgeHelper(CLConnection connection, string tableName, string voucherName)
            : base(connection)
        {
            // Both fields must be set before `_Init`, because `_Init` builds the trigger template
            // query from them.
            _tableNameSource = tableName;
            // A null voucher name becomes empty, so the `_voucherName.Length` test in `_Init`
            // cannot throw.
            _voucherName = voucherName ?? string.Empty;
            _Init();
        }
        #endregion

        #region 属性

        /// <summary>
        /// 是否有触发消息模版可用根据此值决定是否启用自动生成消息
        /// </summary>
        public bool NeedAutoCreateMessage
        {
            get { return _needAutoCreateMessage; }
        }

        /// <summary>
        /// 本地缓存的消息生成模版表
        /// </summary>
        public DataTable MessageTemplateOfTable
        {
            // Stays null unless a source table was passed to the constructor, since only that case
            // loads it.
            get { return _tblMessageTemplate; }
        }

        #endregion

        /// <summary>
        /// 初始化类
        /// </summary>
        private void _Init()
        {
            //POS系统内有消息生成模版表则使用POS的消息生成模版表和消息表
            if (PubConstant.IsPOS && ExistTable(PubConstant.Tb_SYSTEM_CLMSGTEMPLATE))
            {
                // Template and message tables are switched together, and only when POS mode is on
                // and the POS template table exists.
                _tableNameTemplate = PubConstant.Tb_SYSTEM_CLMSGTEMPLATE;
                //初始化消息表
                _tableNameMessage = PubConstant.Tb_SYSTEM_CLMESSAGE;
            }

            //初始化消息触发表
            if (!string.IsNullOrEmpty(_tableNameSource))
            {
                // Only templates with iitemtype=1 for this source table are cached. The
                // ctriggerobjname filter is added only for a non-empty voucher name: for table "X"
                // and no voucher the query ends in "where ctablename='X' and iitemtype=1".
                _tblMessageTemplate = ExecuteTable("select * from " + _tableNameTemplate + " where ctablename='" + _tableNameSource + "' and iitemtype=1" +
                    (_voucherName.Length > 0 ? " and ctriggerobjname='" + _voucherName + "'" : ""));

                // True when at least one template matched; both CreateTriggerMessage overloads
                // return at once while this is false.
                _needAutoCreateMessage = this._tblMessageTemplate.Rows.Count > 0;
            }
        }

        /// <summary>
        /// 加载当前登录人所拥有的角色列表
        /// </summary>
        /// <param name="userId">用户ID(内码)</param>
        /// <returns>返回当前登录人所拥有的角色列表,该角色列表格式为【1001,1002,1003】其中数字标示角色内码</returns>
        private string GetUserRoleList(int userId)
        {
            List<string> lstRole;
            UserInfo user = new UserInfo();
            // Asks UserInfo for the user's role IDs as strings.
            lstRole = user.LoadUserRoleList(userId);
            if (lstRole.Count == 0)
            {
                // An empty result returns "" rather than the "," sentinel, so the caller stores ""
                // and does not query again.
                return string.Empty;
            }

            // This local shadows the roleList field. It joins role IDs with commas:
            // ["1001","1002"] gives "1001,1002".
            StringBuilder roleList = new StringBuilder();
            foreach (string role in lstRole)
            {
                if (roleList.Length > 0)
                    roleList.Append(",");

                roleList.Append(role);
            }
            return roleList.ToString();
        }

        /// <summary>
        /// 将文本中的单引号转义后用于SQL语句
        /// </summary>
        /// <param name="value">文本</param>
        /// <returns>转义后的文本</returns>
        private static string EscapeSql(string value)
        {
            // Doubles every single quote so the value can sit inside a quoted SQL literal, e.g.
            // O'Neil becomes O''Neil; null is returned unchanged.
            return value == null ? value : value.Replace("'", "''");
        }


        #region 消息模版相关操作
        /// <summary>
        /// 查询消息模版表
        /// </summary>
        /// <param name="templateType">消息模版类型(0-自动触发 1-菜单显示)</param>
        /// <param name="groupType">查询模块类型(0-系统 1-账户 2-库存 3-资金 4-流水账)</param>
        /// <returns>返回消息模版数据表</returns>
        public DataTable LoadMessageTemplate(int templateType, int groupType)
        {
            // The igrouptype filter is added only when templateType is 0; for any other type,
            // groupType is ignored.
            return ExecuteTable("select * from " + _tableNameTemplate + " where iitemtype=" + templateType.ToString()
                + (templateType == 0 ? " and igrouptype=" + groupType.ToString() : ""));
        }

        /// <summary>
        /// 加载当前用户的消息模版表
        /// </summary>
        /// <param name="userId">用户ID(内码)</param>
        /// <returns>操作成功则返回数据表,操作失败则返回空对象引用(null)</returns>
        public DataTable LoadMyMessageTemplate(int userId)
        {
            SqlParameter[] prameter;
            // POS mode calls its own procedure with @UserID only. There is no procedure-existence
            // check and no role list.
            if (PubConstant.IsPOS)
            {
                SqlParameter[] param = new SqlParameter[1];
                param[0] = new SqlParameter("@UserID", SqlDbType.Int);
                prameter = param;
                prameter[0].Value = userId;
                return ExecuteTable(conROC_SP_CL_MsgTemplateListNew, prameter);
            }

            // Outside POS mode, a missing procedure makes the method return null instead of
            // failing.
            if (!ExistProcedure(conSystemCLMSGTemplateListNew))
            {
                return null;
            }

            // The "," sentinel means roles have not been read yet. After the first load, the
            // cached list is reused by later calls on this instance, whatever userId they pass.
            if (roleList.Equals(",")) //内存中没有角色,找数据库读取
            {
                roleList = GetUserRoleList(userId);
            }

            SqlParameter[] paramList = new SqlParameter[2];
            paramList[0] = new SqlParameter("@UserID", SqlDbType.Int);
            // The role list parameter is limited to 200 characters.
            paramList[1] = new SqlParameter("@RoleList", SqlDbType.NVarChar, 200);
            prameter = paramList;
            prameter[0].Value = userId;
            prameter[1].Value = roleList;
            return ExecuteTable(conSystemCLMSGTemplateListNew, prameter);
        }
        #endregion

        #region 生成消息相关(无触发)
        /// <summary>
        /// 创建消息
        /// </summary>
        /// <param name="rowTemplate">消息模版数据行对象</param>
        /// <returns>生成成功返回true否则返回false</returns>
        public bool CreateMessage(DataRow rowTemplate)
        {
            // userId 0 with an empty filter means recipients come from the template's User and
            // Role tables, not from a single user.
            return this.CreateMessage(rowTemplate, 0, string.Empty);
        }

        /// <summary>
        /// 创建消息
        /// </summary>
        /// <param name="rowTemplate">消息模版数据行对象</param>
        /// <param name="userId">接收消息的用户ID(内码)</param>
        /// <param name="userFilterSql">接收消息的用户过滤查询SQL</param>
        /// <returns>生成成功返回true否则返回false</returns>
        public bool CreateMessage(DataRow rowTemplate, int userId, string userFilterSql)
        {
            // Both the condition query and the message text are required; if either is empty, no
            // message is made.
            string sql = TypeConvert.ToString(rowTemplate[TbCLMsgTemplate.CONDITIONSQL]);
            string msgText = TypeConvert.ToString(rowTemplate[TbCLMsgTemplate.MESSAGETEMPLATE]);
            string lastValue;
            DataTable tblDataSource;

            if (sql.Length == 0)  //当模版中没有附加查询条件则不创建消息
                return false;
            if (msgText.Length == 0)  //当模版中没有消息内容则不创建消息
                return false;

            //不重复的消息,当前用户已存在相同内容的消息则不再创建
            if (userId > 0
                && TypeConvert.ToInt(rowTemplate[TbCLMsgTemplate.REPEATABLE]) == 0
                && TypeConvert.ToInt(rowTemplate[TbCLMsgTemplate.ALLROWS]) == 0
                && msgText.IndexOf('[') == -1)
            {
                // The duplicate check runs only for one specific user, a non-repeatable template
                // that does not cover all rows, and a text without `[` placeholders. In that case
                // the text is fixed, so an existing message with the same receiver and description
                // means this one was already sent.
                if (ExecuteScalar("select Top 1 MessageId from " + _tableNameMessage
                    + " where receiver='" + userId.ToString() + "' and description='" + EscapeSql(msgText) + "'") != null)
                    return false;
            }

            //替换查询条件中的上次最大值
            lastValue = TypeConvert.ToString(rowTemplate[TbCLMsgTemplate.LASTVALUE]);
            // The last-value tag is filled from the template row. When the text variant of the tag
            // also appears, the value is inserted as escaped text; otherwise it is converted with
            // TypeConvert.ToLng, so "105" becomes 105.
            if (sql.IndexOf(TbCLMsgTemplate.TAG_LASTVALUE) != -1)
            {
                if (sql.IndexOf(TbCLMsgTemplate.TAG_LASTVALUE_TEXT) != -1)
                    sql = sql.Replace(TbCLMsgTemplate.TAG_LASTVALUE, EscapeSql(lastValue));
                else
                    sql = sql.Replace(TbCLMsgTemplate.TAG_LASTVALUE, TypeConvert.ToLng(lastValue).ToString());
            }

            //替换登录日期
            if (sql.IndexOf(TbCLMsgTemplate.TAG_LOGINDATE) != -1)
                sql = sql.Replace(TbCLMsgTemplate.TAG_LOGINDATE, TALVITOR.DBUtility.LoginInformation.LoginDate.ToString(TbCLMsgTemplate.DATEFORMAT));

            //替换登录用户
            if (sql.IndexOf(TbCLMsgTemplate.TAG_LOGINUSERID) != -1)
                sql = sql.Replace(TbCLMsgTemplate.TAG_LOGINUSERID, TALVITOR.DBUtility.LoginInformation.LoginUserId.ToString());

            //替换POS配置项
            if (PubConstant.IsPOS && sql.IndexOf(TbCLMsgTemplate.TAG_POSSETTING) != -1)
                sql = sql.Replace(TbCLMsgTemplate.TAG_POSSETTING, PubConstant.GetAppSetting(TbCLMsgTemplate.POSSETTINGKEY));

            // Runs the fully substituted condition query. A null result or zero rows means there
            // is nothing to report.
            tblDataSource = ExecuteTable(sql);
            if (tblDataSource == null)
                return false;
            if (tblDataSource.Rows.Count == 0)
                return false;

            //汇总查询只返回一行且所有值为空或0时不创建消息
            if (tblDataSource.Rows.Count == 1
                && sql.IndexOf(TbCLMsgTemplate.KEY_AGGREGATE, StringComparison.OrdinalIgnoreCase) != -1
                && sql.IndexOf(TbCLMsgTemplate.KEY_GROUPBY, StringComparison.OrdinalIgnoreCase) == -1)
            {
                // A single-row result from an aggregate query without GROUP BY counts as empty
                // when every value-type column converts to 0 and every other column is an empty
                // string. For example, a count(*) that returns one row holding 0 produces no
                // message.
                DataRow row = tblDataSource.Rows[0];
                bool isEmpty = true;
                foreach (DataColumn dc in tblDataSource.Columns)
                {
                    if (dc.DataType.IsValueType)
                    {
                        if (TypeConvert.ToDecimal(row[dc]) != 0)
                        {
                            isEmpty = false;
                            break;
                        }
                    }
                    else if (TypeConvert.ToString(row[dc]).Length != 0)
                    {
                        isEmpty = false;
                        break;
                    }
                }
                if (isEmpty)
                    return false;
            }

            // Passes the query result on with the same userId and filter, so recipient selection
            // happens in the next overload.
            return this.CreateMessage(rowTemplate, tblDataSource, userId, userFilterSql);
        }
        #endregion

        #region 消息生成相关(有触发)
        /// <summary>
        /// 创建消息
        /// </summary>
        /// <param name="rowTemplate">消息模版数据行对象</param>
        /// <param name="tblDataSource">消息源表</param>
        /// <param name="userId">接收消息的用户ID(内码)</param>
        /// <param name="userFilterSql">接收消息的用户过滤查询SQL</param>
        /// <returns>生成成功返回true否则返回false</returns>
        public bool CreateMessage(DataRow rowTemplate, DataTable tblDataSource, int userId, string userFilterSql)
        {
            DataRow[] rows = null;
            Hashtable hshUserFilter = null;
            IDictionaryEnumerator enumHshKey;
            bool haveCreate;
            object maxValue;
            string maxField;

            //获取接收消息的用户及其过滤条件
            if (userId == 0)
            {
                // With no specific user, recipients come from the template. Each key is a user ID
                // and each value is the filter for that user.
                hshUserFilter = LoadMessageUserIdAndFilter(rowTemplate[TbCLMsgTemplate.MESSAGETEMPLATEID].ToString());
            }
            else
            {
                // A single-entry table lets the explicit user go through the same loop as template
                // recipients.
                hshUserFilter = Hashtable.Synchronized(new Hashtable());
                hshUserFilter.Add(userId, userFilterSql);
            }

            haveCreate = false;
            enumHshKey = hshUserFilter.GetEnumerator();
            // A non-repeatable template that does not cover all rows gives each user only one
            // message, built from the last row matching that user's filter.
            if (TypeConvert.ToInt(rowTemplate[TbCLMsgTemplate.REPEATABLE]) == 0 && TypeConvert.ToInt(rowTemplate[TbCLMsgTemplate.ALLROWS]) == 0)
            {
                //每个用户只对最后一条数据创建消息
                while (enumHshKey.MoveNext())
                {
                    // The stored filter is used here as a DataTable.Select expression over the
                    // in-memory result; an empty expression selects every row.
                    rows = tblDataSource.Select(TypeConvert.ToString(enumHshKey.Value));
                    if (rows.Length == 0)
                        continue;

                    // Takes the final row in the order Select returns.
                    if (this.CreateMessage(rowTemplate, rows[rows.Length - 1], TypeConvert.ToInt(enumHshKey.Key)))
                        haveCreate = true;
                }
            }
            else
            {
                //每个用户对所有数据创建消息
                while (enumHshKey.MoveNext())
                {
                    // The all-rows branch creates one message per matching row per user; any
                    // success sets haveCreate.
                    rows = tblDataSource.Select(TypeConvert.ToString(enumHshKey.Value));
                    for (int i = 0; i < rows.Length; i++)
                    {
                        if (this.CreateMessage(rowTemplate, rows[i], TypeConvert.ToInt(enumHshKey.Key)))
                            haveCreate = true;
                    }
                }
            }

            //记录本次数据的最大值,下次只对新数据创建消息
            if (haveCreate)
            {
                // The maximum is recorded only if at least one message was created and the
                // template names a column that exists in the result.
                maxField = TypeConvert.ToString(rowTemplate[TbCLMsgTemplate.MAXFIELD]);
                if (maxField.Length > 0 && tblDataSource.Columns.Contains(maxField))
                {
                    // Compute takes the maximum over the whole result, not only the rows that
                    // matched a user. For values 101, 105 and 103, "105" is saved and later
                    // replaces the last-value tag in the condition query.
                    maxValue = tblDataSource.Compute("max(" + maxField + ")", string.Empty);
                    if (maxValue != null && maxValue != DBNull.Value)
                    {
                        // The database is updated and so is the in-memory template row, so a later
                        // call with the same DataRow already sees the new last value.
                        ExecuteNonQuery("update " + _tableNameTemplate + " set " + TbCLMsgTemplate.LASTVALUE + "='" + EscapeSql(maxValue.ToString())
                            + "' where " + TbCLMsgTemplate.MESSAGETEMPLATEID + "='" + rowTemplate[TbCLMsgTemplate.MESSAGETEMPLATEID].ToString() + "'");
                        rowTemplate[TbCLMsgTemplate.LASTVALUE] = maxValue;
                    }
                }
            }

            //只执行一次的消息模版执行后删除
            if (TypeConvert.ToInt(rowTemplate[TbCLMsgTemplate.RUNONCE]) == 1)
                rowTemplate.Delete();

            // True if any recipient got at least one message. A run-once template is only marked
            // deleted in its DataTable here; this method writes no delete to the database.
            return haveCreate;
        }

        /// <summary>
        /// 创建申请用Message
        /// </summary>
        /// <param name="rowTemplate">消息模版数据行对象</param>
        /// <param name="drSource">消息源数据行对象</param>
        /// <param name="userId">接收消息的用户ID(内码)</param>
        /// <returns>生成成功返回true否则返回false</returns>
        private bool CreateMessage(DataRow rowTemplate, DataRow drSource, int userId)
        {
            // For a deleted source row, current values cannot be read, so every field read below
            // uses the Original version instead.
            DataRowVersion drVersion = DataRowVersion.Current;
            string msgText, msgContent, msgTitle;
            int msgType;
            string relationText;
            string relationField;
            string relationValue;
            bool haveCustomField;
            Int64 msgId;
            DataColumnCollection dcCollection;

            //删除的数据取修改前的值
            if (drSource.RowState == DataRowState.Deleted)
                drVersion = DataRowVersion.Original;

            msgText = TypeConvert.ToString(rowTemplate[TbCLMsgTemplate.MESSAGETEMPLATE]);
            msgType = TypeConvert.ToInt(rowTemplate[TbCLMsgTemplate.MESSAGETYPE]);
            relationText = TypeConvert.ToString(rowTemplate[TbCLMsgTemplate.VOUCHERNAME]);
            relationField = TypeConvert.ToString(rowTemplate[TbCLMsgTemplate.RELATIONFIELD]);
            relationValue = string.Empty;
            msgTitle = TypeConvert.ToString(rowTemplate[TbCLMsgTemplate.SUBJECTTEMPLATE]);
            // Custom-field replacement is attempted only when the text contains both `[` and `]`.
            haveCustomField = msgText.IndexOf('[') != -1 && msgText.IndexOf(']') != -1;
            dcCollection = drSource.Table.Columns;

            //关联单据的消息在模版中没有指定单据时,从消息源中获取单据及其主键字段
            if (msgType == 2 && relationText.Length == 0 && dcCollection.Contains(TbCLMsgSource.ITEMCODE))
            {
                // For message type 2 with no voucher named in the template, the voucher name comes
                // from the source row's ITEMCODE. Its primary key field is then looked up through
                // GetVoucherPrimaryField.
                relationText = TypeConvert.ToString(drSource[TbCLMsgSource.ITEMCODE, drVersion]);
                if (relationText.Length > 0)
                    relationField = GetVoucherPrimaryField(relationText);
            }

            //计算关联值,多个关联字段以逗号分隔
            if (relationField.Length > 0)
            {
                // Relation fields are comma-separated, and their values are joined the same way:
                // fields "A,B" with values 7 and 9 give "7,9". If any field is missing from the
                // source row, the value is reset to "" and the loop stops.
                string[] columnArray = relationField.Split(new char[] { ',' });
                for (int i = 0; i < columnArray.Length; i++)
                {
                    if (!dcCollection.Contains(columnArray[i]))
                    {
                        relationValue = string.Empty;
                        break;
                    }
                    if (relationValue.Length > 0)
                        relationValue += ",";
                    relationValue += TypeConvert.ToString(drSource[columnArray[i], drVersion]);
                }
            }

            msgId = 0;
            if (!haveCustomField)
            {
                // The text has no placeholders, so it is stored as written.
                msgId = this.CreateMessage(msgTitle, msgText, TypeConvert.ToString(rowTemplate[TbCLMsgTemplate.SUBID]), msgType, relationText, relationField, relationValue, userId);
            }
            else
            {
                //替换消息内容中的自定义字段
                msgContent = msgText;
                // Each `[Column]` is replaced by that column's value: strings as they are,
                // decimals with DECIMALFORMAT, dates through ToDateString. Placeholders naming no
                // column stay literal. "Order [Code]" with Code "A1" becomes "Order A1".
                foreach (DataColumn dc in dcCollection)
                {
                    if (msgContent.IndexOf("[" + dc.ColumnName + "]") == -1)
                        continue;

                    if (dc.DataType == typeof(System.String))
                        msgContent = msgContent.Replace("[" + dc.ColumnName + "]", TypeConvert.ToString(drSource[dc, drVersion]));
                    else if (dc.DataType == typeof(System.Decimal))
                        msgContent = msgContent.Replace("[" + dc.ColumnName + "]", TypeConvert.ToDecimal(drSource[dc, drVersion]).ToString(TbCLMsgTemplate.DECIMALFORMAT));
                    else if (dc.DataType == typeof(System.DateTime))
                        msgContent = msgContent.Replace("[" + dc.ColumnName + "]", TypeConvert.ToDateString(drSource[dc, drVersion]));
                    else
                        msgContent = msgContent.Replace("[" + dc.ColumnName + "]", TypeConvert.ToString(drSource[dc, drVersion]));

                    // Stops scanning columns once no `[` remains in the text.
                    if (msgContent.IndexOf('[') == -1)
                        break;
                }

                msgId = this.CreateMessage(msgTitle, msgContent, TypeConvert.ToString(rowTemplate[TbCLMsgTemplate.SUBID]), msgType, relationText, relationField, relationValue, userId);
            }

            // The fixed-text overload returns 0 when an identical message already exists for the
            // receiver, so that case reports false.
            return msgId > 0;
        }
        #endregion

        #region 创建Trigger消息(有触发)
        /// <summary>
        /// 根据触发表创建消息
        /// <param name="tblUpdate">触发表</param>
        /// </summary>
        public void CreateTriggerMessage(DataTable tblUpdate)
        {
            DataRow[] rows;
            DataRow row;

            if (!this._needAutoCreateMessage)  //没有自动创建消息的模版
                return;

            if (tblUpdate != null)
            {
                // The row-state filter fetches unchanged, added, deleted and modified rows. Only
                // Added, Modified and Deleted rows are dispatched below; unchanged rows fall
                // through.
                rows = tblUpdate.Select(string.Empty, string.Empty, DataViewRowState.Unchanged | DataViewRowState.Added | DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent);

                for (int j = 0; j < rows.Length; j++)
                {
                    row = rows[j];
                    //新增状态的数据
                    if (row.RowState == DataRowState.Added)
                    {
                        //新增
                        this.CreateTriggerMessage(row, DataActionEnum.Insert);
                        continue;
                    }
                    //修改状态的数据
                    if (row.RowState == DataRowState.Modified)
                    {
                        //修改
                        this.CreateTriggerMessage(row, DataActionEnum.Update);
                        continue;
                    }
                    //删除状态的数据
                    if (row.RowState == DataRowState.Deleted)
                    {
                        //删除
                        this.CreateTriggerMessage(row, DataActionEnum.Delete);
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// 根据触发表创建消息
        /// <param name="rowUpdate">触发行对象</param>
        /// <param name="action">数据操作类型</param>
        /// </summary>
        public void CreateTriggerMessage(DataRow rowUpdate, DataActionEnum action)
        {
            DataRow[] rows;
            DataRow rowTemplate;
            DataRowVersion row;
            Hashtable hshUserIdFilter;
            IDictionaryEnumerator enumHshKey;
            string contionSql;

            if (!_needAutoCreateMessage)  //没有自动创建消息的模版
                return;

            // Keeps only cached templates whose ACTIONTYPE equals the integer value of the action,
            // e.g. Insert, Update or Delete.
            rows = this._tblMessageTemplate.Select(TbCLMsgTemplate.ACTIONTYPE + "=" + ((int)action).ToString());
            if (rows.Length == 0)
                return;

            for (int i = 0; i < rows.Length; i++)
            {
                rowTemplate = rows[i];
                // Because of the one-entry cache, consecutive rows that hit the same single
                // template reuse the recipient table without querying again.
                hshUserIdFilter = LoadMessageUserIdAndFilter(rowTemplate[TbCLMsgTemplate.MESSAGETEMPLATEID].ToString());

                enumHshKey = hshUserIdFilter.GetEnumerator();
                while (enumHshKey.MoveNext())
                {
                    // An empty filter means the user gets the message without any check. A
                    // non-empty filter is a SQL query whose result decides it.
                    contionSql = TypeConvert.ToString(enumHshKey.Value);
                    if (contionSql.Length > 0)
                    {
                        //如果当前操作是删除则获取修改前的值
                        if (rowUpdate.RowState == DataRowState.Deleted)
                            row = DataRowVersion.Original;
                        else
                            row = DataRowVersion.Current;

                        //档案表没有来源字段,只替换触发行中有的
                        if (rowUpdate.Table.Columns.Contains(TbCLMsgSource.SOURCEID))
                            contionSql = contionSql.Replace(TbCLMsgSource.TAG_SOURCEID, TypeConvert.ToLng(rowUpdate[TbCLMsgSource.SOURCEID, row]).ToString());
                        // Source ID and primary key tags are filled as numbers, and item code as
                        // escaped text. Only tags whose columns exist in the triggering row are
                        // replaced.
                        if (rowUpdate.Table.Columns.Contains(TbCLMsgSource.SPRIMARY_PRIMARYKEY))
                            contionSql = contionSql.Replace(TbCLMsgSource.TAG_PRIMARYKEY, TypeConvert.ToLng(rowUpdate[TbCLMsgSource.SPRIMARY_PRIMARYKEY, row]).ToString());
                        if (rowUpdate.Table.Columns.Contains(TbCLMsgSource.ITEMCODE))
                            contionSql = contionSql.Replace(TbCLMsgSource.TAG_ITEMCODE, EscapeSql(TypeConvert.ToString(rowUpdate[TbCLMsgSource.ITEMCODE, row])));

                        //替换条件中的自定义字段
                        if (contionSql.IndexOf("[") != -1)
                        {
                            // Works like the message-text replacement, but string values are
                            // escaped because the result runs as SQL.
                            foreach (DataColumn dc in rowUpdate.Table.Columns)
                            {
                                if (contionSql.IndexOf("[" + dc.ColumnName + "]") == -1)
                                    continue;

                                if (dc.DataType == typeof(System.String))
                                    contionSql = contionSql.Replace("[" + dc.ColumnName + "]", EscapeSql(TypeConvert.ToString(rowUpdate[dc, row])));
                                else if (dc.DataType == typeof(System.Decimal))
                                    contionSql = contionSql.Replace("[" + dc.ColumnName + "]", TypeConvert.ToDecimal(rowUpdate[dc, row]).ToString(TbCLMsgTemplate.DECIMALFORMAT));
                                else if (dc.DataType == typeof(System.DateTime))
                                    contionSql = contionSql.Replace("[" + dc.ColumnName + "]", TypeConvert.ToDateString(rowUpdate[dc, row]));
                                else
                                    contionSql = contionSql.Replace("[" + dc.ColumnName + "]", EscapeSql(TypeConvert.ToString(rowUpdate[dc, row])));

                                // Stops once no `[` remains in the filter.
                                if (contionSql.IndexOf('[') == -1)
                                    break;
                            }
                        }

                        //不满足用户的过滤条件则不给此用户创建消息
                        if (ExecuteScalar(contionSql) == null)
                            continue;
                    }

                    // Reached when the filter was empty or its query returned a non-null scalar.
                    // In this path the stored filter runs as SQL, while the table overload uses
                    // the same value as a DataTable.Select expression.
                    CreateMessage(rowTemplate, rowUpdate, TypeConvert.ToInt(enumHshKey.Key));
                }
            }
        }
        #endregion

        #region 消息表操作
        /// <summary>
        /// 创建消息
        /// </summary>
        /// <param name="msgTitle">消息标题</param>
        /// <param name="msgText">消息内容</param>
        /// <param name="subId">
        /// 子消息模块ID,
        /// 标识处理消息的页面的子菜单内码,
        /// 关联cl_sys_menu中的ItemCode字段
        /// </param>
        /// <param name="relationType">
        /// 关联类型：
        /// 1.单据 
        /// 2.设置
        /// </param>
        /// <param name="relationtext">关联文本(目前为菜单或单据名)</param>
        /// <param name="relationField">单据的关联字段(单据主键或其他)</param>
        /// <param name="relationValue">关联值(单据为各自主键的值)</param>
        /// <param name="userId">接收消息用户的内码</param>
        /// <returns>程序执行成功则返回新增的消息内码,否则返回0</returns>
        public Int64 CreateMessage(string msgTitle, string msgText, string subId, int relationType, string relationtext, string relationField, string relationValue, int userId)
        {
            //如果存在相同消息则不再创建
            if (ExecuteScalar("select Top 1 MessageId from " + _tableNameMessage
                + " where receiver='" + userId.ToString() + "' and description='" + EscapeSql(msgText) + "'") == null)
            {
                // Inserts the message as unread (IsShow 0) with status 1, the receiver as a quoted
                // ID and the current login as operator. Placeholder {0} is the receiver and {7}
                // the subject ID. The trailing Select @@IDENTITY returns the new ID, converted to
                // Int64.
                return TypeConvert.ToLng(ExecuteScalar(string.Format("insert into " + _tableNameMessage + "(title,description,subjectid,RelationType,RelationText,RelationField,RelationValue,status,IsShow,receiver,CreatedDate,OperatorId,Operator) values('{1}','{2}','{7}',{3},'{4}','{5}','{6}',1,0,'{0}',getdate(),{8},'{9}') Select @@IDENTITY ",
                    userId, EscapeSql(msgTitle), EscapeSql(msgText), relationType, EscapeSql(relationtext), EscapeSql(relationField), EscapeSql(relationValue), EscapeSql(subId),
                    TALVITOR.DBUtility.LoginInformation.LoginUserId, EscapeSql(TALVITOR.DBUtility.LoginInformation.LoginUserShowName))));
            }
            else
                return 0;
        }


        /// <summary>
        /// 根据单据名获取单据中文名称
        /// </summary>
        /// <param name="voucherName">单据名称</param>
        /// <returns>返回单据中文名称</returns>
        private string GetVoucherShowName(string voucherName)
        {
            // Returns CustomField1 when it is not NULL, otherwise ClassCName, for the given table
            // name.
            return Convert.ToString(ExecuteScalar("select ISNULL(CustomField1,ClassCName) from " + Code.conBaseItemClass + " where TableName='" + EscapeSql(voucherName) + "'"));
        }

        /// <summary>
        /// 根据单据表名字查询出主键字段
        /// </summary>
        /// <param name="voucherName">单据名称</param>
        /// <returns>返回单据主键字段</returns>
        public string GetVoucherPrimaryField(string voucherName)
        {
            // Two lookups: voucher table name to display name, then display name to its TableRef.
            // Convert.ToString turns a null scalar into an empty string.
            return Convert.ToString(ExecuteScalar("select TableRef from " + Code.conBaseGeneralTypes + " where TypeOfTable='" + EscapeSql(GetVoucherShowName(voucherName)) + "'"));
        }

        /// <summary>
        /// 设置消息为已读
        /// </summary>
        /// <param name="msgId">消息内码</param>
        public void SetMessageIsShowed(Int64 msgId)
        {
            // The history move below is two statements, so the transaction keeps insert and delete
            // together.
            BeginTran();
            try
            {
                // The default message table only sets the read flag and time. Any other table
                // copies the row into its "H" history table and deletes it from the live table.
                if (_tableNameMessage.Equals(conSystemCLMessage))
                {
                    ExecuteNonQuery("update " + _tableNameMessage + " set IsShow=1,ShowedTime=getdate() where MessageID=" + msgId);
                }
                else
                {
                    ExecuteNonQuery(
                        "insert into " + _tableNameMessage + "H " +
                        "select * from " + _tableNameMessage +
                        " where MessageID=" + msgId +
                        " delete from " + _tableNameMessage +
                        " where MessageID=" + msgId
                        );
                }
                CommitTran();
            }
            catch
            {
                // Rolls back and rethrows, so a failure leaves the message unchanged and reaches
                // the caller.
                RollbackTran();
                throw;
            }
        }
        #endregion

        #region 菜单显示对象相关
        /// <summary>
        /// 获取当前用户下一条要显示的消息
        /// </summary>
        /// <param name="userId">用户内码</param>
        /// <returns>返回消息数据行对象,没有消息则返回空对象引用(null)</returns>
        public DataRow GetMyNextMessageInfo(int userId)
        {
            DataRow drMsgInfo;
            Int64 msgId;

            //第一步:将新消息添加进队列
            AppendMyMessageForList(userId);

            //第二步:从消息队列中查询第一个可显示的消息信息
            while (lstMsgIdForRead.Count > 0)
            {
                // An ID whose message can no longer be found is dropped from the queue. A found
                // one is re-enqueued at the tail before returning: queue [9,7] returns 9 and
                // becomes [7,9].
                msgId = lstMsgIdForRead.Dequeue();
                drMsgInfo = LoadMessageInfoForShow(msgId);
                if (drMsgInfo != null)
                {
                    lstMsgIdForRead.Enqueue(msgId);
                    return drMsgInfo;
                }
            }
            // Null only when the queue empties without finding any loadable message.
            return null;
        }

        /// <summary>
        /// 清除菜单显示用消息队列
        /// </summary>
        public void ClearMyMessageList()
        {
            // After this call, the next refresh queues every unread message again.
            lastMsgIdForRead = 0;
            if (lstMsgIdForRead != null)
            {
                lstMsgIdForRead.Clear();
            }
        }

        /// <summary>
        /// 增加将要显示的消息ID的队列信息
        /// </summary>
        /// <param name="userId">用户内码</param>
        private void AppendMyMessageForList(int userId)
        {
            DataTable tblMyMessageList;

            if (lstMsgIdForRead == null)
                lstMsgIdForRead = new Queue<long>();

            //第一步:查询上次读取之后的未读消息
            tblMyMessageList = ExecuteTable("select MessageID from " + _tableNameMessage +
                " where receiver='" + userId.ToString() +
                "' and MessageID>'" + lastMsgIdForRead.ToString() +
                "' and IsShow=0 order by SerialNumber desc");
            // Rows come from the query above: this user's unread messages with a MessageID greater
            // than the last one queued, newest serial number first.
            if (tblMyMessageList.Rows.Count == 0)
                return;

            // Despite its name, this tracks the largest MessageID in the batch, which becomes the
            // next lower bound.
            Int64 lastSerialNumber = 0;
            //第二步:将消息ID添加进队列并取出最大的消息ID
            foreach (DataRow dr in tblMyMessageList.Rows)
            {
                lstMsgIdForRead.Enqueue(TypeConvert.ToLng(dr[TbCLMessage.MESSAGEID]));

                if (lastSerialNumber < TypeConvert.ToLng(dr[TbCLMessage.MESSAGEID]))
                    lastSerialNumber = TypeConvert.ToLng(dr[TbCLMessage.MESSAGEID]);
            }
            //第三步:更新lastId的值
            if (lastSerialNumber > lastMsgIdForRead)
            {
                lastMsgIdForRead = lastSerialNumber;
            }
        }

        /// <summary>
        /// 加载当前用户的没有阅读的消息集合
        /// </summary>
        /// <param name="userId">用户ID(内码)</param>
        /// <returns>返回消息数据表</returns>
        public DataTable LoadMyMessageList(int userId)
        {
            // Returns all unread messages for the user, newest serial number first, without
            // touching the read queue.
            return ExecuteTable("select MessageID,RelationType,relationField,relationValue " +
                "from " + _tableNameMessage +
                " where receiver='" + userId +
                "' and IsShow=0 order by SerialNumber desc");
        }

        /// <summary>
        /// 加载消息的对象(类型和对象Id)
        /// </summary>
        /// <param name="msgId">消息内码</param>
        /// <returns>返回消息数据行对象</returns>
        public DataRow LoadMessageInfoForShow(Int64 msgId)
        {
            // The joins map the message's RelationText to its item class and then to the general
            // type's TableRef, i.e. the key field used to open the related record. The first row
            // is returned, or null when there is no such message.
            DataTable tbl = ExecuteTable(
                string.Format("select m.RelationType,m.RelationValue,gt.TableRef,m.MessageText from " + _tableNameMessage + " m" +
                " left outer join cl_base_ItemClass i on m.RelationText = i.TableName" +
                " left outer join " + Code.conBaseGeneralTypes + " gt on gt.TypeOfTable = i.ClassCName or gt.TypeOfTable = i.CustomField1" +
                " where m.MessageID={0}",
                msgId));
            if (tbl.Rows.Count == 0)
                return null;
            else
                return tbl.Rows[0];
        }

        /// <summary>
        /// 从已读消息表中加载消息的对象(类型和对象Id)
        /// </summary>
        /// <param name="msgId">消息内码</param>
        /// <returns>返回消息数据行对象</returns>
        public DataRow LoadMessageLogInfoForShow(Int64 msgId)
        {
            // Same lookup against the "H" history table, without MessageText.
            DataTable tbl = ExecuteTable(
                string.Format("select m.RelationType,m.RelationValue,gt.TableRef from " + _tableNameMessage + "H" + " m" +
                " left outer join cl_base_ItemClass i on m.RelationText = i.TableName" +
                " left outer join " + Code.conBaseGeneralTypes + " gt on gt.TypeOfTable = i.ClassCName or gt.TypeOfTable = i.CustomField1" +
                " where m.MessageID={0}",
                msgId));
            if (tbl.Rows.Count == 0)
                return null;
            else
                return tbl.Rows[0];
        }

        /// <summary>
        /// 从已读消息表中加载消息的对象(类型和对象Id)
        /// </summary>
        /// <param name="msgId">消息内码</param>
        /// <returns>返回消息数据行对象</returns>
        public DataRow LoadMessageInfoForShowFromLog(Int64 msgId)
        {
            // Runs the same query as LoadMessageLogInfoForShow.
            DataTable tbl = ExecuteTable(
                string.Format("select m.RelationType,m.RelationValue,gt.TableRef from " + _tableNameMessage + "H" + " m" +
                " left outer join cl_base_ItemClass i on m.RelationText = i.TableName" +
                " left outer join " + Code.conBaseGeneralTypes + " gt on gt.TypeOfTable = i.ClassCName or gt.TypeOfTable = i.CustomField1" +
                " where m.MessageID={0}",
                msgId));
            if (tbl.Rows.Count == 0)
                return null;
            else
                return tbl.Rows[0];
        }

        /// <summary>
        /// 查询消息列表
        /// </summary>
        /// <param name="startDate">查询起始日期格式:YYYYMMDD</param>
        /// <param name="endDate">查询结束日期格式:YYYYMMDD</param>
        /// <param name="status">消息状态(0-未读 1-已读 其他-全部)</param>
        /// <param name="maker">发送人</param>
        /// <param name="userId">用户内码(当为0时查询全部)</param>
        /// <param name="findChar">查询关键字</param>
        /// <returns>返回消息数据表</returns>
        public DataTable SearchMessageList(string startDate, string endDate, int status, string maker, int userId, string findChar)
        {
            StringBuilder sb;
            StringBuilder filter;
            string strSql;
            DataTable tbl;
            UserInfo user;
            Hashtable ht;
            string name;

            // Each non-empty criterion is appended with " and "; with no criteria, no where clause
            // is added.
            filter = new StringBuilder();

            //计算过滤条件语句
            if (startDate.Length > 0)
                filter.Append("CreatedDate>='" + EscapeSql(startDate) + "'");
            if (endDate.Length > 0)
            {
                if (filter.Length > 0)
                    filter.Append(" and ");
                // datediff counts day boundaries, so a result of at least 0 keeps messages created
                // any time on or before the end day.
                filter.Append("datediff(d,CreatedDate,'" + EscapeSql(endDate) + "') >=0");
            }
            if (maker.Length > 0)
            {
                if (filter.Length > 0)
                    filter.Append(" and ");
                filter.Append("Operator like '%" + EscapeSql(maker) + "%'");
            }
            if (userId > 0)
            {
                if (filter.Length > 0)
                    filter.Append(" and ");
                filter.Append("receiver=" + userId.ToString());
            }
            if (findChar.Length > 0)
            {
                if (filter.Length > 0)
                    filter.Append(" and ");
                filter.Append("title like '%" + EscapeSql(findChar) + "%'");
            }

            sb = new StringBuilder();
            // {0} is IsRead, {1} the table and {2} the RowKey column. Braces in
            // OrderStatusQuerySql and in the filter are doubled so string.Format leaves them
            // literal.
            strSql = "select {0} as IsRead,{2} as RowKey,m.*"
                + (OrderStatusQuerySql.Length > 0 ? "," + OrderStatusQuerySql.Replace("{", "{{").Replace("}", "}}") + " as OrderStatus" : "")
                + " from {1} m"
                + (filter.Length > 0 ? " where " + filter.ToString().Replace("{", "{{").Replace("}", "}}") : "");

            //未读消息
            if (status != 1)
                sb.Append(string.Format(strSql, "0", _tableNameMessage, TbCLMessage.MESSAGEID));

            //已读消息
            if (status != 0)
            {
                // Status 0 returns unread rows only, 1 returns read history only, and any other
                // value unions both. Read rows use SerialNumber as RowKey, unread rows use
                // MessageID.
                if (sb.Length > 0)
                    sb.AppendLine(" union all ");
                sb.AppendLine(string.Format(strSql, "1", _tableNameMessage + "H", "SerialNumber"));
            }
            sb.AppendLine(" order by CreatedDate desc");

            tbl = ExecuteTable(sb.ToString());
            // The name columns are filled in memory after the query, not by SQL.
            tbl.Columns.Add("ReceiverName", typeof(string));
            tbl.Columns.Add("OperatorName", typeof(string));
            if (tbl.Rows.Count > 0)
            {
                user = new UserInfo();
                // Caches names per receiver, so GetUserName runs once for each distinct receiver.
                ht = new Hashtable();
                foreach (DataRow dr in tbl.Rows)
                {
                    if (ht.Contains(dr["receiver"]))
                    {
                        dr["ReceiverName"] = ht[dr["receiver"]];
                    }
                    else
                    {
                        name = user.GetUserName(TypeConvert.ToInt(dr["receiver"]));
                        dr["ReceiverName"] = name;
                        ht.Add(dr["receiver"], name);
                    }

                    //与接收人名称相同时清空
                    if (TypeConvert.ToString(dr["ReceiverName"]) == TypeConvert.ToString(dr["Operator"]))
                        dr["Operator"] = string.Empty;
                }
            }
            return tbl;
        }

        /// <summary>
        /// 通过消息模版查找出对应的用户ID(内码)与其对应的过滤字符串
        /// </summary>
        /// <param name="itemCode">消息模版ID</param>
        /// <returns>返回以UserId和过滤字符串为键值对的结果集</returns>
        public Hashtable LoadMessageUserIdAndFilter(string itemCode)
        {
            Hashtable htResult = null;
            DataTable tblUserList, tblRoleList;
            UserInfo user;

            // On a cache hit, the same Hashtable instance is returned again.
            if (preItemCode == itemCode && htPreItemCodeUsers != null)
                return htPreItemCodeUsers;

            htResult = Hashtable.Synchronized(new Hashtable());

            #region 通过用户查找
            // Direct users are added first. Hashtable.Add throws on a duplicate key, so the User
            // table must not list a receiver twice for one template.
            tblUserList = ExecuteTable("select receiver,FilterSql from " + _tableNameTemplate + "User where TemplateId='" + EscapeSql(itemCode) + "'");
            foreach (DataRow dr in tblUserList.Rows)
            {
                htResult.Add(dr["receiver"], dr["FilterSql"]);
            }
            #endregion

            #region 通过角色查找
            tblRoleList = ExecuteTable("select RoleId,FilterSql from " + _tableNameTemplate + "Role where TemplateId='" + EscapeSql(itemCode) + "'");
            user = new UserInfo();
            List<int> lstUserId;
            foreach (DataRow dr in tblRoleList.Rows)
            {
                // Role members already present are skipped. A user's direct filter therefore wins
                // over a role filter, and the first role seen wins over later ones.
                lstUserId = user.LoadRoleUserList(TypeConvert.ToString(dr["RoleId"]));
                foreach (int userId in lstUserId)
                {
                    if (htResult.Contains(userId))
                        continue;

                    htResult.Add(userId, dr["FilterSql"]);
                }
            }
            #endregion

            preItemCode = itemCode;
            // The previous cached table is cleared before it is replaced, so a result returned
            // earlier for a different template becomes empty.
            if (htPreItemCodeUsers != null)
                htPreItemCodeUsers.Clear();
            htPreItemCodeUsers = htResult;
            return htResult;
        }

        /// <summary>
        /// 判断数据库是否存在系统消息
        /// </summary>
        /// <returns>存在则返回true否则返回false</returns>
        static public bool CheckHadSystemMessage()
        {
            DBProviderEnum webPro;

            // The static flag caches the answer for the whole process: -1 means not checked yet,
            // after which it holds 0 or 1.
            if (needCreateMessage >= 0)
            {
                return needCreateMessage > 0;
            }

            //在webconfig文件里的配置
            webPro = PubConstant.GetDBProvider(DatabaseType.OperationDB);

            switch (webPro)
            {
                case DBProviderEnum.SqlServer:
                    // On SQL Server, the template table's name, with a prefix chosen by POS mode,
                    // is looked up in sysobjects. A null scalar means the table is absent.
                    if (SqlHelper.ExecuteScalar(PubConstant.ConnectionString, CommandType.Text, "select * from sysobjects where name='" + (PubConstant.IsPOS ? "TB_SYSTEM_" : "CL_sys_") + "CLMsgTemplate'") == null)
                        needCreateMessage = 0;
                    else
                        needCreateMessage = 1;
                    break;
                case DBProviderEnum.OleDb:
                    if (OleDbHelper.ExistsTableName(DatabaseType.OperationDB, (PubConstant.IsPOS ? "TB_SYSTEM_" : "CL_sys_") + "CLMsgTemplate"))
                        needCreateMessage = 1;
                    else
                        needCreateMessage = 0;
                    break;
                default:
                    // Providers other than SQL Server and OleDb are treated as having no system
                    // messages.
                    needCreateMessage = 0;
                    break;
            }
            return needCreateMessage > 0;
        }
        #endregion
    }
}
