/*
 * Reads, edits and applies data-level permissions, using grant-type definitions in
 * sys_datagranttype and per-user granted values in sys_usergrant. Callers usually ask
 * NeedControlGrant whether a grant type applies to the current login, then call
 * CreateGrantFilterSql to get a WHERE fragment that limits a query to the values the user was
 * granted. The reference-form, print and price helpers combine these two steps. Session flags from
 * LoginInformation and PubConstant (POS warehouse, shop department, shop person, company) replace
 * the database lookup with one fixed value. Whether the grant-type table exists is cached for the
 * whole process in a static field, and the admin-controlled grant types are cached per instance on
 * first use.
 */
using System;
using System.Data;
using System.Globalization;
using Cur=TALVITOR.Utility;
using System.Text;

namespace TALVITOR.DAL.Sys
{
    /// <summary>
    /// 数据权限处理接口
    /// </summary>
    public class DataItemGrant : BaseData
    {
        /// <summary>
        /// Per-instance cache of the grant types whose dmisadminsetallow is 1, keyed on the table's
        /// first column. It is filled on the first NeedControlGrant(grantId) call that reaches the
        /// table lookup and is not reloaded afterwards. Later flag changes made through
        /// ChangeGrantItemControlFlag are therefore not seen by an instance that has already filled
        /// it.
        /// </summary>
        private DataTable tblControlGrant;

        /// <summary>
        /// Three-state cache shared by every instance: -1 means not yet checked, 0 means the table
        /// is absent or the provider is not handled, and 1 means the table is present.
        /// CheckHadDataGrantTable sets it once and nothing resets it, so the first answer holds for
        /// the life of the process.
        /// </summary>
        private static int _checkHadDataGrantTable = -1;
        
        #region 功能函数

