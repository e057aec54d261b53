/*
 * Gives the updater access to its Access (Jet OLE DB) database: it reads and writes the upgrade
 * version kept in SettingTable and runs single statements or whole scripts. Each call builds a
 * fresh connection from the string set in the constructor and closes it in a finally block, so
 * calls share no connection or transaction. GetMaxUpdateId and UpdateDBVersion go through
 * ExecuteScalar and ExecuteNonQuery. ExecuteSql splits a script on GO lines and runs every piece
 * on one connection, acting on BEGIN, COMMIT and ROLLBACK markers.
 */
using System;
using System.Data.OleDb;
using System.Text.RegularExpressions;

namespace TALVITOR.Updater
{
    public class DBHelper
    {
        /// <summary>
        /// Set once by the constructor and read by every method that opens a connection.
        /// </summary>
        string ConnectionString = "";

        public DBHelper()
        {
            // The password is decrypted here, so a bad Base64 ciphertext or key makes the
            // constructor throw before any query runs.
            ConnectionString = "Provider=Microsoft.jet.oledb.4.0;Data Source=|DataDirectory|ValriTix.mdb;Jet OLEDB:Database Password=" + StringHelper.GetOriginText("ENCRYPTED_PASSWORD_PLACEHOLDER", "KEY_PLACEHOLDER") + ";";
        }

        /// <summary>
        /// 返回当前数据表中记录的数据库的升级版本号
        /// </summary>
        /// <returns></returns>
        public int GetMaxUpdateId()
        {
            // Max over an empty table comes back as DBNull, not null, so both checks below are
            // needed; either case reports version 0.
            object obj = this.ExecuteScalar("Select Max(UpdateId) from SettingTable");
            if (obj == null)
                return 0;
            else if (obj == DBNull.Value)
                return 0;
            else
                return int.Parse(obj.ToString());
        }
        /// <summary>
        /// 更新数据库的升级版本数据。
        /// 当一个升级脚本成功执行之后更新到相应的版本号。
        /// </summary>
        /// <param name="updateid"></param>
        public void UpdateDBVersion(int updateid)
        {
            // There is no WHERE clause, so every row gets the same value. For example,
            // UpdateDBVersion(5) makes the next GetMaxUpdateId return 5.
            this.ExecuteNonQuery("Update SettingTable Set UpdateId = " + updateid.ToString());
        }

        /// <summary>
        /// 执行一个查询并返回第一行第一列的值
        /// </summary>
        /// <param name="sqlString"></param>
        /// <returns></returns>
        public object ExecuteScalar(string sqlString)
        {
            object obj;
            OleDbConnection conn;
            conn = new OleDbConnection(ConnectionString);
            // If Open or ExecuteScalar throws, the finally block still disposes the connection and
            // the exception reaches the caller, so the return below runs only after success.
            try
            {
                OleDbCommand cmd = new OleDbCommand(sqlString, conn);
                conn.Open();
                obj = cmd.ExecuteScalar();
            }
            finally
            {
                conn.Close();
                conn.Dispose();
            }
            return obj;
        }
        /// <summary>
        /// 执行一个sql语句并返回影响行数
        /// </summary>
        /// <param name="sqlString"></param>
        /// <returns></returns>
        public int ExecuteNonQuery(string sqlString)
        {
            int result = -1;
            OleDbConnection conn;
            conn = new OleDbConnection(ConnectionString);
            try
            {
                OleDbCommand cmd = new OleDbCommand(sqlString, conn);
                conn.Open();
                // This is the affected-row count reported by the provider. It replaces the -1,
                // which can't be returned because a failure throws instead.
                result = cmd.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
                conn.Dispose();
            }
            return result;
        }

        /// <summary>
        /// 执行批量的SQL语句,可以有BEGIN COMMIT ROLLBACK
        /// </summary>
        /// <remarks>
        /// 执行过程中抛出异常即回滚
        /// </remarks>
        /// <param name="sqlString">执行的sql语句,多条要用GO分割</param>
        /// <param name="throwException">执行过程中出错是否抛出异常，并回滚</param>
        public void ExecuteSql(string sqlString, bool throwException)
        {
            // An empty script returns without opening a connection.
            if (sqlString.Length == 0)
                return;
            // Multiline lets ^ and $ match at each line, so only a line holding GO alone, with
            // optional whitespace, splits the script, and the match is case-sensitive. For
            // "A\nGO\nB" the trimmed pieces are "A" and "B".
            Regex r = new Regex(@"^\s*GO\s*$", RegexOptions.Multiline);
            OleDbConnection conn = null;
            OleDbTransaction tran = null;
            // Stays true until the first non-empty statement, which alone decides whether the
            // connection is opened at once.
            bool IsExistsUse = true;
            try
            {
                foreach (string statement in r.Split(sqlString))
                {
                    string trimStatement = statement.Trim();
                    if (trimStatement.Length > 0)
                    {
                        if (IsExistsUse)// 说明连接还没打开
                        {
                            IsExistsUse = false;
                            // The check is case-sensitive on lowercase "use ". A first statement
                            // not starting with it opens the connection here; otherwise the branch
                            // below opens it before switching database.
                            if (trimStatement.Length < "use ".Length || trimStatement.Substring(0, "use ".Length) != "use ")
                            {
                                conn = new OleDbConnection(ConnectionString);
                                conn.Open();
                            }
                        }
                        // For "use Sales", ChangeDatabase receives "Sales".
                        if (trimStatement.Length > "use ".Length && trimStatement.Substring(0, "use ".Length) == "use ")
                        {
                            if (conn == null)
                            {
                                conn = new OleDbConnection(ConnectionString);
                                conn.Open();
                                conn.ChangeDatabase(trimStatement.Substring("use ".Length).Trim());// 设置数据库
                            }
                            else
                                conn.ChangeDatabase(trimStatement.Substring("use ".Length).Trim());// 设置数据库
                        }
                        else if (trimStatement.Equals("BEGIN", StringComparison.OrdinalIgnoreCase))
                            tran = conn.BeginTransaction();
                        else if (trimStatement.Equals("COMMIT", StringComparison.OrdinalIgnoreCase))
                        {
                            // Clearing tran makes later statements run without a transaction and
                            // keeps the outer catch from rolling back one that is already
                            // finished.
                            tran.Commit();
                            tran = null;
                        }
                        else if (trimStatement.Equals("ROLLBACK", StringComparison.OrdinalIgnoreCase))
                        {
                            tran.Rollback();
                            tran = null;
                        }
                        else
                        {
                            OleDbCommand cmd = new OleDbCommand(trimStatement, conn);
                            cmd.CommandTimeout = 600;	// 600秒超时
                            // Statements after BEGIN and before COMMIT or ROLLBACK run inside that
                            // transaction.
                            if (tran != null)
                                cmd.Transaction = tran;
                            try
                            {
                                cmd.ExecuteNonQuery();
                            }
                            catch
                            {
                                // When throwException is false, a failing statement is skipped,
                                // the rest of the batch still runs, and any open transaction stays
                                // open.
                                if (throwException)	// 需要抛出异常，那么直接扔出去
                                    throw;
                            }
                        }
                    }
                }
            }
            catch
            {
                // This catch also handles failures outside the per-statement catch, such as
                // opening the connection or a COMMIT with no BEGIN, whatever throwException says.
                if (tran != null)	// 异常发生，回滚事务
                    tran.Rollback();
                throw;	// 重新抛出异常
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                    conn = null;
                }
            }
        }
    }
}
