/*
 * Records pending data-exchange tasks for one source table by writing rows into a task table named
 * from GNDataExchangeTaskInfo, an optional POS business-type suffix and "_Auto". When an instance
 * is built, a static check runs once and is shared by all instances: it finds out whether that
 * task table exists. The instance then reads the source table's configuration (item name,
 * comma-separated key fields, optional filter) from the task table joined with base_UplItem.
 * Without a configuration row, every create method returns false. The CreateNewExchangeTask
 * overloads turn a DataTable, a DataRow or a key string into insert, update or delete tasks, and
 * all of them reach the key-string overload, which inserts a task or refreshes one that already
 * exists. Instance queries go through the connection passed to the constructor.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using TALVITOR.DBUtility;
using TALVITOR.Entity;
using TALVITOR.Utility;

namespace TALVITOR.DAL
{
    /// <summary>
    /// 數據交換任務表的操作方法。。
    /// </summary>
    public class DataExchangeTask : BaseData
    {
        /// <summary>
        /// 主表的名稱
        /// </summary>
        private string _tableName;

        /// <summary>
        /// 主表的關鍵字名稱。只取第一個。
        /// </summary>
        private string _itemName;
        /// <summary>
        /// 憑證表的名稱
        /// </summary>
        private string _voucherName;
        /// <summary>
        /// 主鍵字段。主表中的字段名，可以是多個字段，逗號分開
        /// </summary>
        private string _primaryFieldString;
        /// <summary>
        /// 主鍵字段。主表中的字段名，可以是多個字段，逗號分開
        /// </summary>
        private string[] _primaryFields;
        /// <summary>
        /// 最後操作時間字段。指定UpdateDate可以不參與比較
        /// </summary>
        private string _changeDateFieldName;
        /// <summary>
        /// 過濾條件，主要提供給一些特殊控制的單據使用
        /// </summary>
        private string _filterSql;
        /// <summary>
        /// 數據交換任務信息表的名稱
        /// </summary>
        private string _exchangeParaTableName;

        /// <summary>
        /// 是否需要生成任務
        /// </summary>
        private bool _needExchange;

        /// <summary>
        /// 數據交換任務信息表的狀態：-1 未檢查，0 不存在，1 存在
        /// </summary>
        private static int needManageUploadItem;

        /// <summary>
        /// 是否需要交換，如果需要生成主表關鍵字在交換，反之不需要
        /// </summary>
        public bool NeedExchange
        {
            // True only when _init found a configuration row for the table; otherwise the create
            // methods do nothing and return false.
            get
            {
                return _needExchange;
            }
        }
        /// <summary>
        /// 獲取FilterSql
        /// </summary>
        public string FilterSql { get { return _filterSql; } }

        /// <summary>
        /// 獲取主鍵字段名稱，複合關鍵字用逗號分開
        /// </summary>
        public string PrimaryFields
        {
            get
            {
                return _primaryFieldString;
            }
        }

        /// <summary>
        /// 構造函數
        /// </summary>
        /// <param name="connection">連接(與調用者共享事務)</param>
        /// <param name="tableName">主表的名稱</param>
        public DataExchangeTask(CLConnection connection, string tableName)
            : this(connection, tableName, string.Empty)
        {
        }

        /// <summary>
        /// 構造函數
        /// </summary>
        /// <param name="connection">連接(與調用者共享事務)</param>
        /// <param name="tableName">主表的名稱</param>
        /// <param name="voucherName">憑證表的名稱</param>
        public DataExchangeTask(CLConnection connection, string tableName, string voucherName)
            : base(connection)
        {
            // The two-argument constructor passes an empty voucher name, which skips every
            // voucher-specific branch in _init.
            _tableName = tableName;
            _voucherName = voucherName;
            _init();
        }

        /// <summary>
        /// Loads configuration in stages; each early return leaves _needExchange false and
        /// _itemName null, and later methods test _itemName to decide whether to act.
        /// </summary>
        private void _init()
        {
            if (!CheckHadUploadItem())
            {
                return;
            }
            // Built the same way as the name CheckHadUploadItem looks for; outside POS mode it is
            // GNDataExchangeTaskInfo_Auto.
            _exchangeParaTableName = string.Concat("GNDataExchangeTaskInfo", PubConstant.IsPOS ? "_" + PubConstant.BusinessType : string.Empty, "_Auto");
            // In POS mode, an instance on a connection other than the global one keeps the task
            // table name but loads no configuration, so it creates no tasks.
            if (PubConstant.IsPOS && _conn.ConnectionString != PubConstant.ConnectionString)
            {
                return;
            }
            if (string.IsNullOrEmpty(_tableName))
            {
                return;
            }
            DataTable tblConfig = null;
            string exchangeTypeSql = string.Empty;
            if (!string.IsNullOrEmpty(_voucherName))
            {
                if (PubConstant.IsPOS)
                {
                    if (_tableName.Equals("jc_giftMaster", StringComparison.OrdinalIgnoreCase))
                    {
                        // For jc_giftMaster under these three voucher names no configuration is
                        // loaded, so no tasks are created for them.
                        if (_voucherName == "jc_giveawayM" || _voucherName == "jc_discountM" || _voucherName == "jc_couponM")
                        {
                            return;
                        }
                    }
                    else if (_tableName.Equals("jc_giftePointList", StringComparison.OrdinalIgnoreCase))
                    {
                        // For this table the configuration lookup is narrowed to rows whose
                        // VchcodeName equals the voucher name.
                        exchangeTypeSql = " And VchCode.VchcodeName='" + SqlText(_voucherName) + "'";
                    }
                }
                else if (_tableName.Equals("jc_giftMaster", StringComparison.OrdinalIgnoreCase)
                         || _tableName.Equals("jc_giftItem", StringComparison.OrdinalIgnoreCase)
                         || _tableName.Equals("jc_SCCodeDirectory", StringComparison.OrdinalIgnoreCase))
                {
                    // Outside POS mode these three tables likewise narrow the configuration to the
                    // given voucher name; other tables ignore the voucher name.
                    exchangeTypeSql = " And VchCode.VchcodeName='" + SqlText(_voucherName) + "'";
                }
            }
            // Configuration comes from the task table itself (aliased VchCode), matched to
            // base_UplItem by item name; Distinct collapses duplicate rows, and if several
            // configurations remain only the first is used.
            tblConfig = this.ExecuteTable("Select Distinct vchcode.BaseItemName ,VchCodeTableName , PrimaryField, FilterSQL From " + _exchangeParaTableName + " VchCode Join base_UplItem UplItem  On VchCode.BaseItemName=UplItem.UplItemName  Where Uplitem.uplitemname='" + SqlText(_tableName) + "'" + exchangeTypeSql);
            if (tblConfig.Rows.Count <= 0)
            {
                return;
            }
            DataRow rBaseCfg = tblConfig.Rows[0];
            _itemName = rBaseCfg["BaseItemName"].ToString();
            _primaryFieldString = rBaseCfg["PrimaryField"].ToString();
            _filterSql = TALVITOR.Utility.TypeConvert.ToString(rBaseCfg["FilterSQL"]);

            // Names are not trimmed, so PrimaryField must list them without spaces around the
            // commas; a single field gives a one-element array.
            this._primaryFields = this._primaryFieldString.Split(',');
            _needExchange = true;
        }

        /// <summary>
        /// 得到DataRow的主鍵值
        /// </summary>
        /// <param name="rowUpdate"></param>
        /// <param name="rowVersion"></param>
        /// <returns></returns>
        public string GetPrimaryValues(DataRow rowUpdate, DataRowVersion rowVersion)
        {
            // Values are joined with commas in the configured field order; e.g. fields "cCode,iNo"
            // with values A01 and 5 give "A01,5", the same format CheckPrimaryKeyIsNeedExchange
            // splits again.
            string primaryValue = string.Empty;
            if (_primaryFields.Length == 0)
            {
                primaryValue = rowUpdate[_primaryFields[0], rowVersion].ToString();
            }
            else
            {
                foreach (string fieldName in _primaryFields)
                {
                    if (primaryValue.Length > 0)
                    {
                        primaryValue += ",";
                    }
                    primaryValue += rowUpdate[fieldName, rowVersion].ToString();
                }
            }
            return primaryValue;
        }
        #region 創建數據交換任務
        //單據上傳的時候傳遞過來。
        /// <summary>
        /// 為UpdateTable創建所有的任務
        /// </summary>
        /// <param name="tblUpdate">要更新的本地表</param>
        public bool CreateNewExchangeTask(DataTable tblUpdate)
        {
            // Returns false without reading the table when no configuration was loaded.
            if (tblUpdate == null || string.IsNullOrEmpty(this._itemName))
            {
                return false;
            }

            // The filter is used here as a DataTable.Select expression and in
            // CheckPrimaryKeyIsNeedExchange as a SQL WHERE fragment, so it must be valid in both
            // syntaxes; an empty filter selects every row in the listed states.
            DataRow[] updateRows = tblUpdate.Select(this._filterSql, string.Empty, DataViewRowState.Unchanged | DataViewRowState.Added
                | DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent);
            bool isSuccessUpdateTask = false;
            foreach (DataRow rowUpdate in updateRows)
            {
                // Each row is handled on its own, and the returned value reflects only the last
                // row; unchanged rows yield false because the row-state overload ignores them, and
                // an empty selection returns false.
                isSuccessUpdateTask = this.CreateNewExchangeTask(rowUpdate, rowUpdate.RowState);
            }
            return isSuccessUpdateTask;
        }


        /// <summary>
        /// 創建任務
        /// </summary>
        /// <param name="rowUpdate">數據行</param>
        /// <param name="rowState">數據行狀態</param>
        public bool CreateNewExchangeTask(DataRow rowUpdate, DataRowState rowState)
        {
            if (rowUpdate == null || string.IsNullOrEmpty(this._itemName))
            {
                return false;
            }

            // Added rows use the Current key; deleted rows use the Original key, because ADO.NET
            // does not allow reading a deleted row's Current version.
            if (rowState == DataRowState.Added)
            {
                return this.CreateNewExchangeTask(GetPrimaryValues(rowUpdate, DataRowVersion.Current), DataActionEnum.Insert);
            }
            else if (rowState == DataRowState.Deleted)
            {
                return this.CreateNewExchangeTask(GetPrimaryValues(rowUpdate, DataRowVersion.Original), DataActionEnum.Delete);
            }
            else if (rowState == DataRowState.Modified)
            {
                string primaryValue = GetPrimaryValues(rowUpdate, DataRowVersion.Original);
                string primaryValue2 = GetPrimaryValues(rowUpdate, DataRowVersion.Current);
                // When an edit changed the key, the old key gets a delete task and the new key an
                // insert task, and the delete's result is discarded; e.g. A01 edited to A02 queues
                // delete A01 and insert A02.
                if (primaryValue != primaryValue2)
                {
                    this.CreateNewExchangeTask(primaryValue, DataActionEnum.Delete);
                    return this.CreateNewExchangeTask(primaryValue2, DataActionEnum.Insert);
                }
                // The key is unchanged, so a single update task is queued.
                return this.CreateNewExchangeTask(primaryValue2, DataActionEnum.Update);
            }
            // Rows in any other state, such as Unchanged or Detached, queue nothing.
            return false;

        }

        /// <summary>
        /// 創建任務
        /// </summary>
        /// <param name="rowUpdate">數據行</param>
        /// <param name="action">操作方法</param>
        public bool CreateNewExchangeTask(DataRow rowUpdate, DataActionEnum action)
        {
            // Delete tasks read the Original version because a deleted row's Current values cannot
            // be read.
            if (action == DataActionEnum.Delete)
            {
                return CreateNewExchangeTask(GetPrimaryValues(rowUpdate, DataRowVersion.Original), action);
            }
            return this.CreateNewExchangeTask(GetPrimaryValues(rowUpdate, DataRowVersion.Current), action);
        }

        /// <summary>
        /// 創建刪除行交換任務
        /// </summary>
        /// <param name="rowUpdate"></param>
        /// <param name="targetShopString"></param>
        public bool CreateNewDeleteExchangeTask(DataRow rowUpdate, string targetShopString)
        {
            if (rowUpdate == null || string.IsNullOrEmpty(this._itemName))
            {
                return false;
            }
            // Deleted rows only expose Original values, so the key is taken from there.
            return this.CreateNewDeleteExchangeTask(GetPrimaryValues(rowUpdate, DataRowVersion.Original), targetShopString);
        }
        /// <summary>
        /// 創建刪除行交換任務
        /// </summary>
        /// <param name="baseItemPrimaryValue"></param>
        /// <param name="targetShopString"></param>
        public bool CreateNewDeleteExchangeTask(string baseItemPrimaryValue, string targetShopString)
        {
            // In POS mode the target shop list is dropped and a plain delete task is queued
            // through the general overload.
            if (PubConstant.IsPOS)
            {
                return this.CreateNewExchangeTask(baseItemPrimaryValue, DataActionEnum.Delete);
            }
            if (string.IsNullOrEmpty(this._itemName))
            {
                return false;
            }
            if (string.IsNullOrEmpty(baseItemPrimaryValue))
            {
                throw new Exception("刪除行時，,關鍵字不能為空或NULL");
            }
            // The action code here is the literal 3 rather than a DataActionEnum value, and the
            // same value identifies the row in the duplicate-key update below.
            string dataActionString = Convert.ToInt32(3).ToString();
            // The SQL is built by concatenation, with quotes doubled by SqlText. ExchangeID is
            // NEWID with its hyphens removed, cut to 32 characters, and InputTime uses
            // ServerTimeFunctionName.
            string[] sqlSegments = new string[]{
				"Insert Into ",_exchangeParaTableName,
				"(ExchangeID,BaseItemPrimaryValue,BaseItemName,DataAction,TargetShopString,InputTime,Maker) Values(SUBSTRING(Replace(Newid(),'-',''),1,32),'",
				SqlText(baseItemPrimaryValue),"','",SqlText(_itemName),"',",dataActionString,",'",SqlText(targetShopString),
				"',",ServerTimeFunctionName,",'",SqlText(LoginInformation.LoginUserShowName),"')"};
            string sql = string.Concat(sqlSegments);
            try
            {
                this.ExecuteNonQuery(sql);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // SQL Server error 2627 is a unique or primary key violation, read here as the
                // task already existing; the matching row by key, item and action gets a new
                // InputTime and Maker, and its TargetShopString is left as stored.
                if (ex.Number == 2627)
                {
                    this.ExecuteNonQuery("Update "+this._exchangeParaTableName+" Set InputTime="+ServerTimeFunctionName+",Maker='"+
				SqlText(LoginInformation.LoginUserShowName)+"' Where BaseItemPrimaryValue = '"+SqlText(baseItemPrimaryValue)+"' And BaseItemName='"+SqlText(this._itemName)+
				"' And DataAction="+dataActionString);
                }
                else
                {
                    // Any other SQL error is rethrown to the caller.
                    throw ex;
                }
            }
            catch
            {
                throw;
            }

            return true;
        }
        /// <summary>
        /// 創建任務。
        /// </summary>
        /// <param name="baseItemPrimaryValue"></param>
        /// <param name="action"></param>
        public bool CreateNewExchangeTask(string baseItemPrimaryValue, DataActionEnum action)
        {
            // Every CreateNewExchangeTask path ends here; without a loaded configuration it
            // returns false, and an empty key throws instead of queuing a task with no key.
            if (string.IsNullOrEmpty(this._itemName))
            {
                return false;
            }
            if (string.IsNullOrEmpty(baseItemPrimaryValue))
            {
                throw new Exception("刪除行時，,關鍵字不能為空或NULL");
            }
            // Unlike the delete-with-shops variant, this insert has no TargetShopString column,
            // and DataAction stores the enum's integer value.
            string[] sqlSegments = new string[]{
				"Insert Into ",_exchangeParaTableName,
				"(ExchangeID,BaseItemPrimaryValue,BaseItemName,DataAction,InputTime,Maker) Values(SUBSTRING(Replace(Newid(),'-',''),1,32),'",
				SqlText(baseItemPrimaryValue),"','",SqlText(_itemName),"',",((int)action).ToString(),",",ServerTimeFunctionName,
				",'",SqlText(LoginInformation.LoginUserShowName),"')"};
            string sql = string.Concat(sqlSegments);
            try
            {
                this.ExecuteNonQuery(sql);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // The duplicate-key case refreshes the existing task for the same key, item and
                // action, so a repeated save updates that task instead of failing.
                if (ex.Number == 2627)
                {
                    // 已經存在
                    this.ExecuteNonQuery("Update " + this._exchangeParaTableName + " Set InputTime=" + ServerTimeFunctionName + ",Maker='" +
				SqlText(LoginInformation.LoginUserShowName) + "' Where BaseItemPrimaryValue = '" + SqlText(baseItemPrimaryValue) + "' And BaseItemName='" + SqlText(this._itemName) +
				"' And DataAction=" + ((int)action).ToString());
                }
                else
                {
                    throw ex;
                }
            }
            catch
            {
                throw;
            }

            return true;
        }

        /// <summary>
        /// 創建任務
        /// </summary>
        /// <param name="baseItemPrimaryValue">關鍵字值</param>
        /// <param name="action">操作方法</param>
        /// <param name="checkPrimaryValueIsNeedExchange">核對主鍵是否需要數據交換，減少冗余數據交換。</param>
        public bool CreateNewExchangeTask(string baseItemPrimaryValue, DataActionEnum action, bool checkPrimaryValueIsNeedExchange)
        {
            // When requested, keys whose source row no longer satisfies the configured filter are
            // skipped; without a filter the check always passes.
            if (checkPrimaryValueIsNeedExchange)
            {
                if (!CheckPrimaryKeyIsNeedExchange(baseItemPrimaryValue))
                {
                    return false;
                }
            }
            return this.CreateNewExchangeTask(baseItemPrimaryValue, action);
        }
        #endregion

        /// <summary>
        /// 創建執行SQL語句數據交換任務
        /// </summary>
        /// <param name="executeSql"></param>
        /// <returns></returns>
        public bool CreateExecuteSqlTask(string executeSql, string shopCode,string maker)
        {
            string cmdText = "";
            // POS mode writes to the instance's task table; otherwise the fixed
            // jmDataExchangeTaskInfo table is used. Both statements return SCOPE_IDENTITY, the
            // identity value of the inserted row.
            if (PubConstant.IsPOS)
            {
                cmdText = @"INSERT INTO "+_exchangeParaTableName+@" (ExchangeID,InputTime,BaseItemPrimaryValue,BaseItemName,
                TargetShopString,DataAction,Maker,ContentTxt)
                values(SUBSTRING(Replace(Newid(),'-',''),1,32),getdate(),'00000','ExecuteSql','{0}',10,'{2}','{1}')
                SELECT SCOPE_IDENTITY()";
            }
            else
            {
                cmdText = @"
                            DECLARE @ExchangeID char(32)
                            SET @ExchangeID=substring(REPLACE(NEWID(),'-',''),1,32)
                            insert into jmDataExchangeTaskInfo(ExchangeID,InputTime,BaseItemPrimaryValue,BaseItemName,
                            TargetShopString,DataAction,Maker,ContentTxt)
                            values(@ExchangeID,getdate(),'00000','ExecuteSql','{0}',10,'{2}','{1}')
                            SELECT SCOPE_IDENTITY()";
            }
            long count = 0;
            string insert;
            // Both inserts share one transaction on this connection; any failure rolls back and
            // rethrows, so a content row is not left without its task row.
            this.BeginTran();
            try
            {
                // Format slots are {0} shop code, {1} the SQL text with quotes doubled, and {2}
                // maker. If the identity is not positive, no second row is written and the method
                // returns false.
                count = TypeConvert.ToLng(this.ExecuteScalar(string.Format(cmdText, SqlText(shopCode), executeSql.Replace("'", "''"), SqlText(maker))));
                if (count > 0)
                {
                    // The second row is a regular task whose key value is the identity of the
                    // content row; e.g. identity 57 gives BaseItemPrimaryValue '57'. It uses the
                    // same action code 10 as the content row.
                    insert = "Insert Into " + _exchangeParaTableName +
                        "(ExchangeID,BaseItemPrimaryValue,BaseItemName,DataAction,InputTime,Maker) Values(SUBSTRING(Replace(Newid(),'-',''),1,32),'" +
                        count.ToString() + "','ExecuteSql',10," + ServerTimeFunctionName + ",'" + SqlText(LoginInformation.LoginUserShowName) + "')";
                    this.ExecuteNonQuery(insert);
                }
                this.CommitTran();
            }
            catch
            {
                this.RollbackTran();
                throw;
            }

            return count > 0;
        }
        /// <summary>
        /// 存在任務
        /// </summary>
        /// <param name="baseItemPrimaryValue"></param>
        /// <param name="action"></param>
        public bool ExistExchangeTask(string baseItemPrimaryValue, DataActionEnum action)
        {
            // Looks up a task by key, item name and action; ExecuteScalar returns null when no row
            // matches, so a non-null result means a task exists.
            string sql = @"Select ExchangeID FROM " + _exchangeParaTableName +
                          " Where BaseItemPrimaryValue = '" + SqlText(baseItemPrimaryValue) +
                          "' And BaseItemName='" + SqlText(_itemName) + "' And DataAction=" +
                          ((int)action).ToString();
            return !(null == this.ExecuteScalar(sql));
        }

        #region 判斷主鍵是否需要數據交換

        /// <summary>
        /// 判斷主鍵是否需要數據交換
        /// </summary>
        /// <param name="baseItemPrimaryValue"></param>
        public bool CheckPrimaryKeyIsNeedExchange(string baseItemPrimaryValue)
        {
            // No filter means every key qualifies, and no query is run.
            if (string.IsNullOrEmpty(_filterSql))
            {
                return true;
            }
            // A field whose name starts with lowercase 'c' has its value quoted, and others are
            // inlined as they are; e.g. fields "cCode,iNo" with value "A01,5" give cCode='A01' And
            // iNo=5, followed by And and the filter.
            string quote = _primaryFieldString[0] == 'c' ? "'" : string.Empty;
            StringBuilder where = new StringBuilder();
            // A single field uses the whole configured field string and the unsplit value, so
            // commas inside a single-key value are kept.
            if (_primaryFields.Length == 1)
            {
                where.Append(_primaryFieldString + "=" + quote + SqlText(baseItemPrimaryValue) + quote);
            }
            else
            {
                string[] baseItemPrimaryValueSegmets = baseItemPrimaryValue.Split(',');
                // A multi-field key must split into exactly as many comma-separated parts as there
                // are fields; a value that itself contains a comma throws here.
                if (baseItemPrimaryValueSegmets.Length != _primaryFields.Length)
                {
                    throw new Exception("主鍵值個數與主鍵字段個數不一致");
                }
                for (int i = 0; i < _primaryFields.Length; i++)
                {
                    string primaryField = _primaryFields[i];
                    quote = primaryField[0] == 'c' ? "'" : string.Empty;
                    if (where.Length > 0)
                    {
                        where.Append(" And ");
                    }
                    string segment = baseItemPrimaryValueSegmets[i];
                    where.Append(primaryField + "=" + quote + SqlText(segment) + quote);
                }
            }
            where.Append(" And " + _filterSql);
            // A non-null first column means some row of the source table matches both the key and
            // the filter.
            return this.ExecuteScalar("Select * From " + this._tableName + " Where " + where.ToString()) != null;
        }

        #endregion

        /// <summary>
        /// 刪除一個任務
        /// </summary>
        /// <param name="rowUpdate"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        public bool RemoveExchangeTask(DataRow rowUpdate, DataActionEnum action)
        {
            // Reads the Current version, so the row must not be in the Deleted state.
            string primaryValue = GetPrimaryValues(rowUpdate, DataRowVersion.Current);
            return this.RemoveExchangeTask(primaryValue, action);
        }

        /// <summary>
        /// 刪除一個任務
        /// </summary>
        /// <param name="baseItemPrimaryValue"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        public bool RemoveExchangeTask(string baseItemPrimaryValue, DataActionEnum action)
        {
            string sql = @"Delete " + _exchangeParaTableName +
                         " Where BaseItemPrimaryValue = '" + SqlText(baseItemPrimaryValue) +
                         "' And BaseItemName='" + SqlText(_itemName) + "' And DataAction=" +
                         ((int)action).ToString();
            // True when at least one task row was deleted.
            return Convert.ToInt32(0) < this.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// -1 marks the task table as not yet checked; the first call to CheckHadUploadItem
        /// replaces it with 0 or 1.
        /// </summary>
        static DataExchangeTask()
        {
            needManageUploadItem = -1;
        }

        /// <summary>
        /// 檢查數據交換任務信息表是否已經建立
        /// </summary>
        /// <returns>true:已建立；false:未建立</returns>
        public static bool CheckHadUploadItem()
        {
            // The result is cached in a static field, so the existence check runs once and applies
            // to every instance; a table created later is not noticed.
            if (needManageUploadItem < 0)
            {
                DBProviderEnum provider = PubConstant.GetDBProvider(DatabaseType.OperationDB);
                if (provider == DBProviderEnum.SqlServer)
                {
                    // Uses the global connection string, not an instance connection; sysobjects
                    // rows with xtype 'U' are user tables.
                    if (SqlHelper.ExecuteScalar(PubConstant.ConnectionString, CommandType.Text, string.Concat("Select name From sysobjects Where xtype='U' And name='GNDataExchangeTaskInfo", PubConstant.IsPOS ? "_" + PubConstant.BusinessType : string.Empty, "_Auto'")) != null)
                    {
                        needManageUploadItem = 1;
                    }
                    else
                    {
                        needManageUploadItem = 0;
                    }
                }
                else if (provider == DBProviderEnum.OleDb)
                {
                    if (OleDbHelper.ExistsTableName(DatabaseType.OperationDB, string.Concat("GNDataExchangeTaskInfo", PubConstant.IsPOS ? "_" + PubConstant.BusinessType : string.Empty, "_Auto")))
                    {
                        needManageUploadItem = 1;
                    }
                    else
                    {
                        needManageUploadItem = 0;
                    }
                }
                else
                {
                    // Providers other than SQL Server and OleDb are treated as having no task
                    // table.
                    needManageUploadItem = 0;
                }
            }
            return needManageUploadItem > 0;
        }

        /// <summary>
        /// 將字符串中的單引號轉義，以便放入SQL字符串常量
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubles single quotes so the value can sit inside a '...' SQL literal; null is
            // returned as null, which string concatenation treats as empty.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
