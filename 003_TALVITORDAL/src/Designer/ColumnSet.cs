/*
 * Reads and writes per-table column layouts stored as BDTableColumn rows keyed by TableCode,
 * ColumName and UserCode. An empty UserCode marks the default layout, and a UserCode starting with
 * '#' marks a named module layout. LoadColumnSettings fills a DataTable, merging a user's rows
 * over the defaults. BuildSelectSql turns that table into a SELECT template, and
 * SaveColumnSettings writes edits back in a transaction, sending Access connections to a
 * one-statement-at-a-time variant. Other members rebuild default rows from BDQuery or HRSetDict,
 * read BDKeywordRef reference definitions, and wrap the user-code methods with a '#' prefix for
 * modules.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data;
using TALVITOR.DBUtility;
using TALVITOR.Entity.Component;
using TALVITOR.Utility;


namespace TALVITOR.DAL.Designer
{
	/// <summary>
	/// Uses the connection (_conn), the query helpers and the transaction helpers inherited from
	/// BaseData; every SQL text literal goes through SqlText before it is embedded.
	/// </summary>
	public class ColumnSet : BaseData
    {
        /// <summary>
        /// Lists 21 target columns, and AppendInsertValues must emit its values in exactly this
        /// order. The trailing space lets one or more "SELECT values" parts, joined by UNION ALL,
        /// follow directly to form an INSERT ... SELECT.
        /// </summary>
        private const string SqlInsertColumnSetting = "INSERT INTO BDTableColumn(TableCode,ColumName,UserCode,RefModule,[Order],ColumCaption,DisableColumnSort,Visible,CanModify,Width,DataType,SortType,IsHide,DecLength,CanEmpty,ShowInNewRow,IsSortBy,FormulaSql,ExcludeAutoFlush,IsSum,IsFormula) ";
        /// <summary>
        /// Placeholders {0} to {12} are filled from GetUpdateArgs, which also passes a 14th value
        /// that this template does not use and string.Format ignores. UserCode='' limits the update
        /// to the default row, and the trailing CRLF lets many updates be joined into one batch.
        /// </summary>
        private const string SqlUpdateDefaultColumnSetting = "UPDATE BDTableColumn SET [Order]={0},ColumCaption='{1}',DisableColumnSort={2},Visible={3},CanModify={4},Width={5},DataType={6},SortType='{7}',ShowInNewRow={8},ExcludeAutoFlush={9},IsSum={10} WHERE TableCode='{11}' AND ColumName='{12}' AND UserCode=''\r\n";
        /// <summary>
        /// Matches the default template except that {13}, the escaped user code from GetUpdateArgs,
        /// picks that user's row.
        /// </summary>
        private const string SqlUpdateUserColumnSetting = "UPDATE BDTableColumn SET [Order]={0},ColumCaption='{1}',DisableColumnSort={2},Visible={3},CanModify={4},Width={5},DataType={6},SortType='{7}',ShowInNewRow={8},ExcludeAutoFlush={9},IsSum={10} WHERE TableCode='{11}' AND ColumName='{12}' AND UserCode='{13}'\r\n";

        /// <summary>
        /// 列设置(业务数据库)
        /// </summary>
        public ColumnSet()
        {
        }

        /// <summary>
        /// 列设置(使用指定的连接)
        /// </summary>
        /// <param name="connection">数据连接</param>
        public ColumnSet(CLConnection connection)
            : base(connection)
        {
        }

        #region 列设置

        /// <summary>
        /// Builds "SELECT cols FROM source {0} ORDER BY ...", where {0} is a slot for the caller's
        /// WHERE clause, and returns "" when no row is selected. A row takes part unless it is a
        /// formula or is neither visible nor a sort key. A tableName holding '[' is read as a base
        /// table plus bracketed join clauses, and a join is added only when a selected column's
        /// RefModule uses its alias. Example: "Orders o [LEFT JOIN Cust c ON o.Id=c.Id]" with
        /// RefModule "c.Name" and ColumName "CustName" gives "SELECT c.Name CustName FROM Orders o
        /// LEFT JOIN Cust c ON o.Id=c.Id {0} ".
        /// </summary>
        public string BuildSelectSql(string tableName, DataTable tblColsSetting, bool needDistinct)
        {
            StringBuilder sbSql = new StringBuilder();
            StringBuilder sbFrom = new StringBuilder();
            StringBuilder sbOrder = new StringBuilder();
            sbFrom.Append(" FROM ");

            // With join parts, tableCode is the text before the first space ("Orders" in the
            // example). It is used to skip columns of the base table and as the bare FROM when no
            // join parsing took place.
            string tableCode = string.Empty;
            tableName = tableName.Trim();
            bool hasJoinPart = tableName.IndexOf('[') >= 0;
            bool fromBuilt = false;
            if (hasJoinPart)
                tableCode = tableName.Substring(0, tableName.IndexOf(' '));
            else
                tableCode = tableName;

            Hashtable htColInfo = null;
            // Under Access the expression and alias are joined with " AS "; other providers join
            // them with a single space.
            bool useAsKeyWord = _conn.DBProvider == DBProviderEnum.Access;

            foreach (DataRow dr in tblColsSetting.Rows)
            {
                if (TypeConvert.ToBool(dr["IsFormula"])) continue;
                if (!TypeConvert.ToBool(dr["Visible"]) && !TypeConvert.ToBool(dr["IsSortBy"])) continue;

                if (sbSql.Length == 0)
                {
                    sbSql.Append("SELECT ");
                    if (needDistinct) sbSql.Append("DISTINCT ");
                }
                else
                    sbSql.Append(",");

                string fieldSql = dr["RefModule"].ToString();
                string colName = dr["ColumName"].ToString();
                string sortType = TypeConvert.ToString(dr["SortType"]);

                // A row with no RefModule, or a RefModule equal to its own name, is selected and
                // sorted by its plain column name and never triggers join handling.
                if (fieldSql.Length == 0 || fieldSql == colName)
                {
                    sbSql.Append(colName);
                    if (sortType.Length > 0)
                    {
                        sbOrder.Append(sbOrder.Length == 0 ? " ORDER BY " : ",");
                        sbOrder.Append(colName);
                        sbOrder.Append(" ");
                        sbOrder.Append(sortType);
                    }
                    continue;
                }

                sbSql.Append(fieldSql);
                sbSql.Append(useAsKeyWord ? " AS " : " ");
                sbSql.Append(colName);
                // Sorting uses the source expression, not the alias, so the ORDER BY does not
                // depend on alias support.
                if (sortType.Length > 0)
                {
                    sbOrder.Append(sbOrder.Length == 0 ? " ORDER BY " : ",");
                    sbOrder.Append(fieldSql);
                    sbOrder.Append(" ");
                    sbOrder.Append(sortType);
                }

                if (!hasJoinPart) continue;

                if (htColInfo == null)  // 需要关联其他表
                {
                    // Runs once, on the first expression column, and splits tableName into plain
                    // text and bracketed join clauses. Only a clause with a word before " JOIN "
                    // (index greater than 0, as in LEFT JOIN) is registered. It is stored under
                    // the lowercased last word of its table part, so "LEFT JOIN Cust c ON ..." is
                    // keyed "c". All non-bracketed text is kept in the FROM.
                    htColInfo = new Hashtable();
                    string tempsql = tableName;
                    int indexof_left = tempsql.IndexOf('[');
                    StringBuilder sbTable = new StringBuilder();
                    sbTable.Append(tempsql.Substring(0, indexof_left));
                    while (indexof_left != -1)
                    {
                        int indexof_right = tempsql.IndexOf(']');
                        string joinSql = tempsql.Substring(indexof_left + 1, indexof_right - indexof_left - 1);
                        int indexof_join = joinSql.IndexOf(" JOIN ", StringComparison.OrdinalIgnoreCase);
                        int indexof_on = joinSql.IndexOf(" ON ", StringComparison.OrdinalIgnoreCase);
                        if (indexof_join > 0)
                        {
                            indexof_join += 6;
                            string joinTable = joinSql.Substring(indexof_join, indexof_on - indexof_join).Trim();
                            int indexof_space = joinTable.IndexOf(' ');
                            if (indexof_space > 0)
                                joinTable = joinTable.Substring(indexof_space + 1);
                            htColInfo.Add(joinTable.ToLower(), joinSql);
                        }
                        tempsql = tempsql.Substring(indexof_right + 1);
                        indexof_left = tempsql.IndexOf('[');
                        if (indexof_left != -1)
                            sbTable.Append(tempsql.Substring(0, indexof_left));
                        else
                            sbTable.Append(tempsql);
                    }
                    sbFrom.Append(sbTable.ToString());
                    fromBuilt = true;
                }

                // An expression with no dot cannot be tied to a joined alias, so it adds no join.
                int indexof_dot = fieldSql.IndexOf('.');
                if (indexof_dot == -1) continue;

                string tbn = fieldSql.Substring(0, indexof_dot).ToLower();
                if (tbn.Equals(tableCode, StringComparison.OrdinalIgnoreCase)) continue;
                // Skips an alias already present as " c " in the FROM text, so a join that was
                // appended earlier (whose text contains "Cust c ON") is not added twice for a
                // second column such as c.Phone.
                if (sbFrom.ToString().IndexOf(string.Concat(" ", tbn, " "), StringComparison.OrdinalIgnoreCase) >= 0) continue;
                if (!htColInfo.Contains(tbn)) continue;

                sbFrom.Append(" ");
                sbFrom.Append(htColInfo[tbn].ToString());
            }

            // If every selected column is plain, the join parser never runs, and the FROM is the
            // bare tableCode without its alias or joins.
            if (!fromBuilt)
                sbFrom.Append(tableCode);

            if (sbSql.Length == 0) return "";

            return string.Concat(sbSql.ToString(), sbFrom.ToString(), " {0} ", sbOrder.ToString()); // {0}: 调用者填入的 WHERE 子句
        }

        /// <summary>
        /// Looks in BDTable rather than BDTableColumn and treats any non-null scalar as
        /// "registered".
        /// </summary>
        public bool ExistColumnSet(string tblCode)
        {
            object obj = ExecuteScalar("SELECT 1 FROM BDTable WHERE TableCode='" + SqlText(tblCode) + "'");
            return (obj != null);
        }

        /// <summary>
        /// Rebuilds the default layout for a query: it deletes BDTableColumn and
        /// BDTableColumn_Setting rows whose TableCode is the id text, then copies the BDQuery rows
        /// with that ID as visible, sortable, editable defaults (UserCode ''). SQL Server receives
        /// all three statements as one CRLF-separated batch. Access runs them one by one and uses
        /// True for two of the flags. Any other provider makes no change.
        /// </summary>
        public void CreateColumnFromQuery(int qryId)
        {
            StringBuilder sb = new StringBuilder();
            switch (_conn.DBProvider)
            {
                case DBProviderEnum.SqlServer:
                    sb.Append("DELETE FROM BDTableColumn WHERE TableCode='");
                    sb.Append(qryId.ToString());
                    sb.Append("'\r\n");
                    sb.Append("DELETE FROM BDTableColumn_Setting WHERE TableCode='");
                    sb.Append(qryId.ToString());
                    sb.Append("'\r\n");
                    sb.Append("INSERT INTO BDTableColumn(TableCode,ColumName,ColumCaption,Visible,DisableColumnSort,CanModify,ModuleName,UserCode, Row_ID, Def_ID, Noc_No, DataChange_Date, Change_User_ID, Update_User_ID) ");
                    sb.Append("Select Code as TableCode,AttrCode As ColumName,AttrCaption As ColumCaption,");
                    sb.Append("1 As Visible,1 As DisableColumnSort,1 As CanModify,");
                    sb.Append("TableCode As ModuleName,'' As UserCode,Null as Row_ID, '' as Def_ID, Null as Noc_No, null As DataChange_Date, '' As Change_User_ID, null As Update_User_ID");
                    sb.Append(" FROM BDQuery WHere ( ID='");
                    sb.Append(qryId.ToString());
                    sb.Append("')");
                    ExecuteNonQuery(sb.ToString());
                    break;
                case DBProviderEnum.Access:
                    ExecuteNonQuery("DELETE FROM BDTableColumn WHERE TableCode='" + qryId.ToString() + "'");
                    ExecuteNonQuery("DELETE FROM BDTableColumn_Setting WHERE TableCode='" + qryId.ToString() + "'");
                    sb.Append("INSERT INTO BDTableColumn(TableCode,ColumName,ColumCaption,Visible,DisableColumnSort,CanModify,ModuleName,UserCode, Row_ID, Def_ID, Noc_No, DataChange_Date, Change_User_ID, Update_User_ID) ");
                    sb.Append("Select Code as TableCode, AttrCode As ColumName,AttrCaption As ColumCaption,");
                    sb.Append(" 1 As Visible,True As DisableColumnSort,True As CanModify,");
                    sb.Append("TableCode As ModuleName,'' As UserCode,null As Row_ID, '' As Def_ID, null As Noc_No, null As DataChange_Date, '' As Change_User_ID, null As Update_User_ID");
                    sb.Append(" FROM BDQuery WHere ( ID='");
                    sb.Append(qryId.ToString());
                    sb.Append("')");
                    ExecuteTable(sb.ToString());
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Returns false when BDTableColumn has no rows for qryId, because there is nothing to
        /// compare. Otherwise it counts stored rows whose id is not among BDQuery ids for Query_id:
        /// for example, 5 stored rows of which 2 are gone from BDQuery gives 2, so the result is
        /// true.
        /// </summary>
        public bool CheckQueryColumnsIsChanged(int qryId)
        {
            int tempID = TypeConvert.ToInt(ExecuteScalar("SELECT Count(id) FROM BDTableColumn WHERE qryId='" + qryId.ToString() + "'"));

            if (tempID == 0) return false;

            string[] vx = new string[5];
            vx[0] = "SELECT Count(id) FROM BDTableColumn WHERE qryId='";
            vx[1] = qryId.ToString();
            vx[2] = "' And (id Not in (SELECT id FROM BDQuery WHERE Query_id='";
            vx[3] = qryId.ToString();
            vx[4] = "')) ";

            tempID = TypeConvert.ToInt(ExecuteScalar(string.Concat(vx)));

            return (tempID != 0);
        }

        /// <summary>
        /// Replaces a table's stored layout with defaults built from HRSetDict (FieldCode as column
        /// name, FieldName as caption). The delete and insert are sent as one CRLF-separated batch
        /// with 1 as the flag value, with no provider branch.
        /// </summary>
        public void CreateColumnFromHRSetDict(string tableCode)
        {
            string tableCodeSql = SqlText(tableCode);
            StringBuilder sb = new StringBuilder();

            sb.Append("DELETE FROM BDTableColumn WHERE TableCode='");
            sb.Append(tableCodeSql);
            sb.Append("'\r\n");
            sb.Append("DELETE FROM BDTableColumn_Setting WHERE TableCode='");
            sb.Append(tableCodeSql);
            sb.Append("'\r\n");
            sb.Append("INSERT INTO BDTableColumn(TableCode,ColumName,ColumCaption,Visible,DisableColumnSort,CanModify,ModuleName,UserCode) ");
            sb.Append("SELECT TableCode,FieldCode As ColumName,FieldName As ColumCaption,");
            sb.Append("1 As Visible,1 As DisableColumnSort,1 As CanModify,TableCode As ModuleName,'' As UserCode");
            sb.Append(string.Concat(" FROM HRSetDict WHERE TableCode='", tableCodeSql, "'"));

            ExecuteNonQuery(sb.ToString());
        }

        /// <summary>
        /// Removes only the rows whose UserCode matches exactly; an empty userCode matches the
        /// default rows, since defaults are stored with UserCode ''.
        /// </summary>
        public void ClearUserColumnSettings(string userCode, string tablecode)
        {
            string[] vx = new string[5];
            vx[0] = "DELETE FROM BDTableColumn WHERE TableCode='";
            vx[1] = SqlText(tablecode);
            vx[2] = "' AND UserCode='";
            vx[3] = SqlText(userCode);
            vx[4] = "'";
            ExecuteNonQuery(string.Concat(vx));
        }

        /// <summary>
        /// Replaces tblColsSetting with a new table ordered by [Order] and throws when no rows come
        /// back. Access is all-or-nothing: the user's rows if any exist, otherwise the defaults.
        /// Other providers merge by column: for defaults A, B, C and user rows A, B, the result
        /// holds the user's A and B plus the default C, so a default column the user never saved
        /// still shows.
        /// </summary>
        public void LoadColumnSettings(string userCode, string tablecode, ref DataTable tblColsSetting)
        {
            string tableCodeSql = SqlText(tablecode);
            string userCodeSql = SqlText(userCode);

            if (userCode.Length == 0)
            {
                tblColsSetting = ExecuteTable("SELECT * FROM BDTableColumn WHERE UserCode='' AND TableCode='" + tableCodeSql + "' ORDER BY [Order]");
            }
            else if (_conn.DBProvider == DBProviderEnum.Access)
            {
                if (ExecuteScalar("SELECT 1 FROM BDTableColumn WHERE TableCode='" + tableCodeSql + "' AND UserCode='" + userCodeSql + "'") == null)
                    tblColsSetting = ExecuteTable("SELECT * FROM BDTableColumn WHERE UserCode='' AND TableCode='" + tableCodeSql + "' ORDER BY [Order]");
                else
                    tblColsSetting = ExecuteTable("SELECT * FROM BDTableColumn WHERE TableCode='" + tableCodeSql + "' AND UserCode='" + userCodeSql + "' ORDER BY [Order]");
            }
            else
            {
                // The NOT IN subquery drops any default row whose ColumName the user already has,
                // so each column comes from one source only.
                string[] vx = new string[11];
                vx[0] = "SELECT * FROM BDTableColumn WHERE TableCode='";
                vx[1] = tableCodeSql;
                vx[2] = "' AND UserCode='";
                vx[3] = userCodeSql;
                vx[4] = "' UNION SELECT * FROM BDTableColumn WHERE UserCode='' AND ColumName NOT IN (SELECT ColumName FROM BDTableColumn WHERE TableCode='";
                vx[5] = tableCodeSql;
                vx[6] = "' AND UserCode='";
                vx[7] = userCodeSql;
                vx[8] = "') AND TableCode='";
                vx[9] = tableCodeSql;
                vx[10] = "' ORDER BY [Order]";
                tblColsSetting = ExecuteTable(string.Concat(vx));
            }

            if (tblColsSetting.Rows.Count == 0)
                throw new Exception("注册表为[" + tablecode + "]的列注册信息不存在！");

            // Sets the result's second column as the primary key, so later Rows.Find calls work,
            // and setting it throws if that column repeats among the loaded rows.
            tblColsSetting.PrimaryKey = new DataColumn[] { tblColsSetting.Columns[1] };
        }

        /// <summary>
        /// Saves edited rows, taking TableCode from the first row for every statement.
        /// changeDefaultSettings updates the default rows. clearAllUser deletes every non-empty
        /// UserCode except userCode, which includes '#' module rows. clearBeforeUpdate turns an
        /// update of existing user rows into delete-and-reinsert. Statements are collected first,
        /// then the default batch runs before the user batch inside one transaction, and any
        /// failure rolls back and rethrows.
        /// </summary>
        public void SaveColumnSettings(string userCode, DataTable tblColsSetting, bool changeDefaultSettings, bool clearBeforeUpdate, bool clearAllUser)
        {
            if (tblColsSetting.Rows.Count == 0)
                throw new Exception("列设置数据为空，无法保存！");

            if (_conn.DBProvider == DBProviderEnum.Access)
            {
                this.SaveColumnSettings_Access(userCode, tblColsSetting, changeDefaultSettings, clearBeforeUpdate, clearAllUser);
                return;
            }

            string tablecode = SqlText(tblColsSetting.Rows[0]["TableCode"]);
            string userCodeSql = SqlText(userCode);
            string updateUserSql = "";
            StringBuilder sbUser = new StringBuilder();
            StringBuilder sbDefault = new StringBuilder();
            bool isExist = false;

            if (clearAllUser)
            {
                string[] vx = new string[5];
                vx[0] = "DELETE FROM BDTableColumn WHERE TableCode='";
                vx[1] = tablecode;
                vx[2] = "' AND UserCode<>'' AND UserCode<>'";
                vx[3] = userCodeSql;
                vx[4] = "'\r\n";
                sbUser.Append(string.Concat(vx));
            }

            // The existence check decides the mode for all rows. If the user has any row, each row
            // is an UPDATE, and a row with no user match changes nothing. If the user has no rows,
            // one INSERT covers every row.
            if (userCode.Length > 0)
            {
                string[] vx = new string[5];
                vx[0] = "SELECT 1 FROM BDTableColumn WHERE TableCode='";
                vx[1] = tablecode;
                vx[2] = "' AND UserCode='";
                vx[3] = userCodeSql;
                vx[4] = "'";
                isExist = (null != ExecuteScalar(string.Concat(vx)));
                if (isExist && clearBeforeUpdate)
                {
                    string[] vx2 = new string[5];
                    vx2[0] = "DELETE FROM BDTableColumn WHERE TableCode='";
                    vx2[1] = tablecode;
                    vx2[2] = "' AND UserCode='";
                    vx2[3] = userCodeSql;
                    vx2[4] = "'\r\n";
                    sbUser.Append(string.Concat(vx2));
                    isExist = false;
                }

                if (isExist)
                    updateUserSql = SqlUpdateUserColumnSetting;
                else
                    sbUser.Append(SqlInsertColumnSetting);
            }

            int rowCount = 0;
            foreach (DataRow dr in tblColsSetting.Rows)
            {
                if (changeDefaultSettings)
                    sbDefault.Append(string.Format(SqlUpdateDefaultColumnSetting, GetUpdateArgs(dr, userCode)));

                if (userCode.Length > 0)
                {
                    if (isExist)
                    {
                        sbUser.Append(string.Format(updateUserSql, GetUpdateArgs(dr, userCode)));
                    }
                    else
                    {
                        // Chains rows into one INSERT: 3 rows give "INSERT ... SELECT 'T','A',...
                        // UNION ALL SELECT 'T','B',... UNION ALL SELECT 'T','C',...". rowCount
                        // counts every row, so only the first row has no separator.
                        if (rowCount > 0)
                            sbUser.Append(" UNION ALL ");
                        AppendInsertValues(sbUser, dr, tablecode, userCode);
                    }
                }
                rowCount++;
            }

            this.BeginTran();
            try
            {
                if (sbDefault.Length > 0)
                    ExecuteNonQuery(sbDefault.ToString());
                if (sbUser.Length > 0)
                    ExecuteNonQuery(sbUser.ToString());
                this.CommitTran();
            }
            catch
            {
                this.RollbackTran();
                throw;
            }
        }

        /// <summary>
        /// Does the same work as the batched path but runs each DELETE, UPDATE and single-row
        /// INSERT as its own command. Unlike the batched path, the existence check and deletes also
        /// run inside the transaction. The same tableCode-from-first-row rule and flag meanings
        /// apply.
        /// </summary>
        private void SaveColumnSettings_Access(string userCode, DataTable tblColsSetting, bool changeDefaultSettings, bool clearBeforeUpdate, bool clearAllUser)
        {
            string tablecode = SqlText(tblColsSetting.Rows[0]["TableCode"]);
            string userCodeSql = SqlText(userCode);
            string updateUserSql = string.Empty;
            string ins = string.Empty;
            StringBuilder sb = new StringBuilder();
            bool isExist = false;

            this.BeginTran();
            try
            {
                if (clearAllUser)
                {
                    string[] vx = new string[5];
                    vx[0] = "DELETE FROM BDTableColumn WHERE TableCode='";
                    vx[1] = tablecode;
                    vx[2] = "' AND UserCode<>'' AND UserCode<>'";
                    vx[3] = userCodeSql;
                    vx[4] = "'";
                    ExecuteNonQuery(string.Concat(vx));
                }

                if (userCode.Length > 0)
                {
                    string[] vx = new string[5];
                    vx[0] = "SELECT 1 FROM BDTableColumn WHERE TableCode='";
                    vx[1] = tablecode;
                    vx[2] = "' AND UserCode='";
                    vx[3] = userCodeSql;
                    vx[4] = "'";

                    isExist = (null != ExecuteScalar(string.Concat(vx)));
                    if (isExist)
                    {
                        if (clearBeforeUpdate)
                        {
                            string[] vx2 = new string[5];
                            vx2[0] = "DELETE FROM BDTableColumn WHERE TableCode='";
                            vx2[1] = tablecode;
                            vx2[2] = "' AND UserCode='";
                            vx2[3] = userCodeSql;
                            vx2[4] = "'";
                            ExecuteNonQuery(string.Concat(vx2));

                            isExist = false;
                        }
                    }

                    if (!isExist)
                        ins = SqlInsertColumnSetting;
                    else
                        updateUserSql = SqlUpdateUserColumnSetting;
                }

                foreach (DataRow dr in tblColsSetting.Rows)
                {
                    if (changeDefaultSettings)
                        ExecuteNonQuery(string.Format(SqlUpdateDefaultColumnSetting, GetUpdateArgs(dr, userCode)));

                    if (userCode.Length <= 0) continue;

                    if (isExist)
                    {
                        ExecuteNonQuery(string.Format(updateUserSql, GetUpdateArgs(dr, userCode)));
                        continue;
                    }

                    // Clears the builder before each row, so each command is "INSERT ... SELECT
                    // values" for exactly one row.
                    sb.Remove(0, sb.Length);
                    sb.Append(ins);
                    AppendInsertValues(sb, dr, tablecode, userCode);
                    ExecuteNonQuery(sb.ToString());
                }

                this.CommitTran();
            }
            catch
            {
                this.RollbackTran();
                throw;
            }

        }

        /// <summary>
        /// Returns 14 values in placeholder order {0} to {13}. Text is escaped by SqlText, numbers
        /// pass through TypeConvert.ToInt, and flags go through GetBooleanValueInSql. RefModule,
        /// IsHide, DecLength, CanEmpty, IsSortBy, FormulaSql and IsFormula are absent, so an update
        /// never changes them; only an insert writes them.
        /// </summary>
        private object[] GetUpdateArgs(DataRow dr, string userCode)
        {
            return new object[] {
                TypeConvert.ToInt(dr["Order"]),
                SqlText(dr["ColumCaption"]),
                GetBooleanValueInSql(TypeConvert.ToBool(dr["DisableColumnSort"])),
                GetBooleanValueInSql(TypeConvert.ToBool(dr["Visible"])),
                GetBooleanValueInSql(TypeConvert.ToBool(dr["CanModify"])),
                TypeConvert.ToInt(dr["Width"]),
                TypeConvert.ToInt(dr["DataType"]),
                SqlText(dr["SortType"]),
                GetBooleanValueInSql(TypeConvert.ToBool(dr["ShowInNewRow"])),
                GetBooleanValueInSql(TypeConvert.ToBool(dr["ExcludeAutoFlush"])),
                GetBooleanValueInSql(TypeConvert.ToBool(dr["IsSum"])),
                SqlText(dr["TableCode"]),
                SqlText(dr["ColumName"]),
                SqlText(userCode)
            };
        }

        /// <summary>
        /// Appends one column-list-free "SELECT v1,...,v21" that matches SqlInsertColumnSetting's
        /// order. tablecode is appended as given because callers pass it already escaped. Nothing
        /// is appended after the last value, so the caller adds UNION ALL or runs the statement.
        /// </summary>
        private void AppendInsertValues(StringBuilder sb, DataRow dr, string tablecode, string userCode)
        {
            sb.Append("SELECT '");
            sb.Append(tablecode);
            sb.Append("','");
            sb.Append(SqlText(dr["ColumName"]));
            sb.Append("','");
            sb.Append(SqlText(userCode));
            sb.Append("','");
            sb.Append(SqlText(dr["RefModule"]));
            sb.Append("',");
            sb.Append(TypeConvert.ToInt(dr["Order"]));
            sb.Append(",'");
            sb.Append(SqlText(dr["ColumCaption"]));
            sb.Append("',");
            sb.Append(GetBooleanValueInSql(TypeConvert.ToBool(dr["DisableColumnSort"])));
            sb.Append(",");
            sb.Append(GetBooleanValueInSql(TypeConvert.ToBool(dr["Visible"])));
            sb.Append(",");
            sb.Append(GetBooleanValueInSql(TypeConvert.ToBool(dr["CanModify"])));
            sb.Append(",");
            sb.Append(TypeConvert.ToInt(dr["Width"]));
            sb.Append(",");
            sb.Append(TypeConvert.ToInt(dr["DataType"]));
            sb.Append(",'");
            sb.Append(SqlText(dr["SortType"]));
            sb.Append("',");
            sb.Append(GetBooleanValueInSql(TypeConvert.ToBool(dr["IsHide"])));
            sb.Append(",");
            sb.Append(TypeConvert.ToInt(dr["DecLength"]));
            sb.Append(",");
            sb.Append(GetBooleanValueInSql(TypeConvert.ToBool(dr["CanEmpty"])));
            sb.Append(",");
            sb.Append(GetBooleanValueInSql(TypeConvert.ToBool(dr["ShowInNewRow"])));
            sb.Append(",");
            sb.Append(GetBooleanValueInSql(TypeConvert.ToBool(dr["IsSortBy"])));
            sb.Append(",'");
            sb.Append(SqlText(dr["FormulaSql"]));
            sb.Append("',");
            sb.Append(GetBooleanValueInSql(TypeConvert.ToBool(dr["ExcludeAutoFlush"])));
            sb.Append(",");
            sb.Append(GetBooleanValueInSql(TypeConvert.ToBool(dr["IsSum"])));        //是否合计
            sb.Append(",");
            sb.Append(GetBooleanValueInSql(TypeConvert.ToBool(dr["IsFormula"])));
        }
        
        /// <summary>
        /// 得到对应表活对应查询结果的参照表
        /// </summary>
        /// <param name="refCode"></param>
        /// <returns></returns>
        public DataTable GetRefTableInfo(string refCode)
        {
            // May return an empty table when no BDKeywordRef row has the code.
            return ExecuteTable(string.Concat("SELECT * FROM BDKeywordRef WHERE KeyRefCode='", SqlText(refCode), "'"));
        }

        public string GetRefTableFactName(string refCode)
        {
            // Reads TableName through a scalar query, so only the first matching row is used.
            return TypeConvert.ToString(ExecuteScalar(string.Concat("SELECT TableName FROM BDKeywordRef WHERE KeyRefCode='", SqlText(refCode), "'")));
        }

        public DataTable LoadRefTableParentData(string refCode)
        {
            // An empty filter makes the {Filter} token become a single space and adds no WHERE to
            // the built query.
            return this.LoadRefTableParentData(refCode, string.Empty);
        }

        public DataTable LoadRefTableParentData(string refCode, string filterSql)
        {
            // Keeps only definitions whose RefParentLinkCol is neither null nor empty, sorted by
            // LinkDepth, so the overload below uses the one with the lowest depth.
            DataTable tblDefTable = ExecuteTable(string.Concat("SELECT * FROM BDKeywordRef WHERE KeyRefCode='", SqlText(refCode), "' And COALESCE(RefParentLinkCol,'')<>'' ORDER BY  LinkDepth"));

            return LoadRefTableParentData(tblDefTable, filterSql); 
        }

        /// <summary>
        /// Uses only the first definition row and returns null when there is none. A non-empty
        /// RefLinkTableCode is used as ready SQL with an optional {Filter} token. Otherwise it
        /// builds "SELECT idField,captionField FROM TableCode [WHERE filter] ORDER BY idField".
        /// LinkType 1 sends the query to a new BaseData for DatabaseType.PubData instead of this
        /// instance's connection.
        /// </summary>
        public DataTable LoadRefTableParentData(DataTable tblDefTable, string filterSql)
        {
            if (tblDefTable.Rows.Count <= 0) return null;

            DataRow drr = tblDefTable.Rows[0];
            if (drr["RefLinkTableCode"].ToString() != "")
            {
                string nxtSql = drr["RefLinkTableCode"].ToString();
                // With filter "B=2", "SELECT * FROM T WHERE A=1 {Filter}" becomes "... WHERE A=1
                // AND B=2 ". If no " WHERE " appears anywhere in the text, the token becomes "
                // WHERE B=2 ".
                if (filterSql.Length > 0)
                    nxtSql = nxtSql.Replace("{Filter}", string.Concat(nxtSql.IndexOf(" WHERE ", StringComparison.OrdinalIgnoreCase) != -1 ? " AND " : " WHERE ", filterSql, " "));
                else
                    nxtSql = nxtSql.Replace("{Filter}", " ");

                if (TypeConvert.ToInt(drr["LinkType"]) == 1)
                {
                    BaseData bd = new BaseData(DatabaseType.PubData);
                    return bd.ExecuteTable(nxtSql);
                }
                return ExecuteTable(nxtSql);
            }

            // Without an id field name no query can be built, so the caller receives null here as
            // well.
            if (drr["RefCaptionFieldIDName"].ToString() == "") return null;

            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT ");
            sb.Append(drr["RefCaptionFieldIDName"].ToString());
            sb.Append(",");
            sb.Append(drr["RefCaptionFieldName"].ToString());
            sb.Append(" FROM ");
            sb.Append(drr["TableCode"].ToString());
            // filterSql is appended as is and must already be a valid condition.
            if (filterSql.Length > 0)
            {
                sb.Append(" WHERE ");
                sb.Append(filterSql);
            }
            sb.Append(" ORDER BY ");
            sb.Append(drr["RefCaptionFieldIDName"].ToString());

            if (TypeConvert.ToInt(drr["LinkType"]) == 1)
            {
                BaseData bd = new BaseData(DatabaseType.PubData);
                return bd.ExecuteTable(sb.ToString());
            }

            return ExecuteTable(sb.ToString());
        }

        #endregion

        #region 业务管理
        /// <summary>
        /// Returns the default layout's label first, then each distinct '#'-prefixed UserCode for
        /// the table with its '#' removed, for example "#Sales" becomes "Sales". The reader is read
        /// inside an explicitly opened connection. The finally block closes the reader, and closes
        /// the connection only when Open returned true, leaving an already open connection as it
        /// was.
        /// </summary>
        public List<string> LoadModuleList(string tblCode)
        {
            List<string> lst = new List<string>();
            lst.Add("默认");

            System.Data.Common.DbDataReader drr = null;
            bool opened = _conn.Open();
            try
            {
                drr = this.ExecuteReader("SELECT DISTINCT UserCode FROM BDTableColumn WHERE TableCode='" + SqlText(tblCode) + "' AND UserCode LIKE '#%'");
                while (drr.Read())
                {
                    lst.Add(TypeConvert.ToString(drr["UserCode"]).Substring(1));
                }
            }
            finally
            {
                if (drr != null) drr.Close();
                if (opened) _conn.Close();
            }
            return lst;
        }

        public void UpdateModule(string moduleName, DataTable tblColSetting)
        {
            // Stores a module as the user code "#moduleName", without touching defaults or
            // clearing rows, so a module follows the same insert-or-update rule as a user.
            SaveColumnSettings(string.Concat("#", moduleName), tblColSetting, false, false, false);
        }

        public void DeleteModule(string tblCode, string moduleName)
        {
            // Uses the same "#moduleName" code as UpdateModule, so only that module's rows are
            // removed.
            ExecuteNonQuery("DELETE FROM BDTableColumn WHERE TableCode='" + SqlText(tblCode) + "' AND UserCode='" + SqlText(string.Concat("#", moduleName)) + "'");
        }

        public void LoadModuleColumnSettings(string moduleName, string tblCode, ref DataTable tblColSetting)
        {
            // Loads a module like a user, so outside Access its rows are merged over the defaults.
            LoadColumnSettings(string.Concat("#", moduleName), tblCode, ref tblColSetting);
        }
        #endregion

        /// <summary>
        /// Converts any value to text and doubles each single quote ("it's" becomes "it''s") so the
        /// text fits inside a quoted SQL literal; a null conversion result becomes an empty string.
        /// </summary>
        private static string SqlText(object value)
        {
            string text = TypeConvert.ToString(value);
            return text == null ? string.Empty : text.Replace("'", "''");
        }

    } //  ENDOF CLASS
}
