/*
 * Reads and updates the ACCOUNT registry table in the system database named by
 * PubConstant.SysDBName, and runs stored procedures inside each account's own database. Methods
 * that act on one account first call GetAccountDBName to turn the account code into database
 * names. They then build SQL text from those names and other values, using QuoteValue for string
 * literals and QuoteName for database identifiers. ClearAccountData and CarryOverData wrap their
 * procedure call in BeginTran and CommitTran, with RollbackTran on error. The repair, init and
 * carry-over paths stamp GENDATE in ACCOUNT for the affected database once the procedure has run.
 */
using System;
using System.Data;
using TALVITOR.Utility;
using TALVITOR.DBUtility;

namespace TALVITOR.DAL.Sys
{
    /// <summary>
    /// 账套数据库操作
    /// </summary>
    public class Account : BaseData
    {
        /// <summary>
        /// 转义SQL字符串常量中的单引号。
        /// </summary>
        private static string QuoteValue(string value)
        {
            // Doubles each single quote so the value can sit inside quotes in SQL text, so O'Neil
            // becomes O''Neil. A null value stays null, and concatenation then adds nothing in its
            // place.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 将数据库名包装为SQL标识符。
        /// </summary>
        private static string QuoteName(string name)
        {
            // Wraps the name in brackets and doubles any closing bracket, so a]b becomes [a]]b]. A
            // null or empty name is returned as it is, without brackets.
            return string.IsNullOrEmpty(name) ? name : "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// 加载账套列表。
        /// </summary>
        public DataTable LoadAccountList(bool includeStopAccount)
        {
            // When includeStopAccount is false, only rows with STOP_FLAG=0 are returned. The alias
            // columns repeat the code, the name and the database name under extra names, next to
            // all of the table's columns.
            return ExecuteTable("SELECT *,ACCT_CODE AS cacccode,ACCT_NAME AS caccname,DB_NAME AS cdbname FROM "+PubConstant.SysDBName+".dbo.ACCOUNT " + (includeStopAccount ? string.Empty : "WHERE STOP_FLAG=0") + " ORDER BY ACCT_CODE");
        }

        /// <summary>
        /// 获得账套的空账套
        /// </summary>
        /// <returns></returns>
        public string GetDefaultAccountCode()
        {
            // Stopped accounts are included, and ORDER BY ACCT_CODE puts the lowest code first for
            // the scalar read.
            return TypeConvert.ToString(ExecuteScalar("SELECT ACCT_CODE FROM "+PubConstant.SysDBName+".dbo.ACCOUNT  ORDER BY ACCT_CODE"));
        }

        /// <summary>
        /// 获得账套名
        /// 目前只用在子公司查询明细中，执行前有判断账套存在。
        /// </summary>
        /// <param name="accCode"></param>
        /// <returns></returns>
        public string GetAccountName(string accCode)
        {
            // For a code with no row, the result is whatever TypeConvert.ToString makes of the
            // empty scalar result.
            return TypeConvert.ToString(ExecuteScalar(@"SELECT ACCT_NAME 
				FROM "+PubConstant.SysDBName+@".dbo.ACCOUNT 
				WHERE ACCT_CODE = '" + QuoteValue(accCode) + "'"));
        }

        /// <summary>
        /// 获得指定账套所在的数据库名。
        /// 在切换账套时，系统需要调用本方法将“系统当前所使用的账套数据库”切换为指定的“数据库”（依<paramref name="accCode"/>进行定位）。
        /// </summary>
        /// <param name="accCode">账套编码。</param>
        /// <remarks>即使服务器主机端参数中定义了ChangeMidDataDBName=1时，本函数仍返回账户的MID_DB_NAME。调用者需要自行判断是否要将CommandLoader参数切换为“中间数据库名”。</remarks>
        public void GetAccountDBName(string accCode,ref string opDBName,ref string middleDBName,ref string cardDBName)
        {
            DataTable table = ExecuteTable("SELECT DB_NAME,MID_DB_NAME,CARD_DB_NAME FROM "+PubConstant.SysDBName+".dbo.ACCOUNT WHERE ACCT_CODE ='" + QuoteValue(accCode) + "'");
            // When no row matches, the three ref arguments keep the values the caller passed in.
            // Callers in this class set them to string.Empty beforehand.
            if (table.Rows.Count == 0)
            {
                return;
            }
            DataRow rec = table.Rows[0];
            // ToString turns a DBNull column into an empty string.
            opDBName = rec["DB_NAME"].ToString();
            middleDBName = rec["MID_DB_NAME"].ToString();
            cardDBName = rec["CARD_DB_NAME"].ToString();
        }

        /// <summary>
        /// 如果现有账套则返回真，否则返回假。
        /// </summary>
        public bool ExistsAccount()
        {
            // Any row at all counts, whether the account is stopped or not.
            return null != ExecuteScalar("SELECT TOP 1 ACCT_CODE FROM "+PubConstant.SysDBName+".dbo.ACCOUNT  ORDER BY ACCT_CODE");
        }

#region
        /// <summary>
        /// 如果账套列表里已存在此“账套数据库名”则返回真，否则返回假
        /// </summary>
        /// <param name="dbName">账套数据库名</param>
        /// <returns></returns>
        public bool ExistsDBName(string dbName)
        {
            // Matching is on DB_NAME, not on the code. A null scalar result means no account uses
            // that database.
            return null != ExecuteScalar("SELECT ACCT_CODE FROM "+PubConstant.SysDBName+".dbo.ACCOUNT  WHERE DB_NAME= '" + QuoteValue(dbName) + "'");
        }

        /// <summary>
        /// 加载停用账套列表
        /// </summary>
        public DataTable LoadStopAccounts()
        {
            // The stopped-only counterpart of LoadAccounts, with the same alias columns and order.
            return ExecuteTable("SELECT *,ACCT_CODE AS cacccode,ACCT_NAME AS caccname,DB_NAME AS cdbname FROM "+PubConstant.SysDBName+".dbo.ACCOUNT  WHERE STOP_FLAG=1 ORDER BY ACCT_CODE");
        }
#endregion
        /// <summary>
        /// 加载账套列表。
        /// </summary>
        /// <param name="IncludestopFlag">True：表示包含停用账套</param>
        public DataTable LoadAccounts(bool IncludestopFlag)
        {
            // Uses the same query text as LoadAccountList, so both lists have the same columns and
            // order.
            if (IncludestopFlag)
                return ExecuteTable("SELECT *,ACCT_CODE AS cacccode,ACCT_NAME AS caccname,DB_NAME AS cdbname FROM "+PubConstant.SysDBName+".dbo.ACCOUNT  ORDER BY ACCT_CODE");
            else
                return ExecuteTable("SELECT *,ACCT_CODE AS cacccode,ACCT_NAME AS caccname,DB_NAME AS cdbname FROM "+PubConstant.SysDBName+".dbo.ACCOUNT  WHERE STOP_FLAG=0  ORDER BY ACCT_CODE");
        }

        /// <summary>
        /// 删除账套
        /// </summary>
        /// <remarks>
        /// 数据库的删除工作是由CreateDB.dbo.AccountControl存储过程完成的
        /// </remarks>
        /// <param name="accountCode">账套编码</param>
        public void DeleteAccountItem(string accountCode)
        {
            // 删除ACCOUNT表记录
            ExecuteNonQuery("DELETE FROM "+PubConstant.SysDBName+".dbo.ACCOUNT WHERE ACCT_CODE = '" + QuoteValue(accountCode) + "'");
            // 删除相关的跨账套临时查询表记录
            ExecuteNonQuery("DELETE FROM " + PubConstant.SysDBName + ".dbo.QUERYDIMSET  WHERE ACCT_CODE ='" + QuoteValue(accountCode) + "'");
        }

        /// <summary>
        /// 设置账套状态
        /// </summary>
        /// <param name="accountCode"></param>
        /// <param name="stopFlag"></param>
        public void SetAccountStatus(string accountCode, bool stopFlag)
        {
            // A stopped account is marked by STOP_FLAG=1, the flag that the list methods filter
            // on.
            ExecuteNonQuery("UPDATE "+PubConstant.SysDBName+".dbo.ACCOUNT SET STOP_FLAG=" +
                            (stopFlag ? "1" : "0") +
                            " WHERE ACCT_CODE = '" + QuoteValue(accountCode) + "'");
        }

        /// <summary>
        /// 清除账套数据
        /// </summary>
        /// <param name="accountCode"></param>
        public void ClearAccountData(string accountCode)
        {
            string dbName, middleDBName, cardDBName;
            // Empty strings are the names left in place if the account code is not found.
            dbName = middleDBName = cardDBName = string.Empty;

            GetAccountDBName(accountCode, ref dbName, ref middleDBName, ref cardDBName);
            // The transaction opens only after the name lookup, so the lookup runs outside it.
            BeginTran();
            try
            {
                //清除账套所有历史数据
                ExecuteNonQuery("EXEC " + QuoteName(dbName) + ".dbo.usp_RepairGAIA 'CF'");
                CommitTran();
            }
            catch
            {
                // On any failure the transaction is rolled back and the original exception is
                // rethrown to the caller.
                RollbackTran();
                throw;
            }
        }

        /// <summary>
        /// 重建账套
        /// </summary>
        /// <param name="accountCode"></param>
        public void RepairAccount(string accountCode)
        {
            // An empty code hands over to the overload that uses the current operation database. A
            // null code throws at Length.
            if (accountCode.Length == 0)
            {
                RepairAccount();
                return;
            }
            string dbName, middleDBName, cardDBName;
            dbName = middleDBName = cardDBName = string.Empty;

            // The code is resolved to its database name, and only DB_NAME is used below.
            GetAccountDBName(accountCode, ref dbName, ref middleDBName, ref cardDBName);
            try
            {
                //重建账套
                ExecuteNonQuery("EXEC " + QuoteName(dbName) + ".dbo.usp_RepairGAIA");
                // GENDATE is matched by database name rather than by account code, so every
                // ACCOUNT row that points at this database is stamped.
                ExecuteNonQuery("UPDATE " + PubConstant.SysDBName + ".dbo.ACCOUNT  SET GENDATE =GETDATE() WHERE DB_NAME ='" + QuoteValue(dbName) + "'");
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 重建账套
        /// </summary>
        public void RepairAccount()
        {
            // The operation database name from PubConstant serves both as the database to repair
            // and as the DB_NAME key for the GENDATE update.
            string accountCode = PubConstant.GetDBName(DatabaseType.OperationDB);
            string dbName = accountCode;

            try
            {
                //重建账套
                ExecuteNonQuery("EXEC " + QuoteName(dbName) + ".dbo.usp_RepairGAIA");
                ExecuteNonQuery("UPDATE " + PubConstant.SysDBName + ".dbo.ACCOUNT  SET GENDATE =GETDATE() WHERE DB_NAME ='" + QuoteValue(accountCode) + "'");
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 初始化账套数据
        /// </summary>
        /// <param name="accountCode"></param>
        /// <param name="Year"></param>
        /// <param name="ClearOpData"></param>
        /// <param name="ReBuildAccountLog"></param>
        public void InitAccountData(string accountCode, int Year, bool ClearOpData, bool ReBuildAccountLog)
        {
            string dbName, middleDBName, cardDBName;
            dbName = middleDBName = cardDBName = string.Empty;
            GetAccountDBName(accountCode, ref dbName, ref middleDBName, ref cardDBName);

            // The procedure receives 'IA', Year, a fixed 1, and the two flags as 1 or 0. Unlike
            // ClearAccountData, this runs without a transaction, so a failed GENDATE update does
            // not undo the procedure's work.
            try
            {
                //初始化上账日期
                ExecuteNonQuery(@"EXEC " + QuoteName(dbName) + @".dbo.usp_RepairGAIA 'IA', "
                         + Year + ",1,"
                         + (ClearOpData ? "1" : "0") + ","
                         + (ReBuildAccountLog ? "1" : "0"));
                ExecuteNonQuery("UPDATE " + PubConstant.SysDBName + ".dbo.ACCOUNT  SET GENDATE =GETDATE() WHERE DB_NAME ='" + QuoteValue(dbName) + "'");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 会计月结
        /// </summary>
        /// <param name="Year"></param>
        /// <param name="endDate"></param>
        /// <param name="user"></param>
        public void CarryOverData(string accountCode, int Year, string endDate, string user, bool ReBuildAccountLog)
        {
            string dbName, middleDBName, cardDBName;
            dbName = middleDBName = cardDBName = string.Empty;
            GetAccountDBName(accountCode, ref dbName, ref middleDBName, ref cardDBName);
            // The transaction starts after the name lookup, so the parameter read and the
            // procedure both run inside it.
            BeginTran();
            try
            {
                //会计月结
                if (endDate.Length == 0)
                {
                    // With no end date given, the CurtailSJ value is read from the account
                    // database's parameter table.
                    object v = ExecuteScalar("SELECT VALUE FROM " + QuoteName(dbName) + ".dbo.USRGAIAPARAM  WHERE GRP_CODE='Audit' AND ITEM_CODE='CurtailSJ'");
                    // If that value does not convert to a date, the fallback is one second before
                    // the first of January of Year, the last second of the previous year. The
                    // result is passed on as text.
                    endDate = TypeConvert.ToDate(v, new DateTime(Year,1,1).AddSeconds(-1)).ToString();
                }
                // The end date and the user are quoted as literals and the rebuild flag becomes 1
                // or 0. 60000 goes to the overload's second parameter.
                ExecuteNonQuery("EXEC " + QuoteName(dbName) + ".dbo.usp_Audit '" + QuoteValue(endDate) + "','" + QuoteValue(user) + "'," + (ReBuildAccountLog ? "1" : "0"),60000);

                CommitTran();
            }
            catch
            {
                RollbackTran();
                throw;
            }
            // This runs only after a successful commit and outside the transaction, so a failed
            // carry-over leaves GENDATE unchanged.
            ExecuteNonQuery("UPDATE " + PubConstant.SysDBName + ".dbo.ACCOUNT  SET GENDATE =GETDATE() WHERE DB_NAME ='" + QuoteValue(dbName) + "'");
        }
        /// <summary>
        /// 创建账套
        /// </summary>
        /// <param name="accountCode"></param>
        /// <param name="accountName"></param>
        public void CreateAccount(string accountCode, string accountName, string serverDbName, string middleDBName, string cardDBName, string oaDBName, bool hasPOS)
        {
            // Mode 'C' registers the ledger set. The fixed 0 and the server time fill the two
            // fields after the OA database name, and hasPOS becomes 1 or 0. EXEC takes no function
            // call as an argument, so the server time is read first and passed as a literal.
            ExecuteNonQuery(@"EXEC "+PubConstant.SysDBName+@".dbo.AccountControl 'C',"
                                + "'" + QuoteValue(accountCode) + "',"
                                + "'" + QuoteValue(accountName) + "',"
                                + "'" + QuoteValue(serverDbName) + "',"
                                + "'" + QuoteValue(middleDBName) + "',"
                                + "'" + QuoteValue(cardDBName) + "',"
                                + "'" + QuoteValue(oaDBName)+ "',"
                                + "0,"
                                + (hasPOS ? "1" : "0") + ",'" + QuoteValue(ServerTime) + "'");
        }
        /// <summary>
        /// 复制账套数据
        /// </summary>
        /// <param name="PathDB"></param>
        /// <param name="ExistFile"></param>
        public void CreateAccount(string sourceDBName, string targetDBName, string PathDB,bool ExistFile)
        {
            string filePath;
            // The target database name doubles as the name handed to SQLDBManager.
            filePath = targetDBName;
            // A non-empty Version in the target's parameter table means nothing is attached or
            // created.
            string version = TypeConvert.ToString(ExecuteScalar("SELECT VALUE FROM " + QuoteName(filePath) + ".dbo.USRGAIAPARAM  WHERE GRP_CODE ='system' AND ITEM_CODE ='Version'"));
            // The manager is built on this object's own connection, _conn.
            SQLDBManager dbmanager = new SQLDBManager(this._conn);
            if (version.Length == 0)
            {
                // ExistFile chooses between attaching existing files from PathDB and creating the
                // database and copying data from sourceDBName.
                if (ExistFile)
                {
                    //从备份文件创建
                    dbmanager.AttachDatabase(filePath, PathDB);
                }
                else
                {
                    //从标准版账套创建
                    dbmanager.CreateAndCopyDataDb(filePath, PathDB, sourceDBName);
                }
            }
        }
    }
}
