/*
 * Keeps the accounting calendar in SYS_MONTH_END and each subsidiary's closed period in
 * SYS_INFORMATION.USERMASTER, using SQL strings run through the BaseData helpers. GetPeriod maps a
 * date to a period. When no period matches, it calls CreatePeriod, which appends one year of
 * twelve monthly rows plus a year-00 marker row, and only for the year after the latest stored
 * END_DATE. AccountPeriod and UnaccountPeriod check the request against the stored closed period
 * and, for the VN subsidiary, against COM_OPTIONS rows. They then write the new USERMASTER value
 * and a log entry in one transaction, which is rolled back and the error rethrown on any failure.
 */
using System;
using System.Text;
using System.Data;

using TALVITOR.DBUtility;
using TALVITOR.Utility;

namespace TALVITOR.DAL.Sys
{
    public class MonthEnd : BaseData
    {
        /// <summary>
        /// Subsidiary that gets the extra COM_OPTIONS checks. It is matched case-insensitively, and
        /// its UPDATE statements use this constant rather than the caller's subId, so "vn" updates
        /// the row stored as 'VN'.
        /// </summary>
        private const string VietnamSubId = "VN";

        #region Init
        private void _Init()
        {
            this._conn = new CLConnection(PubConstant.ConnectionString, PubConstant.DBProvider);
        }
        #endregion

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil; null is returned unchanged.
        /// </summary>
        private static string SqlQuote(string value)
        {
            return null == value ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// 按日期取期间，如果没有符合的期间则先生成该年的期间
        /// </summary>
        public int GetPeriod(DateTime date)
        {
            string strSql;
            int period;

            //先直接取相应的月份期间
            strSql = "SELECT PERIOD FROM SYS_MONTH_END WHERE BEGIN_DATE <= " + GetDateFilterInSql(date.ToShortDateString())
                + " AND END_DATE >= " + GetDateFilterInSql(date.ToShortDateString());
            period = TypeConvert.ToInt(base.ExecuteScalar(strSql));
            // A result that converts to zero or less is treated as no period covering the date.
            if (period > 0)
            {
                return period;
            }

            //如果该日期还没有期间，则自动生成该年的所有期间
            this.CreatePeriod(date.Year);
            // The same query is re-run after CreatePeriod, which throws first if the latest stored
            // period is not from the year before date.Year.
            period = TypeConvert.ToInt(base.ExecuteScalar(strSql));
            if (period > 0)
            {
                return period;
            }

            // Reached only when the newly generated year still has no row whose range contains the
            // date.
            throw (new Exception("会计期间没有初始化或今天不在任何一个会计期间里"));
        }

        public void GetPeriodAccDate(int period, out DateTime startDate, out DateTime endDate)
        {
            DataTable dataTable;
            string strSql;

            strSql = "SELECT BEGIN_DATE, END_DATE FROM SYS_MONTH_END WHERE PERIOD = " + period.ToString();
            dataTable = base.ExecuteTable(strSql);

            // With no row for the period, the range falls back to the login date at midnight
            // through one month later minus one second.
            if (dataTable.Rows.Count == 0)
            {
                startDate = DateTime.Parse(LoginInformation.LoginDate.ToString("yyyy-MM-dd"));
                endDate = startDate.AddMonths(1).AddSeconds(-1);
            }
            else
            {
                startDate = TypeConvert.ToDate(dataTable.Rows[0]["BEGIN_DATE"]);
                endDate = TypeConvert.ToDate(dataTable.Rows[0]["END_DATE"]);
            }
        }

        public void GetPeriodAccDate(int period, out string startDateStr, out string endDateStr)
        {
            DateTime startDate, endDate;

            GetPeriodAccDate(period, out startDate, out endDate);

            // Formatting drops the time, so the fallback end of 2024-03-15 + 1 month - 1s prints
            // as 2024-04-14.
            startDateStr = startDate.ToString("yyyy-MM-dd");
            endDateStr = endDate.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// 装载某年中自然月期间
        /// </summary>
        public DataTable LoadPeriodMonthEnd(string subId, int year)
        {
            StringBuilder sbSql;

            sbSql = new StringBuilder();
            sbSql.Append("SELECT A.PERIOD, TO_CHAR(A.BEGIN_DATE, 'YYYY-MM-DD') AS BEGIN_DATE, TO_CHAR(A.END_DATE, 'YYYY-MM-DD') AS END_DATE FROM SYS_MONTH_END A");
            sbSql.Append(" WHERE A.SUBID = '" + SqlQuote(subId) + "'");
            // PERIOD LIKE '2024__' matches six-character periods of that year; the BEGIN_DATE
            // filter excludes the 202400 marker row, which has no dates.
            sbSql.Append(" AND A.BEGIN_DATE IS NOT NULL AND A.PERIOD LIKE '" + year.ToString() + "__' ORDER BY A.PERIOD");

            return base.ExecuteTable(sbSql.ToString());
        }

        public void ChangePeriodDate(int period, string startDate, string endDate)
        {
            // Dates must be yyyy-MM-dd strings for TO_DATE. The WHERE clause has no SUBID
            // condition, so every row with this PERIOD is changed.
            base.ExecuteNonQuery("UPDATE SYS_MONTH_END SET BEGIN_DATE = TO_DATE('" + SqlQuote(startDate) + "','YYYY-MM-DD'), END_DATE = TO_DATE('" + SqlQuote(endDate) + "','YYYY-MM-DD')"
                + " WHERE PERIOD = " + period.ToString());
        }

        public bool ExistPeriodOfYear(int year)
        {
            // MIN over no rows yields a single DBNull, so the result is true when any period from
            // year*100 upward exists, including periods of later years.
            object period = base.ExecuteScalar("SELECT MIN(PERIOD) FROM SYS_MONTH_END WHERE PERIOD >= " + year.ToString()+"00");
            return null != period && DBNull.Value != period;
        }

        /// <summary>
        /// 按年新建会计期间
        /// </summary>
        public void CreatePeriod(int year)
        {
            DataTable dt;
            DateTime begin, end = DateTime.MinValue;

            // Marker rows have NULL END_DATE and MAX ignores them, so this finds the last real
            // monthly row; ties return several rows and only the first is used.
            dt = base.ExecuteTable("SELECT PERIOD, END_DATE FROM SYS_MONTH_END WHERE END_DATE = (SELECT MAX(END_DATE) FROM SYS_MONTH_END)");

            // The first four characters of PERIOD give its year; for year 2024 the latest period
            // must be 2023xx, for example 202312.
            if (dt.Rows.Count > 0 && TypeConvert.ToInt(dt.Rows[0]["PERIOD"].ToString().Substring(0, 4)) != (year - 1))
            {
                throw (new Exception("报错:上一历史会计期间信息有误"));
            }

            // With an empty table, the calendar starts on 1 January of the requested year.
            if (0 == dt.Rows.Count)
            {
                begin = new DateTime(year, 1, 1);
            }
            else
            {
                // The day after the previous END_DATE, which holds a date only. For example,
                // 2023-12-31 gives 2024-01-01.
                begin = TypeConvert.ToDate(dt.Rows[0]["END_DATE"]).AddDays(1);
            }

            // The end is the next period's start minus one second; only its date part is stored,
            // so a start of 2024-01-01 gives 2024-01-31.
            end = begin.AddMonths(1).AddSeconds(-1);

            #region Begin Tran
            base.BeginTran();
            #endregion
            try
            {
                #region 自然月期间
                // i runs from 1 to 12 and writes PERIOD values yyyy01 through yyyy12. If the
                // previous year ended on 2023-12-25, period 202401 spans 2023-12-26 to 2024-01-25.
                for (int i = 1, y = year; i < 13; i++)
                {
                    base.ExecuteNonQuery("INSERT INTO SYS_MONTH_END(PERIOD, DESCRIPTION, BEGIN_DATE, END_DATE, IF_USE)"
                        + " VALUES(" + y.ToString() + i.ToString("00") + ", '月份', '" + begin.ToString("yyyy-MM-dd") + "' "
                        + ", '" + end.ToString("yyyy-MM-dd") + "', 'Y')");

                    // Each start is advanced from the previous start, not from the previous end,
                    // so ranges stay contiguous.
                    begin = begin.AddMonths(1);
                    end = begin.AddMonths(1).AddSeconds(-1);
                }
                #endregion

                // The year-00 row carries only a description; the ExecuteScalar null result means
                // no such row exists yet.
                if (null == this.ExecuteScalar("SELECT PERIOD FROM SYS_MONTH_END WHERE PERIOD = " + year.ToString() + "00"))
                {
                    base.ExecuteNonQuery("INSERT INTO SYS_MONTH_END(DESCRIPTION, PERIOD) VALUES('" + PubConstant.SysDBName + " 系统结束标记', " + year.ToString() + "00)");
                }

                base.CommitTran();
            }
            #region 错误处理，回滚并报告错误
            catch
            {
                // Rolls back the monthly rows already inserted, so a failed year leaves no partial
                // calendar.
                RollbackTran();
                throw;
            }
            #endregion
        }

        /// <summary>
        /// 会计期间结账
        /// </summary>
        public void AccountPeriod(string subId, int period)
        {
            int periodMax;
            int checkMode;
            string endPeriod;
            DataTable dtAccounts;

            // USERMASTER holds this subsidiary's last closed period.
            periodMax = TypeConvert.ToInt(ExecuteScalar("SELECT USERMASTER FROM SYS_INFORMATION WHERE SUBID = '" + SqlQuote(subId) + "'"));
            // A positive closed period must be period - 1 or, for January, period - 89. For 202405,
            // that means 202404; for 202501, 202412. Zero or no value skips the check.
            if (periodMax > 0 && periodMax != (period - 1) && periodMax != (period - 89))
            {
                throw (new Exception("当前结账期间是：" + periodMax.ToString() + "，请先结转上一期间！"));
            }

            if (subId.Equals(VietnamSubId, StringComparison.OrdinalIgnoreCase))
            {//越南版
                //检查期间中有没有还没有记帐的单据
                checkMode = PubConstant.GetAppSettingInteger("USERMASTER");
                // The USERMASTER app setting chooses both which STOP_MEMO state counts as unposted
                // and whether the message is labelled a notice or an error.
                if (0 != checkMode)
                {
                    dtAccounts = ExecuteTable("SELECT PATH FROM COM_OPTIONS WHERE MEMO = " + period.ToString() + " AND STOP_MEMO = 'N'");
                }
                else
                {
                    dtAccounts = ExecuteTable("SELECT PATH FROM COM_OPTIONS WHERE MEMO = " + period.ToString() + " AND STOP_MEMO IS NULL");
                }

                // Any matching document in the period blocks the close.
                if (dtAccounts.Rows.Count > 0)
                {
                    throw (new Exception((0 != checkMode ? "提示：" : "错误：") + "本期间还有没有记帐的单据，不能结账！"));
                }
            }

            endPeriod = period.ToString();

            #region 连接服务器
            this.BeginTran();
            #endregion
            try
            {
                if (false == subId.Equals(VietnamSubId, StringComparison.OrdinalIgnoreCase))
                {//不是越南
                    ExecuteNonQuery("UPDATE SYS_INFORMATION SET USERMASTER = " + endPeriod + " WHERE SUBID = '" + SqlQuote(subId) + "'");
                }
                else
                {//越南版
                    ExecuteNonQuery("UPDATE SYS_INFORMATION SET USERMASTER = " + endPeriod + " WHERE SUBID = '" + VietnamSubId + "'");
                }

                // The log entry is written in the same transaction, so it is kept only if the
                // update commits.
                InsertLog("期间结账", endPeriod, "结账期间：" + endPeriod + " 完成");

                this.CommitTran();
            }
            #region 错误处理，回滚并报告错误
            catch
            {
                this.RollbackTran();
                throw;
            }
            #endregion
        }

        /// <summary>
        /// 会计期间反结账
        /// </summary>
        public void UnaccountPeriod(string subId, int Period)
        {
            int periodMax;
            string endPeriod;

            periodMax = TypeConvert.ToInt(this.ExecuteScalar("SELECT USERMASTER FROM SYS_INFORMATION WHERE SUBID = '" + SqlQuote(subId) + "'"));
            // Only a request equal to the stored closed period is rejected; any other value,
            // earlier or later, is written as the new closed period.
            if (periodMax > 0 && periodMax == Period)
            {
                throw (new Exception("当前结账期间是：" + periodMax.ToString() + "，不需要反结账！"));
            }

            // For VN, a single COM_OPTIONS row with MEMO above the target period is enough to
            // block reopening; ROWNUM = 1 stops after the first row.
            if (subId.Equals(VietnamSubId, StringComparison.OrdinalIgnoreCase)
                && null != this.ExecuteScalar("SELECT PATH FROM COM_OPTIONS WHERE MEMO > " + Period.ToString() + " AND ROWNUM = 1"))
            {//越南版
                throw (new Exception((0 != PubConstant.GetAppSettingInteger("USERMASTER") ? "提示：" : "错误：") + "以后期间已有单据，不能反结账！"));
            }

            endPeriod = Period.ToString();

            #region 连接服务器
            this.BeginTran();
            #endregion
            try
            {
                if (true == subId.Equals(VietnamSubId, StringComparison.OrdinalIgnoreCase))
                {
                    ExecuteNonQuery("UPDATE SYS_INFORMATION SET USERMASTER = " + endPeriod + " WHERE SUBID = '" + VietnamSubId + "'");
                }
                else//本版
                {
                    ExecuteNonQuery("UPDATE SYS_INFORMATION SET USERMASTER = " + endPeriod + " WHERE SUBID = '" + SqlQuote(subId) + "'");
                }

                // The USERMASTER update and the log entry commit together or are both rolled back.
                InsertLog("期间反结账", endPeriod, "反结账期间：" + endPeriod + " 完成");

                this.CommitTran();
            }
            #region 错误处理，回滚并报告错误
            catch
            {
                this.RollbackTran();
                throw;
            }
            #endregion
        }
    }
}
