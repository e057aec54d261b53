/*
 * Reads and writes shop-wide and per-POS settings in the basic_config table, plus a few lookups on
 * shopdoc and cardposdevice. A data adapter filtered on shop_code fills a DataSet that callers
 * edit through tblConfig and save with UpdateDataSet; the other methods build SQL text directly,
 * passing each quoted value through EscapeSqlValue. A POS-specific setting is stored with a pos_id
 * and a config_name ending in "_" plus that POS id, and the POS read methods let it override the
 * shop-wide row of the same base name. Saves through UpdateDataSet, the shop-level SaveConfigItem
 * and the copy routine also queue a data-exchange task when one was created in _Init and reports
 * NeedExchange.
 */
using System;
using System.Data;
using System.Data.Common;
using TALVITOR.Entity;
using TALVITOR.DBUtility;
using TALVITOR.Utility;

namespace TALVITOR.DAL.BaseItemChain
{
    /// <summary>
    /// The ShopConfig DataSet Object.
    /// </summary>
    public class ShopConfig : TableData
    {
        /// <summary>
        /// Column given to CreateDataAdapter as the select filter; its value is parameter 0 of the
        /// select command, which the load methods set before each fill.
        /// </summary>
        private string _SelectCommandFilterField = "shop_code";
        /// <summary>
        /// Stays null unless DataExchangeTask.CheckHadUploadItem returned true during _Init, so
        /// every exchange step below checks for null first.
        /// </summary>
        DataExchangeTask _dalChange;

