/*
 * Wraps the C_USER table and its role links in a cached DataSet plus direct SQL commands. The
 * constructor loads the table schema into the cached DataSet and hooks the adapter's RowUpdated
 * event, so new rows get their identity written back after a save. LoadUser, AddUser and
 * DeleteUser work on that cached DataSet, and UpdateUser writes it back. The role, password,
 * lookup and list methods build SQL text and run it through the inherited execute helpers.
 * LoadUsers(string) narrows results by a data-permission filter that is built lazily and kept in
 * two fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using TALVITOR.DBUtility;
using TALVITOR.Utility.DEncrypt;
using TALVITOR.Utility;
using TALVITOR.Entity;
using TALVITOR.DAL.Sys;

namespace TALVITOR.DAL.User
{
    public class UserUpdate : TableData
    {
        /// <summary>
        /// Created on the first call to CreateDataGrandFilter; while it is null, LoadUsers(string)
        /// knows the filter has not been built yet.
        /// </summary>
        private DataItemGrant _dalDataGrant;
        /// <summary>
        /// SQL condition on USERID; stays empty when no permission control applies, and then no
        /// extra clause is added.
        /// </summary>
        private string _filterSqlDataGrant = string.Empty;

        public UserUpdate()
        {
            _Init();
        }

        private void _Init()
        {
            _tableName = "C_USER";
            // The select command takes one parameter; LoadUser sets it to a user id before each
            // fill.
            dataAdapter = CreateDataAdapter(_tableName, string.Empty, false);
            dataAdapter.SelectCommand.Parameters[0].Value = 0;
            dataSet = new DataSet();
            // Filling with the parameter set to 0 gives the table its columns, so AddUser can
            // create a row before any user is loaded.
            dataAdapter.Fill(dataSet, _tableName);

            // Only SqlServer and OleDb adapters get an identity handler; with any other provider,
            // inserted rows keep whatever UserId they had.
            switch (_conn.DBProvider)
            {
                case DBProviderEnum.SqlServer:
                    ((SqlDataAdapter)dataAdapter).RowUpdated +=new SqlRowUpdatedEventHandler(dataAdapter_RowUpdated);
                    break;
                case DBProviderEnum.OleDb:
                    ((OleDbDataAdapter)dataAdapter).RowUpdated += new OleDbRowUpdatedEventHandler(OleDbDataAdapter_RowUpdated);
                    break;
            }
        }

        /// <summary>
        /// RowUpdated
        /// </summary>
        private void OleDbDataAdapter_RowUpdated(object sender, OleDbRowUpdatedEventArgs e)
        {
            // Rows whose update did not continue normally are skipped, so no identity is read for
            // them.
            if (e.Status == UpdateStatus.Continue)
            {
                if (e.StatementType == StatementType.Insert)
                {
                    // After an insert, the new key is read back and stored in UserId, so callers
                    // holding the row see its database id.
                    object o = ExecuteScalar("SELECT @@IDENTITY");
                    if (o != null)
                    {
                        e.Row["UserId"] = o;
                    }
                }
            }
        }

        /// <summary>
        /// RowUpdated
        /// </summary>
        private void dataAdapter_RowUpdated(object sender, SqlRowUpdatedEventArgs e)
        {
            // The SqlClient handler checks the row for errors instead of the status, but it does
            // the same identity write-back.
            if (!e.Row.HasErrors)
            {
                if (e.StatementType == StatementType.Insert)
                {
                    object o = ExecuteScalar("SELECT @@IDENTITY");
                    if (o != null)
                    {
                        e.Row["UserId"] = o;
                    }
                }
            }
        }

        /// <summary>
        /// 增加
        /// </summary>
        public DataRow AddUser()
        {
            // The row is added as new and is saved only when UpdateUser is called; UserId is
            // filled in by the RowUpdated handler.
            DataRow addRow = dataSet.Tables[0].NewRow();
            dataSet.Tables[0].Rows.Add(addRow);
            return addRow;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="userId">用户ID</param>
        public void DeleteUser(long userId)
        {
            DataRow dr = LoadUser(userId);
            // An unknown id is ignored quietly; no delete is issued.
            if (dr == null)
            {
                return;
            }
            // Marking the row deleted and then saving right away sends the DELETE immediately,
            // instead of waiting for a later UpdateUser.
            dr.Delete();
            UpdateUser();
        }

        /// <summary>
        /// 读取用户
        /// </summary>
        /// <param name="userId">用户ID</param>
        public DataRow LoadUser(long userId)
        {
            dataAdapter.SelectCommand.Parameters[0].Value = userId;
            // Refills the cached DataSet for this id; the row returned is whatever the inherited
            // RowMain gives after the fill.
            FillDataSet();
            return RowMain;
        }

        /// <summary>
        /// 保存用户
        /// </summary>
        public void UpdateUser()
        {
            UpdateDataSet();
        }

        /// <summary>
        /// 保存
        /// </summary>
        public void UpdateUser(DataTable tblUser)
        {
            // Saves a table supplied by the caller through the same adapter instead of the cached
            // DataSet.
            UpdateDataTable(dataAdapter, tblUser, _tableName);
        }

        public DataTable LoadRoles()
        {
            string sql = "SELECT ROLECODE, ROLENAME FROM C_ROLE ORDER BY ROLENAME";
            return this.ExecuteTable(sql);
        }

        /// <summary>
        /// 获取用户角色
        /// </summary>
        /// <param name="userId">用户ID</param>
        public DataTable LoadUserRoles(int userId)
        {
            string sql = "SELECT A.ROLECODE FROM C_USERROLE A WHERE A.USERID=" + userId.ToString();
            return this.ExecuteTable(sql);
        }

        /// <summary>
        /// ClearUserRole
        /// </summary>
        public void ClearUserRole(int userId)
        {
            string sql = "DELETE FROM C_USERROLE WHERE USERID=" + userId.ToString();
            this.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 添加角色
        /// </summary>
        public void AddUserRole(int userId, List<string> roleCodeList)
        {
            // All inserts run between BeginTran and CommitTran; if any insert throws, the whole
            // batch is rolled back and the error is rethrown. An empty list just commits.
            BeginTran();
            try
            {
                foreach(string roleCode in roleCodeList)
                {
                    AddUserRole(userId, roleCode);
                }
                CommitTran();
            }
            catch
            {
                RollbackTran();
                throw;
            }
        }

        public void DeleteUserRole(int userId, string roleCode)
        {
            string sql = "DELETE FROM dbo.C_USERROLE WHERE USERID=" + userId.ToString() + " AND ROLECODE='" + EscapeSqlText(roleCode) + "'";
            this.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 添加角色
        /// </summary>
        public void AddUserRole(int userId, string roleCode)
        {
            // The role code is quote-escaped before it goes into the statement; the user id is
            // numeric text.
            string sql = "INSERT INTO dbo.C_USERROLE(USERID, ROLECODE) VALUES(" + userId.ToString() + ",'" + EscapeSqlText(roleCode) + "')";
            this.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// Update Password
        /// </summary>
        public bool ChangePassword(int userId, string newPassword)
        {
            HashEncode pw = new HashEncode();
            byte[] passwordBytes = pw.CreateDbPassword(newPassword);
            // SQL Server stores the hash as a 24-byte binary parameter, while other providers get
            // the same bytes as a hex string in the SQL text.
            if (DBProviderEnum.SqlServer != _conn.DBProvider)
            {
                ExecuteNonQuery("UPDATE dbo.C_USER SET PASSWORD='" + TypeConvert.ByteToHex(passwordBytes) + "' WHERE USERID=" + userId.ToString());
            }
            else
            {
                SqlParameter[] @params = new SqlParameter[2];
                @params[0] = new SqlParameter("@UserId", SqlDbType.Int);
                @params[1] = new SqlParameter("@Password", SqlDbType.Binary, 24);
                @params[0].Value = userId;
                @params[1].Value = passwordBytes;

                ExecuteNonQuery("UPDATE dbo.C_USER SET PASSWORD=@Password WHERE USERID=@UserId", CommandType.Text, @params);
            }
            // Returns true whenever no exception is thrown; database errors reach the caller as
            // exceptions.
            return true;
        }

        /// <summary>
        /// 判断用户名是否存在
        /// </summary>
        public bool ExistUserName(string userName, int oldUserId)
        {
            // A non-null scalar means a match. A positive oldUserId leaves out that user's own
            // row, so renaming user 5 to its current name is not a clash; with 0, every user is
            // checked.
            return null != this.ExecuteScalar("SELECT TOP 1 1 FROM dbo.VW_USER WHERE USERNAME='"+EscapeSqlText(userName)+"'"+(oldUserId>0?" AND USERID<> "+oldUserId.ToString():""));
        }

        public bool ExistUserCode(string userCode, int oldUserId)
        {
            return null != this.ExecuteScalar("SELECT TOP 1 1 FROM dbo.VW_USER WHERE USERCODE='" + EscapeSqlText(userCode) + "'" + (oldUserId > 0 ? " AND USERID<> " + oldUserId.ToString() : ""));
        }

        /// <summary>
        /// 加载用户列表
        /// </summary>
        public DataTable LoadUsers()
        {
            string sql = "SELECT * FROM dbo.VW_USER ORDER BY USERNAME";
            return this.ExecuteTable(sql);
        }

        /// <summary>
        /// LoadUsers
        /// </summary>
        public DataTable LoadUsers(bool includeStopUser)
        {
            string sql = "SELECT * FROM dbo.VW_USER " + (includeStopUser ? "" : " WHERE STATUS=1") + " ORDER BY USERNAME";
            return this.ExecuteTable(sql);
        }

        /// <summary>
        /// 加载用户列表
        /// </summary>
        public DataTable LoadUsers_HadCompany(bool includeStopUser)
        {
            // Users without a USERCODE are left out; with includeStopUser false, only STATUS=1
            // rows remain.
            string sql = "SELECT * FROM dbo.VW_USER WHERE USERCODE IS NOT NULL " + (includeStopUser ? "" : " AND STATUS=1") + " ORDER BY USERNAME";

            return this.ExecuteTable(sql);
        }

        /// <summary>
        /// 加载用户列表
        /// </summary>
        public DataTable LoadUsers(string cmpCode)
        {
            StringBuilder sb = new StringBuilder();
            // cmpCode must not be null, because Length is read directly. An empty code adds no
            // company condition.
            if (cmpCode.Length > 0)
            {
                sb.Append("  AND USERCODE IN(SELECT USERCODE FROM dbo.C_COMPANYGRANT WHERE CMPCODE='" + EscapeSqlText(cmpCode) + "')");
            }
            if (!LoginInformation.IsAdmin)
            {
                // The permission filter is built once and then reused, even when it comes out
                // empty.
                if (_dalDataGrant == null)
                {
                    this.CreateDataGrandFilter();
                }
                if (_filterSqlDataGrant.Length > 0)
                {
                    sb.Append(" AND ");
                    sb.Append(_filterSqlDataGrant);
                }
            }

            // Each clause begins with AND, so "WHERE 1=1" is added only when a clause exists; an
            // admin with an empty cmpCode gets every user.
            return this.ExecuteTable("SELECT * FROM dbo.VW_USER "+(sb.Length>0?" WHERE 1=1 "+sb.ToString():"")+ " ORDER BY USERNAME");
        }

        /// <summary>
        /// 创建数据权限
        /// </summary>
        public void CreateDataGrandFilter()
        {
            _dalDataGrant = new DataItemGrant(_conn);
            // With no permission control at all, the filter stays empty.
            if (!_dalDataGrant.NeedControlGrant())
            {
                return;
            }
            if (_dalDataGrant.NeedControlGrant("USERID"))
            {
                // The filter is built for the logged-in user on the USERID column, for the "User"
                // object.
                _filterSqlDataGrant = _dalDataGrant.CreateGrantFilterSql(LoginInformation.LoginUserId, "USERID", "User", true);
            }
        }

        private static string EscapeSqlText(string value)
        {
            // Doubles single quotes so values sit inside quoted SQL text: O'Brien becomes
            // O''Brien. A null value returns null.
            return value == null ? null : value.Replace("'", "''");
        }

    }
}
