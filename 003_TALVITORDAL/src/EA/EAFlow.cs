/*
 * Runs a document approval workflow over SQL Server tables. The constructor loads the approval
 * object named by eaoName and its ordered flow levels, and the instance then submits, modifies,
 * audits, reverses and deletes approval streams for documents of that object. tblEAStream holds
 * one stream per document, with flow, current level and status. tblEaTaskNotify holds pending
 * tasks per level, tblEAStreamTrack the audit history and tblEAFeedback the user messages. New
 * level tasks come from InsertStreamTask, which filters flow entries by num, sum and profit-rate
 * limits. InsertStreamNotify then messages the users listed for the level's entry code.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using TALVITOR.DBUtility;
using TALVITOR.Utility;
using TALVITOR.DAL.User;

namespace TALVITOR.DAL.EA
{
    /// <summary>
    /// Each instance is bound to the approval object named at construction. The eaoID and eaoType
    /// loaded then scope every lookup by document code and are written into new and modified stream
    /// rows.
    /// </summary>
    public class EAFlow : BaseData
    {
        /// <summary>
        /// Name given to the constructor. It selects the tblEAObject row, is copied into stream
        /// rows, and serves as the order style of the messages this class sends.
        /// </summary>
        private string eaoName;
        /// <summary>
        /// Key of the tblEAObject row, kept as text. It stays null when no object matches the name,
        /// and every query by document code also filters on it.
        /// </summary>
        private string eaoID;
        private string eaoType;
        /// <summary>
        /// All tblEAFlow rows for eaoID, ordered by eafLevel and loaded once by InitData. An object
        /// with no rows here makes construction throw.
        /// </summary>
        public DataTable tblFlowObjectScope;

        /// <summary>
        /// Created lazily by the methods that need user or role lookups, then reused for the life
        /// of the instance.
        /// </summary>
        private UserInfo dalUser;


        #region 属性
        /// <summary>
        /// 审批对象名称
        /// </summary>
        public string EAOName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return eaoName; }
        }
        /// <summary>
        /// 审批方案Id
        /// </summary>
        public string EAOID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return eaoID; }
        }
        /// <summary>
        /// 审批方案类型
        /// </summary>
        public string EAOType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return eaoType; }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 审批流，加载指定审批对象的审批流程
        /// </summary>
        /// <param name="eaoName">审批对象名称(tblEAObject.eaoName)</param>
        public EAFlow(string eaoName)
        {
            // InitData queries the database at once, so construction can throw: it fails when the
            // object has no flow rows. An unknown name returns quietly and leaves eaoID, eaoType
            // and tblFlowObjectScope null.
            this.eaoName = eaoName;
            InitData();
        }
        #endregion

        #region init

        /// <summary>
        /// 初始化基本属性
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitData()
        {
            // The finally block closes the connection only when this result is true, so the close
            // is tied to what this call's Open reported.
            bool isOpenConnect = Connect.Open();
            try
            {
                // SqlText doubles single quotes so the name fits inside the quoted literal; for
                // example O'Neil is sent as O''Neil.
                DataTable dtAudit = ExecuteTable("select * from tblEAObject where eaoName='" + SqlText(eaoName) + "'");
                if (dtAudit.Rows.Count == 0)
                {
                    return;
                }
                DataRow rowAudit = dtAudit.Rows[0];
                eaoID = TypeConvert.ToString(rowAudit["eaoID"]);
                eaoType = TypeConvert.ToString(rowAudit["eaoType"]);

                // Ordering by eafLevel puts the lowest level first in the table.
                tblFlowObjectScope = ExecuteTable("select * from tblEAFlow where eaoID='" + SqlText(eaoID) + "' order by eafLevel");
                if (tblFlowObjectScope.Rows.Count == 0)
                {
                    throw new Exception("本类型未设置完整的审批流程，请联系管理员！！！！");
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                if (isOpenConnect) Connect.Close();
            }
        }

        /// <summary>
        /// 将字符串中的单引号转义后用于 SQL 字符串常量
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string SqlText(string value)
        {
            // Quote doubling is the only change made; for example it's becomes it''s, and a null
            // input returns null.
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion

        #region 保存单据数据

        /// <summary>
        /// 得到新的审批主Id，并增加一条记录
        /// </summary>
        /// <returns>返回新的审批主Id</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int NewEASID()
        {
            // Runs the named command tblEAStreamNewEASID with @EASID fixed at 1. The new id is
            // read from the @NewEASID output parameter after execution and converted to int.
            SqlParameter[] sp = new SqlParameter[2];
            sp[0] = new SqlParameter("@EASID", SqlDbType.Int);
            sp[1] = new SqlParameter("@NewEASID", SqlDbType.Int);
            sp[0].Value = 1;
            sp[1].Direction = ParameterDirection.Output;
            ExecuteNonQuery("tblEAStreamNewEASID", sp);
            return TypeConvert.ToInt(sp[1].Value);
        }

        /// <summary>
        /// 删除指定的记录
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteNewEASID(int easID)
        {
            // Only a row whose eaaID is still null is removed, so a stream that has recorded an
            // action keeps its row.
            ExecuteNonQuery("delete from tblEAStream where easID=" + easID + " and eaaID is null ");
        }

        /// <summary>
        /// 更新记录的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateOrderCode(int easID, string orderCode)
        {
            ExecuteNonQuery("update tblEAStream set orderCode='" + SqlText(orderCode) + "' where easID=" + easID);
        }

        /// <summary>
        /// 保存提交送审
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int InsertEAStream(int eafID, int easID, string eaoCode, string cmpCode, string ordercode, decimal num, decimal sum, decimal profitrate, string userCode, string date)
        {
            // An easID of 0 asks NewEASID for a fresh id, and that request runs before the
            // transaction starts.
            bool deleteNewEasid = false;
            if (easID == 0)
            {
                easID = NewEASID();
                deleteNewEasid = true;
            }
            BeginTran();
            try
            {
                StringBuilder sbSql = new StringBuilder();
                // A new stream starts at eaCurrLevel 1. Its eaoName, eaoType and eaoID come from
                // the instance, not from the arguments.
                sbSql.Append("insert into tblEAStream(easID,eafID,eaoName,eaoType,eaoID,eaoCode,cmpCode,ordercode,submitCode,submitTime,eaCurrLevel,num,sum,profitRate)");
                sbSql.Append(" values(");
                sbSql.Append(easID.ToString());
                sbSql.Append("," + eafID);
                sbSql.Append(",'" + SqlText(eaoName) + "'");
                sbSql.Append(",'" + SqlText(eaoType) + "'");
                sbSql.Append(",'" + SqlText(eaoID) + "'");
                sbSql.Append(",'" + SqlText(eaoCode) + "'");
                sbSql.Append(",'" + SqlText(cmpCode) + "'");
                sbSql.Append(",'" + SqlText(ordercode) + "'");
                sbSql.Append(",'" + SqlText(userCode) + "'");
                sbSql.Append(",'" + SqlText(date) + "'");
                sbSql.Append(",1");
                // Decimals use the invariant culture so the SQL literal always has a dot
                // separator; 1234.5 is written as 1234.5 even where the current culture would
                // write 1234,5.
                sbSql.Append("," + num.ToString(System.Globalization.CultureInfo.InvariantCulture));
                sbSql.Append("," + sum.ToString(System.Globalization.CultureInfo.InvariantCulture));
                sbSql.Append("," + profitrate.ToString(System.Globalization.CultureInfo.InvariantCulture));
                sbSql.Append(")");
                sbSql.Append(";");
                ExecuteNonQuery(sbSql.ToString());

                // With eafID 0 the stream row is stored without tasks or notifications.
                if (eafID > 0)
                {
                    InsertStreamTask(eafID, easID, 1, num, sum, profitrate, userCode, date);

                    // The first-level entry code of the flow is passed to InsertStreamNotify as
                    // eapID.
                    int notifyEntryCode = TypeConvert.ToInt(ExecuteScalar("select eafEntryCode from tblEAFlow where eafID=" + eafID + " and eafLevel=1 "));
                    // These notify type and direction literals match those ModifyEAStream uses.
                    // Direction 40318 gives the message title the 请审批 prompt in
                    // InsertStreamNotify.
                    InsertStreamNotify(easID, notifyEntryCode, "122514", "40318", ordercode, eaoName);
                }
                CommitTran();
            }
            catch
            {
                // Any failure undoes the insert, tasks and messages together and rethrows the
                // original exception.
                RollbackTran();
                throw;
            }
            finally
            {
                if (deleteNewEasid) DeleteNewEASID(easID);
            }
            return easID;
        }

        /// <summary>
        /// 修改送审信息并重新提交第1级审批
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ModifyEAStream(int eafID, int easID, string eaoCode, string cmpCode, string ordercode, decimal num, decimal sum, decimal profitrate, string userCode, string date)
        {
            int entryCode;

            // The stream keeps its easID. Its fields are overwritten, the opinion is cleared and
            // the level is reset to 1 before tasks are rebuilt.
            BeginTran();
            try
            {

                StringBuilder sbSql = new StringBuilder();

                sbSql.Append("update tblEAStream set ");
                sbSql.Append("eafID=" + eafID);
                sbSql.Append(",eaoName='" + SqlText(eaoName) + "'");
                sbSql.Append(",eaoType='" + SqlText(eaoType) + "'");
                sbSql.Append(",eaoID='" + SqlText(eaoID) + "'");
                sbSql.Append(",eaoCode='" + SqlText(eaoCode) + "'");
                sbSql.Append(",cmpCode='" + SqlText(cmpCode) + "'");
                sbSql.Append(",ordercode='" + SqlText(ordercode) + "'");
                sbSql.Append(",modifyCode='" + SqlText(userCode) + "'");
                sbSql.Append(",modifyTime='" + SqlText(date) + "'");
                sbSql.Append(",eamOpinion=null,eaStatus='未审批',eaCurrLevel=1");
                sbSql.Append(",num=" + num.ToString(System.Globalization.CultureInfo.InvariantCulture));
                sbSql.Append(",sum=" + sum.ToString(System.Globalization.CultureInfo.InvariantCulture));
                sbSql.Append(",profitRate=" + profitrate.ToString(System.Globalization.CultureInfo.InvariantCulture));
                sbSql.Append(" where easID=" + easID + ";");

                ExecuteNonQuery(sbSql.ToString());
                // All existing tasks of the stream are dropped, so only the level-1 tasks inserted
                // next remain for it.
                ExecuteNonQuery(" delete from tblEaTaskNotify where easID=" + easID);

                InsertStreamTask(eafID, easID, 1, num, sum, profitrate, userCode, date);

                entryCode = TypeConvert.ToInt(ExecuteScalar("select eafEntryCode from tblEAFlow where eafID=" + eafID + " and eafLevel=1 "));
                // Same first-level notification as InsertEAStream, sent only after the new task
                // rows exist.
                InsertStreamNotify(easID, entryCode, "122514", "40318", ordercode, eaoName);
                CommitTran();
            }
            catch
            {
                RollbackTran();
                throw;
            }
        }

        /// <summary>
        /// 填充提交任务信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InsertStreamTask(int eafID, int easID, int auditLevel, decimal num, decimal sum, decimal profitrate, string userCode, string date)
        {
            // Builds one batch of inserts into tblEaTaskNotify, one per tblEAFlow row that shares
            // the entry code of the requested level and whose conditions admit the document's
            // figures. Rows whose limits are exceeded get no task.
            int entryCode;
            DataTable dtvalueScope;
            StringBuilder sbSql;

            // A stream without a flow (eafID 0) gets no tasks.
            if (eafID == 0)
            {
                return;
            }

            // The eafEntryCode of the flow row at auditLevel groups that level's entries, and
            // every tblEAFlow row carrying the same code becomes a candidate.
            entryCode = TypeConvert.ToInt(ExecuteScalar("select eafEntryCode from tblEAFlow where eafID=" + eafID + " and eafLevel=" + auditLevel));
            dtvalueScope = ExecuteTable("select * from tblEAFlow where eafEntryCode=" + entryCode);
            sbSql = new StringBuilder();

            foreach (DataRow rowp in dtvalueScope.Rows)
            {
                int eafcID = TypeConvert.ToInt(rowp["eafcID"]);
                // A row whose eafcID has no condition rows is always given a task.
                DataTable dtCondition = ExecuteTable("select * from tblEAFlowCondition where eafcID=" + eafcID);
                if (dtCondition.Rows.Count > 0)
                {
                    //判断是否在审批范围内
                    bool inScope = true;
                    foreach (DataRow rowc in dtCondition.Rows)
                    {
                        string ecCode = rowc["ecCode"].ToString();
                        decimal ecValue = TypeConvert.ToDecimal(rowc["ecValue"]);
                        switch (ecCode)
                        {
                            case "num":
                                // A limit is ignored when the figure is 0 or the limit is -1;
                                // otherwise a figure above it excludes the row. For example, num
                                // 120 against ecValue 100 excludes the row, while num 100 or
                                // ecValue -1 keeps it.
                                if (num != 0 && ecValue != -1 && num > ecValue) inScope = false;
                                break;
                            case "sum":
                                if (sum != 0 && ecValue != -1 && sum > ecValue) inScope = false;
                                break;
                            case "profit":
                                if (profitrate != 0 && ecValue != -1 && profitrate > ecValue) inScope = false;
                                break;
                        }
                        // The first failed condition ends the check, and codes other than num, sum
                        // and profit are ignored.
                        if (!inScope) break;
                    }
                    if (!inScope) continue;
                }

                // Statements are joined with semicolons and sent in one ExecuteNonQuery call after
                // the loop.
                if (sbSql.Length > 0) sbSql.Append(";");
                sbSql.Append("insert into tblEaTaskNotify(easID,createCode,createTime,isRole,eafOPUserId,eafEntryCode,auditlevel) values(");
                sbSql.Append(easID.ToString());
                sbSql.Append(",'" + SqlText(userCode) + "'");
                sbSql.Append(",'" + SqlText(date) + "'");
                // The role flag depends only on eafID, so every row inserted by one call gets the
                // same isRole value.
                sbSql.Append("," + (IsUseRole(eafID) ? "1" : "0"));
                sbSql.Append(",'" + SqlText(rowp["eafOPUserId"].ToString()) + "'");
                sbSql.Append("," + entryCode);
                sbSql.Append("," + auditLevel + ")");
            }

            // When every candidate was filtered out, nothing is executed and the level gets no
            // task rows.
            if (sbSql.Length > 0)
                ExecuteNonQuery(sbSql.ToString());
        }

        /// <summary>
        /// 填充审批通知
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InsertStreamNotify(int easID, int eapID, string notifyType, string direction, string ordercode, string orderstyle)
        {
            // Messages each user recorded in tblEaTaskNotify for eapID and notifyType. An empty
            // result returns before any message, old or new, is touched.
            string title;
            string context;
            DataTable dtNotifyUser;
            TALVITOR.DAL.User.UserInfo dalUser;
            int userID;
            string[] notifyTypeArray;

            dtNotifyUser = ExecuteTable("select * from tblEaTaskNotify where eapID=" + eapID + " and notifyType='" + SqlText(notifyType) + "'");
            if (dtNotifyUser.Rows.Count == 0)
            {
                return;
            }

            dalUser = null;
            // The message body is the summary from GetOrderEAInfo, built before the transaction
            // opens.
            context = GetOrderEAInfo(easID, ordercode, orderstyle);

            // For notify type 122514 the title joins six parts: a prompt chosen by direction, the
            // order style and code, a space, a return marker when direction is not 40318, and a
            // waiting suffix. For example, direction 40318 with style P and code 7 gives 请审批：P7
            // 等待您的确认. Other notify types get the 已审批 title.
            if (notifyType == "122514")
            {
                notifyTypeArray = new string[6];
                notifyTypeArray[0] = direction == "40318" ? "请审批：" : "请处理：";
                notifyTypeArray[1] = orderstyle;
                notifyTypeArray[2] = ordercode;
                notifyTypeArray[3] = " ";
                notifyTypeArray[4] = direction == "40318" ? "" : "退回：";
                notifyTypeArray[5] = "等待您的确认";
                title = String.Concat(notifyTypeArray);
            }
            else
            {
                title = "单据：" + orderstyle + ordercode + " 已审批";
            }

            BeginTran();
            try
            {
                // Existing messages for this stream, order code and style are removed first, so
                // each round of notifications replaces the previous set instead of adding to it.
                DeleteMessage(easID, ordercode, orderstyle);
                foreach (DataRow row in dtNotifyUser.Rows)
                {
                    String opType;
                    opType = row["opType"].ToString();

                    // Rows of type R and D are skipped, as is any type not listed. Only type L
                    // rows are resolved to a user id and sent a message.
                    switch (opType)
                    {
                        case "R":
                        case "D":
                            continue;
                        case "L":
                            if (dalUser == null) dalUser = new TALVITOR.DAL.User.UserInfo();
                            userID = dalUser.GetUserID(row["eafOPUserId"].ToString());
                            // An operator code that resolves to user id 0 gets no message.
                            if (userID == 0)
                            {
                                continue;
                            }
                            // The sender is the logged-in user from LoginInformation. needCheck is
                            // false, so the message is stored with isRead 0.
                            CreateMessage(userID, TALVITOR.DBUtility.LoginInformation.LoginUserId, title, context, ordercode, orderstyle, easID, TALVITOR.DBUtility.LoginInformation.LoginUserShowName, false);
                            break;
                    }
                }
                CommitTran();
            }
            catch
            {
                RollbackTran();
                throw;
            }
        }
        #endregion

        #region 单据已保存的数据的处理

        /// <summary>
        /// 得到单据已保存的数据的审批流程信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetOrderEAInfoAfterSave(string eaoCode)
        {
            // Returns a text summary of the document's stream. It returns an empty string when
            // there is no stream, the status is empty or 40326, or no current task exists.
            DataTable dt;
            DataTable dt2;
            DataRow row;
            DataRow row2;
            StringBuilder sbInfo;
            int eafID;
            int eafdID;
            string isAudit;
            string memo;

            dt = ExecuteTable("select * from tblEAStream where eaoCode='" + SqlText(eaoCode) + "' and eaoID='" + SqlText(this.eaoID) + "'");
            if (dt.Rows.Count == 0)
            {
                return string.Empty;
            }

            row = dt.Rows[0];
            isAudit = TypeConvert.ToString(row["eaStatus"]);
            if (isAudit.Length == 0)
            {
                return string.Empty;
            }
            if (isAudit == "40326")
            {
                return string.Empty;
            }

            dt2 = GetEAStreamCurrentTaskInfo(TypeConvert.ToInt(row["easID"]));
            if (dt2.Rows.Count == 0)
            {
                return string.Empty;
            }
            row2 = dt2.Rows[0];

            sbInfo = new StringBuilder();
            sbInfo.Append("单号：" + TypeConvert.ToString(row["eaoCode"]));
            // Zero figures are left out. num and profit rate use two fixed decimals, while sum
            // uses N2 with group separators, so 1234.5 shows as 1,234.50 under a culture that
            // groups with commas.
            if (TypeConvert.ToDecimal(row["num"]) != 0)
            {
                sbInfo.Append(" 数量：" + TypeConvert.ToDecimal(row["num"]).ToString("0.00"));
            }
            if (TypeConvert.ToDecimal(row["sum"]) != 0)
            {
                sbInfo.Append(" 金额：" + TypeConvert.ToDecimal(row["sum"]).ToString("N2"));
            }
            if (TypeConvert.ToDecimal(row["profitRate"]) != 0)
            {
                sbInfo.Append(" 利润率：" + TypeConvert.ToDecimal(row["profitRate"]).ToString("0.00"));
            }
            sbInfo.Append("\r\n");
            sbInfo.Append("状态：");

            // A status other than the three listed adds nothing after the 状态 label.
            switch (TypeConvert.ToString(row["eaStatus"]))
            {
                case "5696":
                    sbInfo.Append("已退回");
                    break;
                case "40318":
                    sbInfo.Append("审批中");
                    break;
                case "40326":
                    sbInfo.Append("已审批");
                    break;
            }

            sbInfo.Append("\r\n当前：");
            sbInfo.Append("第" + TypeConvert.ToInt(row2["eafLevel"]).ToString() + "级");
            // Submitter and submission time are shown only when the submitter differs from the
            // current task's entryCode. The time shown is the task's notdate.
            if (TypeConvert.ToString(row["submitCode"]) != TypeConvert.ToString(row2["entryCode"]))
            {
                sbInfo.Append(" 提交人：" + TypeConvert.ToString(row["submitCode"]));
                sbInfo.Append(" 提交时间：" + TypeConvert.ToDateString(row2["notdate"]));
            }

            eafID = TypeConvert.ToInt(row["eafID"]);
            eafdID = TypeConvert.ToInt(row2["eafdID"]);
            // The approver name is looked up as a role or a user according to the flow's flag,
            // through the private bool overload.
            sbInfo.Append(" 审批人：" + GetUserName(TypeConvert.ToString(row2["opUserCode"]), IsUseRole(eafID)));

            // The memo of the matching flow entry is appended after a full-width comma when it is
            // not empty.
            memo = TypeConvert.ToString(ExecuteScalar("select eafMemo from tblEAFlow where eafID=" + eafID + " and eafdID=" + eafdID + " and eafOPUserId='" + SqlText(TypeConvert.ToString(row2["opUserCode"])) + "'"));
            if (memo.Length > 0)
            {
                sbInfo.Append("，" + memo);
            }
            sbInfo.Append(" 到达时间：" + TypeConvert.ToDateString(row2["notdate"]));

            return sbInfo.ToString();
        }

        #endregion

        #region 审批人信息

        /// <summary>
        /// 根据操作人是主管还是职员得到名字
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetUserName(string userCode, int eafId)
        {
            // Public form that makes the role-or-user choice itself from the flow id; the private
            // overload receives that choice already made.
            if (dalUser == null) dalUser = new UserInfo();
            if (IsUseRole(eafId))
            {
                return dalUser.GetRoleName(userCode);
            }
            return dalUser.GetUserName(userCode);
        }

        /// <summary>
        /// 判断ea流程配置中 操作类型 是角色(True) 还是 员工(False) 取得相应的名称
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetUserName(string userCode, bool isRole)
        {
            if (dalUser == null)
            {
                dalUser = new UserInfo();
            }

            // When isRole is true, the code is resolved as a role name; otherwise it is resolved
            // as a user name.
            if (isRole)
            {
                return dalUser.GetRoleName(userCode);
            }
            
            return dalUser.GetUserName(userCode);
        }

        #endregion

        #region 删除审批流

        /// <summary>
        /// 删除审批流及其任务、跟踪记录和消息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteEAStream(int easID)
        {
            // Child rows are deleted first and the stream row last. All four deletes go in one
            // batch inside one transaction, so a failure rolls all of them back.
            StringBuilder sbSql = new StringBuilder();

            sbSql.Append(" delete from tblEaTaskNotify where easID=" + easID);
            sbSql.Append(";delete from tblEAStreamTrack where easID=" + easID);
            sbSql.Append(";delete from tblEAFeedback where easID=" + easID);
            sbSql.Append(";delete from tblEAStream where easID=" + easID);

            BeginTran();
            try
            {
                ExecuteNonQuery(sbSql.ToString());
                CommitTran();
            }
            catch
            {
                RollbackTran();
                throw;
            }
        }
        #endregion

        #region 审批
        /// <summary>
        /// 检查权限
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CheckUserHadAuditGrant(string eaoCode, string userCode)
        {
            // Throws when userCode may not audit the document's current step and returns normally
            // when it may. A document with no stream passes without any check.
            DataTable dtEAStream;
            DataTable dtTask;
            int eafId;
            int eafdID;
            string roleCode;

            dtEAStream = ExecuteTable("select * from tblEAStream where eaoCode='" + SqlText(eaoCode) + "' and eaoID='" + SqlText(this.eaoID) + "'");
            if (dtEAStream.Rows.Count == 0)
            {
                return;
            }
            // The first current-task row, ordered by opUserType, picks the flow entry eafdID that
            // the check is made against.
            dtTask = GetEAStreamCurrentTaskInfo(TypeConvert.ToInt(dtEAStream.Rows[0]["easID"]));
            if (dtTask.Rows.Count == 0)
            {
                throw new Exception("没有找到该对象的审批流！！");
            }
            eafId = TypeConvert.ToInt(dtEAStream.Rows[0]["eafID"]);
            eafdID = TypeConvert.ToInt(dtTask.Rows[0]["eafdID"]);

            #region 判断角色权限
            // In role mode the entry's role code must be one of the user's roles, and the error
            // message names the role rather than the user.
            if (IsUseRole(eafId))
            {
                roleCode = TypeConvert.ToString(ExecuteScalar("select eafOPUserId from tblEAFlow where eafID=" + eafId + " and eafdID=" + eafdID + " and eafOPUserId is not null"));
                if (dalUser == null) dalUser = new TALVITOR.DAL.User.UserInfo();
                if (dalUser.CheckUserIsRole(dalUser.GetUserId(userCode), roleCode))
                {
                    return;
                }
                throw new Exception("用户 " + GetUserName(roleCode, true) + " 没有此单据的审批权限！！");
            }
            #endregion

            // In user mode the user must be the entry's operator or its agent, and any returned
            // row grants access.
            if (ExecuteScalar("select 1 from tblEAFlow where eafID=" + eafId + " and eafdID=" + eafdID + " and (eafOPUserId='" + SqlText(userCode) + "' or eafAgentCode='" + SqlText(userCode) + "')") != null)
            {
                return;
            }
            throw new Exception("用户 " + GetUserName(userCode, false) + " 没有此单据的审批权限！！");
        }

        /// <summary>
        /// 判断审批流程是否按角色审批
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsUseRole(int eafid)
        {
            // The flag is a string of per-position characters, and the fifth (index 4) selects
            // role mode. For example, 00001 gives true, while 0000 is too short and gives false.
            string flowFlag = TypeConvert.ToString(ExecuteScalar("select eafUsebyEmployeeFlag from tblEAFlow where eafID=" + eafid));
            return flowFlag.Length >= 5 && flowFlag[4] == '1';
        }

        /// <summary>
        /// 对单据进行审批
        /// </summary>
        /// <param name="eaoCode">审批单号(eaoCode)</param>
        /// <param name="ordercode">采购申请单号</param>
        /// <param name="userCode">审批人</param>
        /// <param name="eaaID">审批动作</param>
        /// <param name="auditMemo">审批内容(为什么要同意或不同意)</param>
        /// <param name="date">审批时间</param>
        /// <returns>审批后的状态</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string AuditEAStream(string eaoCode, string ordercode, string userCode, string eaaID, string auditMemo, string date)
        {
            // The status starts as 40318, which the summaries show as 审批中, and is replaced by the
            // result of the level computation below.
            string easStatus = "40318";
            DataTable dtEAStream;
            DataRow rowEAStream;
            int easID;
            int eafID;
            int entryCode;
            decimal num;
            decimal sum;
            decimal profitrate;
            bool useRole;
            DataTable dt;
            string opUserCode;
            int userId;
            List<string> userRoleList;
            int auditLevel;
            int eafdID;
            string taskUserCode;
            DataTable dtFlow;
            string flowFlag;
            int levelSequence;
            StringBuilder sbSql;
            bool isAgent;
            int eafcID;
            long feedbackID;
            string direction;

            // Every read and write of the audit runs in one transaction. Any exception rolls it
            // all back and is rethrown.
            BeginTran();
            try
            {

                #region get 审批流

                dtEAStream = ExecuteTable("select * from tblEAStream where eaoCode='" + SqlText(eaoCode) + "' and eaoID='" + SqlText(eaoID) + "'");
                if (dtEAStream.Rows.Count == 0)
                {
                    // A document with no stream row reports the approved status (40326) without
                    // writing anything. The transaction opened above is closed before this
                    // early return.
                    CommitTran();
                    return "40326";
                }
                rowEAStream = dtEAStream.Rows[0];
                easID = TypeConvert.ToInt(rowEAStream["easID"]);
                eafID = TypeConvert.ToInt(rowEAStream["eafID"]);
                num = TypeConvert.ToDecimal(rowEAStream["num"]);
                sum = TypeConvert.ToDecimal(rowEAStream["sum"]);
                profitrate = TypeConvert.ToDecimal(rowEAStream["profitRate"]);

                #endregion

                entryCode = 0;
                auditLevel = 0;
                useRole = IsUseRole(eafID);
                dt = null;
                opUserCode = string.Empty;
                userId = 0;

                #region 检查 审批人的权限
                // In role mode the user's role codes are quoted and joined into an IN list, so
                // roles A and B give 'A','B', and current tasks are filtered by that list. A user
                // with no roles is rejected at once.
                if (useRole)
                {
                    if (dalUser == null) dalUser = new UserInfo();
                    userId = dalUser.GetUserId(userCode);
                    userRoleList = dalUser.LoadUserRoleList(userId);
                    if (userRoleList.Count > 0)
                    {
                        StringBuilder sb = new StringBuilder();
                        foreach (string rCode in userRoleList)
                        {
                            if (sb.Length > 0)
                            {
                                sb.Append(",");
                            }
                            sb.Append("'" + SqlText(rCode) + "'");
                        }
                        opUserCode = sb.ToString();

                        dt = ExecuteTable("select * from tblEAStreamCurrentTask(" + easID + ") where opUserCode in (" + opUserCode + ") order by opUserType");
                    }
                    else
                    {
                        throw new Exception("当前用户没有审批职位!");
                    }
                }
                else
                {
                    dt = ExecuteTable("select * from tblEAStreamCurrentTask(" + easID + ") where opUserCode='" + SqlText(userCode) + "' order by opUserType");
                }

                // When no current task matches the user, all current tasks are taken instead, and
                // the permission and agent checks below decide whether the user may act.
                if (dt == null || dt.Rows.Count == 0)
                {
                    dt = ExecuteTable("select * from tblEAStreamCurrentTask(" + easID + ") order by opUserType");
                    if (dt.Rows.Count == 0)
                    {
                        throw new Exception("单据未定义 审批级别 相关记录!");
                    }
                }

                #endregion

                // The first row, ordered by opUserType, fixes the flow entry and the task owner
                // for the rest of the audit.
                eafdID = TypeConvert.ToInt(dt.Rows[0]["eafdID"]);
                taskUserCode = TypeConvert.ToString(dt.Rows[0]["opUserCode"]);

                dtFlow = ExecuteTable("select * from tblEAFlow where eafdID=" + eafdID);
                if (dtFlow.Rows.Count == 0)
                    throw new Exception("单据审批流表对应的审批流配置信息不存在！！~");

                // The flag is read once, and its characters later steer the next level: index 3
                // for jumping to the last level, index 0 for how far a return goes back.
                flowFlag = TypeConvert.ToString(ExecuteScalar("select eafUsebyEmployeeFlag from tblEAFlow where eafID=" + eafID));
                if (flowFlag.Length == 0)
                    throw new Exception("审批流程表 tblEAFlow 对此单据的审批权限设置有错误!");

                // levelSequence numbers the recorded actions at this entry. If earlier actions
                // reach 2, this audit gets 3; with none, it gets 1.
                levelSequence = 1 + TypeConvert.ToInt(ExecuteScalar("select isnull(max(levelSequence),0) from tblEAStreamTrack where easID=" + easID + " and eafdID=" + eafdID + " and eaaID is not null"));

                // The track insert is only built here. It is sent later in the same batch as the
                // task updates, after the permission and range checks have passed.
                sbSql = new StringBuilder();
                sbSql.Append("insert into tblEAStreamTrack(easID,userCode,eafLevel,levelSequence,eafdID,eaaID,entryTime,text) values(");
                sbSql.Append(easID.ToString());
                sbSql.Append(",'" + SqlText(userCode) + "'");
                sbSql.Append("," + dtFlow.Rows[0]["eafLevel"].ToString());
                sbSql.Append("," + levelSequence);
                sbSql.Append("," + eafdID);
                sbSql.Append(",'" + SqlText(eaaID) + "'");
                sbSql.Append(",'" + SqlText(date) + "'");
                sbSql.Append(",'" + SqlText(auditMemo) + "')");

                #region 判断是否代理审批
                isAgent = false;
                // In role mode the user must hold the task's role. In user mode, a user other than
                // the task owner must be an operator of the entry or else its agent, and only the
                // agent path sets isAgent.
                if (useRole)
                {
                    if (!dalUser.CheckUserIsRole(userId, taskUserCode))
                    {
                        throw new Exception("您没有审批此单据的权限！！");
                    }
                }
                else if (taskUserCode != userCode)
                {
                    if (ExecuteScalar("select 1 from tblEAFlow where eafdID=" + eafdID + " and eafOPUserId='" + SqlText(userCode) + "'") == null)
                    {
                        string agentCode = TypeConvert.ToString(ExecuteScalar("select eafAgentCode from tblEAFlow where eafdID=" + eafdID + " and eafAgentCode='" + SqlText(userCode) + "'"));
                        if (agentCode.Length == 0)
                        {
                            throw new Exception("您没有审批此单据的权限！！");
                        }
                        isAgent = true;
                    }
                }
                #endregion

                #region 检查审批范围
                // eafcID picks the condition set of the entry row that matches the user: by role
                // list in role mode, otherwise by operator code, or by agent code for an agent.
                // Zero means no limits are checked.
                eafcID = 0;
                if (useRole)
                {
                    if (opUserCode.Length > 0)
                    {
                        eafcID = TypeConvert.ToInt(ExecuteScalar("select eafcID from tblEAFlow where eafdID=" + eafdID + " and eafOPUserId in (" + opUserCode + ")"));
                    }
                }
                else
                {
                    eafcID = TypeConvert.ToInt(ExecuteScalar("select eafcID from tblEAFlow where eafdID=" + eafdID + " and " + (isAgent ? "eafAgentCode" : "eafOPUserId") + "='" + SqlText(userCode) + "'"));
                }

                if (eafcID > 0)
                {
                    DataTable dtCondition = ExecuteTable("select * from tblEAFlowCondition where eafcID=" + eafcID);
                    if (dtCondition.Rows.Count > 0)
                    {
                        foreach (DataRow rowc in dtCondition.Rows)
                        {
                            string ecCode = rowc["ecCode"].ToString();
                            decimal ecValue = TypeConvert.ToDecimal(rowc["ecValue"]);
                            // Same limit rules as InsertStreamTask, but a breach throws instead of
                            // skipping: sum 5000 against ecValue 3000 fails, while sum 0 or
                            // ecValue -1 passes.
                            switch (ecCode)
                            {
                                case "num":
                                    if (num != 0 && ecValue != -1 && num > ecValue)
                                        throw new Exception("数量超出您的审批范围！");
                                    break;
                                case "sum":
                                    if (sum != 0 && ecValue != -1 && sum > ecValue)
                                        throw new Exception("金额超出您的审批范围！");
                                    break;
                                case "profit":
                                    if (profitrate != 0 && ecValue != -1 && profitrate > ecValue)
                                        throw new Exception("利润率超出您的审批范围！");
                                    break;
                            }
                        }
                    }
                }
                #endregion

                sbSql.Append(";");
                // The chosen task row records the action, user, memo, sequence and time. Every
                // task of this entry on the stream is then set to isAudit 1.
                sbSql.Append("update tblEaTaskNotify set eaaID='" + SqlText(eaaID) + "',auditCode='" + SqlText(userCode) + "',auditMemo='" + SqlText(auditMemo) + "',levelSequence=" + levelSequence + ",auditTime='" + SqlText(date) + "' where ID=" + dt.Rows[0]["ID"].ToString());
                sbSql.Append(";");
                sbSql.Append("update tblEaTaskNotify set isAudit=1 where eafdID=" + eafdID + " and easID=" + easID);

                // If the stream has feedback messages, the newest one by FeedbackNo is stamped
                // with the current user's display name and marked read.
                feedbackID = TypeConvert.ToLng(ExecuteScalar("select max(FeedbackNo) from tblEAFeedback where easID=" + easID));
                if (feedbackID > 0L)
                {
                    sbSql.Append(";update tblEAFeedback set maker='" + SqlText(TALVITOR.DBUtility.LoginInformation.LoginUserShowName) + "' where FeedbackNo=" + feedbackID);
                    sbSql.Append(";update tblEAFeedback set isRead=1 where FeedbackNo=" + feedbackID);
                }
                ExecuteNonQuery(sbSql.ToString());

                #region 计算下一审批级别
                // The action's eaaDirection decides the branch: 40318 moves forward, and any other
                // value, including an unknown action, takes the return branch.
                direction = TypeConvert.ToString(ExecuteScalar("select eaaDirection from dtEAQCAction where eaaID='" + SqlText(eaaID) + "'"));
                if (direction == "40318")
                {
                    int levelCount = TypeConvert.ToInt(ExecuteScalar("select count(*) from tblEAFlow where eafID=" + eafID));
                    int currLevel = TypeConvert.ToInt(dtFlow.Rows[0]["eafLevel"]);
                    bool finished = false;
                    // levelCount is the number of tblEAFlow rows for the flow. When it equals the
                    // current level (level 3 of 3, for example), the flow is finished.
                    if (levelCount == currLevel)
                    {
                        finished = true;
                    }
                    else
                    {
                        // Conditions on this entry decide whether the document may stop here. With
                        // one amount limit of 10000 and sum 8000 it is in scope: it finishes, or
                        // jumps to the last level when flag index 3 is 1. With sum 12000 it moves
                        // on to the next level.
                        DataTable dtNext = ExecuteTable("select * from tblEAFlowCondition where eafdID=" + eafdID);
                        if (dtNext.Rows.Count > 0)
                        {
                            bool inScope = true;
                            foreach (DataRow rowNext in dtNext.Rows)
                            {
                                string ecCode = rowNext["ecCode"].ToString();
                                decimal ecValue = TypeConvert.ToDecimal(rowNext["ecValue"]);
                                switch (ecCode)
                                {
                                    case "qty":
                                        if (num != 0 && ecValue != -1 && num > ecValue) inScope = false;
                                        break;
                                    case "amount":
                                        if (sum != 0 && ecValue != -1 && sum > ecValue) inScope = false;
                                        break;
                                    case "rate":
                                        if (profitrate != 0 && ecValue != -1 && profitrate > ecValue) inScope = false;
                                        break;
                                }
                            }

                            if (inScope && flowFlag[3] == '1')
                            {
                                finished = false;
                                auditLevel = levelCount;
                            }
                            else
                            {
                                finished = inScope;
                                if (!inScope)
                                {
                                    auditLevel = currLevel + 1;
                                }
                            }
                        }
                        else
                        {
                            // Without conditions on the entry, the document moves to the next
                            // level.
                            auditLevel = currLevel + 1;
                        }
                    }
                    easStatus = finished ? "40326" : "40318";
                }
                else
                {
                    //审批退回
                    if (flowFlag[0] == '1')
                    {
                        // A return with flag index 0 set goes back one level but never below 1, so
                        // level 3 returns to 2 and level 1 stays at 1. Otherwise the entry's
                        // eafBackLevel is the target.
                        auditLevel = TypeConvert.ToInt(dtFlow.Rows[0]["eafLevel"]);
                        if (auditLevel > 1)
                        {
                            auditLevel--;
                        }
                    }
                    else
                    {
                        auditLevel = TypeConvert.ToInt(dtFlow.Rows[0]["eafBackLevel"]);
                    }

                    // Returning to level 1 marks the stream 5696, which the summaries show as 已退回.
                    // A return to any higher level keeps it at 40318.
                    if (auditLevel == 1)
                    {
                        easStatus = "5696";
                    }
                    else
                    {
                        easStatus = "40318";
                    }
                }
                #endregion

                #region  审批通知
                // Unless the flow finished, tasks for the target level are created and its users
                // notified, with the action's direction choosing the message prompt.
                if (easStatus != "40326")
                {
                    InsertStreamTask(eafID, easID, auditLevel, num, sum, profitrate, userCode, date);
                    entryCode = TypeConvert.ToInt(ExecuteScalar("select eafEntryCode from tblEAFlow where eafID=" + eafID + " and eafLevel=" + auditLevel));
                    InsertStreamNotify(easID, entryCode, "122514", direction, ordercode, eaoName);
                }

                // The computed status is written whether or not new tasks were created.
                ExecuteNonQuery("update tblEAStream set eaStatus='" + easStatus + "' where easID=" + easID);

                //代理审批时通知原审批人
                if (isAgent && direction == "40318")
                {
                    // When an agent approves forward, the task owner is messaged with needCheck
                    // true, so that message is stored with isRead 1.
                    string title = "单据" + eaoName + eaoCode + " 已由代理人 " + userCode + " 审批";
                    string context = GetOrderEAInfo(easID, ordercode, eaoName);
                    TALVITOR.DAL.User.UserInfo dalNotifyUser = new TALVITOR.DAL.User.UserInfo();
                    int notifyUserID = dalNotifyUser.GetUserID(taskUserCode);
                    CreateMessage(notifyUserID, TALVITOR.DBUtility.LoginInformation.LoginUserId, title, context, ordercode, eaoName, easID, TALVITOR.DBUtility.LoginInformation.LoginUserShowName, true);
                }
                #endregion

                CommitTran();
            }
            catch
            {
                RollbackTran();
                throw;
            }

            // Returns 40326 when the flow finished, 5696 when the document went back to level 1,
            // and 40318 otherwise.
            return easStatus;
        }
        #endregion

        #region 反审批

        /// <summary>
        /// 取得单据当前审批信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetOrderEAInfo(int easID, string ordercode, string orderstyle)
        {
            // Builds the message body used by InsertStreamNotify and the agent message. It follows
            // the layout of GetOrderEAInfoAfterSave but uses the given order style and code and
            // also names the receiver. It returns empty when the stream or its current task is
            // missing.
            DataTable dt;
            DataTable dt2;
            DataRow row;
            DataRow row2;
            string eaStatus;
            StringBuilder sbInfo;

            dt = ExecuteTable("select * from tblEAStream where easID=" + easID);
            if (dt.Rows.Count == 0)
            {
                return string.Empty;
            }
            dt2 = GetEAStreamCurrentTaskInfo(easID);
            if (dt2.Rows.Count == 0)
            {
                return string.Empty;
            }
            row = dt.Rows[0];
            row2 = dt2.Rows[0];

            sbInfo = new StringBuilder();
            sbInfo.Append("单据类型：" + orderstyle);
            sbInfo.Append(" 单号：" + ordercode);
            if (TypeConvert.ToDecimal(row["num"]) != 0)
            {
                sbInfo.Append(" 数量：" + TypeConvert.ToDecimal(row["num"]).ToString("0.00"));
            }
            if (TypeConvert.ToDecimal(row["sum"]) != 0)
            {
                sbInfo.Append(" 金额：" + TypeConvert.ToDecimal(row["sum"]).ToString("N2"));
            }
            if (TypeConvert.ToDecimal(row["profitRate"]) != 0)
            {
                sbInfo.Append(" 利润率：" + TypeConvert.ToDecimal(row["profitRate"]).ToString("0.00"));
            }
            sbInfo.Append("\r\n");
            sbInfo.Append("状态：");

            eaStatus = TypeConvert.ToString(row["eaStatus"]);
            switch (eaStatus)
            {
                case "5696":
                    sbInfo.Append("已退回");
                    break;
                case "40318":
                    sbInfo.Append("审批中");
                    break;
                case "40326":
                    sbInfo.Append("已审批");
                    break;
            }

            sbInfo.Append("\r\n当前：");
            sbInfo.Append("第" + TypeConvert.ToInt(row2["eafLevel"]).ToString() + "级");
            if (TypeConvert.ToString(row["submitCode"]) != TypeConvert.ToString(row2["entryCode"]))
            {
                sbInfo.Append(" 提交人：" + TypeConvert.ToString(row["submitCode"]));
                sbInfo.Append(" 提交时间：" + TypeConvert.ToDateString(row2["notdate"]));
            }
            sbInfo.Append(" 接收人：" + TypeConvert.ToString(row2["entryCode"]));
            // Whether the approver is named as a role or as a user follows the stream's flow flag.
            sbInfo.Append(" 审批人：" + GetUserName(TypeConvert.ToString(row2["opUserCode"]), IsUseRole(TypeConvert.ToInt(row["eafID"]))));
            sbInfo.Append(" 到达时间：" + TypeConvert.ToDateString(row2["notdate"]));

            return sbInfo.ToString();
        }

        /// <summary>
        /// 反审批
        /// </summary>
        /// <param name="eaoCode">审批单号(eaoCode)</param>
        /// <param name="ordercode">采购申请单号</param>
        /// <param name="userID">操作人</param>
        /// <param name="date">操作时间</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool UnAuditEAStream(string eaoCode, string ordercode, string userID, string date)
        {
            // Resets the document's stream to level 1: all tasks are replaced by level-1 tasks,
            // the status is set to 未审批, a 反审批 track row is added, and level-1 users are notified.
            DataTable dt;
            DataTable dt2;
            DataRow row;
            DataRow row2;
            int easID;
            int eafID;
            int entryCode;
            int levelSequence;
            int auditLevel;
            decimal num;
            decimal sum;
            decimal profitRate;

            #region get easid

            // A document with no stream row is an error here, whereas AuditEAStream reports the
            // same case as finished.
            dt = ExecuteTable("select * from tblEAStream where eaoCode='" + SqlText(eaoCode) + "' and eaoID='" + SqlText(eaoID) + "'");
            if (dt.Rows.Count == 0)
            {
                throw new Exception("审批记录不存在，可能已经审批通过了！！");
            }
            row = dt.Rows[0];
            easID = TypeConvert.ToInt(row["easID"]);
            eafID = TypeConvert.ToInt(row["eafID"]);
            num = TypeConvert.ToDecimal(row["num"]);
            sum = TypeConvert.ToDecimal(row["sum"]);
            profitRate = TypeConvert.ToDecimal(row["profitRate"]);

            #endregion

            entryCode = 0;
            levelSequence = 1;
            auditLevel = 1;
            // The latest track row by entryTime supplies the entry, sequence and level for the new
            // track row. Without any history, the defaults 0, 1 and 1 are used.
            dt2 = ExecuteTable("select top 1 * from tblEAStreamTrack where easID=" + easID + " order by entryTime desc");
            if (dt2.Rows.Count > 0)
            {
                row2 = dt2.Rows[0];
                entryCode = TypeConvert.ToInt(row2["eafdID"]);
                levelSequence = TypeConvert.ToInt(row2["levelSequence"]);
                auditLevel = TypeConvert.ToInt(row2["eafLevel"]);
            }

            BeginTran();
            try
            {
                // Tasks are deleted and rebuilt inside the transaction, so a failure restores the
                // previous task rows.
                ExecuteNonQuery(" delete from tblEaTaskNotify where easID=" + easID);
                InsertStreamTask(eafID, easID, 1, num, sum, profitRate, userID, date);

                //对于已经审批过或已退回单据,将取消审批或退回状态
                ExecuteNonQuery("update tblEAStream set eaStatus='未审批' where easID=" + easID);

                StringBuilder sbSql = new StringBuilder();
                sbSql.Append("insert into tblEAStreamTrack(easID,userCode,eafLevel,levelSequence,eafdID,eaaID,entryTime,text) values(");
                sbSql.Append(easID.ToString());
                sbSql.Append(",'" + SqlText(userID) + "'");
                sbSql.Append("," + auditLevel);
                sbSql.Append("," + levelSequence);
                sbSql.Append("," + entryCode);
                // eaaID is stored as null, which keeps this row out of the levelSequence maximum
                // that AuditEAStream computes.
                sbSql.Append(",null,'" + SqlText(date) + "'");
                sbSql.Append(",'反审批')");
                ExecuteNonQuery(sbSql.ToString());

                // entryCode is reused to hold the level-1 entry code that selects who is notified.
                entryCode = TypeConvert.ToInt(ExecuteScalar("select eafEntryCode from tblEAFlow where eafID=" + eafID + " and eafLevel=1 "));

                // Notify type 130204 is not 122514, so the message gets the 已审批 title instead of
                // the approval prompt.
                InsertStreamNotify(easID, entryCode, "130204", "5696", ordercode, eaoName);
                CommitTran();
            }
            catch
            {
                RollbackTran();
                throw;
            }

            // Returns true on success; failures surface as exceptions, never as false.
            return true;
        }
        #endregion

        #region 审批状态

        /// <summary>
        /// 取得 审批 对象Id
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetObjectEAFID(string ecCode, string ecValue)
        {
            // Finds the flow of this object whose condition code and value both match exactly. -1
            // is passed to TypeConvert.ToInt alongside the scalar result.
            return TypeConvert.ToInt(ExecuteScalar("select eafID from tblEAFlow where eaoId='" + SqlText(eaoID) + "' and ecValue='" + SqlText(ecValue) + "' and ecCode='" + SqlText(ecCode) + "'"), -1);
        }

        /// <summary>
        /// 装载状态信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable LoadFlowInfo(int eafID)
        {
            return ExecuteTable("select * from tblEAFlow where eafID=" + eafID);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetFlowFlag(int eafID)
        {
            // Returns the same flag string that IsUseRole and AuditEAStream index into.
            return TypeConvert.ToString(ExecuteScalar("select eafUsebyEmployeeFlag from tblEAFlow where eafID=" + eafID));
        }

        /// <summary>
        /// 得到指定编号的审批流ID和审批方案ID
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetEAStreamID(string eaoCode, out int easID, out int eafID)
        {
            DataTable dt;
            dt = ExecuteTable("select * from tblEAStream where eaoCode='" + SqlText(eaoCode) + "' and eaoID='" + SqlText(this.eaoID) + "'");

            // When no stream exists for the code, both outputs are set to 0.
            if (dt.Rows.Count == 0)
            {
                easID = 0;
                eafID = 0;
                return;
            }

            easID = TypeConvert.ToInt(dt.Rows[0]["easID"]);
            eafID = TypeConvert.ToInt(dt.Rows[0]["eafID"]);
        }

        /// <summary>
        /// 得到指定编号的审批状态
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetEAStreamStatus(string eaoCode)
        {
            return TypeConvert.ToString(ExecuteScalar("select eaStatus from tblEAStream where eaoCode='" + SqlText(eaoCode) + "' and eaoID='" + SqlText(this.eaoID) + "'"));
        }

        /// <summary>
        /// 得到指定标识的审批状态
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetEAStreamStatus(int easID)
        {
            return TypeConvert.ToString(ExecuteScalar("select eaStatus from tblEAStream where easID=" + easID));
        }

        /// <summary>
        /// 得到审批状态的当前任务信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable GetEAStreamCurrentTaskInfo(int easID)
        {
            // Reads from tblEAStreamCurrentTask ordered by opUserType, and callers treat row 0 as
            // the current task.
            return ExecuteTable("select * from tblEAStreamCurrentTask(" + easID + ") order by opUserType");
        }

        /// <summary>
        /// 得到流程操作结果信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetEAStreamResultText(string eaoCde)
        {
            int easID;
            DataTable dt;
            StringBuilder sbInfo;

            easID = TypeConvert.ToInt(ExecuteScalar("select easID from tblEAStream where eaoCode='" + SqlText(eaoCde) + "' and eaoID='" + SqlText(this.eaoID) + "'"));

            // Track rows are joined to flow levels by levelSequence = eafLevel, and only rows of
            // this document are included.
            dt = ExecuteTable("select b.eafLevel,c.userCode,c.entryTime,c.eaaText,c.text from tblEAStream a left join tblEAFlow b on a.eafID=b.eafID left join tblEAStreamTrack c on c.levelSequence=b.eafLevel and c.easID=a.easID where a.easID=" + easID + " order by c.entryTime");
            if (dt.Rows.Count == 0)
            {
                return string.Empty;
            }

            sbInfo = new StringBuilder();
            // Each row becomes one line such as [2] userCode date action: text, and lines are
            // separated by line breaks.
            foreach (DataRow row in dt.Rows)
            {
                if (sbInfo.Length > 0)
                {
                    sbInfo.AppendLine();
                }

                sbInfo.Append("[" + row["eafLevel"].ToString() + "] ");
                sbInfo.Append(row["userCode"].ToString() + " " + TypeConvert.ToDateString(row["entryTime"]) + " " + TypeConvert.ToString(row["eaaText"]) + ": " + TypeConvert.ToString(row["text"]));
            }

            return sbInfo.ToString();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetFlowLevel(int eafID)
        {
            // The count of tblEAFlow rows for the flow, the same count AuditEAStream uses to
            // detect the last level.
            return TypeConvert.ToInt(ExecuteScalar("select count(*) from tblEAFlow where eafID=" + eafID));
        }
        #endregion

        #region 消息

        /// <summary>
        /// 装载动作
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable LoadAction()
        {
            // Lists only actions in the 审批消息 category.
            return ExecuteTable("select eaaID,eaaText from dtEAQCAction where eaqCategory='审批消息'");
        }

        /// <summary>
        /// 装载回复留言
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable LoadFeedbackMessage(string eaaID)
        {
            return ExecuteTable("select * from tblEAFeedbackMessage where eaaID='" + SqlText(eaaID) + "'");
        }

        /// <summary>
        /// 装载回复留言的文字内容
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string LoadFeedBackMessageMemo(string easfID)
        {
            return TypeConvert.ToString(ExecuteScalar("select eafmMemo from tblEAFeedbackMessage where easfID='" + SqlText(easfID) + "'"));
        }

        /// <summary>
        /// 删除消息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteMessage(int easID, string ordercode, string orderstyle)
        {
            // Matches on stream, order code and order style together. InsertStreamNotify calls
            // this before each new round of messages.
            ExecuteNonQuery("delete from tblEAFeedback where easid=" + easID + " and ordercode='" + SqlText(ordercode) + "' and orderstyle='" + SqlText(orderstyle) + "'");
        }

        /// <summary>
        /// 创建消息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateMessage(int userID, int createUserID, string title, string context, string ordercode, string orderstyle, int easID, string maker, bool needCheck)
        {
            // The ID column receives the recipient's user id. A needCheck of true is stored as
            // isRead 1, and false as 0.
            ExecuteNonQuery("insert into tblEAFeedback (ID, createCode, title, context, ordercode, orderstyle, easID, maker, isRead) values(" +
                userID + "," + createUserID + ",'" + SqlText(title) + "','" + SqlText(context) + "','" + SqlText(ordercode) + "','" + SqlText(orderstyle) + "'," + easID + ",'" + SqlText(maker) + "'," + (needCheck ? "1" : "0") + ")");
        }
        #endregion
    }
}
