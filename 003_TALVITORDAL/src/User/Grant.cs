/*
 * Reads and writes function grants, meaning which menus and operations a role or a user may use,
 * optionally per account set. Grants sit in a grant table and menus in a menu table, both read
 * from the history schema on shop logins. Load methods build SQL text by concatenation, doubling
 * single quotes through SqlText, and return DataTables. Update and copy methods delete the old
 * rows and insert the new ones inside BeginTran/CommitTran, rolling back when a statement fails.
 * The cached hadaccInRole flag decides whether role statements filter on and write accCode, and
 * the static HasGrant/HasMenuGrant helpers check the logged-in user's operations for a menu.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using TALVITOR.DBUtility;
using System.Data.SqlClient;
using System.Data.Common;
using TALVITOR.Utility;
using TALVITOR.Entity;

namespace TALVITOR.DAL.User
{
    /// <summary>
    /// 功能授权
    /// </summary>
    public partial class Grant : BaseData
    {
        /// <summary>
        /// 是否存在会计区分的权限
        /// </summary>
        private int _hadaccInRole = -1;
        /// <summary>
        /// The first read calls ExistCol once and caches 1 or 0 in _hadaccInRole, where -1 means
        /// not yet probed. Later reads on the same instance return the cached answer without a
        /// database query. Every role delete and insert below checks this flag before adding an
        /// accCode condition or column.
        /// </summary>
        public bool hadaccInRole
        {
            get
            {
                if (_hadaccInRole == -1)
                {
                    if (ExistCol("CROLEGRANTPOWERSET", "accCode"))
                        _hadaccInRole = 1;
                    else
                        _hadaccInRole = 0;
                }

                return _hadaccInRole == 1;
            }
        }

        /// <summary>
        /// 菜单单据数据库表名
        /// </summary>
        private string TableNameOfMenu
        {
            get
            {
                // On shop logins the table name gets the PubConstant.HisSchema prefix. Otherwise
                // it is left unqualified, so it resolves in the connection's default schema.
                if (!TALVITOR.DBUtility.LoginInformation.IsShop)
                    return "CMENUDATA";
                else
                    return PubConstant.HisSchema + "CMENUDATA";
            }
        }

        /// <summary>
        /// 工具菜单授权数据库表名
        /// </summary>
        private string TableNameOfGrant
        {
            get
            {
                // Same schema rule as TableNameOfMenu. Every grant read, update and copy in this
                // class goes through this name, so shop logins never touch the unprefixed table.
                if (!TALVITOR.DBUtility.LoginInformation.IsShop)
                    return "CROLEGRANTPOWERSET";
                else
                    return PubConstant.HisSchema + "CROLEGRANTPOWERSET";
            }
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubles each single quote so the value can sit inside a '...' SQL literal, e.g. a'b
            // becomes a''b. Null stays null, and concatenating null into a string adds nothing, so
            // a null value becomes an empty literal.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 构造函数(业务数据库)
        /// </summary>
        public Grant()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="connection">连接(与调用者共享事务)</param>
        public Grant(CLConnection connection)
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
        /// 获取账套列表
        /// </summary>
        /// <returns></returns>
        public DataTable LoadAccounts()
        {
            // Lists the accounts of the current "sets" connection parameter, with columns aliased
            // to cacccode/caccname. The default account comes first (isDefault desc), then the
            // rest in accGuid order.
            string strSql = "select accCode as cacccode,accName as caccname,ispasswordprotected from  " + this.SysSchema + "tbSystemAccounts where sets='" + TALVITOR.DBUtility.PubConstant.GetConnectionPara("sets") + "' order by isDefault desc,accGuid";
            return ExecuteTable(strSql);
        }
       
        /// <summary>
        /// 加载用户列表
        /// </summary>
        /// <returns></returns>
        public DataTable LoadUsers(bool includeAdmin)
        {
            // With includeAdmin false, rows with isadmin = 0 are the only ones returned. With true
            // there is no filter. Either way the rows are ordered by userCode.
            string strSql = "select * from " + this.SysSchema + "sys_loginUsers " + (includeAdmin ? "" : "where isadmin = 0") + " order by userCode";
            return ExecuteTable(strSql);
        }

        /// <summary>
        /// 加载角色列表
        /// </summary>
        /// <returns></returns>
        public DataTable LoadRoles()
        {
            // Returns every role, grouped by roletype and ordered by rolecode within each type.
            string strSql = "select * from " + this.SysSchema + "CUSERROLEDATA order by roletype,rolecode";
            return ExecuteTable(strSql);
        }

        /// <summary>
        /// 加载模块列表
        /// </summary>
        public DataTable LoadModule()
        {
            // Modules are the menu rows whose subid is '-1'. The constant columns rolecode '0' and
            // itype 2 mark them as module rows, where LoadMenuDirectory tags its rows itype 0.
            string strSql = "select menuid as cmenuid,menuNameCaption as cmenuname,subid,menuNameCaption as menuname,'0' as rolecode,2 as itype,menuFace from " + TableNameOfMenu + " where subid='-1' order by menuid";
            return ExecuteTable(strSql);
        }

        /// <summary>
        /// 加载菜单目录(不包括工具栏菜单)
        /// </summary>
        public DataTable LoadMenuDirectory()
        {
            // A menu's subid is its module, so ordering by cparentmenuid and iorder (the id) lists a
            // module's menus depth first, as frmGrant builds its tree.
            string strSql = "select menuid as cmenuid,menuNameCaption as cmenuname,subid as cparentmenuid,menuid as iorder,'0' as rolecode,0 as itype,menuFace from " + TableNameOfMenu + " where MENUTYPE<>'3' order by menuid";
            // Rows with MENUTYPE '3' are left out because they are operation rows, which
            // LoadSystemGrantsCross turns into columns rather than tree nodes.
            return ExecuteTable(strSql);
        }

        /// <summary>
        /// 加载系统所有的按钮授权与菜单关系
        /// </summary>
        /// <param name="parentMenuId">菜单模块</param>
        /// <returns></returns>
        public DataTable LoadSystemGrantsCross(string parentMenuId)
        {
            // frmGrant's cross table: a row per menu under parentMenuId (every menu when it is
            // empty) and a column per operation, empty where the menu defines the operation and
            // DBNull where it does not.
            DataTable tblCross = ExecuteTable("select menuid as cmenuid,menuNameCaption as cmenuname,subid as cparentmenuid,case when menutype='2' then 1 else 0 end as bendgrade from " + TableNameOfMenu + " where menutype<>'3' and menuid like '" + SqlText(parentMenuId) + "%' order by menuid");
            // Added after the query with a default of false, so every menu row starts unticked and
            // the caller can bind a checkbox to it.
            DataColumn colSelected = new DataColumn("bselected", typeof(bool));
            colSelected.DefaultValue = false;
            tblCross.Columns.Add(colSelected);
            // Operation rows carry the menuid of the menu that owns them and the operation name in
            // operate. The same LIKE prefix keeps them in step with the menu rows above. An empty
            // parentMenuId gives LIKE '%', which matches every non-null menuid.
            DataTable tblOperate = ExecuteTable("select menuid,operate from " + TableNameOfMenu + " where menutype='3' and menuid like '" + SqlText(parentMenuId) + "%'");
            foreach (DataRow rowOperate in tblOperate.Rows)
            {
                string operate = TypeConvert.ToString(rowOperate["operate"]);
                // A column is created only the first time an operation name is seen. Example:
                // menus A and B both define operation X, so one X column is added; A and B get ""
                // in it and every other row keeps DBNull.
                if (!tblCross.Columns.Contains(operate))
                {
                    tblCross.Columns.Add(operate, typeof(string));
                }
                // DataTable filter expressions also quote text with single quotes and escape them
                // by doubling. SqlText therefore keeps a menu id containing a quote from breaking
                // the Select expression.
                foreach (DataRow rowMenu in tblCross.Select("cmenuid='" + SqlText(TypeConvert.ToString(rowOperate["menuid"])) + "'"))
                {
                    rowMenu[operate] = string.Empty;
                }
            }
            // Loaded as read, so frmGrant sees only the user's later ticks as changes.
            tblCross.AcceptChanges();
            return tblCross;
        }

        /// <summary>
        /// 按账套、登录者ID,查询授权
        /// </summary>
        public DataTable LoadUserGrant(int userId, string accCode)
        {
            // Only rows with isrole=0 for the user are returned. An empty accCode drops the
            // account condition, so the rows of every account come back. A null accCode throws on
            // the Length check.
            string strSql = "select menuid as cmenuid,operate as coperate from " + TableNameOfGrant + " where userid=" + userId.ToString() +
                ((accCode.Length > 0) ? " and accCode='" + SqlText(accCode) + "'" : "") + " and isrole=0 ";
            return ExecuteTable(strSql);
        }

        /// <summary>
        /// 按账套、会计期,查询授权
        /// </summary>
        /// <param name="roleCode"></param>
        /// <returns></returns>
        public DataTable LoadRoleGrant(string roleCode, string accCode)
        {
            // Same account rule as LoadUserGrant, keyed by the escaped roleCode. Unlike the role
            // update methods, this does not consult hadaccInRole before filtering on accCode.
            string strSql = "select menuid as cmenuid,operate as coperate from " + TableNameOfGrant + " where roleCode='" + SqlText(roleCode) + "'" +
                ((accCode.Length > 0) ? " and accCode='" + SqlText(accCode) + "'" : "") + " and isrole=0 ";
            return ExecuteTable(strSql);
        }

        /// <summary>
        /// 加载角色用户授权
        /// </summary>
        public DataTable LoadUserRoleList(int userId)
        {
            // Returns the role memberships recorded for the user, ordered by roleCode.
            string strSql = "select * from " + SysSchema + "CUSERROLEGRADE where userId=" + userId.ToString() + " order by roleCode";
            return ExecuteTable(strSql);
        }

        /// <summary>
        /// 是否有填写账套(平台表)
        /// </summary>
        /// <returns></returns>
        public bool ExistAccountCodeInRoleGrant()
        {
            string strSql = "select count(*) from " + TableNameOfGrant;
            object o = ExecuteScalar(strSql);
            return (o != null);
        }

        /// <summary>
        /// 更改授权
        /// </summary>
        public void UpdateRoleMenuGrant(string accCode,string roleCode,string menuid, List<string> lstOperate)
        {
            // Replaces the role's grants for one menu. Every row for the menu and role is deleted,
            // then one row is inserted per entry in lstOperate, all in one transaction, so a
            // failed insert leaves the earlier grants in place. An empty list simply revokes the
            // menu. A duplicate entry inserts a duplicate row.
            BeginTran();
            try
            {
                //先删除菜单权限
                string strSql = "delete  " + TableNameOfGrant + " where menuid='" + SqlText(menuid) +
                    "' and roleCode='" + SqlText(roleCode) + "'" +
                    ((hadaccInRole && accCode.Length > 0) ? " and accCode='" + SqlText(accCode) + "'" : "");
                // accCode joins both the delete filter and the insert columns only when
                // hadaccInRole is true and accCode is non-empty. Otherwise the delete removes the
                // role's rows for this menu in every account.
                ExecuteNonQuery(strSql);

                foreach (string operate in lstOperate)
                {
                    //添加授权
                    strSql = "insert into " + TableNameOfGrant + "(" +
                    ((hadaccInRole && accCode.Length > 0) ? "accCode," : "") + "roleCode,menuid,operate,isrole) values(" +
                    ((hadaccInRole && accCode.Length > 0) ? "'" + SqlText(accCode) + "'," : "") +
                    "'" + SqlText(roleCode) + "','" + SqlText(menuid) + "','" + SqlText(operate) + "',0)";
                    ExecuteNonQuery(strSql);
                }

                CommitTran();
            }
            catch
            {
                RollbackTran();
                // A bare throw rethrows the original exception after the rollback, so the caller
                // still sees the failure with its stack trace.
                throw;
            }
        }

        /// <summary>
        /// 操作更改之后修改菜单权限
        /// </summary>
        public void UpdateUserMenuGrant(string accCode,int userId, string menuid, List<string> lstOperate)
        {
            // Same replace-all pattern for one user, limited to isrole=0 rows. An empty accCode
            // widens the delete to every account.
            BeginTran();
            try
            {
                //先删除菜单权限
                string strSql = "delete from " + TableNameOfGrant + " where menuid='" + SqlText(menuid) +
                    "' and isrole=0 and userId=" + userId.ToString() +
                    ((accCode.Length > 0) ? " and accCode='" + SqlText(accCode) + "'" : "");
                ExecuteNonQuery(strSql);

                foreach (string operate in lstOperate)
                {
                    //添加授权
                    strSql = "insert into " + TableNameOfGrant + "(accCode,userId,menuid,operate,isrole) values('" +
                        SqlText(accCode) + "'," + userId.ToString() + ",'" + SqlText(menuid) + "','" + SqlText(operate) + "',0)";
                    ExecuteNonQuery(strSql);
                }

                CommitTran();
            }
            catch
            {
                RollbackTran();
                throw;
            }
        }

        /// <summary>
        /// 清除用户菜单授权
        /// </summary>
        public void ClearUserMenuGrant(string accCode, int userId)
        {
            // This method opens no transaction of its own. Called from GrantUserForAccManager, it
            // runs after that method's BeginTran. An empty accCode clears the user's isrole=0 rows
            // in every account.
            string strSql = "delete from " + TableNameOfGrant + " where userId=" + userId.ToString() + " and isrole=0" +
                ((accCode.Length > 0) ? " and accCode='" + SqlText(accCode) + "'" : "");
            ExecuteNonQuery(strSql);
        }

        /// <summary>
        /// 授权给该用户会计管理所有权限(复制该账套角色roleCode中菜单权限)
        /// </summary>
        public void GrantUserForAccManager(string accCode, int userId)
        {
            // Gives the user the menu rows that role '01' holds in this account. The user's old
            // rows are cleared first, then the role's rows are copied as isrole=0 user rows
            // stamped with accCode and userId.
            BeginTran();
            try
            {
                //先删除授权
                ClearUserMenuGrant(accCode, userId);

                if (PubConstant.IsOracle)
                {
                    //复制账套权限表的角色数据(复制会计管理角色(roleCode))
                    string strSql = "insert into " + TableNameOfGrant + "(accCode,userId,menuid,operate,isrole) " +
                        "select '" + SqlText(accCode) + "'," + userId.ToString() + ",menuid,operate,0 from " +
                        TableNameOfGrant + " where accCode='" + SqlText(accCode) + "' and roleCode='01'";
                    ExecuteNonQuery(strSql);
                }
                else
                {
                    //复制账套权限表的角色数据(复制会计管理角色(roleCode))
                    string strSql = "insert into " + TableNameOfGrant + "(accCode,userId,menuid,operate,isrole) " +
                        "select '" + SqlText(accCode) + "'," + userId.ToString() + ",menuid,operate,0 from " +
                        TableNameOfGrant + " where accCode='" + SqlText(accCode) + "' and roleCode='01' ORDER BY dataid";
                    // The non-Oracle statement differs from the Oracle one only by ORDER BY dataid
                    // on the SELECT.
                    ExecuteNonQuery(strSql);
                }

                CommitTran();
            }
            catch
            {
                RollbackTran();
                throw;
            }
        }

        /// <summary>
        /// 复制角色授权
        /// </summary>
        public void CopyRoleGrantFromRole(string accCode, string roleCode, string sourceRoleCode)
        {
            // All three strings are escaped once at the start. The statements below concatenate
            // them directly and must not escape them again.
            accCode = SqlText(accCode);
            roleCode = SqlText(roleCode);
            sourceRoleCode = SqlText(sourceRoleCode);

            BeginTran();
            try
            {
                //先删除授权
                ExecuteNonQuery("delete from " + TableNameOfGrant + " where roleCode='" + roleCode + "'" +
                                ((hadaccInRole && this.GetAccCodeForSql(accCode).Length > 0) ? " and " + this.GetAccCodeForSql(accCode) : ""));

                // Both branches insert the same columns from the same source rows. The Oracle
                // statement only wraps the SELECT in parentheses.
                if (PubConstant.IsOracle)
                {
                    //复制账套权限表的账套数据
                    string strSql = "INSERT INTO " + TableNameOfGrant + "(" +
                                    ((hadaccInRole && this.GetAccCodeForSql(accCode).Length > 0) ? "accCode," : "") + "roleCode,menuid,isrole,OPERATE " +
                                    ") (SELECT" +
                                    ((hadaccInRole && this.GetAccCodeForSql(accCode).Length > 0) ? " '" + accCode + "'," : "") + "'" + roleCode + "',MENUID,0 as isrole,OPERATE FROM " +
                                    TableNameOfGrant + " WHERE roleCode='" + sourceRoleCode + "'" +
                                    ((hadaccInRole && this.GetAccCodeForSql(accCode).Length > 0) ? " and " + this.GetAccCodeForSql(accCode) : "") + ")";
                    ExecuteNonQuery(strSql);
                }
                else
                {
                    //复制账套权限表的账套数据
                    string strSql = " INSERT INTO " + TableNameOfGrant + "(" +
                                    ((hadaccInRole && this.GetAccCodeForSql(accCode).Length > 0) ? "accCode," : "") + "roleCode,menuid,isrole,OPERATE " +
                                    ") SELECT" +
                                    ((hadaccInRole && this.GetAccCodeForSql(accCode).Length > 0) ? " '" + accCode + "'," : "") + "'" + roleCode + "',MENUID,0 as isrole,OPERATE FROM " +
                                    TableNameOfGrant + " WHERE roleCode='" + sourceRoleCode + "'" +
                                    ((hadaccInRole && this.GetAccCodeForSql(accCode).Length > 0) ? " and " + this.GetAccCodeForSql(accCode) : "");
                    ExecuteNonQuery(strSql);

                }

                CommitTran();
            }
            catch
            {
                RollbackTran();
                throw;
            }
        }

        /// <summary>
        /// 拷贝该账套角色授权到该角色
        /// </summary>
        public void CopyRoleGrantFromUser(string accCode, string roleCode, int sourceUserId)
        {
            // sourceUserId is an int, so it is formatted straight into the SQL, and only the two
            // strings need escaping.
            accCode = SqlText(accCode);
            roleCode = SqlText(roleCode);

            BeginTran();
            try
            {
                //先删除功能权限
                ExecuteNonQuery("DELETE FROM " + TableNameOfGrant + " WHERE roleCode='" + roleCode + "'" +
                                ((hadaccInRole && this.GetAccCodeForSql(accCode).Length > 0) ? " and " + this.GetAccCodeForSql(accCode) : ""));

                if (PubConstant.IsOracle)
                {
                    //复制账套角色功能权限
                    string strSql = "INSERT INTO " + TableNameOfGrant + "(" +
                                    ((hadaccInRole && this.GetAccCodeForSql(accCode).Length > 0) ? "accCode," : "") + "roleCode,menuid,OPERATE,isrole " +
                                    ") (SELECT" +
                                    ((hadaccInRole && this.GetAccCodeForSql(accCode).Length > 0) ? " '" + accCode + "'," : "") + "'" + roleCode + "',MENUID,OPERATE,0 as isrole FROM " +
                                    TableNameOfGrant + " WHERE" +
                                    ((hadaccInRole && this.GetAccCodeForSql(accCode).Length > 0) ? " " + this.GetAccCodeForSql(accCode) : "") + " and userId=" + sourceUserId.ToString() +
                                    ((hadaccInRole && this.GetAccCodeForSql(accCode).Length > 0) ? " and " + this.GetAccCodeForSql(accCode) : "") + " and isrole=0)";
                    ExecuteNonQuery(strSql);
                }
                else
                {
                    //复制账套角色功能权限
                    string strSql = "INSERT INTO " + TableNameOfGrant + "(" +
                                   ((hadaccInRole && this.GetAccCodeForSql(accCode).Length > 0) ? "accCode," : "") +
                                   "roleCode,menuid,OPERATE,isrole " +
                                   ") SELECT" +
                                    ((hadaccInRole && this.GetAccCodeForSql(accCode).Length > 0) ? " '" + accCode + "'," : "") +
                                   "'" + roleCode + "',MENUID,OPERATE,0 as isrole FROM " +
                                   TableNameOfGrant + " WHERE " +
                                   ((hadaccInRole && this.GetAccCodeForSql(accCode).Length > 0) ? " " + this.GetAccCodeForSql(accCode) : "root = 1" ) + " and userId=" + sourceUserId.ToString() +
                                   ((hadaccInRole && this.GetAccCodeForSql(accCode).Length > 0) ? " and " + this.GetAccCodeForSql(accCode) : "") + " and isrole=0 ";
                    ExecuteNonQuery(strSql);

                }

                CommitTran();
            }
            catch
            {
                // Unlike the other copy methods, this catch does not rethrow. After the rollback
                // the method returns normally, so the caller gets no exception and the role may be
                // left as it was.
                RollbackTran();
            }
        }

        /// <summary>
        /// 拷贝该账套角色授权用户功能
        /// </summary>
        public void CopyUserGrantFromRole(string acccode, int userid, string sourceRoleCode)
        {
            acccode = SqlText(acccode);
            sourceRoleCode = SqlText(sourceRoleCode);

            BeginTran();
            try
            {
                //先删除授权
                string strSql = "delete " + TableNameOfGrant + " where userId=" + userid.ToString() +
                     ((hadaccInRole && this.GetAccCodeForSql(acccode).Length > 0) ? " and " + this.GetAccCodeForSql(acccode) : "");
                ExecuteNonQuery(strSql);

                if (PubConstant.IsOracle)
                {
                    //拷贝该账套角色授权用户功能
                    strSql = "INSERT INTO " + TableNameOfGrant + "(accCode,userid,menuid,OPERATE,isrole) " +
                    "(SELECT '" + acccode + "'," + userid.ToString() + ",MENUID,OPERATE,0 as isrole FROM " +
                    TableNameOfGrant + " WHERE userId=" + userid.ToString() +
                    (hadaccInRole ? " and " + this.GetAccCodeForSql(acccode) : "") + " and isrole=1" +
                    " and MENUID not in " + "(SELECT MENUID FROM " + TableNameOfGrant +
                    " WHERE " + (hadaccInRole ? " " + this.GetAccCodeForSql(acccode) : "root = 1") + " and roleCode='" + sourceRoleCode + "'" + ")" +
                    ((hadaccInRole && this.GetAccCodeForSql(acccode).Length > 0) ? " and " + this.GetAccCodeForSql(acccode) : "") + ")";
                    ExecuteNonQuery(strSql);
                }
                else
                {
                    //拷贝该账套角色授权用户功能
                    strSql = "INSERT INTO " + TableNameOfGrant + "(accCode,userid,menuid,OPERATE,isrole) " +
                    "SELECT '" + acccode + "'," + userid.ToString() + ",MENUID,OPERATE,0 as isrole FROM " +
                    TableNameOfGrant + " WHERE userId=" + userid.ToString() +
                    ((hadaccInRole && this.GetAccCodeForSql(acccode).Length > 0) ? " and " + this.GetAccCodeForSql(acccode) : "") + " and isrole=1" +
                    " and MENUID not in " + "(SELECT MENUID FROM " + TableNameOfGrant +
                    " WHERE " + (hadaccInRole ? " " + this.GetAccCodeForSql(acccode) : "root = 1") + " and roleCode='" + sourceRoleCode + "'" + ")" +
                    ((hadaccInRole && this.GetAccCodeForSql(acccode).Length > 0) ? " and " + this.GetAccCodeForSql(acccode) : "");
                    ExecuteNonQuery(strSql);
                }

                CommitTran();
            }
            catch
            {
                RollbackTran();
                throw;
            }
        }

        /// <summary>
        /// 拷贝该用户授权用户功能
        /// </summary>
        public void CopyUserGrantFromUser(string acccode, int userid, int sourceUserId)
        {
            acccode = SqlText(acccode);

            BeginTran();
            try
            {
                //先删除授权
                string strSql = "DELETE " + TableNameOfGrant + " WHERE userId=" + userid.ToString() + ((hadaccInRole && this.GetAccCodeForSql(acccode).Length > 0) ? " and " + this.GetAccCodeForSql(acccode) : "");
                ExecuteNonQuery(strSql);

                if (PubConstant.IsOracle)
                {
                    //拷贝该账套角色授权用户功能
                    strSql = "INSERT INTO " + TableNameOfGrant + "(accCode,userid,menuid,OPERATE,isrole) " +
                   "(SELECT '" + acccode + "'," + userid.ToString() + ",MENUID,OPERATE,0 as isrole FROM " +
                   TableNameOfGrant + " WHERE userId=" + sourceUserId.ToString() +
                   ((hadaccInRole && this.GetAccCodeForSql(acccode).Length > 0) ? " and " + this.GetAccCodeForSql(acccode) : "") +
                   ((hadaccInRole && this.GetAccCodeForSql(acccode).Length > 0) ? " and " + this.GetAccCodeForSql(acccode) : "") + ")";
                    ExecuteNonQuery(strSql);
                }
                else
                {
                    //拷贝该账套角色授权用户功能
                    strSql = "INSERT INTO " + TableNameOfGrant + "(accCode,userid,menuid,OPERATE,isrole) " +
                  "SELECT '" + acccode + "'," + userid.ToString() + ",MENUID,OPERATE,0 as isrole FROM " +
                  TableNameOfGrant + " WHERE userId=" + sourceUserId.ToString() +
                  ((hadaccInRole && this.GetAccCodeForSql(acccode).Length > 0) ? " and " + this.GetAccCodeForSql(acccode) : "") +
                  ((hadaccInRole && this.GetAccCodeForSql(acccode).Length > 0) ? " and " + this.GetAccCodeForSql(acccode) : "");
                    ExecuteNonQuery(strSql);
                }
                
                CommitTran();
            }
            catch
            {
                RollbackTran();
                throw;
            }
        }

        /// <summary>
        /// 获取用户能访问的一级菜单
        /// </summary>
        public void LoadUserMenuList(string accCode,int userId, string subId, out DataTable tblMenus, out bool isAdmin)
        {
            // An empty subId returns an empty table and false without touching the database.
            if (subId.Length == 0)
            {
                tblMenus = new DataTable();
                isAdmin = false;
                return;
            }

            UserEnum uesrGrade;
            // isAdmin is true only when the other overload reports SuperAdmin. An Admin grade maps
            // to false.
            LoadUserMenuList(accCode, userId, subId, out tblMenus, out uesrGrade);
            isAdmin= uesrGrade== UserEnum.SuperAdmin ;
        }

        /// <summary>
        /// 获取用户能访问的一级菜单
        /// </summary>
        public void LoadUserMenuList(string accCode, int userId, string subId, out DataTable tblMenus, out UserEnum userGrade)
        {
            if (subId.Length == 0)
            {
                tblMenus = new DataTable();
                userGrade = UserEnum.Normal;
                return;
            }

            // The grade starts at Normal and is raised only inside the Oracle branch.
            userGrade = UserEnum.Normal;

            if (PubConstant.IsOracle)
            {
                //oracle数据库普通管理员只能访问只读菜单

                //查询菜单目录(自身)
                string strSql = "Select MENUID,MenuName,Subid,Row_Number() over (order by MENUID) line,MENUTYPE,menunamecaption,MENUIMAGE from " + TableNameOfMenu + " where userid=" + TALVITOR.DBUtility.LoginInformation.LoginUserId.ToString() +
                          ((subId.Length > 0) ? " and subid='" + SqlText(subId) + "'" : "") +
                          " and operate='READ' and MENUTYPE<>'3' order by MENUID";
                tblMenus = ExecuteTable(strSql);

                SqlParameter[] param = new SqlParameter[2];
                param[0] = new SqlParameter("v_itype", SqlDbType.NVarChar, 20);
                param[1] = new SqlParameter("v_isUpperAdmin", SqlDbType.Int);

                param[0].Value = accCode;
                param[1].Value = userId;

                //将存储过程返回值保存到表中
                tblMenus = ExecuteTable("func_sys_grantadmin_upper", param);

                // ExecuteScalar yields the first column of the first row, or null when no row
                // matches. Convert.ToInt32 turns null into 0, so a user with no matching row is
                // not raised to Admin.
                if (Convert.ToInt32(ExecuteScalar("SELECT * FROM " + this.SysSchema + "CusergradeUpperAdmin where SysAdminGrade='01' and userId=" + userId.ToString())) > 0)
                {
                    //显示账套级权限的所有菜单
                    strSql = "Select MENUID,MenuName,Subid,Row_Number() over (order by MENUID) line,MENUTYPE,menunamecaption,MENUIMAGE from " + TableNameOfMenu + " where userid=" + TALVITOR.DBUtility.LoginInformation.LoginUserId.ToString() +
                         ((subId.Length > 0) ? " and subid='" + SqlText(subId) + "'" : "") +
                         "  and MENUTYPE<>'3' order by MENUID";
                    tblMenus = ExecuteTable(strSql);
                    userGrade = UserEnum.Admin;
                }
                else
                {
                    // Checked only when the user is not already an upper admin. Membership in role
                    // '01' raises the grade to SuperAdmin.
                    int isSuperAdmin = Convert.ToInt32(ExecuteScalar("SELECT * FROM " + SysSchema + "CUSERROLEGRADE where roleCode='01' AND UserId=" + userId.ToString()));
                    if (isSuperAdmin > 0)
                    {
                        //显示账套级权限的所有菜单
                        strSql = "Select MENUID,MenuName,Subid,Row_Number() over (order by MENUID) line,MENUTYPE,menunamecaption,MENUIMAGE from " + TableNameOfMenu + " where userid=" + TALVITOR.DBUtility.LoginInformation.LoginUserId.ToString() +
                            ((subId.Length > 0) ? " and subid='" + SqlText(subId) + "'" : "") +
                            "  and MENUTYPE<>'3' order by MENUID";
                        tblMenus = ExecuteTable(strSql);

                        userGrade = UserEnum.SuperAdmin;
                    }
                }

                 tblMenus = null;
            }
            else
            {
                // The three parameter names must match the stored procedure's arguments, and the
                // account code and subId are limited to 20 characters.
                SqlParameter[] param = new SqlParameter[3];
                param[0] = new SqlParameter("@v_iacccode", SqlDbType.NVarChar, 20);
                param[1] = new SqlParameter("@v_userid", SqlDbType.Int);
                param[2] = new SqlParameter("@v_subid", SqlDbType.NVarChar, 20);

                param[0].Value = accCode;
                param[1].Value = userId;
                param[2].Value = subId;

                // On SQL Server, the stored procedure alone supplies the menus of subId, and
                // userGrade stays Normal.
                tblMenus = ExecuteTable("func_sys_grantadmin_upper", param);
            }
        }

        /// <summary>
        /// 将新菜单中尚不存在的菜单追加到菜单表
        /// </summary>
        private void AddMenuToDataTable_Access(DataTable tblMenu, DataTable tblNewMenu)
        {
            // Rows.Find looks up the first column of each new row, so tblMenu must have a primary
            // key on that value. A missing row is added with only its first column set. Example:
            // if tblNewMenu holds X twice and tblMenu lacks X, the first X is added and the second
            // is then found and skipped.
            foreach (DataRow row in tblNewMenu.Rows)
            {
                if (tblMenu.Rows.Find(row[0]) != null)
                {
                    continue;
                }

                tblMenu.Rows.Add(new object[] { row[0] });
            }
        }

        /// <summary>
        /// 某用户菜单列表
        /// </summary>
        public DataTable LoadUserAllMenuList(string accCode, int userId)
        {
            // The Oracle rows are filtered by the logged-in user's id from LoginInformation and
            // operate='READ'. accCode and userId are used only by the stored procedure in the
            // other branch.
            if (PubConstant.IsOracle)
            {
                //oracle数据库普通管理员只能访问只读菜单
                string strSql = "Select MENUID,MenuName,Subid,Row_Number() over (order by MENUID) line,MENUTYPE,menunamecaption,MENUIMAGE from " + TableNameOfMenu + " where userid=" + LoginInformation.LoginUserId.ToString() +
                            " and operate='READ' and MENUTYPE<>'3' order by MENUID ";
                return ExecuteTable(strSql);
            }
            else
            {
                SqlParameter[] param = new SqlParameter[2];
                param[0] = new SqlParameter("@v_iacccode", SqlDbType.NVarChar, 20);
                param[1] = new SqlParameter("@v_userid", SqlDbType.Int);
                param[0].Value = accCode ;
                param[1].Value = userId;
                // The procedure receives the account code and user id and supplies the full menu
                // list without a subId filter.
                return ExecuteTable("func_sys_grantadmin_all_uper", param);
            }
        }

        /// <summary>
        /// 获取用户有权限的操作(增参账套号,修改选择账套时的权限[权限做了账套权限区分])
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="menuId"></param>
        /// <returns></returns>
        public List<string> GetUserGrantOfMenu(int userId,string accCode, string menuId)
        {
            // An empty accCode falls back to the two-argument overload, which works without an
            // account.
            if (accCode.Length == 0)
            {
                return GetUserGrantOfMenu(userId,menuId);
            }

            SqlParameter[] param = new SqlParameter[3];
            param[0] = new SqlParameter("@v_iacccode", SqlDbType.NVarChar, 20);
            param[1] = new SqlParameter("@v_userid", SqlDbType.Int);
            param[2] = new SqlParameter("@v_menuid", SqlDbType.NVarChar, 20);

            param[0].Value = accCode;
            param[1].Value = userId;
            param[2].Value = menuId;

            // Shop logins call the shop history procedure and others the system one. Each result
            // row's first column becomes one entry in the list.
            DataTable tbl = ExecuteTable(LoginInformation.IsShop ? "func_shop_his_user_grant_operate" : "func_sys_user_grant_operate", param);

            List<string> lst = new List<string>();

            foreach (DataRow r in tbl.Rows)
            {
                lst.Add(r[0].ToString());
            }

            return lst;
        }

        /// <summary>
        /// 获取用户有权限的操作
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="menuId"></param>
        /// <returns></returns>
        public List<string> GetUserGrantOfMenu(int userId, string menuId)
        {
            List<string> lst = new List<string>();

            // The branch is chosen from this connection's provider, _conn.DBProvider, whereas the
            // other methods in this class test PubConstant.IsOracle.
            if (_conn.DBProvider == DBProviderEnum.Oracle)
            {
                SqlParameter[] param = new SqlParameter[2];
                param[0] = new SqlParameter("@v_userid", SqlDbType.Int);
                param[1] = new SqlParameter("@v_menuid", SqlDbType.NVarChar, 20);

                param[0].Value = userId;
                param[1].Value = menuId;

                DataTable tbl = ExecuteTable(LoginInformation.IsShop ? "func_shop_his_user_grant_operate" : "func_sys_user_grant_operate", param);

                foreach (DataRow r in tbl.Rows)
                {
                    lst.Add(r[0].ToString());
                }
            }
            else
            {
                StringBuilder sb = new StringBuilder();

                if (LoginInformation.IsShop)
                {
                    // {0} is the menu id and {1} the user id. Both are filled by string.Format
                    // below.
                    sb.Append("select operate from shopdb..CUSERROLEGRANTDATA where menuid='{0}' and userid={1}");
                }
                else
                {
                    // If the user holds role '01', the batch returns a fixed list of eight
                    // operation names without looking at the menu. Otherwise it returns the union
                    // of operations granted through the user's roles and direct user grants for
                    // the menu, and UNION drops duplicate names.
                    sb.Append("if exists(select t.* from cuserrolegrant t inner join syscuserrolegrantdata s on t.rolecode=s.rolecode where s.usercode='{1}' and s.rolecode='01') ");
                    sb.Append("select '仅浏览' as operate union select '打印' as operate union select '修改' as operate union select '新增' as operate union select '删除'");
                    sb.Append("union select '增加单据' as operate union select '删除单据' as operate union select '修改单据' as operate ");
                    sb.AppendLine(" else");
                    sb.AppendLine(" select distinct o.operate from syscuserrolegrantdata d join syscuserrolegrantoper o on d.usercode=o.usercode and d.roleCode = o.rolecode where d.usercode={1} and o.menuId ='{0}' ");
                    sb.AppendLine(" union select operate from syscusergrantdata p where p.menuId ='{0}' and p.userid={1}");
                }

                // The menu id is escaped because it lands inside quotes. userId is an int, so its
                // formatted text cannot add quotes.
                DataTable tbl = ExecuteTable(string.Format(sb.ToString(), SqlText(menuId), userId.ToString()));

                foreach (DataRow r in tbl.Rows)
                {
                    lst.Add(r[0].ToString());
                }
            }

            return lst;
        }

        /// <summary>
        /// 判断菜单是否有此权限
        /// </summary>
        /// <param name="menuId"></param>
        /// <param name="grantName"></param>
        /// <returns></returns>
        public bool CheckMenuHasGrant(string menuId, string grantName)
        {
            // Returns true when the menu table has a row with a non-empty caption, a menutype
            // other than '1', and the given id and operation name. ExecuteScalar returns null when
            // there is no such row.
            if (LoginInformation.IsShop)
            {
                string strSql = "select distinct menuId from " + PubConstant.HisSchema + "CMENUDATA where menunamecaption <>'' and MENUTYPE<>'1' and MENUID='" + SqlText(menuId) + "' and operate='" + SqlText(grantName) + "'";
                return (null != ExecuteScalar(strSql));
            }
            else
            {
                string strSql = "select distinct menuId from " + PubConstant.SysSchema + "CMENUDATA where menunamecaption <>'' and MENUTYPE<>'1' and MENUID='" + SqlText(menuId) + "' and operate='" + SqlText(grantName) + "'";
                return (null != ExecuteScalar(strSql));
            }
        }

        /// <summary>
        /// 检查用户是否为管理员，用户管理人员不在1功能权限列表
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public bool CheckUserIsAdmin(int userId)
        {
            // @v_isSuperAdmin is an output parameter that the procedure fills. The account code
            // comes from LoginInformation, not from a caller argument.
            SqlParameter[] param = new SqlParameter[3];
            param[0] = new SqlParameter("@v_iacccode", SqlDbType.NVarChar, 20);
            param[1] = new SqlParameter("@v_userid", SqlDbType.Int);
            param[2] = new SqlParameter("@v_isSuperAdmin", SqlDbType.Int);
            param[2].Direction = ParameterDirection.Output;

            param[0].Value = TALVITOR.DBUtility.LoginInformation.AccountCode;
            param[1].Value = userId;

            ExecuteNonQuery("func_sys_check_grantadmin", param);

            // Any non-zero value in the output parameter counts as admin.
            return !(Convert.ToInt32(param[2].Value) == 0);
        }

        /// <summary>
        /// 按菜单ID返回数据
        /// </summary>
        /// <param name="menuId"></param>
        /// <returns></returns>
        public DataTable LoadMenuItem(string menuId)
        {
            // Returns every column of the rows with this menu id from the menu table of the
            // current schema.
            string strSql = "select * from " + TableNameOfMenu + " where menuId='" + SqlText(menuId) + "'";
            return ExecuteTable(strSql);
        }

        /// <summary>
        /// 通过菜单名称按子系统获取菜单号
        /// </summary>
        /// <param name="subId"></param>
        /// <param name="menuName"></param>
        /// <returns></returns>
        public string GetMenuIdbyName(string subId, string menuName)
        {
            // Matches the menu by name within one subsystem. HasGrant treats an empty result as
            // "no such menu".
            string strSql = "select menuId from " + TableNameOfMenu + " where menuName='" + SqlText(menuName) + "' and subId='" + SqlText(subId) + "' ";
            return TypeConvert.ToString(ExecuteScalar(strSql));
        }

        /// <summary>
        /// 获取菜单信息
        /// </summary>
        /// <param name="menuId"></param>
        /// <param name="menuName"></param>
        /// <param name="showDialog"></param>
        public void GetMenuNameAndShowMode(string menuId, ref string menuName, ref bool showDialog)
        {
            // When no row matches, the method returns early and the ref arguments keep the
            // caller's values. opendialog is cast to varchar before TypeConvert.ToBool reads it.
            string strSql = "select menuName as text,menutype,cast(opendialog as varchar) as opendialog from " + TableNameOfMenu + " where MENUID='" + SqlText(menuId) + "' and menutype <>'1'";
            DataTable tbl = ExecuteTable(strSql);
            if (tbl.Rows.Count <= 0)
            {
                return;
            }

            menuName = TypeConvert.ToString(tbl.Rows[0]["text"]);
            showDialog = TypeConvert.ToBool(tbl.Rows[0]["opendialog"]);
        }

        /// <summary>
        /// 获取菜单信息
        /// </summary>
        /// <param name="menuId"></param>
        /// <param name="menuName"></param>
        /// <param name="showDialog"></param>
        public void GetMenuNameAndShowMode(string menuId, ref string menuName,ref string command, ref bool showDialog)
        {
            // This overload reads menunamecaption instead of menuName. command is assigned only on
            // shop logins; otherwise it keeps the caller's value.
            string strSql = "select menunamecaption as text,menutype,cast(opendialog as varchar) as opendialog,command as cmd  from " + TableNameOfMenu + " where MENUID='" + SqlText(menuId) + "' and menutype <>'1' ";
            DataTable tbl = ExecuteTable(strSql);
            if (tbl.Rows.Count <= 0)
            {
                return;
            }

            menuName = TypeConvert.ToString(tbl.Rows[0]["text"]);
            if (LoginInformation.IsShop)
            {
                command =TypeConvert.ToString(tbl.Rows[0]["cmd"]);
            }
            showDialog = TypeConvert.ToBool(tbl.Rows[0]["opendialog"]);
        }

        /// <summary>
        /// 获取菜单图标名称
        /// </summary>
        /// <param name="menuId"></param>
        /// <returns></returns>
        public string GetMenuImageName(string menuId)
        {
            string strSql = "select MENUIMAGE from " + TableNameOfMenu + " where MENUTYPE<>'3' and MENUID='" + SqlText(menuId) + "'";
            string imageName = TypeConvert.ToString(ExecuteScalar(strSql));
            // An empty or missing image name falls back to the image name "default".
            if (imageName.Length == 0)
                return "default";
            else
                return imageName;
        }

        /// <summary>
        /// Returns the menu id when the logged-in user may use the voucher's menu, and an empty
        /// string when denied with throwException false. A missing menu returns empty for admins
        /// but throws for anyone else, whatever throwException says. An empty grantName means any
        /// granted operation is enough. Example: operations {A, B} and grantName C give a denial.
        /// </summary>
        public static string HasGrant(string subId, string voucherShowName, string grantName, bool throwException)
        {
            Grant grant = new Grant();
            string menuId = grant.GetMenuIdbyName(subId, voucherShowName);

            if (menuId.Length == 0)
            {
                if (LoginInformation.IsAdmin)
                    return string.Empty;

                throw new Exception("不存在单据("+voucherShowName+")对应的菜单记录");
            }

            //查询操作权限
            List<string> lstGrant = grant.GetUserGrantOfMenu(LoginInformation.LoginUserId,LoginInformation.AccountCode , menuId);
            // No operations at all means the user has no access to the menu. The specific
            // grantName is checked only after this test.
            if (lstGrant.Count == 0)
            {
                if (throwException)
                {
                    throw new Exception("该用户无权限维护单据(" + voucherShowName + ")请联系系统管理员！");
                }

                return string.Empty;
            }

            if (grantName.Length > 0)
            {
                if(!lstGrant.Contains(grantName))
                {
                    if (throwException)
                    {
                        throw new Exception("该用户无权限执行单据(" + voucherShowName + ")授权操作请联系系统管理员！");
                    }

                    return string.Empty;
                }
            }
            return menuId;
        }

        /// <summary>
        /// Boolean form for the logged-in user. Admins skip the operation lookup: with an empty
        /// grantName they pass at once, and otherwise HasCMenuGrant decides. Non-admins follow the
        /// same empty-list and grantName checks as HasGrant, and return false instead of throwing
        /// when throwException is false.
        /// </summary>
        public static bool HasMenuGrant(string menuId, string grantName, bool throwException)
        {
            Grant grant = new Grant();

            //查询操作权限
            List<string> lstGrant;
            if (!TALVITOR.DBUtility.LoginInformation.IsAdmin)
            {
                lstGrant = grant.GetUserGrantOfMenu(TALVITOR.DBUtility.LoginInformation.LoginUserId, TALVITOR.DBUtility.LoginInformation.AccountCode, menuId);
            }
            else
            {
                if (grantName.Length > 0)
                {//超级管理员 对于具体菜单权限进行判断时，走原有方式
                    if (!HasCMenuGrant(new Grant(), menuId, grantName, throwException))
                    {
                        return false;
                    }
                }

                return true;
            }

            if (lstGrant.Count == 0)
            {
                if (throwException)
                {
                    throw new Exception("该用户无权限维护菜单单据请联系系统管理员！");
                }

                return false;
            }

            if (grantName.Length > 0)
            {
                if (!lstGrant.Contains(grantName))
                {
                    if (throwException)
                    {
                        throw new Exception("该用户无权限执行菜单单据授权操作请联系系统管理员！");
                    }

                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same checks for any user id. Admin status comes from CheckUserIsAdmin, the
        /// stored-procedure check, rather than LoginInformation.IsAdmin. The account code still
        /// comes from the current login.
        /// </summary>
        public static bool HasMenuGrant(int userId, string menuId, string grantName, bool throwException)
        {
            Grant grant = new Grant();

            //查询操作权限
            List<string> lstGrant;
            // For non-admins the operations come from the account-aware overload, which falls back
            // to the account-free lookup when the login has no account code.
            if (!grant.CheckUserIsAdmin(userId))
            {
                lstGrant = grant.GetUserGrantOfMenu(userId, TALVITOR.DBUtility.LoginInformation.AccountCode, menuId);
            }
            else
            {
                if (grantName.Length > 0)
                {
                    if (!CheckMenuHasGrant(grant, menuId, grantName))
                    {
                        return false;
                    }
                }

                return true;
            }

            if (lstGrant.Count == 0)
            {
                if (throwException)
                {
                    throw new Exception("该用户无权限维护菜单单据请联系系统管理员！");
                }

                return false;
            }

            if (grantName.Length > 0)
            {
                if (!lstGrant.Contains(grantName))
                {
                    if (throwException)
                    {
                        throw new Exception("该用户无权限执行菜单单据授权操作请联系系统管理员！");
                    }

                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 判断菜单中是否有编辑菜单单据权限
        /// </summary>
        /// <param name="menuId"></param>
        /// <param name="throwException"></param>
        /// <returns></returns>
        public static bool HasMenuWriteGrant(string menuId, bool throwException)
        {
            // Shorthand for HasMenuGrant with one fixed operation name, so the write check follows
            // the same admin and throwException rules.
            return HasMenuGrant(menuId, "修改", throwException);
        }
    }
}
