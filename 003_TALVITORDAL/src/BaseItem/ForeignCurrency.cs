/*
 * Data access for the foreign currency table "syscurrency": it saves grid edits and keeps a log of
 * rate adjustments for each exchange. UpdateRow writes the changed rows of the first table in
 * dataSet and records them in the operation log. When a row's key changes, it moves the new
 * strexchange value into the related tables in the same transaction. The adjust-log methods build
 * SQL from PkgCurrency fragments around a quote-doubled exchange name. AddAdjustLog,
 * ModifyAdjustLog and the two-argument DeleteAdjustLog each run inside BeginTran/CommitTran, roll
 * back and rethrow on failure, and then refresh the stored rate through UpdateForeignCurrencyRate.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Data.OracleClient;
using TALVITOR.Entity;
using TALVITOR.DAL.Common;
using TALVITOR.DBUtility;
using TALVITOR.Utility;

namespace TALVITOR.DAL.BaseItem
{
    public class ForeignCurrency : CommonBaseItem
    {
        /// <summary>
        /// Adapter over PkgCurrency.SELECT_ADJUST_LOG_TABLE, created in _Init; the null check there
        /// keeps a repeated _Init call from replacing it.
        /// </summary>
        private DbDataAdapter dalLog;

        /// <summary>
        /// 构造函数(外币档案表syscurrency)
        /// </summary>
        public ForeignCurrency()
            : base("syscurrency")
        {
            _Init();
        }

        private void _Init()
        {
            // EXISTS clause that relies on aliases a and b and on i_userid from the query it is
            // embedded in. A row passes only if a syscurrency row matches a.strcurrencycode by
            // code, b by exchange and deleteflag, and the user holds a SysCurrency grant for that
            // exchange. The grant's strvalue2 must be '-1' for one-dimension grants
            // (istwodimension=0) or the currency code otherwise.
            _dataGrantFilterSql= @"exists(
                select 1 from syscurrency s2 where s2.strcode = a.strcurrencycode
                and s2.strExchange = b.strexchange and s2.deleteflag=b.deleteflag
                and   exists(select 1 from v_BaseItemDataGrant where seluserid=i_userid 
                      and UPPER(strtable)=UPPER('SysCurrency') and strValue1=s2.strExchange 
                      and strvalue2 = case when istwodimension=0 then '-1' else s2.strcode end))";
            if (dalLog == null)
            {
                dalLog= CreateDataAdapter(PkgCurrency.SELECT_ADJUST_LOG_TABLE, string.Empty, true);
            }
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a '...' literal, for example a'b
        /// becomes a''b; null is returned as null, which string concatenation treats as empty.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        
        #region Methods
        
        public override void UpdateRow()
        {
            // GetChanges returns null when nothing changed, so the method returns before opening a
            // transaction.
            DataTable tblchange = dataSet.Tables[0].GetChanges();
            if (tblchange == null || tblchange.Rows.Count == 0) return;
            BeginTran();

            try
            {
                //BaseItemOPLog
                InsertBaseItemOPLog(tblchange);

                // The rename SQL is built from the detached change copy; it runs after
                // UpdateDataSet inside the same transaction, so a failure in either rolls back
                // both.
                string sql = BuildUpdateChangeCodeSQL(tblchange);
                this.UpdateDataSet();
                // The string is empty when no modified row changed its key, so no extra statement
                // is sent.
                if (sql.Length > 0)
                    this.ExecuteNonQuery(sql);
                this.CommitTran();
            }
            catch
            {
                this.RollbackTran();
                throw;
            }
        }

        /// <summary>
        /// Only Modified rows whose primary key text differs from its original are used; Added and
        /// Deleted rows are skipped. For each such row, five UPDATE statements are appended, one
        /// per line. Each one replaces RELATIVE_BASEITEM_FIELD = old strexchange with the new value
        /// in _tableName, syscurrencylog, the relative table, the adjust-log table and the filter
        /// table.
        /// </summary>
        private string BuildUpdateChangeCodeSQL(DataTable tblchange)
        {
            if (tblchange == null) return string.Empty;
            StringBuilder sbSQL = new StringBuilder();

            foreach (DataRow row in tblchange.Rows)
            {
                if (row.RowState == DataRowState.Modified)
                {
                    //Currency code is changed
                    if (row[_primarykey].ToString() != row[_primarykey, DataRowVersion.Original].ToString())
                    {
                        string newValue = EscapeSql(row[EntityCurrency.SYSCURRENCY_STREXCHANGE].ToString());
                        string oldValue = EscapeSql(row[EntityCurrency.SYSCURRENCY_STREXCHANGE, DataRowVersion.Original].ToString());
                        // Closes the new-value literal and opens the old one, so each statement
                        // reads "... = 'new' where field='old'".
                        string whereSql = @"' where " + EntityCurrency.RELATIVE_BASEITEM_FIELD + "='";

                        sbSQL.AppendLine(@"update " + _tableName +
                            @" set " + EntityCurrency.RELATIVE_BASEITEM_FIELD + " = '" + newValue +
                            whereSql + oldValue + "'");
                        sbSQL.AppendLine(@"update syscurrencylog set " + EntityCurrency.RELATIVE_BASEITEM_FIELD + " = '" + newValue +
                            whereSql + oldValue + "'");

                        //Modified Relative Tables
                        sbSQL.AppendLine(@"update " + PkgCurrency.RELATIVE_TABLE +
                            @" set " + EntityCurrency.RELATIVE_BASEITEM_FIELD + " = '" + newValue +
                            whereSql + oldValue + "'");
                        sbSQL.AppendLine(@"update " + PkgCurrency.RELATIVE_ADJUSTLOG_TABLE +
                            @" set " + EntityCurrency.RELATIVE_BASEITEM_FIELD + " = '" + newValue +
                            whereSql + oldValue + "'");
                        sbSQL.AppendLine(@"update " + PkgCurrency.TABLE_FILTER +
                            @" set " + EntityCurrency.RELATIVE_BASEITEM_FIELD + " = '" + newValue +
                            whereSql + oldValue + "'");
                    }
                }
            }
            return sbSQL.ToString();
        }
        #endregion
        #region Currency Adjust Log

        /// <summary>
        /// Load Foreign Currency Adjust log of specific exchange.
        /// </summary>
        /// <param name="exchName">Exchange Name.</param>
        /// <returns>Foreign Currency Adjust log.</returns>
        public DataTable LoadAdjustLogs(string exchName)
        {
            // The closing quote is appended after the exchange name, so the PkgCurrency fragment
            // must end inside an open string literal; the same pattern holds in the delete,
            // last-date and rate queries.
            return this.ExecuteTable(PkgCurrency.SELECT_ADJUST_LOGS + EscapeSql(exchName)+@"'");
        }

        /// <summary>
        /// Delete foreign currency adjust logs.
        /// </summary>
        /// <param name="exchName">Exchange name.</param>
        public void DeleteAdjustLogs(string exchName)
        {
            this.ExecuteNonQuery(PkgCurrency.DELETE_ADJUST_LOGS + EscapeSql(exchName) + @"'");
        }

        /// <summary>
        /// Get the recent log's Stop Date.
        /// </summary>
        /// <param name="exchName">exchange name.</param>
        /// <returns>Stop date. date is yyyy/MM/dd.</returns>
        public string GetLastAdjustDate(string exchName)
        {
            return TypeConvert.ToDateString(this.ExecuteScalar(PkgCurrency.SELECT_LAST + EscapeSql(exchName) + @"'"));
        }

        /// <summary>
        /// Add Adjust Log.
        /// </summary>
        /// <param name="exchName">Exchange Name.</param>
        /// <param name="startDate">adjust period start date.</param>
        /// <param name="rate">new rate.</param>
        /// <returns>if Adjust Overlapping then return Found ID else return 0.</returns>
        public int AddAdjustLog(string exchName, DateTime startDate, decimal rate)
        {
            int adjustLogID = 0;
            // An empty string from GetLastAdjustDate is treated below as "no earlier log": the
            // date check and the previous-log update are both skipped.
            string lastStopDate = GetLastAdjustDate(exchName);
            //Exist Step 1
            if (lastStopDate.Length > 0 && startDate <= DateTime.Parse(lastStopDate)) throw new Exception("The input start date is after the '" + lastStopDate + PkgCurrency.MSG_EXIST_S1);
            string getStartDate = startDate.ToString(PkgCurrency.FORMAT_DATE);

            BeginTran();
            try
            {
                // One scalar query receives the exchange, the start date, MAX_DATA_MONTH as the
                // end and the formatted rate. Its result, converted to int, is the returned log
                // id, and only a value above 0 triggers the updates below.
                adjustLogID = TypeConvert.ToInt(this.ExecuteScalar(PkgCurrency.SELECT_OVERLAP + EscapeSql(exchName) +
                    PkgCurrency.SQL_EXCHANGE_END + GetDateFilterInSql(getStartDate) +
                    PkgCurrency.SQL_SEPARATOR + GetDateFilterInSql(PkgCurrency.MAX_DATA_MONTH) +
                    PkgCurrency.SQL_SEPARATOR + rate.ToString(PkgCurrency.FORMAT_RATE) + PkgCurrency.SELECT_OVERLAP_END));

                if (adjustLogID > 0)
                {
                    if (lastStopDate.Length > 0)
                    {
                        //Update Previous log's Stop date to the day before input start date
                        this.ExecuteNonQuery(PkgCurrency.UPDATE_PREVIOUS_LOG +
                            GetDateFilterInSql(startDate.AddSeconds(-1).ToString(PkgCurrency.FORMAT_DATETIME)) +
                            PkgCurrency.WHERE_EXCHANGE + EscapeSql(exchName) + PkgCurrency.WHERE_LAST_STOP + GetDateFilterInSql(lastStopDate));
                    }

                    // The new rate is passed directly, so UpdateForeignCurrencyRate does not read
                    // it back from the log.
                    this.UpdateForeignCurrencyRate(exchName, rate);
                }

                this.CommitTran();
            }
            catch
            {
                this.RollbackTran();
                throw;
            }

            return adjustLogID;
        }                                                               

        /// <summary>
        /// Modify Adjust Log.
        /// </summary>
        /// <param name="exchName">Exchange Name.</param>
        /// <param name="oldId">log id.</param>
        /// <param name="startDate">adjust period start date.</param>
        /// <param name="rate">new rate.</param>
        public void ModifyAdjustLog(string exchName, int oldId, DateTime startDate, decimal rate)
        {
            // Holds the id of a neighbouring log found below; it is separate from the oldId
            // parameter, which names the log being edited.
            int oldID;
            BeginTran();
            try
            {
                //Update old log
                this.ExecuteNonQuery(PkgCurrency.UPDATE_ADJUSTLOG +
                    GetDateFilterInSql(startDate.ToString(PkgCurrency.FORMAT_DATE)) +
                    PkgCurrency.SET_ADJUSTRATE + rate.ToString(PkgCurrency.FORMAT_RATE) +
                    PkgCurrency.SET_ID + oldId.ToString());

                // If another log of this exchange is found, its stop date is set one second before
                // the new start; the PkgCurrency fragments decide which log that is.
                oldID = TypeConvert.ToInt(this.ExecuteScalar(PkgCurrency.SELECT_OVERLAP_OLD + EscapeSql(exchName) + PkgCurrency.SET_OLDLOG_STARTDATE + oldId.ToString()));
                if (oldID > 0)
                {
                    this.ExecuteNonQuery(PkgCurrency.UPDATE_PREVIOUS_LOG +
                        GetDateFilterInSql(startDate.AddSeconds(-1).ToString(PkgCurrency.FORMAT_DATETIME)) +
                        PkgCurrency.SET_ID + oldID.ToString());
                }

                // No rate is passed, so the current rate is read back from the adjust log after
                // the edit.
                this.UpdateForeignCurrencyRate(exchName);
                this.CommitTran();
            }
            catch
            {
                this.RollbackTran();
                throw;
            }
        }

        /// <summary>
        /// Delete foreign currency adjust log
        /// </summary>
        /// <param name="exchName">exchange name.</param>
        /// <param name="id">log id.</param>
        public void DeleteAdjustLog(string exchName,int id)
        {
            // Any non-null result for this exchange and id refuses the delete with an exception;
            // the check happens before the transaction, so nothing is removed.
            if(this.ExecuteScalar(PkgCurrency.SELECT_LAST_ID + EscapeSql(exchName) + PkgCurrency.SELECT_LAST_ID_ID+
                id.ToString())!=null)
            {
                throw new Exception("Latest data is not deleted.");
            }
            this.BeginTran();
            try
            {
                this.ExecuteNonQuery(PkgCurrency.DELETE_ADJUST_LOG+id.ToString());
                // The rate is recomputed from the remaining logs inside the same transaction as
                // the delete.
                this.UpdateForeignCurrencyRate(exchName);
                this.CommitTran();
            }
            catch
            {
                this.RollbackTran();
                throw;
            }
        }

        /// <summary>
        /// Update Currency Rate of the exchange.
        /// </summary>
        /// <param name="exchName">exchange name.</param>
        public void UpdateForeignCurrencyRate(string exchName)
        {
            // A rate of 0 tells the overload to look the rate up instead of using a given value.
            this.UpdateForeignCurrencyRate(exchName, 0);
        }

        /// <summary>
        /// Update Currency Rate of the exchange.
        /// </summary>
        /// <param name="exchName">exchange name.</param>
        /// <param name="rate">new rate; 0 reads the rate from the adjust log.</param>
        public void UpdateForeignCurrencyRate(string exchName, decimal rate)
        {
            // Only exactly 0 triggers the lookup; a negative rate skips both the lookup and the
            // update.
            if (rate == 0)
            {
                //Check the rate
                rate = TypeConvert.ToDecimal(this.ExecuteScalar(PkgCurrency.SELECT_SYSRATE + EscapeSql(exchName) +
                    PkgCurrency.WHERE_ADJUST_LON));
            }

            //Update Foreign Currency
            if (rate > 0)
            {
                // When the given or looked-up rate is not above 0, the stored currency rate is
                // left unchanged.
                this.ExecuteNonQuery(PkgCurrency.UPDATE_SYSRATE + rate.ToString(PkgCurrency.FORMAT_RATE) + PkgCurrency.WHERE_EXCHANGE + EscapeSql(exchName) + @"'");
            }
        }

        /// <summary>
        /// Load Foreign Currency Adjust log of specific Log id.
        /// </summary>
        /// <param name="id">log id</param>
        /// <returns></returns>
        public DataTable LoadAdjustLog(int id)
        {
            // The id is numeric, so it is appended without quotes.
            return this.ExecuteTable(PkgCurrency.SELECT_ADJUST_LOG + id.ToString());
        }

        /// <summary>
        /// Delete foreign currency adjust log
        /// </summary>
        /// <param name="id">log id.</param>
        public void DeleteAdjustLog(int id)
        {
            // Unlike the two-argument overload, this one does no latest-log check, opens no
            // transaction and does not refresh the currency rate.
            this.ExecuteNonQuery(PkgCurrency.DELETE_ADJUST_LOG+id.ToString());
        }

        #endregion
    }
}
