/*
 * Stores SMS templates, member templates and an outgoing message table, turns template queries
 * into pending rows in tm_msg, and dispatches those rows through an event. CreateMessage() picks
 * the templates whose time window matches the server time and runs each one's Sql. It fills the
 * message format from each result row and inserts into tm_msg unless a matching message already
 * exists. It then stores LastSendTime so that the next run's "?" sees only newer rows.
 * LoadMessageToWaitList copies up to ten tm_msg rows into an in-memory queue, and
 * SendMessageFromWaitList drains that queue through SendMessage, which raises OnSendMessage and
 * moves each sent row into tm_MsgTask_Log. The existsExecuteSqlInTask flag is set once in the
 * constructor and decides whether the ExecuteSqlWhenSend column is read and copied.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using TALVITOR.DBUtility;
using TALVITOR.Utility;

namespace TALVITOR.DAL.Msg
{
    /// <summary>
    /// All SQL goes through ExecuteTable, ExecuteNonQuery and ExecuteScalar, with ExistCol,
    /// ServerTime and BeginTran/CommitTran/RollbackTran, which this class calls unqualified.
    /// </summary>
    public class PhoneMessage : BaseData
    {
        /// <summary>
        /// The result of the ExistCol check on tm_MsgTask.ExecuteSqlWhenSend. It gates reading the
        /// template sqlwhensend column, carrying ExecuteSqlWhenSend into tm_msg rows and copying it
        /// into tm_MsgTask_Log.
        /// </summary>
        private bool existsExecuteSqlInTask = false;
        /// <summary>
        /// 短信(业务数据库)
        /// </summary>
        public PhoneMessage()
        {
            // The column check runs once per instance, so a column added to the schema later is
            // not seen until a new PhoneMessage is built.
            _Init();
        }

        private void _Init()
        {
            existsExecuteSqlInTask = this.ExistCol("tm_MsgTask", "ExecuteSqlWhenSend");
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' literal, e.g. O'Hara
        /// becomes O''Hara. Null stays null, and concatenating null yields an empty string, so a
        /// null argument ends up as ''.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public DataTable LoadTemplateList()
        {
            return ExecuteTable("select * from tm_MsgTemplate");
        }

        public DataTable LoadTemplateInfo(string templateName)
        {
            // Matches the name exactly, with no wildcard.
            return ExecuteTable("select * from tm_MsgTemplate where Name='" + SqlEscape(templateName) + "'");
        }
        public void DeleteTemplate(string templateName)
        {
            ExecuteNonQuery("delete from tm_MsgTemplate where Name='" + SqlEscape(templateName) + "'");
        }

        /// <summary>
        /// Finds the row by originTemplateName, so the same call can rename a template. Every row
        /// carrying that old name is rewritten. sendType goes in as a bare integer and stopFlag as
        /// 1 or 0. SqlWhenSend is left as it was.
        /// </summary>
        public void ModifyTemplate(string originTemplateName, string templateName, string msgFormat,
            string sql, string phoneFieldName, string idFieldName,
            string sendStartTime, string sendEndTime, int sendType, bool stopFlag)
        {
            ExecuteNonQuery("update tm_MsgTemplate set Name = '" + SqlEscape(templateName) + "',"
                + "[MsgFormat] = '" + SqlEscape(msgFormat) + "',"
                + "[Sql] = '" + SqlEscape(sql) + "',"
                + "[PhoneFieldName] = '" + SqlEscape(phoneFieldName) + "',"
                + "[IDFieldName] = '" + SqlEscape(idFieldName) + "',"
                + "[SendStartTime] = '" + SqlEscape(sendStartTime) + "', "
                + "[SendEndTime] = '" + SqlEscape(sendEndTime) + "',"
                + "[SendType] = " + sendType.ToString() + ","
                + "[StopFlag] = " + (stopFlag ? "1" : "0")
                + " where name = '" + SqlEscape(originTemplateName) + "'");
        }
        /// <summary>
        /// Same as the overload above, but it also writes SqlWhenSend, so that column has to exist
        /// in tm_MsgTemplate.
        /// </summary>
        public void ModifyTemplate(string originTemplateName, string templateName, string msgFormat,
            string sql,string sqlwhensend, string phoneFieldName, string idFieldName,
    string sendStartTime, string sendEndTime, int sendType, bool stopFlag)
        {
            ExecuteNonQuery("update tm_MsgTemplate set Name = '" + SqlEscape(templateName) + "',"
                + "[MsgFormat] = '" + SqlEscape(msgFormat) + "',"
                + "[Sql] = '" + SqlEscape(sql) + "',"
                + "[SqlWhenSend] = '" + SqlEscape(sqlwhensend) + "',"
                + "[PhoneFieldName] = '" + SqlEscape(phoneFieldName) + "',"
                + "[IDFieldName] = '" + SqlEscape(idFieldName) + "',"
                + "[SendStartTime] = '" + SqlEscape(sendStartTime) + "', "
                + "[SendEndTime] = '" + SqlEscape(sendEndTime) + "',"
                + "[SendType] = " + sendType.ToString() + ","
                + "[StopFlag] = " + (stopFlag ? "1" : "0")
                + " where name = '" + SqlEscape(originTemplateName) + "'");
        }
        public void AddNewTemplate(string templateName, string msgFormat,
            string sql, string phoneFieldName, string idFieldName,
            string sendStartTime, string sendEndTime, int sendType, bool stopFlag)
        {
            // When the SQLWHENSEND column is reported present, the insert names it and fills it
            // with an empty string, so new rows get '' there rather than whatever the table would
            // default to.
            var extsql = ExistCol("tm_msgtemplate", "SQLWHENSEND");
            ExecuteNonQuery("insert into tm_msgtemplate(Name,[MsgFormat],[Sql]" + (extsql ? ",SQLWHENSEND" : "")
                + ",[PhoneFieldName],[IDFieldName],[SendStartTime],[SendEndTime],[SendType],[StopFlag])"
                + " values('"
                + SqlEscape(templateName) + "','"
                + SqlEscape(msgFormat) + "','"
                + SqlEscape(sql) + "'"
                + (extsql ? ",''" : "")
                +",'"+ SqlEscape(phoneFieldName) + "','"
                + SqlEscape(idFieldName) + "','"
                + SqlEscape(sendStartTime) + "','"
                + SqlEscape(sendEndTime) + "',"
                + sendType.ToString() + ","
                + (stopFlag ? "1" : "0") + ")");
        }
        public void AddNewTemplate(string templateName, string msgFormat,
           string sql,string sqlwhensend, string phoneFieldName, string idFieldName,
           string sendStartTime, string sendEndTime, int sendType, bool stopFlag)
        {
            var extsql = ExistCol("tm_msgtemplate", "SQLWHENSEND");
            // The column list always names SQLWHENSEND, so this overload needs that column in
            // tm_msgtemplate.
            ExecuteNonQuery("insert into tm_msgtemplate(Name,[MsgFormat],[Sql],SQLWHENSEND"
                + ",[PhoneFieldName],[IDFieldName],[SendStartTime],[SendEndTime],[SendType],[StopFlag])"
                + " values('"
                + SqlEscape(templateName) + "','"
                + SqlEscape(msgFormat) + "','"
                + SqlEscape(sql) + "','"
                + SqlEscape(sqlwhensend) + "'"
                + ",'" + SqlEscape(phoneFieldName) + "','"
                + SqlEscape(idFieldName) + "','"
                + SqlEscape(sendStartTime) + "','"
                + SqlEscape(sendEndTime) + "',"
                + sendType.ToString() + ","
                + (stopFlag ? "1" : "0") + ")");
        }
        public DataTable LoadMemberTemplateList()
        {
            return ExecuteTable("select * from tm_MsgTemplate_Member");
        }

        public DataTable LoadMemberTemplateInfo(int memberId)
        {
            return ExecuteTable("select * from tm_MsgTemplate_Member where ID = " + memberId.ToString());
        }
        public DataTable LoadMemberTemplateInfo(string memberName)
        {
            return ExecuteTable("select * from tm_MsgTemplate_Member where MemberName = '" + SqlEscape(memberName) + "'");
        }
        public void DeleteMemberTemplate(int memberId)
        {
            ExecuteNonQuery("delete from tm_MsgTemplate_Member where ID=" + memberId.ToString());
        }

        public void ModifyMemberTemplate(int memberId, string memberName, string sql, string phoneFieldName)
        {
            ExecuteNonQuery("update tm_MsgTemplate_Member set MemberName = '" + SqlEscape(memberName) + "', "
                + "[Sql] = '" + SqlEscape(sql) + "',"
                + "[PhoneFieldName] = '" + SqlEscape(phoneFieldName) + "'"
                + " where ID = " + memberId.ToString());
        }
        public int AddNewMemberTemplate(string memberName, string sql, string phoneFieldName)
        {
            // The insert and select scope_Identity() run in one batch, so ExecuteScalar returns
            // the new ID, which is then converted to int.
            return TypeConvert.ToInt(ExecuteScalar("insert into tm_MsgTemplate_Member(MemberName,[Sql],[PhoneFieldName])"
                + " values('"
                + SqlEscape(memberName) + "','"
                + SqlEscape(sql) + "','"
                + SqlEscape(phoneFieldName) + "');select scope_Identity()"));
        }
        public DataTable LoadPersonGroup()
        {
            // Grouping by [group] yields each distinct group value once.
            return ExecuteTable("select [group] from tm_MsgTemplate_member group by [group]");
        }

        public DataTable LoadPerson(string groupName)
        {
            // An empty groupName drops the where clause and lists every member. A null groupName
            // throws on .Length.
            return ExecuteTable("select MemberName from tm_MsgTemplate_member " + (groupName.Length == 0 ? "" : " where [Group]='" + SqlEscape(groupName) + "'"));
        }


        public DataTable LoadTemplateItems()
        {
            // Both strings compare as text. That works for the time because HH:mm:ss is
            // zero-padded and fixed-width: at 14:30:00, a row with SendStartTime '08:00:00' and
            // SendEndTime '18:00:00' matches. Rows with sendType = 1 match instead when
            // sendstarttime starts with today's yyyy-MM-dd date. Only rows with StopFlag = 0 are
            // returned.
            DateTime dt = DateTime.Parse(ServerTime);
            string sendTime = dt.ToString("HH:mm:ss");
            string sendDate = dt.ToString("yyyy-MM-dd");
            return ExecuteTable(@"select * from tm_MsgTemplate where StopFlag = 0 and ((SendStartTime <= '" + sendTime
                + @"' and SendEndTime >=  '" + sendTime 
                + @"') or (sendType = 1 and sendstarttime like '" + sendDate + "%'))");
        }

        /// <summary>
        /// Adds up the per-template counts, each of which is the number of query rows handled for
        /// that template, not the number of messages inserted.
        /// </summary>
        public int CreateMessage()
        {
            int nCreateCount = 0;

            DataTable dt = LoadTemplateItems();
            foreach (DataRow row in dt.Rows)
            {
                nCreateCount += CreateMessage(row);
            }

            return nCreateCount;
        }

        /// <summary>
        /// Returns 0 without touching the database when the template has no Sql or no MsgFormat.
        /// </summary>
        private int CreateMessage(DataRow rowTemplate)
        {
            string sql = string.Empty;
            sql = TypeConvert.ToString(rowTemplate["Sql"]);
            if (string.IsNullOrEmpty(sql))
            {
                return 0;
            }
            if (TypeConvert.ToString(rowTemplate["MsgFormat"]).Length == 0)
            {
                return 0;
            }
            // The type of the LastSendTime column decides how "?" is filled and, later, how the
            // new LastSendTime is written.
            bool lastSendIsString = rowTemplate.Table.Columns["LastSendTime"].DataType == typeof(string);
            // Every "?" in Sql is replaced with the previous LastSendTime. For a numeric column,
            // "select * from t where id > ?" with LastSendTime 1520 becomes "where id > 1520". For
            // a string column the value is only quote-escaped, so the template Sql must supply the
            // surrounding quotes.
            if (sql.IndexOf("?") != -1)
            {
                if (lastSendIsString)
                {
                    sql = sql.Replace("?", SqlEscape(TypeConvert.ToString(rowTemplate["LastSendTime"])));
                }
                else
                {
                    sql = sql.Replace("?", TypeConvert.ToLng(rowTemplate["LastSendTime"]).ToString());
                }
            }
            // A query mentioning [MemberGroup], in any letter case, runs inside the transaction.
            // Any other query runs first, so an empty result returns 0 before a transaction is
            // opened.
            bool batchsend = sql.IndexOf("[MemberGroup]", StringComparison.OrdinalIgnoreCase) != -1;
            


            DataTable dt = null;
            if (!batchsend)
            {
                dt = ExecuteTable(sql);
                if (dt == null || dt.Rows.Count == 0)
                {
                    return 0;
                }
            }
            BeginTran();
            try
            {
                if (batchsend)
                {
                    dt = ExecuteTable(sql);
                    if (dt == null || dt.Rows.Count == 0)
                    {
                        // The transaction is already open here, so the empty case commits to close
                        // it before returning.
                        CommitTran();
                        return 0;
                    }
                }

                string idFieldName = TypeConvert.ToString(rowTemplate["IDFieldName"]);
                // sqlwhensend is read from the template only when the flag says the column exists,
                // so templates without that column never index it.
                string executeSqlWhenSend = existsExecuteSqlInTask ? TypeConvert.ToString(rowTemplate["sqlwhensend"]) : string.Empty;
                if (executeSqlWhenSend.Length > 0)
                {
                    CreateMessage(dt, TypeConvert.ToString(rowTemplate["MsgFormat"]), TypeConvert.ToString(rowTemplate["PhoneFieldName"]), executeSqlWhenSend, idFieldName);
                }
                else
                {
                    CreateMessage(dt, TypeConvert.ToString(rowTemplate["MsgFormat"]), TypeConvert.ToString(rowTemplate["PhoneFieldName"]));
                }

                // With an IDFieldName, the maximum of that column over the result becomes the new
                // LastSendTime, which feeds "?" on the next run. Without one, getdate() is stored
                // instead.
                if (idFieldName.Length > 0)
                {
                    object lastValue = dt.Compute("max(" + idFieldName + ")", string.Empty);
                    if (lastValue != null)
                    {
                        if (lastSendIsString)
                        {
                            // A DateTime ID column is formatted with TypeConvert.ToDateTimeString
                            // before it is stored as text. Any other type uses ToString.
                            ExecuteNonQuery("update tm_MsgTemplate set LastSendTime = '"
                                + SqlEscape(dt.Columns[idFieldName].DataType == typeof(DateTime)
                                    ? TypeConvert.ToDateTimeString(lastValue)
                                    : lastValue.ToString())
                                + "' where id = '" + rowTemplate["ID"].ToString() + "'");
                        }
                        else
                        {
                            // For a non-string LastSendTime column the value goes in unquoted, so
                            // it must be numeric text.
                            ExecuteNonQuery("update tm_MsgTemplate set LastSendTime = "
                                + lastValue.ToString()
                                + " where id = '" + rowTemplate["ID"].ToString() + "'");
                        }
                    }
                }
                else
                {
                    ExecuteNonQuery("update tm_MsgTemplate set LastSendTime = getdate() where id = '"
                        + rowTemplate["ID"].ToString() + "'");
                }
                CommitTran();
            }
            catch
            {
                // Rolls back the LastSendTime update together with any tm_msg inserts made inside
                // this transaction, then rethrows to the caller.
                RollbackTran();
                throw;
            }
            // Counts all rows the query returned, including rows skipped for a bad phone or as
            // duplicates.
            return TypeConvert.ToInt(dt.Rows.Count);
        }

        private int CreateMessage(DataTable tbldata, string msgFormat, string phoneFieldName)
        {

                // Empty executeSqlWhenSend and idFieldName make the five-argument overload take
                // its plain insert path.
                return this.CreateMessage(tbldata, msgFormat, phoneFieldName, string.Empty, string.Empty);
          
        }
        private int CreateMessage(DataTable tbldata, string msgFormat, string phoneFieldName,string executeSqlWhenSend, string idFieldName)
        {
            // Placeholder mode is used only when the format contains both '[' and ']'. Each
            // "[Column]" is then replaced by that row's value, e.g. "Order [No] ready" with No = 7
            // gives "Order 7 ready".
            bool msgconstraint = msgFormat.IndexOf(']') != -1 && msgFormat.IndexOf('[') != -1;

            foreach (DataRow row in tbldata.Rows)
            {
                string phone = TypeConvert.ToString(row[phoneFieldName]).Trim();
                // Rows whose trimmed phone passes neither StringHelper check get no message.
                if (StringHelper.IsMobilePhone(phone) || StringHelper.IsPhone(phone))
                {
                    if (!msgconstraint)
                    {
                        // The follow-up SQL is attached only when the flag, executeSqlWhenSend and
                        // idFieldName are all non-empty. Its "?" becomes the row's escaped ID
                        // value, added without quotes by this code.
                        if (existsExecuteSqlInTask && TypeConvert.ToString(executeSqlWhenSend).Length>0 && TypeConvert.ToString(idFieldName).Length > 0)
                        {
                          
                            CreateMessage(string.Empty, msgFormat, phone, executeSqlWhenSend.Replace("?", SqlEscape(row[idFieldName].ToString())));
                        }
                        else
                        {
                            CreateMessage(string.Empty, msgFormat, phone);
                        }
                    }
                    else
                    {
                        string sendText = msgFormat;
                        string executeSqlPara = executeSqlWhenSend;
                        foreach (DataColumn col in tbldata.Columns)
                        {
                            sendText = sendText.Replace("[" + col.ColumnName + "]"
                            , TypeConvert.ToString(row[col]));
                            // The follow-up SQL receives escaped values because it runs as SQL.
                            // sendText receives raw values because the single-message insert
                            // escapes the content itself.
                            executeSqlPara = executeSqlPara.Replace("[" + col.ColumnName + "]"
                            , SqlEscape(TypeConvert.ToString(row[col])));
                        }
                        if (existsExecuteSqlInTask && TypeConvert.ToString(executeSqlWhenSend).Length > 0 && TypeConvert.ToString(idFieldName).Length > 0)
                        {
                            CreateMessage(string.Empty, sendText, phone,executeSqlPara.Replace("?", SqlEscape(row[idFieldName].ToString())));
                        }
                        else
                        {
                            CreateMessage(string.Empty, sendText, phone);
                        }
                    }
                }
            }

            // Returns the row count whether or not each row produced a message.
            return TypeConvert.ToInt(tbldata.Rows.Count);
        }
        /// <summary>
        /// Returns 0 when CheckHadCreatedMessge finds the same phone and text. Otherwise it returns
        /// ExecuteNonQuery's result. An empty senddate stores getdate(), and a null senddate throws
        /// on .Length.
        /// </summary>
        public int CreateMessage(string senddate, string msgText, string phone)
        {
            if (CheckHadCreatedMessge(phone, msgText))
                return 0;
            return ExecuteNonQuery("insert into tm_msg (Phone,Content,SendTime) values('"
                + SqlEscape(phone) + "','"
                + SqlEscape(msgText) + "',"
                + (senddate.Length == 0 ? "getdate()" :
                    "'" + SqlEscape(senddate) + "'") + ")");
        }
        /// <summary>
        /// Same as the overload above, but it also stores the SQL that SendMessage runs after a
        /// successful send.
        /// </summary>
        public int CreateMessage(string senddate, string msgText, string phone, string executeSqlWhenSend)
        {
            if (CheckHadCreatedMessge(phone, msgText))
                return 0;
            return ExecuteNonQuery("insert into tm_msg (Phone,Content,SendTime,ExecuteSqlWhenSend) values('"
                + SqlEscape(phone) + "','"
                + SqlEscape(msgText) + "',"
                + (senddate.Length == 0 ? "getdate()" :
                    "'" + SqlEscape(senddate) + "'") + ",'"+SqlEscape(executeSqlWhenSend) +"')");
        }

        /// <summary>
        /// A message counts as created when the same phone and content is still pending in tm_msg,
        /// or appears in tm_msghislog with a senddate after the server date minus seven days. Both
        /// checks need exact text equality.
        /// </summary>
        private bool CheckHadCreatedMessge(string phone, string msgText)
        {
            if (this.ExecuteScalar("select top 1 id from tm_msg where Phone='"
               + SqlEscape(phone) + "' and content='"
               + SqlEscape(msgText) + "'"
               ) != null)
                return true;
            if (this.ExecuteScalar("select top 1 id from tm_msghislog where senddate>'"
               + DateTime.Parse(ServerTime).AddDays(-7).ToString("yyyy-MM-dd") + "' and Phone='"
               + SqlEscape(phone) + "' and content='"
               + SqlEscape(msgText) + "'"
               ) != null)
                return true;
            return false;
       }
        public int BatchCreateMemberMessage(string senddate, string msgText)
        {
            // Defaults to the narrower audience, members with recent activity.
            return this.BatchCreateMemberMessage(senddate, msgText, true);
        }
        public int BatchCreateMemberMessage(string senddate, string msgText, bool justFecthHadOpInYear)
        {
            // With the flag set, the recipients are members with a tm_lastopmemberdate row where
            // bEndLog = 0 and dDate falls between the database functions yearstart() and
            // getterminalday(). Otherwise, the derived table yields one row per Distributor having
            // any tm_orderdishtail row with bEndLog = 0. Neither branch runs the duplicate check
            // used by CreateMessage.
            if (justFecthHadOpInYear)
                return ExecuteNonQuery(@"insert into tm_msg(Phone,Content,SendTime) 
select g.Phone,'" +
SqlEscape(msgText)
+ @"', " +
(senddate.Length == 0 ? "getdate()" :
"'" + SqlEscape(senddate) + "'") + @"
from members g 
inner join jxczlstock.tm_lastopmemberdate d
on g.MemberID = d.MemberCode and bEndLog = 0
where dDate >= yearstart()  and dDate <= getterminalday()");
            else
                return ExecuteNonQuery(@"insert into tm_msg(Phone,Content,SendTime) 
select g.Phone,'" +
SqlEscape(msgText)
+ @"', " +
(senddate.Length == 0 ? "getdate()" :
"'" + SqlEscape(senddate) + "'") + @"
from members g 
inner join (select min(dDate) as dDate,Distributor from tm_orderdishtail where bEndLog = 0
    group by Distributor
) d
on g.MemberID = d.Distributor");
        }
        public int BatchCreatePersonGroupMessage(string personGroup,string senddate, string msgText)
        {

          
                // Members are joined to the group by MemberName, so a member name that appears in
                // several rows of the group gets one message per matching row.
                return ExecuteNonQuery(@"insert into tm_msg(Phone,Content,SendTime) 
select g.Phone,'" +
SqlEscape(msgText)
+ @"', " +
(senddate.Length == 0 ? "getdate()" :
"'" + SqlEscape(senddate) + "'") + @"
from members g 
inner join tm_MsgTemplate_Member m
on m.MemberName=g.MemberName
and m.[group]='"+SqlEscape(personGroup)   
                +@"'");
             
            
        }
        public void DeleteMessage(long msgId)
        {
            // Deletes only the pending row. Nothing is written to the task log.
            ExecuteNonQuery("delete from tm_msg where ID = " + msgId.ToString());
        }

        /// <summary>
        /// One queued message. hadSendTime is true when its SendTime was still ahead at load, and
        /// SendCount counts the attempts made from this queue.
        /// </summary>
        private struct MessageInfo
        {
            public long MsgID;
            public string Phone;
            public string Content;
            public int SendCount;
            public bool hadSendTime;
            //发送后执行的SQL
            public string ExecuteSqlWhenSend;
        }

        /// <summary>
        /// Raised once per attempt by SendMessage. The handler reports the outcome through the
        /// event argument's Success.
        /// </summary>
        public event SendPhoneMessageEventsHandler OnSendMessage;
        
        public DataTable LoadMessageTask()
        {
            return ExecuteTable("select * from tm_msgtask order by status,id");
        }

        public DataTable LoadMessageTaskLog(string starttime, string endtime, bool includeFail)
        {
            // The dates are compared as text inside quotes. With includeFail false, only rows
            // whose Status begins with the value written on a successful send are kept.
            return ExecuteTable("select * from tm_MsgTask_log where CreateDate >= '"
                + SqlEscape(starttime) + "' and CreateDate <='"
                + SqlEscape(endtime) + "'"
                + (includeFail ? "" : " and Status like '成功%'")
                + " order by Status,SendDate,MsgID desc");
        }
        
        /// <summary>
        /// Shared by LoadMessageToWaitList, which appends to it, and SendMessageFromWaitList, which
        /// drains it.
        /// </summary>
        private Queue<MessageInfo> listMessageWait = new Queue<MessageInfo>();

        public void RefreshWaitList()
        {
            // Clearing first resets both ID marks in LoadMessageToWaitList to 0, so the reload
            // fetches the newest ten rows afresh.
            listMessageWait.Clear();
            LoadMessageToWaitList();
        }

        public void LoadMessageToWaitList()
        {
            // The loop below finds the largest queued ID among future-dated entries and among due
            // entries. With due IDs 40 and 41 and future ID 45 queued, it fetches rows with id >
            // 41, plus rows now due with id > 45.
            long minMaxMsgIDHadSendTime = 0, maxMsgIDWaitSendTime = 0;
            foreach (MessageInfo msgInfo in listMessageWait)
            {
                if (msgInfo.hadSendTime)
                {
                    if (msgInfo.MsgID > minMaxMsgIDHadSendTime)
                        minMaxMsgIDHadSendTime = msgInfo.MsgID;
                }
                else
                    if (msgInfo.MsgID > maxMsgIDWaitSendTime)
                {
                    maxMsgIDWaitSendTime = msgInfo.MsgID;
                }
            }
            // tm_msg keeps the send time in SendTime; WaitSendTime is set only while that time is
            // still ahead.
            DataTable tblMsg = ExecuteTable(@"select top 10 *,case when SendTime >= getdate() then SendTime else null end as WaitSendTime "
                + " from tm_msg where ((id > " + maxMsgIDWaitSendTime.ToString()
                + ") or SendTime < getdate() and id > " + minMaxMsgIDHadSendTime.ToString()
                + " ) order by id desc");

            // Only the ten highest matching IDs are added on each call, because the query orders
            // by id desc with top 10.
            foreach (DataRow row in tblMsg.Rows)
            {
                MessageInfo msgInfo = new MessageInfo();
                msgInfo.SendCount = 0;

                msgInfo.hadSendTime = row["WaitSendTime"] != System.DBNull.Value;
                if (existsExecuteSqlInTask)
                {
                    // The column is read only when the flag is set. Otherwise the field stays
                    // null, which SendMessage treats as no follow-up SQL.
                    msgInfo.ExecuteSqlWhenSend = TypeConvert.ToString(row["ExecuteSqlWhenSend"]);
                }
                msgInfo.MsgID = TypeConvert.ToLng(row["ID"]);
                msgInfo.Content = TypeConvert.ToString(row["Content"]);
                msgInfo.Phone = TypeConvert.ToString(row["Phone"]);
                listMessageWait.Enqueue(msgInfo);
            }

           
        }

        /// <summary>
        /// Runs until the queue is empty. Future-dated entries are dropped from the queue but stay
        /// in tm_msg. A failed entry goes to the back of the queue until its third failure:
        /// attempts 1 and 2 requeue it, and attempt 3 deletes its tm_msg row. Returns true when at
        /// least one SendMessage call returned true.
        /// </summary>
        public bool SendMessageFromWaitList()
        {
            bool sendSuccess = false;
            MessageInfo msgInfo = new MessageInfo();
            while(true)
            {
                try
                {
                    if(listMessageWait.Count == 0)
                    {
                        break;
                    }
                    msgInfo = listMessageWait.Dequeue();
                    // A message whose send time is still ahead stays in tm_msg for a later pass.
                    if (msgInfo.hadSendTime)
                    {
                        continue;
                    }
                    msgInfo.SendCount++;
                    if (SendMessage(msgInfo.MsgID, msgInfo.Phone, msgInfo.Content,msgInfo.ExecuteSqlWhenSend))
                    {
                        sendSuccess = true;
                    }
                    else
                    {
                        if(msgInfo.SendCount < 3)
                        {
                            listMessageWait.Enqueue(msgInfo);
                        }
                        else
                        {
                            DeleteMessage(msgInfo.MsgID);
                        }
                    }

                }
                catch
                {
                    throw;
                }
            }
            return sendSuccess;
        }

        /// <summary>
        /// 定时发送手机短信
        /// </summary>
        public bool SendMessage(long msgID, string phone, string content)
        {
            return this.SendMessage(msgID, phone, content, string.Empty);
        }
        /// <summary>
        /// Without a handler it returns false at once, so queued messages fail and after three
        /// tries are deleted by SendMessageFromWaitList.
        /// </summary>
        public bool SendMessage(long msgID, string phone, string content,string executeSqlWhenSend)
        {
            if (this.OnSendMessage != null)
            {
                try
                {
                    SendPhoneMessageEvents evt = new SendPhoneMessageEvents(phone, msgID, content);
                    OnSendMessage(this, evt);
                    if (evt.Success)
                    {
                        // On success the row is copied into the log with the success status and
                        // deleted from tm_msg in one batch. ExecuteSqlWhenSend is copied only when
                        // the flag says the column exists.
                        ExecuteNonQuery("insert into tm_MsgTask_Log([MsgID],[Phone],[Content],[CreateDate],[SendDate],[Status]"
                            +(existsExecuteSqlInTask?",ExecuteSqlWhenSend":"")+") "
                            + " select [ID],[Phone],[Content],[SendTime],getdate(),'成功' "
                            +(existsExecuteSqlInTask?",ExecuteSqlWhenSend": "") 
                            + " from tm_msg where ID = " + msgID.ToString()
                            + ";delete from tm_msg where ID = " + msgID.ToString());

                        // The follow-up SQL runs only after the log insert and delete have gone
                        // through.
                        if (!string.IsNullOrEmpty(executeSqlWhenSend))
                        {
                            ExecuteNonQuery(executeSqlWhenSend);
                        }

                        return true;
                    }

                    // A failed send to a number that does not pass IsMobilePhone is logged as
                    // failed and removed. Returning true stops SendMessageFromWaitList from
                    // retrying it.
                    if (!StringHelper.IsMobilePhone(phone.Trim()))
                    {
                        ExecuteNonQuery("insert into tm_MsgTask_Log([MsgID],[Phone],[Content],[CreateDate],[SendDate],[Status]) "
                            + " select [ID],[Phone],[Content],[SendTime],getdate(),'失败' from tm_msg where ID = " + msgID.ToString()
                            + ";delete from tm_msg where ID = " + msgID.ToString());
                        return true;
                    }

                    // When there is no follow-up SQL and the message already has a non-success log
                    // row, all of its log rows are marked failed before false is returned for a
                    // retry.
                    if (string.IsNullOrEmpty(executeSqlWhenSend)
                        && ExecuteScalar("select top 1 ID from tm_MsgTask_Log where MsgID = " + msgID.ToString() + " and Status <> '成功'") != null)
                    {
                        ExecuteNonQuery("update tm_msgtask_log set Status = '失败' where MsgID = " + msgID.ToString());
                    }
                    return false;
                }
                catch
                {
                    // If the handler or any SQL throws, the pending row is deleted before the
                    // exception propagates, so it is not retried.
                    ExecuteNonQuery("delete from tm_msg where ID = " + msgID.ToString());
                    throw;
                }
            }
            else
            {
                return false;
            }
        }

        public DataTable LoadMemberGroup()
        {
            // Returns the same distinct-group query as LoadPersonGroup.
            return ExecuteTable("select [group] from tm_msgtemplate_member group by [group]");
        }

        public int BatchCreateGroupMemberMessage(string memberName, string senddate, string msgText)
        {
            // Only the first template row with this MemberName is used. When there is none,
            // nothing is inserted and 0 is returned.
            DataTable tbl = ExecuteTable("select * from tm_MsgTemplate_Member where MemberName = '"
                + SqlEscape(memberName) + "'");
            if (tbl.Rows.Count == 0)
                return 0;
            DataRow row = tbl.Rows[0];
            // The template query runs here just to see its columns. In the single-column case it
            // runs again as the source of the insert below.
            DataTable tblmessage = ExecuteTable(TypeConvert.ToString(row["sql"]));
            // The text is escaped once up front. Values substituted later are escaped on their
            // own, so sendText goes into the insert without a second escape.
            msgText = msgText.Replace("'", "''");
            // With at most one column there is nothing to substitute, so one set-based insert
            // reads phonefieldname from the template query wrapped as derived table t. The method
            // then returns ExecuteNonQuery's result.
            if (tblmessage.Columns.Count <= 1)
            {
                System.Text.StringBuilder buff = new System.Text.StringBuilder();
                buff.Append("insert into tm_msg(Phone,Content,SendTime) select ").Append(TypeConvert.ToString(row["phonefieldname"]));
                buff.Append(",'" + msgText + "',");
                buff.Append(senddate.Length == 0 ? "getdate()" :
                    "'" + SqlEscape(senddate) + "'");
                buff.Append(" from (");
                buff.Append(TypeConvert.ToString(row["sql"]));
                buff.Append(") t");
                return ExecuteNonQuery(buff.ToString());
            }
            string phoneFldName = TypeConvert.ToString(row["phonefieldname"]);
            BeginTran();
            try
            {
                // With more columns, each row gets its own text with "[Column]" placeholders
                // filled. All inserts share one transaction, so a failure removes the whole batch.
                foreach (DataRow rowMessage in tblmessage.Rows)
                {
                    string sendText = msgText;
                    foreach (DataColumn col in tblmessage.Columns)
                    {
                        sendText = sendText.Replace("[" + col.ColumnName + "]"
                        , SqlEscape(TypeConvert.ToString(rowMessage[col])));
                    }
                    ExecuteNonQuery("insert into [tm_msg]([Phone],[Content],SendTime) values('"
                        + SqlEscape(TypeConvert.ToString(rowMessage[phoneFldName])) + "','" + sendText
                        + "'," + (senddate.Length == 0 ? "getdate()" :
                            "'" + SqlEscape(senddate) + "'") + ")");
                }
                CommitTran();
            }
            catch
            {
                RollbackTran();
                throw;
            }

            // Returns the number of rows the template query returned. No phone check or duplicate
            // check is made on this path.
            return tblmessage.Rows.Count;
        }
    }
}
