/*
 * Provides a base data-access class for one table of master data. On construction it builds a
 * keyed adapter, loads the table's columns and, for non-admin users, works out a row filter from
 * data grants; that filter is added to every list and navigation query. Callers load a record into
 * RowMain with LoadRow or the Move methods, or start one with AddRow. UpdateRow then saves the
 * changes in one transaction and passes the change snapshot to key-rename SQL, identity read-back,
 * exchange tasks, messages, grant records and the operation log. Auditing, parent end-grade flags
 * and new-code generation run direct SQL or stored procedures, choosing between SQL Server and
 * Access.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Common;
using TALVITOR.Entity;
using TALVITOR.DBUtility;
using TALVITOR.DAL.Sys;
using TALVITOR.DAL.Msg;
using TALVITOR.Utility;

namespace TALVITOR.DAL.BaseItem
{
    /// <summary>
    /// 基础数据表的DAL基类
    /// </summary>
    public class CommonBaseItem : TableData
    {
        /// <summary>
        /// 主键的名字
        /// </summary>
        protected string _primarykey;
        /// <summary>
        /// 表名对应的数据权限ID，存储该表对应的数据权限表的ID
        /// </summary>
        protected string _dataGrantId = string.Empty;
        /// <summary>
        /// 数据权限的过滤条件，可在不同用户组下进行不同的设置
        /// </summary>
        protected string _dataGrantFilterSql = string.Empty;
        /// <summary>
        /// 使用的数据权限的DAL
        /// </summary>
        protected DataItemGrant _dalDataGrant;
        /// <summary>
        /// 使用的数据变更的DAL
        /// </summary>
        protected DataExchangeTask _dalChange;
        /// <summary>
        /// 使用的系统消息的DAL
        /// </summary>
        protected MessgeHelper _dalMessage;
        /// <summary>
        /// 表名对应的类型，存储该表对应的编码类型表的code
        /// </summary>
        protected string _codetype;
        /// <summary>
        /// 自增ID列的名字，为空时使用主键
        /// </summary>
        protected string _idColumnName = string.Empty;
        /// <summary>
        /// 最后生成的新编码
        /// </summary>
        protected string _newcode = string.Empty;
        /// <summary>
        /// 前缀码的主键值，一般这种情况主要是在查询中关联的前缀码
        /// </summary>
        protected string _newcodeofPrimaryKey = string.Empty;
        /// <summary>
        /// 主键的名字
        /// </summary>
        /// <value></value>
        public string PrimaryKey
        {
            get { return _primarykey; }
        }
        /// <summary>
        /// 数据权限的过滤条件，可在不同用户组下进行不同的设置
        /// </summary>
        /// <value></value>
        public string DataGrantFilterSql
        {
            // Added as a WHERE or AND clause to the list and navigation queries; setting it to an
            // empty string removes the restriction for later queries on this instance.
            get { return _dataGrantFilterSql; }
            set { _dataGrantFilterSql = value; }
        }
        /// <summary>
        /// 表的主键是单主键的标志
        /// </summary>
        protected bool isSinglePrimaryKey;
        /// <summary>
        /// 审核标志的字段名
        /// </summary>
        public const string AuditingFlagName = "iauditing";

        /// <summary>
        /// 构造函数(业务数据库)
        /// </summary>
        /// <param name="tableName">基础数据表名</param>
        public CommonBaseItem(string tableName)
        {
            // The table name is stored before InitDataAdapter runs, because InitDataAdapter reads
            // _tableName to build the adapter and to look up grants, helpers and the display name.
            _tableName = tableName;
            InitDataAdapter(string.Empty);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="tableName">基础数据表名</param>
        /// <param name="connection">连接(与调用者共享事务)</param>
        public CommonBaseItem(string tableName, CLConnection connection)
            : base(connection)
        {
            // Same setup as the other constructor, but the base class gets the caller's
            // connection, so queries and the UpdateRow transaction run on it.
            _tableName = tableName;
            InitDataAdapter(string.Empty);
        }
        /// <summary>
        /// 初始化 _dataAdapter，自动生成数据库的更改操作，可在需要定制操作时被覆盖，此方法不需调用 base.InitDataAdapter(primaryKey);
        /// </summary>
        /// <param name="primaryKey"></param>
        protected virtual void InitDataAdapter(string primaryKey)
        {
            // The constructors pass an empty primaryKey, and the key columns are then read back
            // from the select command's parameters. The rest of the class relies on there being
            // one parameter per key column.
            dataAdapter = CreateDataAdapter(_tableName, primaryKey, false);

            // Gives every select parameter a value of matching type, so the first FillDataSet can
            // run and create the table's columns in dataSet before any real key is known.
            foreach (DbParameter p in dataAdapter.SelectCommand.Parameters)
            {
                if (p.DbType == DbType.Int32 || p.DbType == DbType.Int64) p.Value = 0;
                else p.Value = string.Empty;
            }
            // A single parameter means a single-column key. When this is false, LoadRow(object)
            // throws, and UpdateRow skips key renames, identity read-back, exchange, message and
            // grant steps.
            isSinglePrimaryKey = dataAdapter.SelectCommand.Parameters.Count == 1;
            dataSet = new DataSet();
            FillDataSet();
            // For a composite key this holds only the first key column, and that column is used by
            // navigation, auditing and code generation.
            _primarykey = dataAdapter.SelectCommand.Parameters[0].SourceColumn;

            // Administrators, and databases without the grant table, skip grant handling:
            // _dalDataGrant stays null and _dataGrantId stays empty, and UpdateDataGrant checks
            // for that before using the helper.
            if (LoginInformation.IsAdmin == false && DataItemGrant.CheckHadDataGrantTable() == true)
            {
                _dalDataGrant = new DataItemGrant(_conn);
                _dataGrantId = _dalDataGrant.GetControledGrantIdByTableName(_tableName);
                if (_dataGrantId.Length > 0 && _dalDataGrant.NeedControlGrant(_dataGrantId))
                {
                    // An empty grant id, or a grant type not ticked in 数据权限控制, leaves the
                    // filter empty, so the table is not restricted for this user.
                    _dataGrantFilterSql = (string)_dalDataGrant.CreateGrantFilterSql(LoginInformation.LoginUserId, _dataGrantId, false);
                }
            }

            // The exchange and message helpers are created only when those features exist.
            // Otherwise the fields stay null, and every method that uses them tests for null
            // first.
            if (DataExchangeTask.CheckHadUploadItem() == true)
            {
                _dalChange = new DataExchangeTask(_conn, _tableName);
            }

            if (MessgeHelper.CheckHadSystemMessage() == true)
            {
                _dalMessage = new MessgeHelper(_conn, _tableName);
            }

            // The display name is used as the table label in the operation log; an empty result
            // falls back to the raw table name.
            _tableNameCN = (string)GetTableCNName(_tableName);
            if (_tableNameCN.Length == 0)
            {
                _tableNameCN = _tableName;
            }
        }
        /// <summary>
        /// 取当前表的记录列表
        /// </summary>
        /// <returns></returns>
        public DataTable LoadDataList()
        {
            // Example: with the filter "DeptId='01'" on table Dept this runs SELECT * FROM Dept
            // WHERE DeptId='01'; with no filter every row is returned.
            return ExecuteTable("SELECT * FROM " + _tableName + (_dataGrantFilterSql.Length > 0 ? " WHERE " + _dataGrantFilterSql : string.Empty));
        }
        /// <summary>
        /// 读取数据表的列表，返回一个数据表
        /// </summary>
        /// <param name="selectfields">要选择的字段列表</param>
        /// <param name="sortby">排序字段</param>
        /// <returns></returns>
        public DataTable LoadDataList(string selectfields, string sortby)
        {
            // An empty selectfields selects all columns, and an empty sortby leaves the order to
            // the database. Both strings are inserted as given, so they must be valid SQL
            // fragments.
            return ExecuteTable("SELECT " + (selectfields.Length == 0 ? "*" : selectfields)
                + " FROM " + _tableName
                + (_dataGrantFilterSql.Length > 0 ? " WHERE " + _dataGrantFilterSql : string.Empty)
                + (sortby.Length > 0 ? " ORDER BY " + sortby : string.Empty));
        }
        /// <summary>
        /// 清空DataSet后添加一个新行
        /// </summary>
        /// <returns></returns>
        public DataRow AddRow()
        {
            // Clearing drops every loaded row, unsaved edits included. The new row becomes the
            // only row, so UpdateRow sees it as the single Added change.
            dataSet.Tables[0].Clear();
            DataRow row = dataSet.Tables[0].NewRow();
            dataSet.Tables[0].Rows.Add(row);
            // RowMain is pointed at the new row, so the auditing and message methods that read
            // RowMain work on it.
            this.RowMain = row;
            return row;
        }
        /// <summary>
        /// 删除主键等于对应值的记录行
        /// </summary>
        /// <param name="primaryvalue"></param>
        public void DeleteRow(object primaryvalue)
        {
            // LoadRow replaces the table contents with the matching row, so the delete and the
            // save in UpdateRow affect only that record. A key that is not found does nothing.
            DataRow rowtd = (DataRow)this.LoadRow(primaryvalue);
            if (rowtd != null)
            {
                rowtd.Delete();
                UpdateRow();
            }
        }
        /// <summary>
        /// 删除多个值对应的记录行(根据数组中的值进行删除)
        /// </summary>
        /// <param name="primaryvalues"></param>
        public void DeleteRow(object[] primaryvalues)
        {
            // The values must follow the order of the select parameters; LoadRow(object[]) throws
            // when the count differs.
            DataRow row = LoadRow(primaryvalues);
            if (row != null)
            {
                row.Delete();
                UpdateRow();
            }
        }
        /// <summary>
        /// 列表数据进行更改后的更新
        /// </summary>
        public virtual void UpdateRow()
        {
            // The snapshot is taken before UpdateDataSet, so later steps still see the Added,
            // Modified and Deleted states and the original key values. When nothing has changed,
            // no transaction is opened.
            DataTable tblchange = (DataTable)dataSet.Tables[0].GetChanges();
            if (tblchange == null || tblchange.Rows.Count == 0)
                return;
            // Every step below, including the side records in other tables, shares one
            // transaction, so a failure in any step also rolls back the saved rows.
            BeginTran();
            try
            {
                if (isSinglePrimaryKey)
                {
                    // The key-rename SQL is built from the snapshot before the save but executed
                    // after it.
                    string sqlNodes = BuildUpdatePrimaryKeySQL(tblchange);
                    UpdateDataSet();
                    //当id不为空时，使用id作为判断条件
                    string id = _idColumnName.Length > 0 ? _idColumnName : _primarykey;
                    // Only the first changed row is checked. When it is a new row with an empty id
                    // column, the database-generated identity is read back and copied to the
                    // snapshot and to the live table's first row, so later steps carry the new
                    // key.
                    if (tblchange.Rows[0].RowState == DataRowState.Added && tblchange.Rows[0][id] == DBNull.Value)
                    {
                        //取最后一条插入的主键值
                        tblchange.Rows[0][id] = ExecuteScalar("SELECT @@IDENTITY;");
                        if (dataSet.Tables[0].Rows.Count > 0)
                            dataSet.Tables[0].Rows[0][id] = tblchange.Rows[0][id];
                    }
                    // Example: a row whose key changed from '01' to '02' produces UPDATE T SET
                    // key='02' WHERE key='01'. The batch runs only when at least one key changed.
                    if (sqlNodes.Length > 0)
                        this.ExecuteNonQuery(sqlNodes);

                    // AfterUpdateDataTable runs before the exchange, message and grant steps and
                    // inside the same transaction, so changes made by an override commit or roll
                    // back together with the save.
                    AfterUpdateDataTable(tblchange);
                    //添加到数据变更
                    CreateNewExchangeTask(tblchange);
                    this.CreateNewMessageTask(tblchange);
                    UpdateDataGrant(tblchange);
                }
                else
                {
                    // Composite-key tables only save the rows; the log is still written below.
                    UpdateDataSet();
                }
                //写日志
                InsertBaseItemOPLog(tblchange);
                CommitTran();
            }
            catch
            {
                // The rollback undoes every step above, and the exception is rethrown to the
                // caller with its original stack.
                RollbackTran();
                throw;
            }
        }
        /// <summary>
        /// 在数据表更新后执行，可在子类中覆盖
        /// </summary>
        /// <param name="tblchange"></param>
        protected virtual void AfterUpdateDataTable(DataTable tblchange)
        {
        }
        /// <summary>
        /// 执行更新主键列SQLNode语句(主键可变的情况下使用)
        /// </summary>
        /// <param name="tblchange"></param>
        /// <returns></returns>
        protected virtual string BuildUpdatePrimaryKeySQL(DataTable tblchange)
        {
            // A null table gives an empty string, which UpdateRow treats as nothing to execute.
            if (tblchange != null)
            {
                StringBuilder SQLNodes = new StringBuilder();

                foreach (DataRow dr in tblchange.Rows)
                {
                    // Only modified rows whose current key text differs from the original produce
                    // a statement; added and deleted rows are left to the adapter save.
                    if (dr.RowState == DataRowState.Modified
                        && dr[_primarykey].ToString() != dr[_primarykey, DataRowVersion.Original].ToString())
                    {
                        // Statements are separated by line breaks and run as one batch. Each key
                        // value is wrapped in single quotes after its embedded quotes are escaped.
                        SQLNodes.AppendLine("UPDATE " + _tableName
                                           + " SET " + _primarykey + "='" + EscapeSqlValue(dr[_primarykey].ToString())
                                           + "' WHERE " + _primarykey + "='" + EscapeSqlValue(dr[_primarykey, DataRowVersion.Original].ToString()) + "'");
                    }
                }
                return SQLNodes.ToString();
            }
            return string.Empty;
        }
        /// <summary>
        /// 更新数据权限
        /// </summary>
        /// <param name="tblchange"></param>
        protected void UpdateDataGrant(DataTable tblchange)
        {
            // Runs only when a grant id was found in InitDataAdapter, which happens only after
            // _dalDataGrant has been created.
            if (_dataGrantId.Length > 0 && tblchange != null)
            {
                foreach (DataRow dr in tblchange.Rows)
                {
                    // New records are granted to the current user, renamed keys move the grant
                    // from the old value to the new one, and deleted records lose it. Deleted rows
                    // are read through their Original version because their current values cannot
                    // be accessed.
                    if (dr.RowState == DataRowState.Added)
                    {
                        _dalDataGrant.InsertUserDataGrant(LoginInformation.LoginUserId, _dataGrantId, dr[_primarykey].ToString(), true, true);
                    }
                    else if (dr.RowState == DataRowState.Modified)
                    {
                        _dalDataGrant.ModifyUserDataGrant(LoginInformation.LoginUserId, _dataGrantId
                                , dr[_primarykey].ToString(), dr[_primarykey, DataRowVersion.Original].ToString());
                    }
                    else if (dr.RowState == DataRowState.Deleted)
                    {
                        _dalDataGrant.DeleteUserDataGrant(LoginInformation.LoginUserId, _dataGrantId
                                , dr[_primarykey, DataRowVersion.Original].ToString());
                    }
                }
            }
        }
        /// <summary>
        /// 插入基础数据表的操作日志
        /// </summary>
        /// <param name="tblchange"></param>
        protected void InsertBaseItemOPLog(DataTable tblchange)
        {
            // Each row in the snapshot gets its own log entry, with the operation taken from its
            // row state; a null snapshot logs nothing.
            if (tblchange == null) return;
            TALVITOR.Entity.DataState state = DataState.None;
            foreach (DataRow dr in tblchange.Rows)
            {
                if (dr.RowState == DataRowState.Added)
                {
                    state = DataState.Insert;
                }
                else if (dr.RowState == DataRowState.Modified)
                {
                    state = DataState.Update;
                }
                else if (dr.RowState == DataRowState.Deleted)
                {
                    state = DataState.Delete;
                }

                // InsertLog is called once for each changed row, with the display table name and
                // the key column name.
                InsertLog(dr, _tableNameCN, _primarykey, state); //修改记录的历史操作纪录
            }
        }
        /// <summary>
        /// 创建新的数据交互
        /// </summary>
        /// <param name="tblchange"></param>
        protected virtual void CreateNewExchangeTask(DataTable tblchange)
        {
            // No exchange task is created when the helper was not set up or reports that this
            // table needs no exchange.
            if (_dalChange != null)
            {
                if (_dalChange.NeedExchange)
                {
                    //变更是在这里发布的
                    _dalChange.CreateNewExchangeTask(tblchange);
                }
            }
        }
        /// <summary>
        /// 创建触发消息任务
        /// </summary>
        /// <param name="tblchange"></param>
        protected void CreateNewMessageTask(DataTable tblchange)
        {
            // Passes the whole change snapshot to the message helper, but only when automatic
            // messages are enabled for this table.
            if (_dalMessage != null)
            {
                if (_dalMessage.NeedAutoCreateMessage)
                {
                    _dalMessage.CreateTriggerMessage(tblchange);
                }
            }
        }
        /// <summary>
        /// 创建新的消息任务
        /// </summary>
        /// <param name="primaryValue"></param>
        /// <param name="action"></param>
        protected void CreateNewMessageTask(string primaryValue, DataActionEnum action)
        {
            if (_dalMessage != null)
            {
                if (_dalMessage.NeedAutoCreateMessage)
                {
                    // When RowMain is missing or holds a different key, the record is reloaded,
                    // which replaces the dataSet contents and RowMain. If the key is not found,
                    // RowMain becomes null before it is passed on.
                    if (RowMain == null || primaryValue != RowMain[_primarykey].ToString())
                    {
                        LoadRow(primaryValue);
                    }
                    _dalMessage.CreateTriggerMessage(RowMain, action);
                }
            }
        }
        /// <summary>
        /// 更新上级的终级阶次标记
        /// </summary>
        /// <param name="parentPrimaryValue"></param>
        public virtual void UpdateParentEndGradeFlag(string parentPrimaryValue)
        {
            // An empty parent value returns at once, without updating any row or creating an
            // exchange task.
            if (parentPrimaryValue.Length == 0)
                return;
            if (_conn.DBProvider == DBProviderEnum.SqlServer)
            {
                // On SQL Server, the stored procedure UpdateParentEndGradeByUpGrade gets the table
                // name, the key column name and the parent value, each as NVARCHAR(20).
                SqlParameter[] parasql = new SqlParameter[]
				{
					new SqlParameter("@TableName", System.Data.SqlDbType.NVarChar,20),
					// The procedure takes one fixed parameter name for the key column name.
					new SqlParameter("@PrimaryKey", System.Data.SqlDbType.NVarChar,20),
					new SqlParameter("@UpGrade", System.Data.SqlDbType.NVarChar,20)
				};
                parasql[0].Value = this._tableName;
                parasql[1].Value = _primarykey;
                parasql[2].Value = parentPrimaryValue;
                ExecuteNonQuery("UpdateParentEndGradeByUpGrade", parasql);
            }
            else if (_conn.DBProvider == DBProviderEnum.Access)
            {
                string parentValue = EscapeSqlValue(parentPrimaryValue);
                // The parent is an end grade when no key starts with the parent value followed by
                // at least one more character. Example: for parent '01' with a child '0101',
                // ExecuteScalar returns a value, so isEndGrade is false and EndGrade is set to 0.
                bool isEndGrade = null == ExecuteScalar("SELECT TOP 1 * FROM " + _tableName + " WHERE " + _primarykey + " LIKE '" + parentValue + "_%'");
                this.ExecuteNonQuery("UPDATE " + this._tableName + " SET EndGrade=" + (isEndGrade ? "1" : "0")
                    + " WHERE " + this._primarykey + "='" + parentValue + "'");
            }
            // The parent's change is queued as an Update exchange task when exchange is active for
            // this table.
            if (_dalChange != null)
            {
                if (_dalChange.NeedExchange)
                {
                    _dalChange.CreateNewExchangeTask(parentPrimaryValue, DataActionEnum.Update);
                }
            }
        }
        /// <summary>
        /// 检查指定编码的使用情况，返回存储过程给出的结果
        /// </summary>
        /// <param name="itemCode"></param>
        /// <returns></returns>
        public virtual string ItemIsUsed(string itemCode)
        {
            // The ItemIsUsed stored procedure reports back through its @val output parameter; with
            // Access or any other provider the method returns an empty string.
            if (_conn.DBProvider == DBProviderEnum.SqlServer)
            {
                SqlParameter[] parameter = new SqlParameter[]
					{
						new SqlParameter("@TableName", System.Data.SqlDbType.NVarChar,50),
						new SqlParameter("@ItemCode",System.Data.SqlDbType.NVarChar,30),
						new SqlParameter("@val", System.Data.SqlDbType.NVarChar,50)

					};
                parameter[0].Value = this._tableName;
                parameter[1].Value = itemCode;
                parameter[2].Direction = ParameterDirection.Output;
                ExecuteNonQuery("ItemIsUsed", parameter);
                return TypeConvert.ToString((parameter[2].Value));

            }
            if (_conn.DBProvider == DBProviderEnum.Access)
            {
                return string.Empty;
            }
            return string.Empty;
        }
        /// <summary>
        /// 根据表名查出中文名称
        /// </summary>
        /// <param name="tblName"></param>
        /// <returns></returns>
        public virtual string GetTableCNName(string tblName)
        {
            // Looks up InfoName in pk_data where OID equals the table name; a missing row or an
            // empty name returns the table name itself.
            string tblNameCN = TypeConvert.ToString(ExecuteScalar("SELECT InfoName FROM pk_data WHERE OID='" + EscapeSqlValue(tblName) + "'"));
            if (tblNameCN.Length == 0)
            {
                return tblName;
            }
            return tblNameCN;
        }
        /// <summary>
        /// 对指定主键的记录事物审核
        /// </summary>
        /// <param name="primaryValue"></param>
        /// <param name="auditingResult"></param>
        /// <param name="handler"></param>
        /// <returns></returns>
        public virtual bool AuditingCode(string primaryValue, int auditingResult, string handler)
        {
            // The flag update, the exchange task and the audit message share one transaction, so a
            // failure in any of them rolls all of them back and is rethrown.
            BeginTran();
            bool result = false;
            try
            {
                // A result of 1 unlocks the record (IsLock false) and any other value locks it.
                // The method returns true only when at least one row was updated. Example:
                // AuditingCode("0101", 1, "user") sets iauditing=1, IsLock false and
                // Handler='user' for key '0101'.
                result = 0 < ExecuteNonQuery("UPDATE " + _tableName
                                            + " SET " + AuditingFlagName + "=" + auditingResult
                                            + ",IsLock=" + GetBooleanValueInSql(auditingResult != 1)
                                            + ",Handler='" + EscapeSqlValue(handler) + "'"
                                            + " WHERE " + _primarykey + "='" + EscapeSqlValue(primaryValue) + "'");
                if (result)
                {
                    if (_dalChange != null && _dalChange.NeedExchange)
                    {
                        _dalChange.CreateNewExchangeTask(primaryValue, DataActionEnum.Update);
                    }
                    //将本地缓存数据进行更新
                    if (RowMain != null && RowMain.RowState != DataRowState.Deleted
                        && primaryValue == RowMain[_primarykey].ToString())
                    {
                        // The change is copied into RowMain only when RowMain holds the same
                        // record and is not deleted, so the in-memory row matches the database
                        // without a reload.
                        RowMain[AuditingFlagName] = auditingResult;
                        RowMain["IsLock"] = !(auditingResult == 1);
                        RowMain["Handler"] = handler;
                    }
                    // An audit message is raised only for a result of 1; other results update the
                    // flags without a message.
                    if (auditingResult == 1)
                    {
                        CreateNewMessageTask(primaryValue, DataActionEnum.Audit);
                    }
                }
                CommitTran();
            }
            catch
            {
                RollbackTran();
                throw;
            }
            return result;
        }
        /// <summary>
        /// 对主键值对应的记录行进行“反审核单据”
        /// </summary>
        /// <param name="primaryValue"></param>
        /// <returns></returns>
        public virtual bool UnauditingCode(string primaryValue)
        {
            //编码的反审核
            bool result = false;
            BeginTran();
            try
            {
                // Resets the flag to 0, locks the record and clears Handler; when a row was
                // updated, an UnAudit message follows.
                result = 0 < ExecuteNonQuery("UPDATE " + _tableName
                                            + " SET " + AuditingFlagName + "=0"
                                            + ",IsLock=" + GetBooleanValueInSql(true)
                                            + ",Handler=NULL"
                                            + " WHERE " + _primarykey + "='" + EscapeSqlValue(primaryValue) + "';");
                if (result)
                {
                    //将本地缓存数据进行更新
                    if (RowMain != null && RowMain.RowState != DataRowState.Deleted
                        && primaryValue == RowMain[_primarykey].ToString())
                    {
                        // Keeps RowMain in line with the reset values when it holds the same,
                        // undeleted record.
                        RowMain[AuditingFlagName] = 0;
                        RowMain["IsLock"] = true;
                        RowMain["Handler"] = DBNull.Value;
                    }
                    CreateNewMessageTask(primaryValue, DataActionEnum.UnAudit);
                }
                CommitTran();
            }
            catch
            {
                RollbackTran();
                throw;
            }
            return result;
        }
        /// <summary>
        /// 读取主键值对应的一条记录，返回一个DataRow
        /// </summary>
        /// <param name="primaryvalue"></param>
        /// <returns></returns>
        public virtual DataRow LoadRow(object primaryvalue)
        {
            // Only single-key tables are supported here; composite keys must use the object[]
            // overload.
            if (isSinglePrimaryKey)
            {
                if (dataSet.Tables[0].Rows.Count > 0)
                {
                    // Rows are cleared first so the fill leaves only the requested record, which
                    // keeps row 0 and RowMain in step with the key.
                    dataSet.Tables[0].Clear();
                }
                dataAdapter.SelectCommand.Parameters[0].Value = primaryvalue;
                FillDataSet();
                if (dataSet.Tables[0].Rows.Count > 0)
                {
                    this.RowMain = dataSet.Tables[0].Rows[0];
                    return dataSet.Tables[0].Rows[0];
                }
                // A key that is not found sets RowMain to null, so RowMain never points at a row
                // from an earlier load.
                this.RowMain = null;
                return null;
            }
            else
            {
                throw new Exception("本方法只支持单一主键的基础数据表！");
            }
        }
        /// <summary>
        /// 多个主数据值为条件 读取记录
        /// </summary>
        /// <param name="primaryvalues"></param>
        /// <returns></returns>
        public DataRow LoadRow(object[] primaryvalues)
        {
            if (dataSet.Tables[0].Rows.Count > 0)
            {
                dataSet.Tables[0].Clear();
            }
            // The table is cleared before the count check, so an array of the wrong size still
            // empties the loaded rows before the exception.
            if (primaryvalues.Length != dataAdapter.SelectCommand.Parameters.Count)
            {
                throw new Exception("参数数组的尺寸不正确！");
            }
            for (int i = 0; i < primaryvalues.Length; i++)
            {
                // Values are assigned to the parameters by position, which matches the key column
                // order of the select command.
                dataAdapter.SelectCommand.Parameters[i].Value = primaryvalues[i];
            }
            FillDataSet();
            if (dataSet.Tables[0].Rows.Count > 0)
            {
                this.RowMain = dataSet.Tables[0].Rows[0];
                return dataSet.Tables[0].Rows[0];
            }
            this.RowMain = null;
            return null;
        }
        /// <summary>
        /// 获取第一条记录
        /// </summary>
        /// <returns></returns>
        public DataRow MoveToFirstRow()
        {
            // The MIN of the key within the grant filter gives the first record. An empty table,
            // or a filter that matches nothing, returns DBNull and the method returns null.
            string sqlstr = "SELECT MIN(" + _primarykey + ") FROM " + _tableName + (_dataGrantFilterSql.Length > 0 ? " WHERE " + _dataGrantFilterSql : string.Empty);
            object obj = ExecuteScalar(sqlstr);
            if (obj == DBNull.Value)
                return null;
            return (DataRow)(LoadRow(obj));
        }
        /// <summary>
        /// 获取主键为curPrimaryValue的前一条数据
        /// </summary>
        /// <param name="curPrimaryValue"></param>
        /// <returns></returns>
        public DataRow MoveToPreviousRow(object curPrimaryValue)
        {
            // Keys are compared as quoted strings, so the order is textual. For example, with keys
            // '1', '10' and '2', the record before '2' is '10'.
            string sqlstr = "SELECT MAX(" + _primarykey + ") FROM " + _tableName + " WHERE " + _primarykey + "<'" + EscapeSqlValue(curPrimaryValue.ToString()) + "'" + (_dataGrantFilterSql.Length > 0 ? " AND " + _dataGrantFilterSql : string.Empty);
            object obj = ExecuteScalar(sqlstr);
            if (obj == DBNull.Value)
                return null;
            return (DataRow)(LoadRow(obj));
        }
        /// <summary>
        /// 获取主键为curPrimaryValue的下一条数据
        /// </summary>
        /// <param name="curPrimaryValue"></param>
        /// <returns></returns>
        public DataRow MoveToNextRow(object curPrimaryValue)
        {
            // The next record is the smallest key above the current one, using the same textual
            // order and grant filter.
            string sqlstr = "SELECT MIN(" + _primarykey + ") FROM " + _tableName + " WHERE " + _primarykey + ">'" + EscapeSqlValue(curPrimaryValue.ToString()) + "'" + (_dataGrantFilterSql.Length > 0 ? " AND " + _dataGrantFilterSql : string.Empty);
            object obj = ExecuteScalar(sqlstr);
            if (obj == DBNull.Value)
                return null;
            return (DataRow)(LoadRow(obj));
        }
        /// <summary>
        /// 获得最后一条记录
        /// </summary>
        /// <returns></returns>
        public DataRow MoveToLastRow()
        {
            // The MAX of the key within the grant filter gives the last record; when no rows
            // match, the method returns null.
            string sqlstr = "SELECT MAX("
                + _primarykey
                + ") FROM " + _tableName
                + (_dataGrantFilterSql.Length > 0 ? " WHERE " + _dataGrantFilterSql : string.Empty);
            object obj = ExecuteScalar(sqlstr);
            if (obj == DBNull.Value)
                return null;
            return (DataRow)(LoadRow(obj));
        }
        /// <summary>
        /// 按移动方式获取相对指定主键值的数据记录
        /// </summary>
        /// <param name="type"></param>
        /// <param name="filterSql"></param>
        /// <param name="curPrimaryValue"></param>
        /// <returns></returns>
        public virtual DataRow MoveTo(MoveTypeEnum type, string filterSql, object curPrimaryValue)
        {
            // Conditions are joined with AND in this order: key comparison, caller filter, grant
            // filter. Any empty part is skipped.
            string filterSqlColumn = string.Empty;
            // MoveFirst and MoveLast use no key condition, so they return the overall MIN or MAX
            // within the filters.
            string selectColumn = "MIN(" + _primarykey + ")";
            switch (type)
            {
                case MoveTypeEnum.MovePrevious:
                    filterSqlColumn = _primarykey + "<'" + EscapeSqlValue(curPrimaryValue.ToString()) + "'";
                    break;
                case MoveTypeEnum.MoveNext:
                case MoveTypeEnum.MoveAfterDelete:
                    filterSqlColumn = _primarykey + ">'" + EscapeSqlValue(curPrimaryValue.ToString()) + "'";
                    break;
            }
            // Example: MovePrevious from '0105', with key column Code, filterSql "Flag=1" and no
            // grant filter, builds SELECT MAX(Code) FROM T WHERE Code<'0105' AND Flag=1.
            if (filterSql.Length > 0)
                filterSqlColumn = filterSqlColumn + (filterSqlColumn.Length > 0 ? " AND " : "") + filterSql;
            if (_dataGrantFilterSql.Length > 0)
                filterSqlColumn = filterSqlColumn + (filterSqlColumn.Length > 0 ? " AND " : "") + _dataGrantFilterSql;
            // MovePrevious needs the largest key below the current one, and MoveLast needs the
            // largest key overall.
            if (type == MoveTypeEnum.MovePrevious || type == MoveTypeEnum.MoveLast)
                selectColumn = "MAX(" + _primarykey + ")";

            string sqlstr = "SELECT " + selectColumn + " FROM " + _tableName + (filterSqlColumn.Length > 0 ? " WHERE " + filterSqlColumn : string.Empty);
            object obj = ExecuteScalar(sqlstr);
            // When MoveAfterDelete finds nothing after the deleted key, it retries as
            // MovePrevious, so deleting the last record lands on the one before it. Null means
            // there is no record in either direction.
            if (obj == DBNull.Value)
            {
                if (type == MoveTypeEnum.MoveAfterDelete)
                {
                    return MoveTo(MoveTypeEnum.MovePrevious, filterSql, curPrimaryValue);
                }
                return null;
            }
            return (DataRow)(LoadRow(obj));
        }
        /// <summary>
        /// 获取当前记录被删除后的下一条数据记录的主键值
        /// </summary>
        /// <returns></returns>
        public string NextCodeAfterDelete()
        {
            //获取当前记录的下一条数据的主键，没有时取上一条
            string curvalue = TypeConvert.ToString(RowMain[_primarykey]);
            // Reads the current key from RowMain, so a record must be loaded. The smallest greater
            // key is preferred, and the largest smaller key is the fallback.
            object obj = this.ExecuteScalar("SELECT MIN(" + _primarykey + ") FROM " + _tableName + " WHERE " + _primarykey + ">'" + EscapeSqlValue(curvalue) + "'"
                + (_dataGrantFilterSql.Length > 0 ? " AND " + _dataGrantFilterSql : string.Empty));
            if(obj == null || obj == DBNull.Value)
                obj = this.ExecuteScalar("SELECT MAX(" + _primarykey + ") FROM " + _tableName + " WHERE " + _primarykey + "<'" + EscapeSqlValue(curvalue) + "'"
                    + (_dataGrantFilterSql.Length > 0 ? " AND " + _dataGrantFilterSql : string.Empty));
            // An aggregate over no rows returns DBNull, and DBNull.ToString() is an empty string,
            // so finding no record in either direction gives an empty result.
            if (obj == null)
                return string.Empty;
            else
                return obj.ToString();
        }

        /// <summary>
        /// 获得新编码后的主键值
        /// </summary>
        public string PrimaryKeyOfNewCode
        {
            // When not empty, this names the column that NewCode and NewCode_Access use in place
            // of the primary key.
            get { return _newcodeofPrimaryKey; }
            set { _newcodeofPrimaryKey = value; }
        }

        /// <summary>
        /// 通用性的生成新编码
        /// </summary>
        /// <param name="parentPrimaryValue">上级科目主键的值</param>
        /// <returns></returns>
        public virtual string NewCode(string parentPrimaryValue)
        {
            // Any code issued earlier by this instance is first removed from pk_newcode, so each
            // instance holds at most one reserved code at a time.
            if (_newcode.Length > 0)
            {
                RemoveNewCode();
            }
            if (_conn.DBProvider == DBProviderEnum.SqlServer)
            {
                SqlParameter[] parameter = new SqlParameter[]{
					
					new SqlParameter("@parentv", System.Data.SqlDbType.NVarChar,20),
					new SqlParameter("@PrimaryKey", System.Data.SqlDbType.NVarChar,20),
					new SqlParameter("@TableName", System.Data.SqlDbType.NVarChar,30),
					new SqlParameter("@TableName1", System.Data.SqlDbType.NVarChar,20),
					new SqlParameter("@returnkey",System.Data.SqlDbType.NVarChar,20)
				};
                parameter[0].Value = parentPrimaryValue; //科目父项
                // The stored procedure _Newcode takes the parent value, the code column and the
                // table name twice. It returns the new code in @returnkey, which is kept in
                // _newcode for RemoveNewCode.
                parameter[1].Value = (_newcodeofPrimaryKey.Length > 0) ? _newcodeofPrimaryKey : _primarykey;
                parameter[2].Value = _tableName; //表名
                parameter[3].Value = _tableName; //表名1 在存储过程中用于生成
                parameter[4].Direction = ParameterDirection.Output;
                ExecuteNonQuery("_Newcode", parameter);
                _newcode = TypeConvert.ToString((parameter[4].Value));
                return _newcode;
            }
            else if (this._conn.DBProvider == DBProviderEnum.Access)
            {
                _newcode = NewCode_Access(parentPrimaryValue);
                return _newcode;
            }
            // Other providers return _newcode, which is empty at this point because any earlier
            // value was cleared by RemoveNewCode.
            return _newcode;
        }

        /// <summary>
        /// Generates the next sibling code under leftcode from the larger of two values: the
        /// largest existing code and the largest code registered in pk_newcode. It then registers
        /// the result in pk_newcode.
        /// </summary>
        private string NewCode_Access(string leftcode)
        {
            string val = string.Empty;
            string maxnum = string.Empty;
            string fmaxnum = string.Empty;
            string newcode = string.Empty;
            int misnum = 0;
            string keycode_col = (this._newcodeofPrimaryKey.Length > 0) ? this._newcodeofPrimaryKey : this._primarykey;
            DbDataReader dr = null;
            // Opens the connection only when needed. isnewconn records whether this call opened
            // it, and the finally block closes it only in that case.
            bool isnewconn = this._conn.Open();
            try
            {
                //判断是否为自动编码的表
                bool flagautonum = _tableName.Equals("PriceBooks", StringComparison.OrdinalIgnoreCase) || _tableName.Equals("Guest", StringComparison.OrdinalIgnoreCase);

                // PriceBooks and Guest use plain running numbers; the other tables use
                // hierarchical codes in which each level extends the parent code.
                StringBuilder sqlstr = new StringBuilder();
                // keycode is the smallest matching code and maxkeycode the largest; lengvalue is
                // the longest code length, for running-number tables only. LIKE with the prefix
                // plus '_%' matches only codes strictly longer than the prefix.
                sqlstr.Append("SELECT MIN(" + keycode_col + ") AS keycode,MAX(" + keycode_col + ") AS maxkeycode");
                if (flagautonum)
                    sqlstr.Append(",MAX(LEN(" + keycode_col + ")) AS lengvalue");
                else
                    sqlstr.Append(",0 AS lengvalue");
                sqlstr.Append(" FROM " + _tableName);
                if (leftcode.Length > 0)
                    sqlstr.Append(" WHERE " + keycode_col + " LIKE '" + EscapeSqlValue(leftcode) + "_%'");
                dr = ExecuteReader(sqlstr.ToString());
                if (dr.Read())
                {
                    maxnum = TypeConvert.ToString(dr["keycode"]);
                    val = TypeConvert.ToString(dr["maxkeycode"]);
                    misnum = TypeConvert.ToInt(dr["lengvalue"]);//最长的编码长度
                }
                dr.Close();
                // A text MAX can miss the numerically largest code when lengths differ, since '9'
                // sorts above '10'. When the longest length differs from MAX's length, the query
                // is repeated; a pattern of exactly misnum characters is added only when leftcode
                // is not empty.
                if (flagautonum && misnum > 0 && maxnum.Length > 0 && misnum != val.Length)//最大编码不是最长的编码时，按最长编码重新查询
                {
                    sqlstr.Remove(0, sqlstr.Length);
                    sqlstr.Append("SELECT MIN(" + keycode_col + ") AS keycode,MAX(" + keycode_col + ") AS maxkeycode");
                    sqlstr.Append(" FROM " + _tableName);
                    if (leftcode.Length > 0)
                        sqlstr.Append(" WHERE " + keycode_col + " LIKE '" + EscapeSqlValue(leftcode)
                            + "______________________________".Substring(0, misnum - leftcode.Length) + "'");

                    dr = ExecuteReader(sqlstr.ToString());
                    if (dr.Read())
                    {
                        maxnum = TypeConvert.ToString(dr["keycode"]);
                        val = TypeConvert.ToString(dr["maxkeycode"]);
                    }
                    dr.Close();
                }

                //取已登记但尚未使用的新编码的最大值
                fmaxnum = TypeConvert.ToString(ExecuteScalar("SELECT MAX(NewCode) FROM pk_newcode WHERE TableName='" + _tableName + "'"
                    + (leftcode.Length > 0 ? " AND NewCode LIKE '" + EscapeSqlValue(leftcode) + "_%'" : "")));

                // Codes handed out earlier but not yet saved are in pk_newcode. The larger of the
                // two maxima, by string comparison, becomes the base, so a reserved code is not
                // issued again.
                if (fmaxnum.Length > 0)
                {
                    if (val.Length == 0)
                    {
                        val = fmaxnum;
                    }
                    else
                    {
                        if (String.Compare(val, fmaxnum) < 0)
                        {
                            val = fmaxnum;
                        }
                    }
                }

                // With nothing under the prefix, the first code is the prefix plus '01' for
                // hierarchical tables, or plus '0000001' for running numbers.
                if (val.Length == 0)
                {
                    newcode = (leftcode + (flagautonum ? "0000001" : "01"));
                }
                else
                {
                    // If only registered codes exist, the base code also serves as the reference
                    // for sibling length.
                    if (maxnum.Length == 0)
                    {
                        maxnum = val;
                    }
                    if (!flagautonum)//编码规则是1:2:3....形式
                    {
                        // Example: leftcode '01', MIN '0101' and MAX '010503' (a grandchild). MAX
                        // is cut to '0105', and its suffix '05' becomes 6. That is formatted as
                        // '0000006' and trimmed to its last two digits, giving '0106'.
                        val = val.Substring(0, maxnum.Length);//截取到同级编码的长度
                        val = val.Substring(leftcode.Length, val.Length - leftcode.Length);
                        // A suffix that is not numeric leaves newcode empty, so nothing is
                        // registered and an empty string is returned.
                        if (TypeConvert.IsNumeric(val))//如果编码范围是数字，需要转换
                        {
                            val = (TypeConvert.ToLng(val) + 1L).ToString("0000000").Substring(7 - val.Length);
                            newcode = (leftcode + val);
                        }
                    }
                    else//自动编码规则是000....形式
                    {
                        // Example: the suffix '000123' starts with 0, so 124 is padded to
                        // '0000124' and Substring(8 - 6 - 1) keeps the last six characters,
                        // '000124'. A suffix without a leading zero, such as '123', becomes '124'
                        // with no padding.
                        val = val.Substring(leftcode.Length, val.Length - leftcode.Length);
                        if (TypeConvert.IsNumeric(val))//如果编码范围是数字，需要转换
                        {
                            long flngmaxnum = TypeConvert.ToLng(val) + 1;
                            if (val.StartsWith("0"))
                            {
                                val = flngmaxnum.ToString("0000000").Substring(8 - val.Length - 1);
                            }
                            else
                            {
                                val = flngmaxnum.ToString();
                            }
                            newcode = (leftcode + val);
                        }
                    }
                }
                // The new code is inserted into pk_newcode, so later calls from this or other
                // callers see it as taken until RemoveNewCode deletes it.
                if (newcode.Length > 0)//登记新编码，防止并发操作时编码重复
                {
                    ExecuteNonQuery("INSERT INTO pk_newcode(TableName,NewCode) VALUES('" + _tableName + "','" + EscapeSqlValue(newcode) + "')");
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                if (isnewconn)
                {
                    this._conn.Close();
                }
            }
            return newcode;

        }

        /// <summary>
        /// 将最后生成的新编码从编码登记表中删除
        /// </summary>
        public virtual void RemoveNewCode()
        {
            // Deletes only this instance's last issued code for this table and resets _newcode, so
            // a second call does nothing.
            if (_newcode.Length > 0)
            {
                ExecuteNonQuery("DELETE FROM pk_newcode WHERE NewCode='" + EscapeSqlValue(_newcode) + "' AND TableName='" + _tableName + "'");
                _newcode = string.Empty;
            }
        }
        /// <summary>
        /// 同步基础数据表中未包含的基础数据到当前基础数据表
        /// </summary>
        /// <param name="sourceDBType">数据源（测试数据库，正式数据库，升级数据库，服务端）</param>
        /// <param name="overrideOldData">是否覆盖重复数据</param>
        /// <returns></returns>
        public string SyncBaseItemFromSourceDB(DatabaseType sourceDBType, bool overrideOldData)
        {
            // Throws when the source connection string equals the current connection's, so a table
            // is never imported from itself.
            string dbconnStrSource = (string)PubConstant.GetConnectionString(sourceDBType);
            if (dbconnStrSource == _conn.ConnectionString)
            {
                throw new Exception("不能自已导入自己！");
            }
            BaseData bdSourceDB = new BaseData(dbconnStrSource, PubConstant.GetDBProvider(sourceDBType));
            // Reads every row of the table with the same name from the source database. DataItemIO
            // then imports them into the current connection with overrideOldData passed through,
            // and its result string is returned.
            DataSet sourceDataSet = bdSourceDB.ExecuteDataset("SELECT * FROM " + _tableName);
            DataItemIO dalItemImport = new DataItemIO(_conn);
            return (string)dalItemImport.ImportItemData(sourceDataSet, _tableName, overrideOldData);
        }
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlValue(string value)
        {
            // Doubles every single quote so the value can sit inside a quoted SQL literal; for
            // example, it's becomes it''s. Null stays null.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
