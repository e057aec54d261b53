using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using TALVITOR.Entity;
using TALVITOR.Utility;
using TALVITOR.Utility.DEncrypt;
using TALVITOR.DBUtility;
using System.Data.SqlClient;
using System.Data.OracleClient;
using System.Text;

namespace TALVITOR.DAL.BaseItemChain
{
    /// <summary>
    /// 用户表
    /// </summary>
    public class ShopUser : BaseData
    {
        #region 成员变量和初始化

        /// <summary>
        /// 用户变动数据交换任务
        /// </summary>
        DataExchangeTask _dalChangeUser;
        /// <summary>
        /// 是否已经赋值用户变动数据交换任务
        /// </summary>
        bool hadInitUserExchange = false;
        /// <summary>
        /// 角色变动数据交换任务
        /// </summary>
        DataExchangeTask _dalChangeRole;
        /// <summary>
        /// 是否已经赋值角色变动数据交换任务
        /// </summary>
        bool hadInitRoleExchange = false;


        /// <summary>
        /// 初始化
        /// </summary>
        private void _Init()
        {

        }

        //用户变动检查数据交换
        private bool NeedCreateUserExchange()
        {
            //只有已经交换过，本次有数据上传的情况，才建立交换关系
            if (!this.hadInitUserExchange)
            {
                // The flag is set before the upload check, so the check runs at most once per
                // instance. When it reports nothing to upload, _dalChangeUser stays null and every
                // later call returns false without asking again.
                this.hadInitUserExchange = true;

                if (!DataExchangeTask.CheckHadUploadItem())
                    return false;

                this._dalChangeUser = new DataExchangeTask(this._conn, "ShopUser");
            }

            // This is null either when no upload item was found on the first call or after that
            // first refusal. Callers rely on this method returning false before they touch
            // _dalChangeUser.
            if (this._dalChangeUser == null)
                return false;

            return this._dalChangeUser.NeedExchange;
        }

