/*
 * Builds and runs the SQL that a reference (lookup) form uses to list and find base items. The
 * settings row for a reference code comes from hfloginform, or from hrsetting when the code starts
 * with "Hr". The constructor first fetches the data-grant filters for non-admin users.
 * InitRefTablePara then loads the settings row, the parent rows, the column settings, a select
 * template with a {0} slot for the where clause, and a keyword filter template.
 * CreateSearchSQLString and LoadBaseItemData combine these pieces into list queries.
 * ReferenceBaseItemByValue looks up a typed value through stored procedures on SQL Server, or
 * through hand-built queries on Access.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text;
using TALVITOR.DBUtility;
using TALVITOR.Utility;
using TALVITOR.DAL.Designer;
using TALVITOR.DAL.Sys;

namespace TALVITOR.DAL.BaseItem
{
    /// <summary>
    /// 代碼檔名稱: ReferenceBaseItem.cs
    /// 代碼檔說明: 基礎資料查詢表達時會採用本class (可以格式化欄位)
    /// </summary>
    public class ReferenceBaseItem : BaseData
    {
        /// <summary>
        /// 取得或設定 ReferenceForm 的 設定 DataTable
        /// </summary>
        private ColumnSet _dalColumnSet = null;
        private DataTable _tblColsSetting = null;
        public DataTable TblColsSetting
        {
            get { return _tblColsSetting; }
        }
        /// <summary>
        /// Parent rows used to narrow the list; when this stays null, cparentcol stays empty and
        /// CreateSearchSQLString adds no parent condition.
        /// </summary>
        private DataTable _tblParent = null;
        public DataTable TblParent
        {
            get { return _tblParent; }
        }

        /// <summary>
        /// 取得或設定 ReferenceForm 的 設定檔 相關庫別
        /// </summary>
        private string crefcode = "", crefname = "";
        /// <summary>
        /// Header fields copied from the settings row; they stay empty strings until
        /// InitRefTablePara runs, and every builder checks Length rather than null.
        /// </summary>
        private string ctblcode = "", cparenttable = "", cparentcol = "",
                       cprimarykey = "",
                       cdispcol1 = "", cdispcol2 = "", cdispcol3 = "",
                       cfiltercol1 = "", cfiltercol2 = "", cfiltercol3 = "";
        /// <summary>
        /// When false, list queries add "&lt;table&gt;.bendgrade = true", so only end-grade rows
        /// are shown; the HR path always sets it to true.
        /// </summary>
        private bool bshowallgrade = false;
        /// <summary>
        /// filtersql_datagrant and filtersql_parent_user are filled by DataItemGrant in _init for
        /// non-admin users only; for admins they stay empty and add no condition.
        /// </summary>
        private string cdatagrantid = "",
                        cparentdatagrantid = "";
        private string filtersql_user = "", filtersql_parent_user = "",
                        filtersql_datagrant = "";
        /// <summary>
        /// Extra SQL condition set by the caller; it is ANDed into list queries, into the
        /// parent-row filter (only when no parent table is set), and into GetReferenceFilterSql.
        /// </summary>
        public string FilterSqlByUser
        {
            get { return filtersql_user; }
            set { filtersql_user = value; }
        }
        public string ReferenceCode
        {
            get { return crefcode; }
        }
        public string ReferenceName
        {
            get { return crefname; }
        }
        public string TableName
        {
            get { return ctblcode; }
        }
        public string PrimaryKey
        {
            get { return cprimarykey; }
        }
        public string DispCol1
        {
            get { return cdispcol1; }
        }
        public string DispCol2
        {
            get { return cdispcol2; }
        }
        public string DispCol3
        {
            get { return cdispcol3; }
        }

        /// <summary>
        /// Optional from-clause override; when non-empty the select is built from it instead of
        /// ctblcode, and the keyword filter prefixes columns with ctblcode.
        /// </summary>
        private string cfromtables = "";
        private string cmenuid = "", ceditform = "";
        private int iformwidth = 0;
        public int FormWidth
        {
            get { return iformwidth; }
        }
        private int iformheight = 0;
        public int FormHeight
        {
            get { return iformheight; }
        }

        public string MenuIdOfBaseItem
        {
            get { return cmenuid; }
        }
        public string EditFormOfBaseItem
        {
            get { return ceditform; }
        }

        /// <summary>
        /// 參考資料來源資料庫類型
        /// 1: MsSql
        /// </summary>
        int idbsource = -1;
        public int DBSource
        {
            get
            {
                // Lazy load, so the value can be read without calling InitRefTablePara first.
                if (idbsource == -1)
                {
                    idbsource = TypeConvert.ToInt(
                        ExecuteScalar("select idbsource from hfloginform where crefcode = '" + crefcode.Replace("'", "''") + "'"));
                }
                return idbsource;
            }
        }
        /// <summary>
        /// 編輯時相關查詢表及欄位
        /// </summary>
        public string FromTables
        {
            get { return cfromtables; }
            set
            {
                // The select template is rebuilt only on an actual change, and _dalColumnSet must
                // already exist; an empty value falls back to ctblcode.
                if (cfromtables != value)
                {
                    cfromtables = value;
                    this._selectSql = _dalColumnSet.BuildSelectSql(
                        cfromtables.Length > 0 ? cfromtables : ctblcode
                        , _tblColsSetting, needDistinct);
                }
            }
        }

        /// <summary>
        /// Set only when the settings row names HFLOGINUSER as the from table; it makes
        /// BuildSelectSql and the Access query return distinct rows.
        /// </summary>
        bool needDistinct = false;

        /// <summary>
        /// _selectSql is a format template whose {0} receives " where ..." or an empty string;
        /// _filterSql holds "like '%{0}%'" conditions that get the escaped keyword.
        /// </summary>
        private string _selectSql = string.Empty, _filterSql = string.Empty;

        private string cstopflagfield = "";

        #region 設定停用的顯示方式
        private bool _filterStopItem = false;
        public bool AllowFilterStopItem
        {
            // A stop-flag column in the settings means stopped items can be hidden; whether they
            // are hidden is UseFilterStopItem.
            get { return cstopflagfield.Length > 0; }
        }
        public bool UseFilterStopItem
        {
            get { return _filterStopItem; }
            set
            {
                _filterStopItem = value;
            }
        }
        #endregion

        /// <summary>
        /// 構造函數
        /// </summary>
        /// <param name="refCode">參考資料代碼(hfloginform.crefcode)</param>
        public ReferenceBaseItem(string refCode)
        {
            crefcode = refCode;
            _init();
        }

        private void _init()
        {
            // An empty code skips the grant lookup, so both grant filters stay empty.
            if (crefcode.Length > 0)
            {
                if (!LoginInformation.IsAdmin)
                {
                    //取得可用的SQL
                    DataItemGrant itemGrant = new DataItemGrant();
                    // Fills the grant filter and the parent user filter through ref; this has to
                    // run before InitRefTablePara, which reads filtersql_parent_user.
                    itemGrant.CreateGrantFilterSqlInRefrenceForm(LoginInformation.LoginUserId,
                        crefcode, ref this.filtersql_datagrant,
                        ref this.filtersql_parent_user);
                }
            }
        }

        public void InitRefTablePara()
        {
            InitRefTablePara(true);
        }
        /// <summary>
        /// When createColumnSetTable is false, only the header fields are read: no parent rows,
        /// column settings, select template or keyword filter are built.
        /// </summary>
        public void InitRefTablePara(bool createColumnSetTable)
        {
            if (createColumnSetTable)
            {
                if (_dalColumnSet == null)
                {
                    _dalColumnSet = new ColumnSet();
                }
            }

            //人事參考資料由 HRSetting 設定
            if (crefcode.IndexOf("Hr", StringComparison.OrdinalIgnoreCase) == 0)
            {
                InitHRTablePara(createColumnSetTable);
                return;
            }

            DataTable tbl_set = ExecuteTable("select * from hfloginform where crefcode='" + crefcode.Replace("'", "''") + "'");
            if (tbl_set.Rows.Count <= 0)
            {
                // An unknown reference code is an error rather than an empty form.
                throw new Exception("表單設定檔沒有此 REFERENCECODE 資料。");
            }
            DataRow rowData = tbl_set.Rows[0];
            crefname = TypeConvert.ToString(rowData["crefname"]);
            cprimarykey = TypeConvert.ToString(rowData["ckey"]);
            cdispcol1 = TypeConvert.ToString(rowData["cdispcol1"]);
            cdispcol2 = TypeConvert.ToString(rowData["cdispcol2"]);
            cdispcol3 = TypeConvert.ToString(rowData["cdispcol3"]);
            cfiltercol1 = TypeConvert.ToString(rowData["cfiltercol1"]);
            cfiltercol2 = TypeConvert.ToString(rowData["cfiltercol2"]);
            cfiltercol3 = TypeConvert.ToString(rowData["cfiltercol3"]);
            cmenuid = TypeConvert.ToString(rowData["cmenuid"]);
            idbsource = TypeConvert.ToInt(rowData["idbsource"]);
            bshowallgrade = TypeConvert.ToBool(
                rowData["bshowallgrade"]);
            cfromtables = TypeConvert.ToString(rowData["cfromtables"]);
            // HFLOGINUSER is not kept as a from table: it turns on distinct and the select falls
            // back to ctblcode.
            if (cfromtables.Length > 0)
            {
                if (cfromtables.Equals("HFLOGINUSER",
                    StringComparison.OrdinalIgnoreCase) == true)
                {
                    needDistinct = true;
                    cfromtables = string.Empty;
                }
            }
            ctblcode = rowData["ctable"].ToString();
            // These columns are read only when the settings table has them; otherwise the empty or
            // zero defaults remain.
            if (tbl_set.Columns.Contains("cstopflagfield"))
            {
                cstopflagfield = TypeConvert.ToString(rowData["cstopflagfield"]);
            }
            if (tbl_set.Columns.Contains("ceditform"))
            {
                ceditform = TypeConvert.ToString(rowData["ceditform"]);
            }
            if (tbl_set.Columns.Contains("iformwidth"))
            {
                iformwidth = TypeConvert.ToInt(rowData["iformwidth"]);
                // Height is read under the width check, so the two columns are expected to exist
                // together.
                iformheight = TypeConvert.ToInt(rowData["iformheight"]);
            }
            if (!createColumnSetTable)
            {
                return;
            }

            //取得參考表的父資料
            StringBuilder sbFilterp = new StringBuilder();
            // With a parent table, only the parent user filter narrows the parent rows; without
            // one, the caller's filter and the parent user filter are ANDed, for example "a=1 and
            // b=2".
            if (rowData["cparenttable"].ToString().Length > 0)
            {
                sbFilterp.Append(filtersql_parent_user);
            }
            else
            {
                if (filtersql_user.Length > 0)
                {
                    sbFilterp.Append(filtersql_user);
                }
                if (filtersql_parent_user.Length > 0)
                {
                    if (sbFilterp.Length > 0)
                    {
                        sbFilterp.Append(" and ");
                    }
                    sbFilterp.Append(filtersql_parent_user);
                }
            }
            _tblParent = _dalColumnSet.LoadRefTableParentData(tbl_set, sbFilterp.ToString());
            // Parent filtering on the code value is enabled only when parent rows were loaded.
            if (_tblParent != null)
            {
                cparentcol = rowData["cparentkey"].ToString();
            }

            //取得欄位資料
            _dalColumnSet.LoadColumnSettings(LoginInformation.LoginUserCode, crefcode, ref _tblColsSetting);
            // Replaces the @LoginUser token in default values with the current login user's value,
            // editing the loaded rows in place.
            DataRow[] foundRows = _tblColsSetting.Select("cdefaultvalue like '%@LoginUser%'", "");
            foreach (DataRow row in foundRows)
            {
                row["cdefaultvalue"] = TypeConvert.ToString(row["cdefaultvalue"]).Replace("@LoginUser",
                    VariableHelper.GetDefaultValue("LoginUser"));
            }

            _selectSql = _dalColumnSet.BuildSelectSql(cfromtables.Length > 0 ? cfromtables : ctblcode,
                _tblColsSetting, needDistinct);

            // The keyword filter starts with "(". AppendColumnFiterSql treats a length of 1 as
            // "nothing added yet", and if nothing is added the parenthesis is removed, leaving
            // _filterSql empty.
            StringBuilder sbFilter = new StringBuilder();
            sbFilter.Append("(");
            // Prefix columns with ctblcode only when a from-table override is in use, so each
            // column is tied to the reference table.
            string tableName = cfromtables.Length > 0 ? ctblcode : string.Empty;
            AppendColumnFiterSql(sbFilter, cprimarykey, tableName);
            // The filter columns are read straight from the row; cfiltercol4 takes part here but
            // is not kept in a field. Example: key "ccode", cfiltercol1 "cname", no override gives
            // "(ccode like '%{0}%' or cname like '%{0}%')".
            AppendColumnFiterSql(sbFilter, TypeConvert.ToString(rowData["cfiltercol1"]), tableName);
            AppendColumnFiterSql(sbFilter, TypeConvert.ToString(rowData["cfiltercol2"]), tableName);
            AppendColumnFiterSql(sbFilter, TypeConvert.ToString(rowData["cfiltercol3"]), tableName);
            AppendColumnFiterSql(sbFilter, TypeConvert.ToString(rowData["cfiltercol4"]), tableName);
            if (sbFilter.Length > 1)
            {
                sbFilter.Append(")");
            }
            else
            {
                sbFilter.Remove(0, 1);
            }
            _filterSql = sbFilter.ToString();
        }

        /// <summary>
        /// HR variant: the settings come from hrsetting, and crefcode itself is used as the table
        /// name for parent rows, select and filters.
        /// </summary>
        private void InitHRTablePara(bool createColumnSetTable)
        {
            DataTable tbl_set = ExecuteTable("select * from hrsetting where crefcode='" + crefcode.Replace("'", "''") + "'");
            if (tbl_set.Rows.Count <= 0)
            {
                throw new Exception("HRSetting 設定檔沒有此 CREFCODE 資料。");
            }
            DataRow rowData = tbl_set.Rows[0];
            crefname = TypeConvert.ToString(rowData["crefname"]);
            cprimarykey = TypeConvert.ToString(rowData["ckey"]);
            cdispcol1 = TypeConvert.ToString(rowData["cdispcol1"]);
            idbsource = 0;

            //取得員工表的父資料
            StringBuilder sbFields = new StringBuilder();
            sbFields.Append(cprimarykey);
            if (cdispcol1.Length > 0)
            {
                // Guards against an empty key, so no leading comma appears in the field list.
                if (sbFields.Length > 0)
                {
                    sbFields.Append(",");
                }
                sbFields.Append(cdispcol1);
            }
            // The parent rows are the whole HR table (key plus first display column, ordered by
            // key), and the key doubles as the parent column.
            if (TypeConvert.ToBool(rowData["bloadparent"]))
            {
                _tblParent = ExecuteTable("select " + sbFields.ToString() + " from " + crefcode
                    + " order by " + cprimarykey);
                cparentcol = cprimarykey;
            }
            needDistinct = false;
            //設定顯示另外一個 cbaseitemno 的代碼   
            bshowallgrade = true;
            ctblcode = crefcode;
            if (!createColumnSetTable)
            {
                return;
            }

            // When no column set exists yet for this code, one is generated from the HR dictionary
            // before settings are loaded.
            if (_dalColumnSet.ExistColumnSet(crefcode) == false)
            {
                _dalColumnSet.CreateColumnFromHRSetDict(crefcode);
            }

            _dalColumnSet.LoadColumnSettings(LoginInformation.LoginUserCode, crefcode, ref _tblColsSetting);
            _selectSql = _dalColumnSet.BuildSelectSql(ctblcode, _tblColsSetting, false);

            StringBuilder sbFilter = new StringBuilder();
            sbFilter.Append("(");
            AppendColumnFiterSql(sbFilter, this.cprimarykey, string.Empty);
            if (cdispcol1.Length > 0)
            {
                AppendColumnFiterSql(sbFilter, cdispcol1, string.Empty);
            }
            // Employee codes also search cnickname, and the second display column becomes
            // "cdepcode/cnickname".
            if (crefcode.IndexOf("HrEmp", StringComparison.OrdinalIgnoreCase) == 0)
            {
                AppendColumnFiterSql(sbFilter, "cnickname", string.Empty);
                cdispcol2 = "cdepcode/cnickname";
            }

            if (sbFilter.Length > 1)
            {
                sbFilter.Append(")");
            }
            else
            {
                sbFilter.Remove(0, 1);
            }
            _filterSql = sbFilter.ToString();
        }
        /// <summary>
        /// 加入查詢條件
        /// </summary>
        /// <param name="sbFilter"></param>
        /// <param name="filterColName"></param>
        /// <param name="tableName"></param>
        private void AppendColumnFiterSql(StringBuilder sbFilter, string filterColName, string tableName)
        {
            // Empty column names are skipped. " or " is added only after the opening "(" plus at
            // least one condition, so the first condition has no leading operator.
            if (filterColName.Length != 0)
            {
                if (sbFilter.Length > 1)
                {
                    sbFilter.Append(" or ");
                }
                sbFilter.Append(tableName.Length > 0 ? tableName + "." : "");
                sbFilter.Append(filterColName);
                // {0} is left literal so that string.Format in CreateSearchSQLString inserts the
                // same keyword into every condition.
                sbFilter.Append(" like '%{0}%'");
            }
        }

        /// <summary>
        /// 傳回某一個參考表內所有 ckey, cdispcol 欄位
        /// </summary>
        /// <param name="filterValue">關鍵字</param>
        /// <returns></returns>
        public DataTable LoadBaseItemData(string filterValue, bool includeStopItem, bool rebuildSelectSql)
        {
            return LoadBaseItemData(string.Empty, filterValue, includeStopItem, rebuildSelectSql);
        }
        public DataTable LoadBaseItemData(string parentCodeValue, string filterValue, bool includeStopItem, bool rebuildSelectSql)
        {
            string sqlString = this.CreateSearchSQLString(parentCodeValue, filterValue,
                includeStopItem, rebuildSelectSql);
            // idbsource is read after CreateSearchSQLString, which lazy-loads it, so the choice of
            // database reflects the stored setting.
            if (idbsource == 1)
            {
                BaseData bd = new BaseData(DatabaseType.SqlServer);
                return (DataTable)bd.ExecuteTable(sqlString);
            }
            else
            {
                return this.ExecuteTable(sqlString);
            }
        }
        /// <summary>
        /// Conditions are ANDed in a fixed order: parent prefix, end grade, stop flag, caller
        /// filter, keyword, data grant. Each step adds " and " only when something came before it.
        /// </summary>
        public string CreateSearchSQLString(string parentCodeValue, string filterValue, bool includeStopItem, bool rebuildSelectSql)
        {
            //填入檢查資料的條件
            StringBuilder sbFilterSql = new StringBuilder();

            if (cparentcol.Length > 0)
            {
                if (parentCodeValue.Length > 0)
                {
                    // Qualify the parent column with ctblcode unless it already contains a dot.
                    // For example, parent "P01" gives "t.cparent like 'P01%'", a prefix match on
                    // the code.
                    sbFilterSql.Append((cparentcol.IndexOf(".") == -1 ? ctblcode + "." : "") + cparentcol);
                    sbFilterSql.Append(" like '" + parentCodeValue.Replace("'", "''") + "%'");
                }
            }

            if (!bshowallgrade)
            {
                if (sbFilterSql.Length > 0)
                {
                    sbFilterSql.Append(" and ");
                }
                sbFilterSql.Append(ctblcode + ".bendgrade=" + GetBooleanValueInSql(true));
            }

            //停用資料是否顯示
            if (includeStopItem == false && _filterStopItem)
            {
                if (cstopflagfield.Length > 0)
                {
                    if (sbFilterSql.Length > 0)
                    {
                        sbFilterSql.Append(" and ");
                    }
                    if (_conn.DBProvider == DBProviderEnum.Access)
                    {
                        // On Access, a null flag or a false flag counts as active; on SqlServer
                        // and Oracle, the flag is coalesced to 'N' and must equal 'N'.
                        sbFilterSql.Append("( isnull(" + ctblcode + "." + cstopflagfield + ")"
                            + " or not " + ctblcode + "." + cstopflagfield + ") ");
                    }
                    else if (_conn.DBProvider == DBProviderEnum.SqlServer
                        || _conn.DBProvider == DBProviderEnum.Oracle)
                    {
                        sbFilterSql.Append("coalesce(" + ctblcode + "." + cstopflagfield + ",'N')='N'");
                    }
                }
            }

            if (filtersql_user.Length > 0)
            {
                if (sbFilterSql.Length > 0)
                {
                    sbFilterSql.Append(" and ");
                }
                sbFilterSql.Append(filtersql_user);
            }

            // Both a keyword and a filter template are needed. Quotes are doubled, then the
            // keyword fills every {0}; for example, "ab" gives "(ccode like '%ab%' or cname like
            // '%ab%')".
            if (filterValue.Length > 0 && _filterSql.Length > 0)
            {
                if (sbFilterSql.Length > 0)
                {
                    sbFilterSql.Append(" and ");
                }
                sbFilterSql.Append(string.Format(_filterSql, filterValue.Replace("'", "''")));
            }

            if (filtersql_datagrant.Length > 0)
            {
                if (sbFilterSql.Length > 0)
                {
                    sbFilterSql.Append(" and ");
                }
                sbFilterSql.Append(filtersql_datagrant);
            }

            // Rebuilding picks up changes to the column settings or the from tables made since
            // initialization.
            if (rebuildSelectSql)
                _selectSql = _dalColumnSet.BuildSelectSql(cfromtables.Length > 0 ? cfromtables : ctblcode
                    , _tblColsSetting, needDistinct);

            if (idbsource == -1)
            {
                idbsource = TypeConvert.ToInt(
                    ExecuteScalar("select idbsource from hfloginform where crefcode = '" + crefcode.Replace("'", "''") + "'"));
            }

            // With no conditions, {0} becomes an empty string and the select has no where clause.
            return string.Format(_selectSql,
                sbFilterSql.Length > 0 ? " where " + sbFilterSql.ToString() : string.Empty);
        }
        /// <summary>
        /// 傳回某一個參考表內所有 ckey, cdispcol 欄位
        /// </summary>
        /// <param name="findValue">關鍵字</param>
        /// <returns>DataTable</returns>
        public DataTable ReferenceBaseItemByValue(string findValue)
        {
            return ReferenceBaseItemByValue(findValue, string.Empty);
        }
        /// <summary>
        /// Looks up a typed value, ANDing the caller's condition with the user and grant filters.
        /// </summary>
        public DataTable ReferenceBaseItemByValue(string findValue, string filterSqlUser)
        {
            //使用使用者過濾條件
            filterSqlUser = this.GetReferenceFilterSql(filterSqlUser);
            if (filterSqlUser.Length > 0)
            {
                // Wrapped as " and (...)", so it can be appended directly after a condition built
                // by the stored procedure or by the Access queries.
                filterSqlUser = " and (" + filterSqlUser + ")";
            }

            // Providers other than SqlServer and Access return null instead of a table.
            if (_conn.DBProvider != DBProviderEnum.SqlServer)
            {
                if (_conn.DBProvider == DBProviderEnum.Access)
                {
                    return ReferenceBaseItemByValue_Access(findValue, filterSqlUser);
                }
                return null;
            }

            SqlParameter[] pars = new SqlParameter[]{
                              new SqlParameter("@crefcode", typeof(string)),
                              new SqlParameter("@findValue", typeof(string)), 
                              new SqlParameter("@filterSqlUser",typeof(string))
                              };

            pars[0].Value = crefcode;
            pars[1].Value = findValue;
            pars[2].Value = filterSqlUser;

            // HR codes use SP_ReferenceHRGet with the same three parameters, and the idbsource
            // lookup is skipped for them.
            if (crefcode.IndexOf("Hr", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return ExecuteTable("SP_ReferenceHRGet", pars);
            }

            if (idbsource == -1)
            {
                idbsource = TypeConvert.ToInt(
                    ExecuteScalar("select idbsource from hfloginform where crefcode = '" + crefcode.Replace("'", "''") + "'"));
            }

            // A source value of 1 runs the procedure on a new SqlServer BaseData instead of this
            // connection.
            if (this.idbsource == 1)
            {
                BaseData bd = new BaseData(DatabaseType.SqlServer);
                return bd.ExecuteTable("SP_ReferenceFormGet", pars);
            }
            else
            {
                return ExecuteTable("SP_ReferenceFormGet", pars);
            }
        }
        /// <summary>
        /// MsAccess 要指定 SQL 來查詢
        /// </summary>
        /// <param name="findValue"></param>
        /// <param name="filterSqlUser"></param>
        /// <returns></returns>
        DataTable ReferenceBaseItemByValue_Access(string findValue, string filterSqlUser)
        {
            // Quotes are doubled once here, because findValue is pasted into every query below.
            if (findValue != null)
            {
                findValue = findValue.Replace("'", "''");
            }
            // Loads only the header fields when they are missing, without building column
            // settings.
            if (ctblcode.Length == 0)
            {
                InitRefTablePara(false);
            }
            if (!bshowallgrade)
            {
                filterSqlUser = filterSqlUser + " and bendgrade=" + GetBooleanValueInSql(true);
            }

            //使用 HFLOGINUSER 時, 以 distinct 取回資料
            bool useDistinct = needDistinct || cfromtables.Equals("HFLOGINUSER", StringComparison.OrdinalIgnoreCase);

            StringBuilder sbResult = new StringBuilder();
            sbResult.Append("select ");
            if (useDistinct)
            {
                sbResult.Append("distinct ");
            }
            // The select list is the key plus each non-empty display column.
            sbResult.Append(cprimarykey);
            if (cdispcol1.Length > 0)
            {
                sbResult.Append(",");
                sbResult.Append(cdispcol1);
            }
            if (cdispcol2.Length > 0)
            {
                sbResult.Append(",");
                sbResult.Append(cdispcol2);
            }
            if (cdispcol3.Length > 0)
            {
                sbResult.Append(",");
                sbResult.Append(cdispcol3);
            }
            sbResult.Append(" from ");
            sbResult.Append(ctblcode);

            //先做主要欄位檢查
            if (!cprimarykey.StartsWith("("))
            {
                if (ExecuteScalar("select * from " + ctblcode + " where " + cprimarykey + "='"
                    + findValue + "'" + filterSqlUser) != null)
                {
                    return ExecuteTable(sbResult.ToString() + " where " + cprimarykey + "='"
                        + findValue + "'" + filterSqlUser);
                }
            }

            // Exact matches on filter columns 1 to 3 are tried in turn, and the first non-empty
            // result is returned.
            string selectSql = sbResult.ToString();
            DataTable tbl = null;
            if (cfiltercol1.Length > 0)
            {
                tbl = ExecuteTable(selectSql + " where " + cfiltercol1 + "='" + findValue + "'" + filterSqlUser);
                if (tbl.Rows.Count > 0)
                    return tbl;
            }
            if (cfiltercol2.Length > 0)
            {
                tbl = ExecuteTable(selectSql + " where " + cfiltercol2 + "='" + findValue + "'" + filterSqlUser);
                if (tbl.Rows.Count > 0)
                    return tbl;
            }
            if (cfiltercol3.Length > 0)
            {
                tbl = ExecuteTable(selectSql + " where " + cfiltercol3 + "='" + findValue + "'" + filterSqlUser);
                if (tbl.Rows.Count > 0)
                    return tbl;
            }

            //完全相符找不到時, 改用 like 查詢
            StringBuilder sbLike = new StringBuilder();
            if (!cprimarykey.StartsWith("("))
            {
                sbLike.Append(cprimarykey + " like '%" + findValue + "%'");
            }
            if (cfiltercol1.Length > 0)
            {
                sbLike.Append((sbLike.Length > 0 ? " or " : "") + cfiltercol1 + " like '%" + findValue + "%'");
            }
            if (cfiltercol2.Length > 0)
            {
                sbLike.Append((sbLike.Length > 0 ? " or " : "") + cfiltercol2 + " like '%" + findValue + "%'");
            }
            if (cfiltercol3.Length > 0)
            {
                sbLike.Append((sbLike.Length > 0 ? " or " : "") + cfiltercol3 + " like '%" + findValue + "%'");
            }
            return ExecuteTable(selectSql + " where (" + sbLike.ToString() + ")" + filterSqlUser);
        }

        /// <summary>
        /// 取得參考過濾語法
        /// </summary>
        /// <param name="filterSqlUser"></param>
        /// <returns></returns>
        public string GetReferenceFilterSql(string filterSqlUser)
        {
            StringBuilder sb = new StringBuilder();
            if (filterSqlUser.Length > 0)
            {
                sb.Append(filterSqlUser);
            }

            if (filtersql_user.Length > 0)
            {
                if (sb.Length > 0)
                {
                    sb.Append(" and ");
                }
                sb.Append(filtersql_user);
            }

            if (filtersql_datagrant.Length > 0)
            {
                if (sb.Length > 0)
                {
                    sb.Append(" and ");
                }
                sb.Append(filtersql_datagrant);
            }
            return sb.ToString();
        }
    }
}
