/*
 * Keeps one TBPUBLOGIN row for each login of a user to a subsystem, and uses those rows for
 * licence counting, heartbeat refreshes and cleanup. RegisterSub either reuses an entry from the
 * same machine or marks the user's entries from other machines with an exception state, then
 * checks the licence limit and inserts a row. RefreshRegistedSubs updates the row's D_LOGIN time,
 * and LoadActiveTasks reports how long ago each row was refreshed. UnRegisterUser, StopTaskbyUser
 * and DoExceptionTask delete rows. The _doing flag is set while RegisterSub or UnRegisterUser
 * runs, and RefreshRegistedSubs reads it.
 */
using System;
using System.Text;
using System.Data;
using TALVITOR.DBUtility;
using TALVITOR.Utility;

namespace TALVITOR.DAL.User
{
    /// <summary>
    /// 注册用户
    /// </summary>
    public class RegisterUser : BaseData
    {
        /// <summary>
        /// 活跃缓冲数
        /// </summary>
        private Int32 _ActiveSubCount;
        /// <summary>
        /// 正在注册用户
        /// </summary>
        private bool _doing = false;

        private void _Init()
        {
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSql(string value)
        {
            // Doubles single quotes so a value is safe inside a quoted SQL literal; null stays
            // null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 注册用户
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="subId">子系统ID</param>
        /// <param name="accCode">账套ID</param>
        /// <param name="machine">计算机名称</param>
        /// <param name="licenseCount">最大在线数</param>
        /// <param name="registedIndex">在线索引,第一个索引=1</param>
        public void RegisterSub(Int32 userId, String subId, String accCode, String machine, Int32 licenseCount, ref Int32 registedIndex)
        {
            bool connected = false;
            // The connection is closed in finally only when this call's Open returned true, so a
            // connection the caller already opened stays open.
            connected = _conn.Open();
            _doing = true;
            try
            {
                bool doInsert = true;

                // Looks for an existing login of this user to this subsystem; its machine name
                // decides which branch follows.
                object o = ExecuteScalar("SELECT c_machine FROM TBPUBLOGIN WHERE C_LOGINID=" + userId
                                       + " AND C_SUBSYSID='" + EscapeSql(subId) + "'");
                if (o != null)
                {
                    if (o.ToString().Equals(machine, StringComparison.OrdinalIgnoreCase))
                    {
                        //如果已经登陆,就保持原下标
                        if (registedIndex == 0)
                        {
                            // Reuses the stored index. This keeps the original index when the
                            // caller's index starts at zero.
                            registedIndex = TypeConvert.ToInt(ExecuteScalar("SELECT C_REGISTED FROM TBPUBLOGIN WHERE C_LOGINID=" + userId
                                        + " AND C_SUBSYSID='" + EscapeSql(subId) + "' AND c_machine='" + EscapeSql(machine) + "'"));  
                        }
                        
                        // Same machine as before: no licence check and no increment of the active
                        // count below.
                        doInsert = false;
                    }
                    else
                    {
                        // Another machine holds the login: every row of this user gets a negated
                        // login ID (e.g. 42 becomes -42) and the exception-over state, which
                        // DoExceptionTask later deletes. No updated row raises an error.
                        int nRet = ExecuteNonQuery("UPDATE TBPUBLOGIN SET C_LOGINID=" + userId + " * -1"
                                                + ",C_STATE=" + (int)TALVITOR.Entity.RegisterState.RegisterExceptionOver
                                                + " WHERE C_LOGINID=" + userId);
                        if (nRet <= 0)
                        {
                            throw new Exception("Execute command failed!");
                        }
                    }
                }
                if (doInsert)
                {
	                // Only rows in state 1 count against the licence, e.g. with licenseCount 5 and
	                // five such rows the login is refused.
	                int curCount = TypeConvert.ToInt(ExecuteScalar("SELECT count(*) FROM TBPUBLOGIN WHERE C_SUBSYSID='"
	                                                 + EscapeSql(subId) + "' AND C_STATE = 1"));
		            if (curCount >= licenseCount)
		            {
		                throw new Exception("系统可用服务数已达到最大限值，不能继续登录!");
			        }

                    // A new login with no index given starts at 1, because index 0 means none.
                    if (registedIndex == 0)
                        registedIndex = 1;
                }

                StringBuilder sb = new StringBuilder();
                sb.Append("INSERT INTO TBPUBLOGIN ("
                          + " C_LOGINID,C_SUBSYSID,");
                // The account column and its value are both added only when
                // LoginInformation.AccountCode is non-empty, so the column list and value list
                // stay in step; the value comes from accCode.
                if (LoginInformation.AccountCode.Length > 0)
                {
                    sb.Append(" C_ACCOUNTCODE,");
                }
                sb.Append(" C_MACHINE,D_LOGIN,C_REGISTED)");
                sb.Append(" VALUES (" + userId + ",'" + EscapeSql(subId) + "'");
                if (LoginInformation.AccountCode.Length > 0)
                {
                    sb.Append(",'" + EscapeSql(accCode) + "'");
                }
                sb.Append(",'" + EscapeSql(machine) + "',sysdate," + registedIndex + ")");
                ExecuteNonQuery(sb.ToString());

                if (doInsert)
                {
                    // Counts only logins that passed the licence check.
                    _ActiveSubCount++;
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                // Cleared in finally so a failed registration does not leave RefreshRegistedSubs
                // reporting success.
                _doing = false;
                if (connected)
                {
                    _conn.Close();
                }
            }
        }

        /// <summary>
        /// 注销用户
        /// </summary>
        public void UnRegisterUser(Int32 userId, Int32 registedIndex)
        {
            _doing = true;
            try
            {
                // An index of 0 or less removes every login row of the user; a positive index
                // removes only that entry.
                ExecuteNonQuery("DELETE FROM TBPUBLOGIN WHERE C_LOGINID=" + userId
                                + (registedIndex > 0 ? " AND c_registed=" + registedIndex : ""));
                // Reset to zero whichever rows were deleted.
                _ActiveSubCount = 0;
            }
            catch
            {
                throw;
            }
            finally
            {
                _doing = false;
            }            
        }

        /// <summary>
        /// 检查用户是否有登录的
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="machine"></param>
        /// <returns></returns>
        public bool CheckUserHadLogined(Int32 userId, string machine)
        {
            // A non-null result means this user has an active login row from this machine.
            return ExecuteScalar("SELECT c_loginid,c_machine,c_registed FROM TBPUBLOGIN WHERE C_LOGINID=" + userId
                                + " AND c_machine='" + EscapeSql(machine) + "'"
                                + " AND c_state=" + (int)TALVITOR.Entity.RegisterState.RegisterSucceedActive) != null;
        }

        /// <summary>
        /// 刷新登录用户( 超时或失败数组，下标从1开始 )
        /// </summary>
        public bool RefreshRegistedSubs(Int32 userId, Int32 registedIndex)
        {
            // Refreshes the heartbeat time of one entry; the update runs even when the result is
            // then taken from _doing.
            int count = ExecuteNonQuery("UPDATE TBPUBLOGIN SET D_LOGIN=sysdate WHERE C_LOGINID=" + userId
                                        + " AND c_registed=" + registedIndex);
            // While a registration or unregistration is running, success is reported even if no
            // row matched.
            if (_doing)
            {
                return true;
            }
            if (count != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 读取时间超时的任务
        /// </summary>
        /// <returns></returns>
        public DataTable LoadActiveTasks()
        {
            // E_INTERVAL is the time since the last refresh, computed in the database from
            // SYSDATE.
            return ExecuteTable("SELECT C_LOGINID, C_MACHINE, C_SUBSYSID, D_LOGIN,"
                                + (LoginInformation.AccountCode.Length > 0 ? " C_ACCOUNTCODE, " : "")
                                + " SYSDATE - D_LOGIN AS E_INTERVAL FROM TBPUBLOGIN");
        }

        /// <summary>
        /// 结束用户所有任务
        /// </summary>
        /// <param name="userId"></param>
        public void StopTaskbyUser(Int32 userId)
        {
            ExecuteNonQuery("DELETE FROM TBPUBLOGIN WHERE C_LOGINID=" + userId);
        }

        /// <summary>
        /// 删除上次正常结束的记录
        /// </summary>
        public void DoExceptionTask()
        {
            // Removes rows marked by RegisterSub when a login moved to another machine.
            ExecuteNonQuery("DELETE FROM TBPUBLOGIN WHERE C_STATE=" + (int)TALVITOR.Entity.RegisterState.RegisterExceptionOver);
        }
    }
}