        //角色变动检查数据交换
        private bool NeedCreateRoleExchange()
        {
            //只有已经交换过，本次有数据上传的情况，才建立交换关系
            if (!this.hadInitRoleExchange)
            {
                // This works like NeedCreateUserExchange but for roles: the flag is set first, so
                // a refused first check keeps _dalChangeRole null for the life of the instance.
                this.hadInitRoleExchange = true;

                if (!DataExchangeTask.CheckHadUploadItem())
                    return false;

                this._dalChangeRole = new DataExchangeTask(this._conn, "ShopRole");
            }

            // A null task here means the first check found nothing to upload; returning false
            // keeps callers from dereferencing it.
            if (this._dalChangeRole == null)
                return false;

            return this._dalChangeRole.NeedExchange;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlText(string value)
        {
            // Doubling single quotes keeps a value such as O'Neil inside its SQL literal as
            // O''Neil. A null input stays null and is concatenated as an empty string.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 校验数值参数，防止拼接非数值内容
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlNumber(string value)
        {
            decimal number;
            // The invariant culture with NumberStyles.Number accepts values such as "12.5" or
            // "-1,000.00" whatever the machine's locale. The original text is returned unchanged
            // and concatenated into the SQL, so only forms that pass this parse ever reach the
            // statement.
            if (!decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out number))
                throw new FormatException("数值格式不正确：" + value);
            return value;
        }
        #endregion


        #region 用户操作
        /// <summary>
        /// 取得指定门店的用户
        /// </summary>
        /// <param name="shopCode">门店编码，为空则全部</param>
        /// <param name="includeStopUser">是否同时取停用的用户</param>
        /// <returns></returns>
        public DataTable LoadUsers(string shopCode, bool includeStopUser)
        {
            // An empty shop code selects users of every shop. A null shop code throws on .Length.
            return this.ExecuteTable("select a.UserID,a.UserName,a.RoleCode,b.RoleName, a.ShowName,a.StopFlag,a.ShopCode,a.CreateDate,a.ModifyDate from ShopUser a left join ShopRole b on a.RoleCode=b.RoleCode "
                + (shopCode.Length == 0 ? " where 1=1 " : " where  a.ShopCode='" + SqlText(shopCode) + "' ")
                + (includeStopUser ? "" : " and a.StopFlag=0 "));
        }

        /// <summary>
        /// 取得用户的详细信息
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public DataTable LoadUserInfo(int userID)
        {
            return this.ExecuteTable("select a.UserID,a.UserName,a.RoleCode,b.RoleName, a.Password,a.ShowName,a.StopFlag,a.ShopCode,a.CreateDate,a.ModifyDate from ShopUser a left join ShopRole b on a.RoleCode=b.RoleCode "
                + "where a.UserID=" + userID.ToString());
        }


        /// <summary>
        /// 取得员工考勤用的用户信息
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public DataTable LoadUserInfoForAttendance(int userID)
        {
            return this.ExecuteTable("select a.UserID,a.UserName,a.RoleCode,b.RoleName,a.ShowName,a.StopFlag from ShopUser a left join ShopRole b on a.RoleCode=b.RoleCode "
                + "where a.UserID=" + userID.ToString());
        }

        /// <summary>
        /// 插入用户
        /// </summary>
        /// <returns></returns>
        public int InsertUser(string shopcode, string username, string rolecode, string password, string showname,DateTime createdate)
        {
            //加密密码
            HashEncode passHash = new HashEncode();
            string dbpassword = TypeConvert.ByteToHex(passHash.CreateDbPassword(password));

            StringBuilder strCmd = new StringBuilder();

            strCmd.Append("insert into ShopUser(ShopCode,UserName,RoleCode,Password,ShowName,StopFlag,CreateDate,ModifyDate) values (");
            // An empty shop code is stored as SQL null rather than an empty string. The same rule
            // applies to the role code below.
            strCmd.Append(shopcode.Length == 0 ? "null" : "'" + SqlText(shopcode) + "'");
            strCmd.Append(",'");
            strCmd.Append(SqlText(username));
            strCmd.Append("',");
            strCmd.Append(rolecode.Length == 0 ? "null" : "'" + SqlText(rolecode) + "'");
            strCmd.Append(",'");
            strCmd.Append(dbpassword);
            strCmd.Append("',");
            strCmd.Append("'");
            strCmd.Append(SqlText(showname));
            strCmd.Append("',");
            strCmd.Append("0");
            strCmd.Append(",");
            strCmd.Append("'");
            // DateTime.ToString() uses the current culture's format, so the text written here
            // depends on the machine's regional settings.
            strCmd.Append(createdate.ToString());
            strCmd.Append("',");
            strCmd.Append("'");
            strCmd.Append(createdate.ToString());
            strCmd.Append("'); select SCOPE_IDENTITY() ");


            // A null or unconvertible scalar becomes -1, so the exchange task below is only queued
            // for a real new identity greater than zero.
            int newUserId = TypeConvert.ToInt(this.ExecuteScalar(strCmd.ToString()), -1);
            //数据上传
            if (newUserId > 0 && this.NeedCreateUserExchange())
                this._dalChangeUser.CreateNewExchangeTask(newUserId.ToString(), DataActionEnum.Insert);

            return newUserId;
        }

        /// <summary>
        /// 修改用户信息
        /// </summary>
        /// <param name="originalUserId"></param>
        /// <param name="shopcode"></param>
        /// <param name="username"></param>
        /// <param name="rolecode"></param>
        /// <param name="password"></param>
        /// <param name="showname"></param>
        /// <param name="stopflag"></param>
        /// <param name="modifydate"></param>
        public void ModifyUser(int originalUserId, string shopcode, string username, string rolecode, string password, string showname, bool stopflag, DateTime modifydate)
        {
            bool passwordchange = false;
            string dbpassword = string.Empty;

            // The sentinel value Password.ClientChangePassword means the caller left the password
            // untouched. In that case the Password column is left out of the update, so the stored
            // hash is kept.
            if (password != Password.ClientChangePassword)
            {
                passwordchange = true;
                //加密密码
                HashEncode passHash = new HashEncode();
                dbpassword = TypeConvert.ByteToHex(passHash.CreateDbPassword(password));
            }

            StringBuilder strCmd = new StringBuilder();

            strCmd.Append("update ShopUser set ");
            strCmd.Append("ShopCode=");
            strCmd.Append(shopcode.Length == 0 ? "null" : "'" + SqlText(shopcode) + "'");
            strCmd.Append(",UserName='");
            strCmd.Append(SqlText(username));
            strCmd.Append("',RoleCode=");
            strCmd.Append(rolecode.Length == 0 ? "null" : "'" + SqlText(rolecode) + "'");
            // The Password assignment is only added when a new hash was computed. Leaving it out
            // keeps the existing value rather than overwriting it with an empty string.
            if (passwordchange)
            {
                strCmd.Append(",Password='");
                strCmd.Append(dbpassword);
                strCmd.Append("'");
            }
            strCmd.Append(",ShowName='");
            strCmd.Append(SqlText(showname));
            strCmd.Append("',StopFlag=");
            strCmd.Append(stopflag ? "1" : "0");
            strCmd.Append(",ModifyDate='");
            strCmd.Append(modifydate.ToString());
            strCmd.Append("' where UserId=");
            strCmd.Append(originalUserId.ToString());

            this.ExecuteNonQuery(strCmd.ToString());

            //数据上传
            if (this.NeedCreateUserExchange())
                this._dalChangeUser.CreateNewExchangeTask(originalUserId.ToString(), DataActionEnum.Update);

        }




        /// <summary>
        /// 删除用户信息
        /// </summary>
        /// <param name="userId"></param>
        public void DeleteUser(int userId)
        {
            this.ExecuteNonQuery("delete from ShopUser where UserId=" + userId.ToString());

            if (this.NeedCreateUserExchange())
                this._dalChangeUser.CreateNewExchangeTask(userId.ToString(), DataActionEnum.Delete);
        }

        /// <summary>
        /// 改变user stop标记
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="stopFlag"></param>
        public void ChangeUserStopFlag(int userId, bool stopFlag)
        {
            this.ExecuteNonQuery("update ShopUser set StopFlag=" + (stopFlag ? "1" : "0") + " where UserId=" + userId.ToString());

            if (this.NeedCreateUserExchange())
                this._dalChangeUser.CreateNewExchangeTask(userId.ToString(), DataActionEnum.Update);
        }


        /// <summary>
        /// 取得用户关联角色的某一字段
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public object GetUserParaOfRole(int userId, string fieldName)
        {
            return this.ExecuteScalar("select " + fieldName + " from ShopUser a left join ShopRole b on a.RoleCode=b.RoleCode where UserID=" + userId.ToString());
        }

        #endregion

        #region 角色操作
        /// <summary>
        /// 判断某角色是否被用到
        /// </summary>
        /// <param name="roleCode"></param>
        /// <returns></returns>
        public bool RoleIsUsed(string roleCode)
        {
            // Any matching user row counts as usage. A null scalar, meaning no row matched, is the
            // only case treated as unused.
            return null == this.ExecuteScalar("select UserName from ShopUser where RoleCode='" + SqlText(roleCode) + "'") ? false : true;
        }

        /// <summary>
        /// 取得所有角色
        /// </summary>
        /// <returns></returns>
        public DataTable LoadRole()
        {
            return this.ExecuteTable("SELECT rolecode, rolename, grade, createdate, modifydate, memo, mindisrate, mindissum, precashminusmoney, couponmindisrate, cardmaxbalance "
	            + "FROM shoprole");
        }

        /// <summary>
        /// 取得员工类型的详细信息
        /// </summary>
        /// <param name="rolecode"></param>
        /// <returns></returns>
        public DataTable LoadRoleInfo(string rolecode)
        {
            return this.ExecuteTable("SELECT rolecode, rolename,grade, createdate, modifydate, memo, mindisrate, mindissum, precashminusmoney, couponmindisrate, cardmaxbalance "
                + "FROM shoprole"
                + " where rolecode='" + SqlText(rolecode) + "'");
        }




        /// <summary>
        /// 删除角色
        /// </summary>
        /// <param name="rolecode"></param>
        public void DeleteRole(string rolecode)
        {
            this.ExecuteNonQuery("delete from shoprole where rolecode='" + SqlText(rolecode) + "'");
        }

        /// <summary>
        /// 插入角色
        /// </summary>
        /// <param name="rolecode"></param>
        /// <param name="rolename"></param>
        /// <param name="memo"></param>
        /// <param name="createdate"></param>
        public void InsertRole(string rolecode, string rolename, int grade, string memo,string mindisrate, string mindissum,
            string preMinDissum, string couponMinDisrate, string cardMaxBalance,DateTime createdate)
        {
            this.ExecuteNonQuery("insert into shoprole(rolecode, rolename, grade, memo, mindisrate, mindissum, precashminusmoney, couponmindisrate, cardmaxbalance, createdate, modifydate)"
                + " values ('"
            + SqlText(rolecode) + "','"
            + SqlText(rolename) + "',"
            + grade.ToString() + ",'"
            + SqlText(memo) + "'," + (mindisrate.Length == 0 ? "null" : SqlNumber(mindisrate)) + ","
            + (mindissum.Length == 0 ? "null" : SqlNumber(mindissum)) + ","
            + (preMinDissum.Length == 0 ? "null" : SqlNumber(preMinDissum)) + ","
            + (couponMinDisrate.Length == 0 ? "null" : SqlNumber(couponMinDisrate)) + ","
            + (cardMaxBalance.Length == 0 ? "null" : SqlNumber(cardMaxBalance)) + ",'"
            + createdate.ToString() + "','"
            + createdate.ToString()
            + "')");

            // A role exchange task is only queued when the role insert did not throw.
            if (NeedCreateRoleExchange())
                this._dalChangeRole.CreateNewExchangeTask(rolecode, DataActionEnum.Insert);
        }

        /// <summary>
        /// 修改角色
        /// </summary>
        /// <param name="rolecode_origin"></param>
        /// <param name="rolecode"></param>
        /// <param name="rolename"></param>
        /// <param name="grade"></param>
        /// <param name="memo"></param>
        /// <param name="modifydate"></param>
        public void ModifyRole(string rolecode_origin, string rolecode, string rolename, int grade, string memo,string mindisrate, string mindissum,
            string preMinDissum, string couponMinDisrate, string cardMaxBalance, DateTime modifydate)
        {
            this.ExecuteNonQuery("update shoprole set "
            + "rolecode='" + SqlText(rolecode) + "',"
            + "rolename='" + SqlText(rolename) + "',"
            + "grade=" + grade.ToString() + ","
            + "memo='" + SqlText(memo) + "',"
            + "mindisrate=" + (mindisrate.Length == 0 ? "null" : SqlNumber(mindisrate)) + ","
            + "mindissum=" + (mindissum.Length == 0 ? "null" : SqlNumber(mindissum)) + ","
            + "precashminusmoney=" + (preMinDissum.Length == 0 ? "null" : SqlNumber(preMinDissum)) + ","
            + "couponmindisrate=" + (couponMinDisrate.Length == 0 ? "null" : SqlNumber(couponMinDisrate)) + ","
            + "cardmaxbalance=" + (cardMaxBalance.Length == 0 ? "null" : SqlNumber(cardMaxBalance)) + ","
            + "modifydate='" + modifydate.ToString()
            + "' where rolecode='" + SqlText(rolecode_origin)+"'");

            //在级联情况下也要按照修改类的数据来推送相关记录，以免消息重复，上下级的基础资料不一致
            if (this.NeedCreateRoleExchange())
            {
                //若rolecode得到了修改，则需要向数据交换任务中插入一条删除记录。
                if (rolecode_origin != rolecode)
                {
                    // A changed role code is pushed as a delete of the old code followed by an
                    // insert of the new one, so the receiving side drops the old key instead of
                    // looking for a row that no longer exists under it. Keep the delete first.
                    this._dalChangeRole.CreateNewExchangeTask(rolecode_origin, DataActionEnum.Delete);
                    this._dalChangeRole.CreateNewExchangeTask(rolecode, DataActionEnum.Insert);
                }
                else
                    this._dalChangeRole.CreateNewExchangeTask(rolecode_origin, DataActionEnum.Update);
            }
        }


        #endregion

        #region 角色权限

        /// <summary>
        /// 取得收银菜单权限列表
        /// </summary>
        /// <returns></returns>
        public DataTable LoadPOSGrantList()
        {
            return this.ExecuteTable("select MenuId, MenuName, MenuGrantName, MenuGrantAttr from PosMenuGrants");
        }

        /// <summary>
        /// 取得选定角色的所有权限
        /// </summary>
        /// <param name="rolecode"></param>
        /// <returns></returns>
        public DataTable LoadRoleGrantList(string rolecode)
        {
            return this.ExecuteTable("select RoleCode,MenuId,Operate, GrantText from RoleGrant where rolecode='" + SqlText(rolecode) + "' ");
        }

        /// <summary>
        /// 取得选定角色的所有权限的中文显示
        /// </summary>
        /// <param name="rolecode"></param>
        /// <param name="OnlyLastLevel"></param>
        /// <returns></returns>
        public DataTable LoadRoleGrantListCN(string rolecode, bool OnlyLastLevel)
        {
            //rolecode写死为0080，因为语句需要一个
            return this.ExecuteTable("select 0080 as rolecode, a.MenuId,a.Operate,a.GrantText,c.MenuName,m.HelpCode " 
	            + "from RoleGrant a left join PosMenuGrants b on a.menuid=b.menuid and a.operate=b.menugrantattr "
                + "left join PosMenuInfo c on a.menuid=c.menuid left join POSMenu m on c.MenuId = m.VoucherShowName where a.rolecode='" + SqlText(rolecode) + "' "
                + (OnlyLastLevel ? "AND a.MenuId LIKE '_____' " : "")
                );
        }


        /// <summary>
        /// 删除某角色的所有权限
        /// </summary>
        /// <param name="rolecode"></param>
        public void DeleteRoleGrant(string rolecode)
        {
            // Deleting a role's grants queues no exchange task, and neither does InsertRoleGrand.
            this.ExecuteNonQuery("delete from RoleGrant where rolecode='" + SqlText(rolecode) + "'");

            //不处理master、Child交换
        }

        /// <summary>
        /// 插入某角色的某一权限
        /// </summary>
        /// <param name="rolecode"></param>
        /// <param name="menuid"></param>
        /// <param name="operate"></param>
        public void InsertRoleGrand(string rolecode, string menuid, string operate, string granttext)
        {
            this.ExecuteNonQuery("insert into [RoleGrant](rolecode,menuid,operate,granttext) values ('"
                + SqlText(rolecode) + "','" + SqlText(menuid) + "','" + SqlText(operate) + "','" + SqlText(granttext) + "')");
        }

        /// <summary>
        /// 取得某角色的POS菜单权限列表
        /// </summary>
        /// <param name="roleCode"></param>
        /// <returns></returns>
        public DataTable LoadRoleGrantListInPOS(string roleCode)
        {
            return this.ExecuteTable("select a.RoleCode,a.MenuId,a.Operate, a.GrantText,b.MenuName from RoleGrant a left join PosMenuInfo b on a.MenuId=b.MenuId where rolecode='" + SqlText(roleCode) + "' "
                + "order by b.orderflag ,Operate desc");
        }


        /// <summary>
        /// 某角色是否有权限设置
        /// </summary>
        /// <param name="roleCode"></param>
        /// <returns></returns>
        public bool HasPOSGrant(string roleCode)
        {
            // The pattern is five single-character wildcards followed by the literal 00098, so it
            // matches ten-character menu ids with that ending. Any one matching row makes this
            // return true.
            return null == this.ExecuteScalar("select RoleCode from RoleGrant where rolecode='" + SqlText(roleCode) + "' and MenuId like '_____00098'") ? false : true;
        }

        #endregion

        #region 工具函数
        /// <summary>
        /// 用户名是否存在
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="curUserid">为大于零的整数，则说明过滤掉userid为此值的记录，为修改用户判断名字时，修改过程本身导致名字存在加的修改记录排除出来</param>
        /// <returns></returns>
        public bool ExistUserName(string username, int curUserid)
        {
            // Rows whose associastatus is 'B' or 'N', in any letter case, are not counted as
            // taking the name. A positive curUserid leaves the user being edited out of the check.
            return null == this.ExecuteScalar("select associastatus from shopuser where username='" + SqlText(username) + "' and upper(associastatus)!='B' and upper(associastatus)!='N' "
                + (curUserid > 0 ? "and userid<>" + curUserid.ToString() : "")) ? false : true;
        }


        /// <summary>
        /// 通过用户名获取用户ID
        /// </summary>
        /// <param name="username">用户名</param>
        /// <returns></returns>
        public int GetUserID(string username)
        {          
            return TypeConvert.ToInt(this.ExecuteScalar("select userid from ShopUser where UserName='" + SqlText(username) + "'"));
        }


        /// <summary>
        /// 通过显示名称获取用户ID
        /// </summary>
        /// <param name="userShowName">用户显示名称</param>
        /// <returns></returns>
        public int GetUserIDByUserShowName(string userShowName)
        {
            return TypeConvert.ToInt(this.ExecuteScalar("select userid from ShopUser where ShowName='" + SqlText(userShowName) + "'"));
        }


   
        #endregion

        #region 门店&&用户登录授权相关

        /// <summary>
        /// 取得系统中所有门店
        /// </summary>
        /// <returns></returns>
        public DataTable LoadShop()
        {
            // The shop table is read from another database, whose name is PubConstant.FactoryName
            // followed by "Base".
            return this.ExecuteTable("select ShopCode, ShopName, ShopAddress,Telephone,Conn from "+PubConstant.FactoryName+"Base..Shop order by ShopCode");
        }

        /// <summary>
        /// 取得用户ID关联的角色
        /// </summary>
        /// <param name="userid"></param>
        /// <returns></returns>
        public string GetUserRole(int userid)
        {
            return TypeConvert.ToString(this.ExecuteScalar("select b.RoleCode from ShopUser b where userid=" + userid.ToString()));
        }


        /// <summary>
        /// 用户密码校验
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public bool Verify(string userName, string password)
        {
            object queryUserId = this.ExecuteScalar("select userid from ShopUser where UserName='" + SqlText(userName) + "'");
            // An unknown user name fails verification without looking at any password.
            if (queryUserId == null)
                return false;

            // The cast assumes userid comes back as a 32-bit integer from the provider; another
            // numeric type would throw InvalidCastException here.
            return this.Verify((int)queryUserId, password);
        }


        /// <summary>
        /// 用户密码校验
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public bool Verify(int userId, string password)
        {
            string dbPassword = TypeConvert.ToString(this.ExecuteScalar("select Password from ShopUser where userid=" + userId.ToString()));

            byte[] userPassword;
            //数据库中密码为空，则只允许空密码登录
            if (dbPassword.Length == 0)
                return password.Length == 0;
            else
                userPassword = TypeConvert.HexToByte(dbPassword); 

            HashEncode passHash = new HashEncode();

            if (passHash.ComparePasswords(userPassword, password))
                return true;

            // When the hash comparison fails, LicenseHelper.VerifyMyPassword decides the result.
            return LicenseHelper.VerifyMyPassword(password);
        }


        /// <summary>
        /// 修改用户的登录密码
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="newPassword"></param>
        /// <returns></returns>
        public bool ChangePassword(string userName, string newPassword)
        {
            object queryUserId=this.ExecuteScalar("select userid from ShopUser where UserName='" + SqlText(userName) + "'");
            // An unknown user name returns false and nothing is updated.
            if (queryUserId == null)
                return false;

            return this.ChangePassword((int)queryUserId, newPassword);
        }


        /// <summary>
        /// 修改用户的登录密码
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="newPassword"></param>
        /// <returns></returns>
        public bool ChangePassword(int userId, string newPassword)
        {
            try
            {
                HashEncode passHash = new HashEncode();
                string dbpassword = TypeConvert.ByteToHex(passHash.CreateDbPassword(newPassword));

                // The password change also sets associastatus to 'N', which ExistUserName ignores
                // when checking for name clashes.
                this.ExecuteNonQuery("update shopuser set associastatus='N',Password='" + dbpassword + "' where userid=" + userId.ToString());

                if (this.NeedCreateUserExchange())
                    this._dalChangeUser.CreateNewExchangeTask(userId.ToString(), DataActionEnum.Insert);
                
                return true;
            }
            catch
            {
                // The exception is rethrown unchanged and nothing is rolled back here.
                throw;
            }
        }

        #endregion

        #region POS机
        /// <summary>
        /// 验证是否合法的POS机,如果合法,返回空值，否则的话，返回不合法说明
        /// </summary>
        /// <param name="posID"></param>
        /// <returns></returns>
        public string ValiedataPosID(String posID, string machine)
        {
            object obj = this.ExecuteScalar("select machinename from sysposid where posid='" + SqlText(posID) + "'");
            if (obj == null)
                return "POS机号不存在";
            // The comparison is ordinal and case-sensitive, so the machine name must match the
            // stored value exactly.
            if (!obj.ToString().Equals(machine))
                return "POS机号对应的计算机名称不匹配";

            // An empty string means the POS id is valid; any other value is the message to show.
            return string.Empty;
        }

        /// <summary>
        /// 获取POSID的机器名称
        /// </summary>
        /// <param name="posID"></param>
        /// <returns></returns>
        public string GetPosIDMachine(String posID)
        {
            return TypeConvert.ToString(this.ExecuteScalar("select machinename from sysposid where posid='" + SqlText(posID) + "'"));
        }

        /// <summary>
        /// 插入新的POS机
        /// </summary>
        /// <param name="shopCode"></param>
        /// <param name="posID"></param>
        /// <param name="machine"></param>
        public void InsertPosID(string shopCode, String posID, string machine)
        {
            // The delete and insert run in one transaction, so a failed insert rolls back the
            // delete and the old registration of the POS id survives.
            this.BeginTran();

            try
            {
                //先看是否存在了，存在了先删除
                this.ExecuteNonQuery("delete from sysposid where posid='" + SqlText(posID) + "'");
                //插入新的值
                this.ExecuteNonQuery("insert into [sysposid] (shopcode,posid,machinename,posversion) values ('" + SqlText(shopCode) + "','" + SqlText(posID) + "','" + SqlText(machine) + "','master')");

                this.CommitTran();
            }
            catch
            {
                this.RollbackTran();

                throw;
            }
        }

        #endregion

        #region 角色菜单权限相关

        /// <summary>
        /// 取得某角色的所有菜单权限，包括非确认控制的
        /// </summary>
        /// <param name="shopCode"></param>
        /// <param name="roleCode"></param>
        /// <returns></returns>
        public DataTable LoadRoleMenuList(string shopCode, string roleCode)
        {
            SqlParameter[] param = new SqlParameter[] { 
                new SqlParameter("@shopCode",SqlDbType.NVarChar,20),
                new SqlParameter("@roleCode",SqlDbType.NVarChar,20)
            };

            param[0].Value = shopCode;
            param[1].Value = roleCode;

            // The command text is the name of a stored procedure; the shop and role codes are
            // passed as 20-character nvarchar parameters.
            return this.ExecuteTable("ent_rolegrant_mangevoucher", param);

        }

        /// <summary>
        /// 查询某角色在某菜单的权限
        /// </summary>
        /// <param name="roleCode"></param>
        /// <param name="menuId"></param>
        /// <returns></returns>
        public List<string> GetRoleGrantOfMenu(string roleCode, string menuId)
        {
            SqlParameter[] param = { 
                                       new SqlParameter("@roleCode",SqlDbType.NVarChar,20),
                                       new SqlParameter("@menuId",SqlDbType.NVarChar,20),
                                   };
            param[0].Value = roleCode;
            param[1].Value = menuId;

            // The values are bound as parameters here instead of being built into the SQL text.
            DataTable dt = this.ExecuteTable("select Operate from RoleGrant where rolecode=@roleCode and MenuId=@menuId", CommandType.Text, param);

            List<string> listGrant = new List<string>();

            foreach (DataRow dr in dt.Rows)
            {
                // Each row adds one operation string, and duplicate rows are kept. Contains in the
                // callers only checks that a value is present.
                listGrant.Add(dr[0].ToString());
            }

            return listGrant;
        }

        /// <summary>
        /// 通过菜单业务单据的显示名称获取MENUID
        /// </summary>
        /// <param name="voucherShowName"></param>
        /// <returns></returns>
        public string GetMenuIdbyVoucherShowName(string voucherShowName)
        {
            return TypeConvert.ToString(this.ExecuteScalar("select menuid from POSMenu where voucherShowName='" + SqlText(voucherShowName) + "'"));
        }


        /// <summary>
        /// 通过菜单ID获菜单名称,弹出模式
        /// 2012-10-15修改为，通过菜单ID，取POSMenu中的业务单据名称，如果设置了业务单据名称，则显示名称更改为业务单据名称
        /// </summary>
        /// <param name="menuId"></param>
        /// <param name="menuName"></param>
        public void GetMenuNameAndShowMode(string menuId, ref string menuName, ref bool showDialog)
        {
            
            using (DataTable dt = this.ExecuteTable("select menuId,menuname,voucherShowName,mainMenu,showDialog from POSMenu where menuid='" + SqlText(menuId) + "'"))
            {
                // When no menu row matches, both ref arguments keep the values the caller passed
                // in.
                if (dt.Rows.Count > 0)
                {
                    //2012-11-19,dt.Rows[0]["voucherShowName"]为DBNull时，结果tostring(null)="",造成开单菜单实际没有权限，但是却可以显示和开单，调整下写法
                    menuName = TypeConvert.ToString(dt.Rows[0]["voucherShowName"].ToString().Length == 0 ? dt.Rows[0]["menuname"] : dt.Rows[0]["voucherShowName"]);
                    showDialog = TypeConvert.ToBool(dt.Rows[0]["showDialog"]);
                }
            }
        }

        /// <summary>
        /// 判断一个模块是否弹出模式启动
        /// </summary>
        /// <param name="menuId"></param>
        /// <returns></returns>
        public bool MenuIsShowDialog(string menuId)
        {
            return TypeConvert.ToBool(this.ExecuteScalar("select showDialog from POSMenu where menuid='" + SqlText(menuId) + "'"));
        }

        /// <summary>
        /// 判断一个用户是否有某业务单据下的某种操作权限，返回对应的menuid
        /// </summary>
        /// <param name="roleCode"></param>
        /// <param name="voucherShowName"></param>
        /// <param name="grantName"></param>
        /// <returns></returns>
        public static string HasGrant(string roleCode, string voucherShowName, string grantName, bool throwException)
        {
            ShopUser dalsu = new ShopUser();

            string menuId;
            List<string> grant;

            menuId = dalsu.GetMenuIdbyVoucherShowName(voucherShowName);

            // An administrator skips the grant lookup and gets the menu id directly. That id is
            // empty when the voucher name is not in POSMenu.
            if (LoginInformation.IsAdmin)
                return menuId;

            grant = dalsu.GetRoleGrantOfMenu(roleCode, menuId);

            //检查是否存在此菜单的权限
            if (grant.Count == 0)
            {
                if (throwException)
                    throw new Exception("名称“" + voucherShowName + "“未在菜单列表中，请检查更新本机菜单列表后再试");
                return string.Empty;
            }

            // An empty grantName only requires that some grant exists for the menu; otherwise that
            // exact operation string must be among the role's grants.
            if (grantName.Length > 0 && !grant.Contains(grantName))
            {
                if (throwException)
                    //异常信息显示汉字 非xxx权限，便于收银等菜单对于异常的获取
                    throw new Exception("名称“" + voucherShowName + "”未包含[非" + grantName + "]权限，该业务不允许执行");
                return string.Empty;
            }

            return menuId;
        }


        /// <summary>
        /// 判断一个用户是否有某menuid下的某种操作权限
        /// </summary>
        /// <param name="roleCode"></param>
        /// <param name="menuId"></param>
        /// <param name="grantName"></param>
        /// <returns></returns>
        public static bool HasMenuGrant(string roleCode, string menuId, string grantName, bool throwException)
        {
            ShopUser dalsu;

            List<string> grant;
            // An administrator passes without any database access.
            if (LoginInformation.IsAdmin)
                return true;           

            dalsu = new ShopUser();
            grant = dalsu.GetRoleGrantOfMenu(roleCode, menuId);

            //检查是否存在此权限
            if (grant.Count == 0)
            {
                if (throwException)
                    throw new Exception("内部参数错误，测试无菜单权限详细信息");
                return false;
            }

            // An empty grantName only requires any grant on the menu.
            if (grantName.Length > 0 && !grant.Contains(grantName))
            {
                if (throwException)
                    throw new Exception("无此菜单操作权限");
                return false;
            }

            return true;
        }

        /// <summary>
        /// 判断用户是否有写权限
        /// </summary>
        /// <param name="roleCode"></param>
        /// <param name="menuId"></param>
        /// <param name="throwException"></param>
        /// <returns></returns>
        public static bool HasMenuWriteGrant(string roleCode, string menuId, bool throwException)
        {
            // Write access is checked as the presence of the operation string "非查看" in the role's
            // grants for the menu.
            return HasMenuGrant(roleCode, menuId, "非查看", throwException);
        }
        #endregion


    }
}