        public DataTable tblConfig
        {
            get
            {
                return dataSet.Tables[0];
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ShopConfig()
        {
            _Init();
        }

        /// <summary>
        /// Init the local parameter.
        /// </summary>
        private void _Init()
        {
            _tableName = "basic_config";

            dataAdapter = CreateDataAdapter(_tableName, _SelectCommandFilterField, true);
            // The first fill runs with an empty filter value; LoadShopConfigList refills later
            // with a real shop code.
            dataAdapter.SelectCommand.Parameters[0].Value = string.Empty;
            dataSet = new DataSet();

            FillDataSet();
            if (DataExchangeTask.CheckHadUploadItem())
            {
                // Built with the same connection and table name this object uses.
                _dalChange = new DataExchangeTask(_conn, _tableName);
            }
        }

        /// <summary>
        /// Load the shop configration list.
        /// </summary>
        public void LoadShopConfigList(string shopCode)
        {
            dataAdapter.SelectCommand.Parameters[0].Value = shopCode;
            FillDataSet();
            // The composite key (shop_code, config_name) is set only when the table has none yet,
            // so reloading does not assign it a second time.
            if (tblConfig.PrimaryKey.Length == 0)
            {
                tblConfig.PrimaryKey = new DataColumn[]{
                    tblConfig.Columns["shop_code"],
                    tblConfig.Columns["config_name"]};
            }
        }


        /// <summary>
        /// Load the shop configration list.
        /// </summary>
        public void LoadShopConfigList(string shopCode, string posId)
        {
            dataAdapter.SelectCommand.Parameters[0].Value = shopCode;
            FillDataSet();

            if (tblConfig.PrimaryKey.Length == 0)
            {
                tblConfig.PrimaryKey = new DataColumn[]{
                    tblConfig.Columns["shop_code"],
                    tblConfig.Columns["config_name"]};
            }
        }

        /// <summary>
        /// Save database Configration.
        /// </summary>
        public override void UpdateDataSet()
        {
            UpdateDataSet(this.tblConfig);
        }

        /// <summary>
        /// Save database Configration.
        /// </summary>
        public override void UpdateDataSet(DataTable dataTable)
        {
            DataTable tblchange;

            // GetChanges returns null when nothing was added, changed or deleted, so an unchanged
            // table returns here without opening a transaction.
            tblchange = dataTable.GetChanges() as DataTable;
            if (tblchange == null)
            {
                return;
            }
            BeginTran();
            try
            {
                // The exchange task is queued before the rows are written; both steps run between
                // BeginTran and CommitTran, and any exception rolls back and is rethrown.
                CreateNewExchangeTask(tblchange);
                base.UpdateDataSet(tblchange);
                CommitTran();
            }
            catch
            {
                RollbackTran();
                throw;
            }
        }

        protected void CreateNewExchangeTask(DataTable tblchange)
        {
            if (_dalChange == null) return;

            if (_dalChange.NeedExchange)
                _dalChange.CreateNewExchangeTask(tblchange);
        }

        private static string EscapeSqlValue(string value)
        {
            // Doubles each single quote so the value stays inside its quoted SQL literal, e.g.
            // O'Brien becomes O''Brien; null is returned unchanged.
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// get the base Configration.
        /// </summary>
        public DataTable LoadProjectSettings(string shopCode)
        {
            DataTable tmpTable = ExecuteTable(
              "	SELECT * FROM basic_config "
            + "	WHERE shop_code = '" + EscapeSqlValue(shopCode) + "'");
            // Keyed on the first column of basic_config so callers can look rows up with
            // Rows.Find.
            tmpTable.PrimaryKey = new DataColumn[] { tmpTable.Columns[0] };
            return tmpTable;
        }

        public DataRow GetConfigItem(string shopCode, string configName)
        {
            DataTable tmpTable = ExecuteTable(
                "	SELECT * FROM basic_config "
                + "	WHERE shop_code = '" + EscapeSqlValue(shopCode) + "'"
                + "	AND config_name = '" + EscapeSqlValue(configName) + "'");

            if (tmpTable.Rows.Count > 0)
            {
                return tmpTable.Rows[0];
            }
            else
            {
                return null;
            }

        }

        public string GetConfigValue(string shopCode, string configName)
        {
            object Str;

            Str = ExecuteScalar(
                   "SELECT config_value FROM basic_config "
                  + " WHERE shop_code = '" + EscapeSqlValue(shopCode) + "'"
                  + " AND config_name = '" + EscapeSqlValue(configName) + "'");

            // No matching row gives null and is returned as ""; a database NULL value also becomes
            // "" through ToString.
            if (Str == null)
                return "";
            else
                return Str.ToString();
        }

        public void SaveConfigItem(string shopCode, string configName, string configValue)
        {
            // Update first and insert only when no row was affected, giving an upsert; the
            // inserted row uses the config name as its description too.
            if (ExecuteNonQuery(
             " UPDATE basic_config "
            + " set config_value = '" + EscapeSqlValue(configValue) + "'"
            + " WHERE shop_code = '" + EscapeSqlValue(shopCode) + "'"
            + " AND config_name = '" + EscapeSqlValue(configName) + "'") <= 0)
            {
                ExecuteNonQuery(
               " INSERT INTO basic_config(shop_code, config_name, config_desc, config_value)"
              + " VALUES ('" + EscapeSqlValue(shopCode) + "', '" + EscapeSqlValue(configName) + "', '" + EscapeSqlValue(configName) + "', '" + EscapeSqlValue(configValue) + "')");
            }
            if (_dalChange != null && _dalChange.NeedExchange)
            {
                _dalChange.CreateNewExchangeTask(shopCode + ",'" + configName, DataActionEnum.Update);
            }
        }
        #region POS


        /// <summary>
        /// 获取POS设置和门店设置的合集，POS设置优先级更高
        /// </summary>
        /// <param name="shopCode">门店编码</param>
        /// <param name="posId">POS机号</param>
        public DataTable LoadProjectSettings(string shopCode, string posId)
        {
            DataTable config = ExecuteTable("	SELECT * FROM basic_config "
            + "	WHERE shop_code = '" + EscapeSqlValue(shopCode) + "'" + " and (pos_id is null or pos_id = '" + EscapeSqlValue(posId) + "')");
            // Rows.Find at the config-name lookup below searches this first column, so the
            // override works only when that column holds the config name.
            config.PrimaryKey = new DataColumn[] { config.Columns[0] };
            // Example with posId "02": a row "PRINTER_02" with a value makes the shop row
            // "PRINTER" deleted and is renamed "PRINTER", so the POS value wins.
            foreach (DataRow posConfigItem in config.Rows) //POS机设置
            {
                // Rows already marked deleted and POS rows with an empty value are skipped, so an
                // empty POS value leaves the shop value in force.
                if (posConfigItem.RowState == DataRowState.Deleted || TypeConvert.ToString(posConfigItem["config_value"]).Length <= 0)
                {
                    continue;
                }

                if (TypeConvert.ToString(posConfigItem["config_name"]).EndsWith("_" + posId))
                {
                    // Strips the "_" + posId suffix: "PRINTER_02" has length 10, minus 2 for the
                    // id and 1 for the underscore leaves "PRINTER".
                    string configName = TypeConvert.ToString(posConfigItem["config_name"]).Substring(0, TypeConvert.ToString(posConfigItem["config_name"]).Length - posId.Length - 1);
                    DataRow findItem = config.Rows.Find(configName);
                    if (findItem != null)
                    {
                        // The row is only marked Deleted on this in-memory table; nothing is
                        // written back to the database.
                        findItem.Delete();
                    }
                    posConfigItem["config_name"] = configName;
                }
            }
            return config;
        }

        public DataRow GetConfigItem(string shopCode, string posId, string configName)
        {
            // AND binds tighter than OR, so this matches the shop row named configName or the row
            // for this POS named configName_posId.
            DataTable configTable = ExecuteTable(
               "	SELECT * FROM basic_config "
               + "	WHERE shop_code = '" + EscapeSqlValue(shopCode) + "'"
               + "	AND (config_name = '" + EscapeSqlValue(configName) + "'"
               + "	OR pos_id = '" + EscapeSqlValue(posId) + "'"
               + "	AND config_name = '" + EscapeSqlValue(configName) + "_" + EscapeSqlValue(posId) + "') order by config_name desc");
            if (configTable.Rows.Count > 0)
            {
                DataRow tmpConfigItem = configTable.Rows[0];

                // Only a POS row with a value is renamed to the plain name; a POS row with an
                // empty value is returned with its suffixed name and empty value.
                if (TypeConvert.ToString(tmpConfigItem["config_value"]).Length > 0)
                {
                    tmpConfigItem["config_name"] = configName;
                }

                return tmpConfigItem;
            }
            else
            {
                return null;
            }
        }


        public string GetConfigValue(string shopCode, string posId, string configName)
        {
            object Str;

            // ExecuteScalar takes config_value from the first row, so with the descending sort the
            // POS value is returned even when it is empty.
            Str = ExecuteScalar(
               "SELECT config_value FROM basic_config "
              + " WHERE shop_code = '" + EscapeSqlValue(shopCode) + "'"
              + " AND (config_name = '" + EscapeSqlValue(configName) + "'"
              + " OR pos_id = '" + EscapeSqlValue(posId) + "'"
              + " AND config_name = '" + EscapeSqlValue(configName) + "_" + EscapeSqlValue(posId) + "') order by config_name desc");


            if (Str == null)
                return "";
            else
                return Str.ToString();
        }

        public void SaveConfigItem(string shopCode, string posId, string configName, string configValue)
        {
            // A non-empty posId writes the suffixed POS row with its pos_id set; an empty posId
            // falls through to the shop-level save.
            if (posId.Length > 0)
            {
                if (ExecuteNonQuery(
               " UPDATE basic_config "
              + " set config_value = '" + EscapeSqlValue(configValue) + "'"
              + " WHERE shop_code = '" + EscapeSqlValue(shopCode) + "'"
              + " AND config_name = '" + EscapeSqlValue(configName) + "_" + EscapeSqlValue(posId) + "'"
              + " AND pos_id = '" + EscapeSqlValue(posId) + "'") <= 0)
                {
                    // The POS row gets the unsuffixed name as its description and the suffixed
                    // name as its config_name.
                    ExecuteNonQuery(
                   "INSERT INTO basic_config(shop_code, pos_id, config_name, config_desc, config_value)"
                  + " VALUES ('" + EscapeSqlValue(shopCode) + "', '" + EscapeSqlValue(posId) + "', '" + EscapeSqlValue(configName) + "_" + EscapeSqlValue(posId) + "', '" + EscapeSqlValue(configName) + "', '" + EscapeSqlValue(configValue) + "')");
                }
            }
            else
            {
                SaveConfigItem(shopCode, configName, configValue);
            }
        }
        /// <summary>
        /// 把一个门店的USE_HOUSE参数拷贝到其他门店
        /// </summary>
        public void CopyConfigItemToOtherShop(string sourceshop, System.Collections.Generic.List<string> altargetshop)
        {
            System.Text.StringBuilder sql = new System.Text.StringBuilder();
            string strc = @" and config_name = 'USE_HOUSE'";
            // Starts a PL/SQL block that loads the source shop's USE_HOUSE row into v_config; if
            // that row is missing, SELECT INTO raises an error and the catch below rolls back.
            sql.Append(@"declare v_config basic_config%rowtype; begin select * into v_config from basic_config where shop_code = '" + EscapeSqlValue(sourceshop) + @"'" + strc);
            foreach (string tarSp in altargetshop)
            {
                // One insert per target shop copies name and value from v_config, guarded by NOT
                // EXISTS so a target that already has USE_HOUSE keeps its own value.
                sql.Append(@"; insert into basic_config(shop_code, config_name, config_value) select '" + EscapeSqlValue(tarSp) + @"'");
                sql.Append(@", v_config.config_name, v_config.config_value from dual where not exists (select 1 from basic_config where shop_code = '" + EscapeSqlValue(tarSp) + @"'" + strc);
                sql.Append(@")");
            }
            sql.Append(@"; end;");

            BeginTran();

            try
            {
                ExecuteNonQuery(sql.ToString());
                foreach (string tarSp in altargetshop)
                {
                    // Re-reads each target's USE_HOUSE row inside the same transaction so it can
                    // be queued for exchange.
                    DataTable table = ExecuteTable(@" Select * from basic_config where shop_code='" + EscapeSqlValue(tarSp) + @"'" + strc);
                    foreach (DataRow item in table.Rows)
                    {
                        // Marks the freshly read row Modified so the exchange task records it as a
                        // change.
                        item.SetModified();

                    }

                    CreateNewExchangeTask(table);
                }
                CommitTran();
            }
            catch
            {
                RollbackTran();
                throw;
            }
        }


        #endregion
        #region Shop Manage
        /// <summary>
        /// 获取门店信息表格
        /// </summary>
        public DataTable LoadShop()
        {
            // PubConstant.FactoryName is placed into the SQL as the whole WHERE condition, with no
            // escaping.
            return this.ExecuteTable("select * from shopdoc where " + PubConstant.FactoryName + " order by query_code");
        }

        public DataTable LoadShop(string filter)
        {
            // The caller passes a complete SQL condition, which is inserted without escaping; an
            // empty filter lists every shop.
            return ExecuteTable("select * from shopdoc" + (filter.Length > 0 ? " where " + filter : "") + " order by query_code");
        }
        /// <summary>
        /// 获取门店信息
        /// </summary>
        /// <param name="shopcode">门店编码</param>
        public DataTable LoadShopInfo(string shopcode)
        {
            return ExecuteTable("select * from shopdoc where shop_code='" + EscapeSqlValue(shopcode) + "'");
        }

        public DataTable LoadCardDeviceType()
        {
            return ExecuteTable("Select type_code,type_name from cardposdevice");
        }

        #endregion
    }
}