        /// <summary>
        /// 构造函数(业务数据库)
        /// </summary>
        public DataItemGrant()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="connection">连接(与调用者共享事务)</param>
        public DataItemGrant(TALVITOR.DBUtility.CLConnection connection)
            : base(connection)
        {
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void _Init()
        {
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlQuote(string value)
        {
            // Doubles each single quote so the value can sit inside a '...' literal; for example,
            // O'Neil becomes O''Neil. A null value is returned as null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 生成ID字段比较值：数字直接使用，否则按字符串转义
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlIdValue(string value)
        {
            // Text that parses as a long is emitted bare in invariant form. NumberStyles.Integer
            // accepts surrounding whitespace and a sign, so " 42" becomes 42 and "-7" stays -7.
            long n;
            if (long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
                return n.ToString(CultureInfo.InvariantCulture);
            // Anything that is not an integer, including numbers outside the long range, becomes a
            // quoted, escaped literal; for example, A01 becomes 'A01'.
            return "'" + SqlQuote(value) + "'";
        }

        /// <summary>
        /// 加载权限数据列表
        /// </summary>
        /// <returns></returns>
        public DataTable LoadDateGrants()
        {
            // Returns every grant type that is not site-controlled (dmsyscontrolbysite=0), with no
            // filter on granttype.
            string str_sql = "select * from sys_datagranttype where dmsyscontrolbysite=0 ";
            return ExecuteTable(str_sql);
        }

        /// <summary>
        /// 加载权限数据列表
        /// </summary>
        /// <param name="grantType"></param>
        /// <returns></returns>
        public DataTable LoadDataGrants( int grantType )
        {
            // The grant screens read the type as cgrantid, cgrantname and bcontrol.
            string str_sql = "select *,dmgranttypecode as cgrantid,dmgranttypename as cgrantname,cast(dmisadminsetallow as bit) as bcontrol from sys_datagranttype where granttype = " + grantType.ToString();
            // The cast turns the integer admin flag into a bit, so bcontrol arrives in the
            // DataTable as a Boolean column.
            return ExecuteTable( str_sql );
        }

        /// <summary>
        /// 加载权限数据列表
        /// </summary>
        /// <param name="grantType"></param>
        /// <param name="controled"></param>
        /// <returns></returns>
        public DataTable LoadDataGrants( int grantType , bool controled )
        {
            // Compared with the overload above, this one also drops site-controlled types, keeps
            // only types whose admin flag equals controled, and adds no bcontrol alias.
            string str_sql = "select *,dmgranttypecode as cgrantid,dmgranttypename as cgrantname from sys_datagranttype where granttype = " + grantType.ToString()
                + " and dmsyscontrolbysite=0 and dmisadminsetallow="
                +( controled ? "1" : "0") ;
            return ExecuteTable( str_sql );
        }

        /// <summary>
        /// 权限数据项启用标志
        /// </summary>
        /// <param name="grantId"></param>
        /// <param name="controled"></param>
        public void ChangeGrantItemControlFlag( string grantId, bool controled )
        {
            // Writes 1 or 0 into dmisadminsetallow for the matching type code. This is the flag
            // that NeedControlGrant(grantId) reads into tblControlGrant.
            this.ExecuteNonQuery("update sys_datagranttype set dmisadminsetallow="
                + ( controled ? "1" : "0" ) 
                + "where dmgranttypecode='" + SqlQuote(grantId) + "'");
        }

        /// <summary>
        /// 根据参照相关信息创建相应数据处理源
        /// </summary>
        /// <param name="grantId"></param>
        /// <param name="itemTable"></param>
        /// <param name="multiGrade"></param>
        /// <param name="grantEnums"></param>
        public void LoadDataGrantSourceTable(
            string grantId ,
            ref DataTable itemTable,
            ref bool multiGrade,
            ref string grantEnums)
        {
            // Loads the definition of one grant type. If no row is found, itemTable is set to
            // null, and multiGrade and grantEnums keep the values the caller passed in.
            DataTable viewtable = ExecuteTable("select * from sys_datagranttype where dmgranttypecode='" + SqlQuote(grantId) + "'");
            if (viewtable.Rows.Count <= 0)
            {
                itemTable = null;
            }
            else
            {
                DataRow dr = viewtable.Rows[0];
                StringBuilder sbsql = new StringBuilder();

                // The column text and the table name come straight from the type row, unquoted:
                // "select <dmdatatablenamefield> from <refcode>".
                sbsql.Append("select ");
                sbsql.Append(dr["dmdatatablenamefield"].ToString());
                sbsql.Append(" from ");
                sbsql.Append(dr["refcode"].ToString());

                // Only the type code dept, in any letter case, gets the NOLOCK hint; for example,
                // Dept produces "from <refcode> with(nolock)". The hint has to be appended before
                // any WHERE clause.
                if (grantId.ToLower() == "dept")
                {
                    sbsql.Append(" with(nolock)");
                }

                // dmdatafilter is optional twice over: the column may be missing from the table,
                // and an empty value adds no WHERE clause.
                if (viewtable.Columns.Contains("dmdatafilter")
                    && TALVITOR.Utility.TypeConvert.ToString(dr["dmdatafilter"]).Length > 0)
                {
                    sbsql.Append(" where " + dr["dmdatafilter"].ToString());
                }

                // An ORDER BY on the id field is added only when an id field is configured and the
                // reference table's name does not start with sys_.
                if (TALVITOR.Utility.TypeConvert.ToString(dr["dmdatatableidfield"]).Length > 0
                    && !dr["refcode"].ToString().StartsWith("sys_"))
                {
                    sbsql.Append(" order by ");
                    sbsql.Append(dr["dmdatatableidfield"].ToString());
                }

                //加载参照表
                if (TALVITOR.Utility.TypeConvert.ToBool(dr["dmissystable"]))
                {
                    // When dmissystable is set, the query runs on a new BaseData opened with the
                    // system connection string, not on this instance's connection, so it does not
                    // take part in a transaction shared through the constructor.
                    BaseData sysdbc = new BaseData(TALVITOR.DBUtility.PubConstant.SysConnectionString, TALVITOR.DBUtility.PubConstant.SysDBProvider);
                    itemTable = sysdbc.ExecuteTable(sbsql.ToString());
                }
                else
                {
                    itemTable = ExecuteTable(sbsql.ToString());
                }

                // The two other outputs are filled only on this path: multiGrade from
                // dmgroupdatagrant and grantEnums from dmgrantenums.
                multiGrade = TALVITOR.Utility.TypeConvert.ToBool(dr["dmgroupdatagrant"]);
                grantEnums = TALVITOR.Utility.TypeConvert.ToString(dr["dmgrantenums"]);
            }
        }

        /// <summary>
        /// 加载用户数据授权列表
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public DataTable LoadUserDataGrantList(int userId , string grantId )
        {
            // A topcount of 0 adds no TOP clause, so every matching row is returned.
            return LoadUserDataGrantList(userId, grantId, 0);
        }

        /// <summary>
        /// 加载用户数据授权列表
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="grantId"></param>
        /// <param name="topcount"></param>
        /// <returns></returns>
        public DataTable LoadUserDataGrantList(int userId, string grantId, int topcount)
        {
            // A positive topcount adds a TOP clause; for example, 5 gives "select top 5 * from
            // sys_usergrant ...". Zero or a negative value returns every grant row for that user
            // and type.
            string str = "select " + (topcount > 0 ? ("top " + topcount.ToString()) : "")
                + " * from sys_usergrant where userid=" + userId.ToString()+ " and granttypecode='" + SqlQuote(grantId) + "'";
            return this.ExecuteTable(str);
        } 

        /// <summary>
        /// 是否是某表数据授权
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="grantId"></param>
        /// <returns></returns>
        public bool CheckUserHadDataGrant(int userId, string grantId)
        {
            string str = "select * from sys_usergrant where userid=" + userId.ToString()
                + " and granttypecode='" + SqlQuote(grantId) + "'";

            // Gives true when the scalar query returns anything non-null, which means at least one
            // sys_usergrant row exists for this user and grant type.
            return  ( null == this.ExecuteScalar(str) ) ? false : true;
        }

        /// <summary>
        /// 更新用户数据授权
        /// </summary>
        /// <param name="tblList"></param>
        public void UpdateUserDataGrantList(DataTable tblList)
        {
            // GetChanges returns only the added, modified and deleted rows, or null when there are
            // none, and only those rows are written to sys_usergrant. AcceptChanges is not called
            // on tblList here.
            DataTable Change = tblList.GetChanges();
            if (Change == null) return;
            else
            {
                //对权限表修改
                if (Change.Rows.Count > 0)
                    UpdateDataTableNoDataAdpater(Change, "sys_usergrant");
            }
        }

        #region 数据权限信息判断

        /// <summary>
        /// 针对数据权限判别当前登陆用户是否需要处理数据权限
        /// </summary>
        /// <returns></returns>
        public bool NeedControlGrant ()
        {
            // The POS warehouse case is checked before the admin case. A POS running on the server
            // database with a warehouse code always needs control, even for administrators.
            if (TALVITOR.DBUtility.PubConstant.POSInServerDB
                && TALVITOR.DBUtility.PubConstant.WhCodeOfPOS.Length > 0)
                return true;

            if (TALVITOR.DBUtility.LoginInformation.IsAdmin)
                return false;//管理员，在SQL处理权限时，单独处理，不需要走统一赋值逻辑

            // Without the grant-type table there is nothing to filter by, so the answer is false
            // for every non-admin user.
            if (!CheckHadDataGrantTable())
                return false;

            // Shop logins need control when they carry a department code, or when they carry a
            // person code with the EasyUser or Normal grade.
            if (TALVITOR.DBUtility.LoginInformation.IsShop)
            {
                if (TALVITOR.DBUtility.LoginInformation.DeptCode.Length > 0)
                    return true;

                if (TALVITOR.DBUtility.LoginInformation.PersonCode.Length > 0
                    && (TALVITOR.DBUtility.LoginInformation.UserGrade == TALVITOR.Entity.UserEnum.EasyUser
                        || TALVITOR.DBUtility.LoginInformation.UserGrade == TALVITOR.Entity.UserEnum.Normal))
                    return true;
            }

            //存在数据权限设定表
            object val = this.ExecuteScalar("select * from sys_datagranttype where dmgranttypecode='dept' and dmsyscontrolbysite=0");
            // For all other users, control is needed only if the dept grant type exists and is not
            // site-controlled.
            return null != val;
        }

        /// <summary>
        /// 判断是否需要客户处理
        /// </summary>
        /// <param name="grantId"></param>
        /// <returns></returns>
        public bool NeedControlGrant ( string grantId )
        {
            // Uses the same order of checks as the parameterless overload, but each shortcut is
            // tied to one grant id: the POS warehouse to sys_warehous, the shop department to
            // sys_dept and the shop person to sys_user. These are the same ids for which
            // CreateGrantFilterSql takes its fixed-value branches.
            if (TALVITOR.DBUtility.PubConstant.POSInServerDB
                && TALVITOR.DBUtility.PubConstant.WhCodeOfPOS.Length > 0
                && grantId == "sys_warehous")
                return true;

            if (TALVITOR.DBUtility.LoginInformation.IsAdmin)
                return false;//管理员，在SQL处理权限时，单独处理，不需要走统一赋值逻辑

            if (!CheckHadDataGrantTable())
                return false;

            if (TALVITOR.DBUtility.LoginInformation.IsShop)
            {
                if (TALVITOR.DBUtility.LoginInformation.DeptCode.Length > 0 && grantId == "sys_dept")
                    return true;

                if (TALVITOR.DBUtility.LoginInformation.PersonCode.Length > 0
                    && (TALVITOR.DBUtility.LoginInformation.UserGrade == TALVITOR.Entity.UserEnum.EasyUser
                        || TALVITOR.DBUtility.LoginInformation.UserGrade == TALVITOR.Entity.UserEnum.Normal)
                    && grantId == "sys_user")
                    return true;
            }

            // With no company code, sys_company is reported as uncontrolled even when the table
            // flags it.
            if (TALVITOR.DBUtility.LoginInformation.CompanyCode.Length == 0 //没有公司编码，表示不走公司隔离
                && grantId == "sys_company")
                return false;

            if (tblControlGrant == null)
            {
                // Loaded once per instance. Making the first column the primary key lets Rows.Find
                // look a type up by its id; setting the key throws if that column holds duplicates
                // or nulls.
                tblControlGrant = this.ExecuteTable("select * from sys_datagranttype where dmisadminsetallow=1");

                tblControlGrant.PrimaryKey = new System.Data.DataColumn[] { tblControlGrant.Columns[0] };
            }

            // Gives true only when grantId is the key of an admin-controlled type. Matching
            // follows the DataTable's CaseSensitive setting.
            return (this.tblControlGrant.Rows.Find(grantId) == null) ? false : true;
        }

        /// <summary>
        /// 获得一个控制对象，是否处理数据权限的标志
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public string GetControledGrantIdByTableName(string tableName)
        {
            // max() collapses several sys_tableref rows for the same table name into one value,
            // the highest rtcode.
            return TALVITOR.Utility.TypeConvert.ToString(this.ExecuteScalar(
                "select max(rtcode) from sys_tableref "
                + "where tablename='"
                + SqlQuote(tableName) 
                + "'"));
        }

        /// <summary>
        /// 创建权限过滤SQL
        /// 
        /// 如果返回空字符串表示没有该权限的设定
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="grantId"></param>
        /// <param name="allowNullDataItem"></param>
        /// <returns></returns>
        public string CreateGrantFilterSql(int userId, string grantId, bool allowNullDataItem)
        {
            // Passes empty table and field names, so the full overload fills both from the session
            // shortcut or from the grant-type row.
            return CreateGrantFilterSql( userId ,
                grantId ,
                string.Empty,
                string.Empty,
                allowNullDataItem);
        }

        /// <summary>
        /// 创建权限过滤SQL
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="grantId"></param>
        /// <param name="queryTableName"></param>
        /// <param name="allowNullDataItem"></param>
        /// <returns></returns>
        public string CreateGrantFilterSql(int userId, string grantId, string queryTableName, bool allowNullDataItem)
        {
            // Only the field name is left empty; a non-empty queryTableName takes precedence over
            // the default.
            return CreateGrantFilterSql(userId,
                grantId,
                queryTableName,
                string.Empty,
                allowNullDataItem);
        }

        /// <summary>
        /// 创建权限过滤SQL
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="grantId"></param>
        /// <param name="queryTableName"></param>
        /// <param name="queryFieldName"></param>
        /// <param name="allowNullDataItem"></param>
        /// <returns></returns>
        public string CreateGrantFilterSql(int userId,string grantId, string queryTableName, string queryFieldName, bool allowNullDataItem)
        {
            //参数：用户ID，权限控制ID，查询对象表名，查询对象用于权限隔离的关键字
            //通过查询对象表名和权限控制ID，查询权限控制字段名
            //根据用户ID，权限控制ID查询用户授权的可处理数据范围
            //根据授权范围，权限控制字段名，查询对象用于权限隔离的关键字生成过滤条件段
            string temps = string.Empty;

            // The branches are tried in order: POS warehouse, shop department, shop person,
            // company. The first match takes its single value from the session and runs no query,
            // and a table or field name supplied by the caller takes precedence over each default.
            if (TALVITOR.DBUtility.PubConstant.POSInServerDB
                && TALVITOR.DBUtility.PubConstant.WhCodeOfPOS.Length > 0
                && grantId == "sys_warehous")
            {
                if (queryTableName.Length == 0) queryTableName = "sys_warehous";
                if (queryFieldName.Length == 0) queryFieldName = "whcode";
                temps = TALVITOR.DBUtility.PubConstant.WhCodeOfPOS;
            }
            else if (TALVITOR.DBUtility.LoginInformation.IsShop
                && TALVITOR.DBUtility.LoginInformation.DeptCode.Length > 0
                && grantId == "sys_dept")
            {
                if (queryTableName.Length == 0) queryTableName = "sys_dept";
                if (queryFieldName.Length == 0) queryFieldName = "deptcode";
                temps = TALVITOR.DBUtility.LoginInformation.DeptCode;
            }
            else if (TALVITOR.DBUtility.LoginInformation.IsShop
                && TALVITOR.DBUtility.LoginInformation.PersonCode.Length > 0
                && (TALVITOR.DBUtility.LoginInformation.UserGrade == TALVITOR.Entity.UserEnum.EasyUser
                    || TALVITOR.DBUtility.LoginInformation.UserGrade == TALVITOR.Entity.UserEnum.Normal)
                && grantId == "sys_user")
            {
                if (queryTableName.Length == 0) queryTableName = "sys_user";
                if (queryFieldName.Length == 0) queryFieldName = "usercode";
                temps = TALVITOR.DBUtility.LoginInformation.PersonCode;
            }
            else if (TALVITOR.DBUtility.LoginInformation.CompanyCode.Length > 0
                && grantId == "sys_company")
            {
                // For sys_company the table name stays empty, so qth is the bare column; for
                // example, company code C01 gives "(companycode = 'C01')".
                if (queryTableName.Length == 0) queryTableName = "";
                if (queryFieldName.Length == 0) queryFieldName = "companycode";
                temps = TALVITOR.DBUtility.LoginInformation.CompanyCode;
            }
            else
            {
                // Generic path. An unknown grant type returns an empty string, which means no
                // filter.
                DataTable t = this.ExecuteTable("select * from sys_datagranttype where dmgranttypecode='" + SqlQuote(grantId) + "'");
                if (t.Rows.Count == 0)
                    return string.Empty;

                DataRow dr = t.Rows[0];
                // Types whose reference table name starts with sys_user, in any letter case, are
                // never filtered.
                if (TALVITOR.Utility.TypeConvert.ToString(dr["refcode"]).StartsWith("sys_user", StringComparison.OrdinalIgnoreCase))
                {
                    //不进行数据权限隔离
                    return string.Empty;
                }

                // Uses a single value only when the user has exactly one row for this type and the
                // type is not WhCode. A value of * means all data, so no filter is produced. With
                // no rows or with several rows, temps stays empty and the subquery form is built;
                // with no rows, that subquery matches nothing.
                if (grantId != "WhCode"
                    && TALVITOR.Utility.TypeConvert.ToInt(this.ExecuteScalar("select count(*) from sys_usergrant where userid=" + userId.ToString()
                        + " and granttypecode='" + SqlQuote(grantId) + "'")) == 1)
                {
                    temps = TALVITOR.Utility.TypeConvert.ToString(this.ExecuteScalar("select enumcodevalue from sys_usergrant where userid=" + userId.ToString()
                        + " and granttypecode='" + SqlQuote(grantId) + "'"));
                    if (temps.Equals("*"))
                        return string.Empty;
                }

                // Any defaults still missing come from the type row: refcode for the table and
                // dmdatatableidfield for the field.
                if (queryTableName.Length == 0) queryTableName = TALVITOR.Utility.TypeConvert.ToString(dr["refcode"]);
                if (queryFieldName.Length == 0) queryFieldName = TALVITOR.Utility.TypeConvert.ToString(dr["dmdatatableidfield"]);
            }

            // Joins table and field with a dot; for example, sale_order and deptcode give
            // sale_order.deptcode. With an empty table name the field stands alone.
            string qth = queryTableName.Length > 0 ? queryTableName + "." + queryFieldName : queryFieldName;

            // The date type goes to its own expression builder, but only after the single-value
            // check above, so a user whose only date row is * still gets no filter.
            if (grantId.Equals("date", StringComparison.OrdinalIgnoreCase))
                return CreateDateGrantFilterSql(userId, qth);

            StringBuilder sb = new StringBuilder();
            if (temps.Length > 0)
            {
                // The first character of the field name decides the form of the value, and an
                // empty field name throws. For example, temps 15 with the field ideptid gives
                // "(t.ideptid = 15)", while with deptcode it gives "(t.deptcode = '15')". This
                // single-value form ignores allowNullDataItem.
                bool isIdField = queryFieldName[0] == 'i';
                sb.Append("(");
                sb.Append(qth);
                sb.Append(" = ");
                if (isIdField)
                    sb.Append(SqlIdValue(temps));
                else
                    sb.Append("'" + SqlQuote(temps) + "'");
                sb.Append(")");
            }
            else
            {
                // For example, user 3, type dept, qth t.deptcode and allowNullDataItem true give
                // "(t.deptcode in (select enumcodevalue from sys_usergrant where userid=3 and
                // granttypecode='dept') or t.deptcode is null)".
                sb.Append("(");
                sb.Append(qth);
                sb.Append(" in (select enumcodevalue from sys_usergrant where userid=" + userId.ToString()
                    + " and granttypecode='" + SqlQuote(grantId) + "')");
                sb.Append(allowNullDataItem ? " or " + qth + " is null" : "");
                sb.Append(")");
            }

            return sb.ToString();
        }

        /// <summary>
        /// 创建权限过滤SQL
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="grantId"></param>
        /// <param name="queryTableName"></param>
        /// <param name="queryFieldName0"></param>
        /// <param name="queryFieldName1"></param>
        /// <param name="allowNullDataItem"></param>
        /// <returns></returns>
        public string CreateGrantFilterSql(
            int userId,
            string grantId, 
            string queryTableName,
            string queryFieldName0,
            string queryFieldName1,
            bool allowNullDataItem)
        {
            //参数：用户ID，权限控制ID，查询对象表名，查询对象用于权限隔离的关键字
            //通过查询对象表名和权限控制ID，查询权限控制字段名
            //根据用户ID，权限控制ID查询用户授权的可处理数据范围
            //根据授权范围，权限控制字段名，查询对象用于权限隔离的关键字生成过滤条件段
            string temps = string.Empty;

            // This overload takes no session shortcuts and has no sys_user or WhCode exceptions.
            // It keeps the same rule: exactly one grant row is used directly, and * means no
            // filter.
            if (TALVITOR.Utility.TypeConvert.ToInt(this.ExecuteScalar("select count(*) from sys_usergrant where userid=" + userId.ToString()
                + " and granttypecode='" + SqlQuote(grantId) + "'")) == 1)
            {
                temps = TALVITOR.Utility.TypeConvert.ToString(this.ExecuteScalar("select enumcodevalue from sys_usergrant where userid=" + userId.ToString()
                    + " and granttypecode='" + SqlQuote(grantId) + "'"));
                if (temps.Equals("*"))
                    return string.Empty;
            }

            // The grant-type row is read only to find a missing table name. An unknown type then
            // returns an empty string.
            if (queryTableName.Length == 0)
            {
                DataTable t = this.ExecuteTable("select * from sys_datagranttype where dmgranttypecode='" + SqlQuote(grantId) + "'");
                if (t.Rows.Count == 0)
                    return "";

                queryTableName = TALVITOR.Utility.TypeConvert.ToString(t.Rows[0]["refcode"]);
            }

            // Both fields are always qualified with the table name, whether it was passed in or
            // taken from refcode.
            string queryField0 = queryTableName + "." + queryFieldName0;
            string queryField1 = queryTableName + "." + queryFieldName1;

            StringBuilder sb = new StringBuilder();
            if (temps.Length > 0)
            {
                // Only the first field's name decides between bare and quoted, and the same value
                // is then compared against both fields.
                bool isIdField = queryFieldName0[0] == 'i';
                string val = isIdField ? SqlIdValue(temps) : "'" + SqlQuote(temps) + "'";
                sb.Append("(");
                sb.Append(queryField0);
                sb.Append(" = ");
                sb.Append(val);
                sb.Append(" or ");
                sb.Append(queryField1);
                sb.Append(" = ");
                sb.Append(val);
                sb.Append(")");
            }
            else
            {
                // A row passes if either field holds a granted value. With allowNullDataItem, a
                // null in either field also passes.
                string grantSql = " in (select enumcodevalue from sys_usergrant where userid=" + userId.ToString()
                    + " and granttypecode='" + SqlQuote(grantId) + "')";
                sb.Append("(");
                sb.Append(queryField0);
                sb.Append(grantSql);
                sb.Append(allowNullDataItem ? " or " + queryField0 + " IS NULL" : "");
                sb.Append(" or ");
                sb.Append(queryField1);
                sb.Append(grantSql);
                sb.Append(allowNullDataItem ? " or " + queryField1 + " is null" : "");
                sb.Append(")");
            }

            return sb.ToString();
        }

        /// <summary>
        /// 创建日期权限过滤SQL
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="tableAndFieldName"></param>
        /// <returns></returns>
        private string CreateDateGrantFilterSql(int userid, string tableAndFieldName)
        {
            // The user's date grant is a name, not a date. It is looked up in
            // sys_dict_field.enumname to fetch an SQL expression from enumenumcode. If there are
            // several date rows, ExecuteScalar takes the first.
            string grantValue = TALVITOR.Utility.TypeConvert.ToString(this.ExecuteScalar(
                "select enumcodevalue from sys_usergrant where userid=" + userid.ToString() + " and granttypecode='date'"));
            // A missing grant or a missing dictionary entry both give an empty string, meaning no
            // date filter.
            if (grantValue.Length == 0)
                return string.Empty;

            string expression = TALVITOR.Utility.TypeConvert.ToString(this.ExecuteScalar(
                "select enumenumcode from sys_dict_field where enumname='" + SqlQuote(grantValue) + "'"));
            if (expression.Length == 0)
                return string.Empty;

            // The expression is pasted in unchanged, producing "<table.field> >= <expression>".
            return tableAndFieldName + " >= " + expression;
        }

        /// <summary>
        /// 按参照表编码创建公用引用的参照表的查询过滤语句
        ///此时只加载行业数据权限约束
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="refrenceTableCode"></param>
        /// <param name="filtersql"></param>
        /// <param name="filtersql_parent"></param>
        public void CreateGrantFilterSqlInRefrenceForm(int userid, string refrenceTableCode, ref string filtersql, ref string filtersql_parent)
        { 
            // rtcode is compared with a Unicode N'' literal. An unknown reference code returns
            // with filtersql and filtersql_parent unchanged.
            DataTable dt = this.ExecuteTable("select * from sys_tableref where rtcode=N'" + SqlQuote(refrenceTableCode) + "'");
            if (dt.Rows.Count == 0)
                return;
            DataRow dr = dt.Rows[0];

            //1. 创建引用参照表的权限数据过滤SQL
            string grantId = TALVITOR.Utility.TypeConvert.ToString(dr["datarefcode"]);
            string grantSql = string.Empty;
            // Step 1 runs only when the reference row names a grant type and that type is
            // controlled. An empty result leaves filtersql as the caller passed it.
            bool needControl = grantId.Length > 0 ? NeedControlGrant(grantId) : false;
            if (needControl)
            {
                grantSql = CreateGrantFilterSql(userid, grantId, false);
                if (grantSql.Length > 0)
                    filtersql = grantSql;
            }

            //2. 基于参照数据权限，创建引用参照的主数据权限过滤SQL
            string parentGrantId = TALVITOR.Utility.TypeConvert.ToString(dr["parentdatarefcode"]);
            if (parentGrantId.Length == 0)
                return;

            // When the parent type is the same as the child type, the child's filter is reused as
            // is, including a caller value that step 1 left unchanged.
            if (parentGrantId == grantId)
            {
                filtersql_parent = filtersql;
                return;
            }

            if (!NeedControlGrant(parentGrantId))
                return;

            // filtersql_parent receives the parent type's filter on the parent's own reference
            // table. If that filter is empty, the method stops before touching filtersql.
            filtersql_parent = CreateGrantFilterSql(userid, parentGrantId, false);
            if (filtersql_parent.Length <= 0)
                return;

            // The parent filter is rebuilt against this reference table (refcode) and joined to
            // the child filter with OR, so a row passes if either grant allows it.
            grantSql = CreateGrantFilterSql(userid, parentGrantId, TALVITOR.Utility.TypeConvert.ToString(dr["refcode"]), false);
            if (filtersql.Length > 0)
            {
                filtersql = filtersql + " OR " + grantSql;
            }
            else
            {
                filtersql = grantSql;
            }
        }

        /// <summary>
        /// 印花权限操作接口
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="bAllowPrint"></param>
        /// <param name="bAllowExport"></param>
        /// <param name="bOnlyAllowPrintOneTime"></param>
        /// <returns></returns>
        public bool GetPrintDataGrant(int userid, ref bool bAllowPrint, ref bool bAllowExport, ref bool bOnlyAllowPrintOneTime)
        {
            // A return of false means printing is not restricted and all three outputs are
            // permissive. A return of true means the outputs were worked out from the user's print
            // rows.
            if (!NeedControlGrant("print"))
            {
                bAllowPrint = true;
                bAllowExport = true;
                bOnlyAllowPrintOneTime = false;
                return false;
            }

            DataTable dt = this.LoadUserDataGrantList(userid, "print");

            // Any row whose trimmed enumcodevalue is 80 grants full rights immediately.
            if (dt.Select("trim(enumcodevalue)='80'").Length > 0)
            {
                bAllowPrint = true;
                bAllowExport = true;
                bOnlyAllowPrintOneTime = false;
                return false;
            }

            // Starts from the most restrictive state, and the loop only turns print and export on
            // and only turns the one-time limit off, so row order does not matter. For example,
            // rows with allowread 1 and 2 give print and export on, with printing still limited to
            // one time.
            bAllowPrint = false;
            bAllowExport = false;
            bOnlyAllowPrintOneTime = true;
            foreach (DataRow dr in dt.Rows)
            {
                // allowread drives each row: 1 enables printing and leaves the one-time limit as
                // it is, 0 enables unlimited printing, 2 enables export, and * enables everything.
                // Any other value is ignored.
                string allowPrint = dr["allowread"].ToString();

                if (allowPrint == "1")
                {
                    bAllowPrint = true;
                }
                else if (allowPrint == "0")
                {
                    bAllowPrint = true;
                    bOnlyAllowPrintOneTime = false;
                }
                else if (allowPrint == "2")
                {
                    bAllowExport = true;
                }
                else if (allowPrint == "*")
                {
                    bAllowPrint = true;
                    bAllowExport = true;
                    bOnlyAllowPrintOneTime = false;
                }
            }

            return true;
        }

        /// <summary>
        /// 报价权限
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="pricetype"></param>
        /// <returns></returns>
        public bool HadPriceDataGrant(int userId, TALVITOR.Entity.PriceEnum pricetype)
        {
            // When the IsQuote type is controlled, the user needs a PriceType row whose
            // enumcodevalue equals the enum's integer, which is written unquoted; for example, a
            // value of 2 gives enumcodevalue=2. Without control the answer is always true.
            if (NeedControlGrant("IsQuote"))
            {
                if (this.ExecuteScalar("select * from sys_usergrant where userid=" + userId.ToString()
                    + " and granttypecode='" + "PriceType" + "'"
                    + " and enumcodevalue=" + ((int)pricetype).ToString()) == null)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 删除用户授权
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="grandid"></param>
        public void DeleteUserDataGrant(int userid, string grandid)
        {
            // Removes every granted value of this type for the user.
            string str = "delete from sys_usergrant where userid=" + userid.ToString()
                + " and granttypecode='" + SqlQuote(grandid) + "'"; ;
            this.ExecuteNonQuery(str);
        }

        /// <summary>
        /// 删除用户授权
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="grandid"></param>
        /// <param name="value"></param>
        public void DeleteUserDataGrant(int userid, string grandid, string value)
        {
            // Removes only the row for the one given value.
            string str = "delete from sys_usergrant where userid=" + userid.ToString()
                + " and granttypecode='" + SqlQuote(grandid) + "'"
                + " and enumcodevalue='" + SqlQuote(value) + "'";
            this.ExecuteNonQuery(str);
        }

        /// <summary>
        /// 修改用户授权
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="grandid"></param>
        /// <param name="newvalue"></param>
        /// <param name="oldvalue"></param>
        public void ModifyUserDataGrant(int userid, string grandid, string newvalue, string oldvalue)
        {
            // Does nothing when the new value equals the old one. Otherwise every row holding the
            // old value for this user and type is updated.
            if (newvalue != oldvalue)
            {
                string str = "update sys_usergrant set enumcodevalue='" + SqlQuote(newvalue) + "'"
                    + "where userid=" + userid.ToString()
                    + " and granttypecode='" + SqlQuote(grandid) + "'"
                    + " and enumcodevalue='" + SqlQuote(oldvalue) + "'";
                this.ExecuteNonQuery(str);
            }
        }

        /// <summary>
        /// 插入用户授权
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="grandid"></param>
        /// <param name="value"></param>
        /// <param name="allowRead"></param>
        /// <param name="allowWrite"></param>
        public void InsertUserDataGrant(int userid, string grandid, string value, bool allowRead, bool allowWrite)
        {
            // Inserts without checking for an existing row. The read and write flags are stored as
            // 1 or 0.
            string str = "insert into sys_usergrant (userid,granttypecode,enumcodevalue,allowread,allowwrite)"
                + " values(" + userid.ToString() + ",'" + SqlQuote(grandid) + "','" + SqlQuote(value) + "',"
                + ( allowRead ? "1": "0") + ","
                + ( allowWrite ? "1" : "0") + ")";
            this.ExecuteNonQuery(str);
        }

        /// <summary>
        /// 是否存在写授权
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="grandid"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool CheckHadWriteGrant(int userid, string grandid,string value)
        {
            string str = "select allowwrite from sys_usergrant where userid=" + userid.ToString()
                + " and granttypecode='" + SqlQuote(grandid) + "'"
                + " and enumcodevalue='" + SqlQuote(value) + "'"; ;
            // Reads allowwrite from the first row that matches the user, type and value.
            return TALVITOR.Utility.TypeConvert.ToBool(this.ExecuteScalar(str));
        }

        /// <summary>
        /// 判断数据库中是否存在数据权限设定表
        /// </summary>
        /// <returns></returns>
        public static bool CheckHadDataGrantTable()
        {
            // The first call decides the answer for the whole process. The check runs against the
            // operation database's connection string, not this instance's connection.
            if (_checkHadDataGrantTable < 0)
            {
                TALVITOR.DBUtility.DBProviderEnum provider = TALVITOR.DBUtility.PubConstant.GetDBProvider(TALVITOR.DBUtility.DatabaseType.OperationDB);
                if (provider == TALVITOR.DBUtility.DBProviderEnum.SqlServer)
                {
                    // On SQL Server the table is found by name in sysobjects.
                    if (TALVITOR.DBUtility.SqlHelper.ExecuteScalar(TALVITOR.DBUtility.PubConstant.ConnectionString, CommandType.Text,
                        "select name from sysobjects where name='sys_datagranttype'") == null)
                        _checkHadDataGrantTable = 0;
                    else
                        _checkHadDataGrantTable = 1;
                }
                else if (provider == TALVITOR.DBUtility.DBProviderEnum.OleDb)
                {
                    if (TALVITOR.DBUtility.OleDbHelper.ExistsTableName(TALVITOR.DBUtility.DatabaseType.OperationDB, "sys_datagranttype"))
                        _checkHadDataGrantTable = 1;
                    else
                        _checkHadDataGrantTable = 0;
                }
                else
                {
                    // Any other provider counts as having no grant table, so NeedControlGrant
                    // returns false after its POS check for every user.
                    _checkHadDataGrantTable = 0;
                }
            }

            return _checkHadDataGrantTable > 0;
        }

        #endregion

        #endregion

        #region  Word标签替换使用
        /// <summary>
        /// 加载用户数据授权列表的中文描述
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="grantId"></param>
        /// <returns></returns>
        public DataTable LoadUserDataGrantListCN(int userId, string grantId)
        {
            // A * row for this user and type short-circuits to a one-row table holding * in
            // enumtablecode.
            if (this.ExecuteScalar("select * from sys_usergrant where userid=" + userId.ToString()
                + " and granttypecode='" + SqlQuote(grantId) + "' and enumcodevalue='*'") != null)
            {
                return this.ExecuteTable("select '*' as enumtablecode");
            }

            DataTable tb = this.ExecuteTable("select * from sys_datagranttype where dmgranttypecode='" + SqlQuote(grantId) + "'");
            if (tb.Rows.Count == 0)
                throw new Exception("Sorry, Err in LoadUserDataGrantListCN!");

            DataRow dr = tb.Rows[0];
            StringBuilder sb = new StringBuilder();
            // Builds a correlated EXISTS query that returns the display column, as enumtablecode,
            // for each reference row whose id field equals one of the user's granted values:
            // "select <namefield> as enumtablecode from <refcode> where exists (... and
            // enumcodevalue = <idfield> )".
            sb.Append("select ");
            sb.Append(dr["dmdatatablenamefield"].ToString());
            sb.Append(" as enumtablecode from ");
            sb.Append(dr["refcode"].ToString());
            sb.Append(" where exists ( select enumcodevalue from sys_usergrant where userid = " + userId.ToString()
                + " and granttypecode='" + SqlQuote(grantId) + "'");
            sb.Append(" and enumcodevalue = ");
            sb.Append(dr["dmdatatableidfield"].ToString());
            sb.Append(" )");

            // Uses the same sort rule as LoadDataGrantSourceTable: order by the id field only when
            // one is set and the table name does not start with sys_.
            if (dr["dmdatatableidfield"].ToString().Length > 0
                && !dr["refcode"].ToString().StartsWith("sys_"))
            {
                sb.Append(" order by ");
                sb.Append(dr["dmdatatableidfield"].ToString());
            }

            return this.ExecuteTable(sb.ToString());
        }
        #endregion
    }
}
