/*
 * Reads and writes settings in tbl_sysset and tbl_shopconfig through the SQL helpers inherited
 * from BaseData, building each statement by concatenating values quoted with EscapeSqlValue.
 * Loaded settings go into the static PubConstant.AppSettingCache, keyed by lowercased item name.
 * The Load methods fill that cache in layers: global rows first, then module, shop or POS rows,
 * whose values overwrite earlier keys; the POS loaders finish with RepairPOSSettingCache. SetValue
 * changes the cache first, then updates or inserts the row, runs side effects for the "uploadall"
 * subid and may queue a DataExchangeTask. The remaining methods set voucher item flags across
 * several tables and answer yes/no checks against order and audit tables.
 */
using System;
using System.Data;
using System.Runtime.CompilerServices;
using System.Text;
using System.Collections.Generic;
using TALVITOR.Entity;
namespace TALVITOR.DAL.Sys
{
    /// <summary>
    /// Each instance keeps its own exchange task, but the settings cache it writes is a static
    /// member of PubConstant and is shared by every instance.
    /// </summary>
    public class AppSetting : BaseData
    {
        /// <summary>
        /// Created in SetValue with mode "w" on this instance's connection; while it stays null,
        /// SetValue queues no exchange task.
        /// </summary>
        private DataExchangeTask _dalChange;
        private bool _hasInitDataExchangeTask;
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _Init()
        {
        }
        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' literal, e.g. it's
        /// becomes it''s. Null is returned as null, which string concatenation turns into empty
        /// text, so a null argument compares against ''.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            if (value == null)
            {
                return null;
            }
            return value.Replace("'", "''");
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetValue(string subId, string itemName)
        {
            return TALVITOR.Utility.TypeConvert.ToString(base.ExecuteScalar(string.Concat(new string[]{"select itemvalue from tbl_sysset where itemname = '"
                                                                                             , EscapeSqlValue(itemName), "' and subid = '", EscapeSqlValue(subId), "'"})));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetValue(string itemName)
        {
            // Filters on itemname only, so any subid's row can match; with several matches, the
            // row whose value is returned is up to the database.
            return TALVITOR.Utility.TypeConvert.ToString(base.ExecuteScalar(("select itemvalue from tbl_sysset where itemname = '"
                                                           + EscapeSqlValue(itemName) + "'")));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SetValue(string subId, string itemName, string itemValue)
        {
            // The cache is checked before any SQL runs, so a value equal to the cached one returns
            // false with no database work. The existence check uses the lowercased name; the read
            // and write below use itemName as passed.
            if (TALVITOR.DBUtility.PubConstant.AppSettingCache.Contains(itemName.ToLower()))
            {
                if (TALVITOR.Utility.TypeConvert.ToString(TALVITOR.DBUtility.PubConstant.AppSettingCache[itemName]) == itemValue)
                {
                    return false;
                }
                TALVITOR.DBUtility.PubConstant.AppSettingCache[itemName] = itemValue;
            }
            else
            {
                TALVITOR.DBUtility.PubConstant.AppSettingCache.Add(itemName, itemValue);
            }
            // This runs after the cache has already been changed. A row that already holds exactly
            // this subid, name and value means the table needs no write, so the method returns
            // false.
            if (null != this.ExecuteScalar(("select * from tbl_sysset where itemname='" + EscapeSqlValue(itemName) + "' and subid='"
                                            + EscapeSqlValue(subId) + "' and itemvalue='" + EscapeSqlValue(itemValue) + "'")))
            {
                return false;
            }
            // Update first and insert only when no row was affected, which keeps one row per name
            // and subid. A new row gets itemdesc equal to the item name.
            if (this.ExecuteNonQuery(("update tbl_sysset set itemvalue = '" + EscapeSqlValue(itemValue) + "' where itemname='" + EscapeSqlValue(itemName) + "' and subid='" + EscapeSqlValue(subId) + "'")) <= 0)
            {
                this.ExecuteNonQuery(("insert into tbl_sysset(subid,itemname,itemdesc,itemvalue) values ('"
                                      + EscapeSqlValue(subId) + "','"
                                      + EscapeSqlValue(itemName) + "','"
                                      + EscapeSqlValue(itemName) + "','"
                                      + EscapeSqlValue(itemValue) + "')"));
            }
            // Side effects for the "uploadall" subid only. A UsrID change resets and reapplies the
            // buseprice flags. A LicenseBranchMode change is copied into serverid on the uploadall
            // row of tbl_DataToExchange.
            if (subId == "uploadall")
            {
                if (itemName.Equals("UsrID", StringComparison.OrdinalIgnoreCase))
                {
                    this.UpdateAdjustmnetPriceColumns(itemValue);
                }
                else if (itemName.Equals("LicenseBranchMode", StringComparison.OrdinalIgnoreCase))
                {
                    this.ExecuteNonQuery("update tbl_DataToExchange set serverid = '"
                                         + EscapeSqlValue(itemValue) + "' where itemcode=0 and itemtable='uploadall'");
                }
            }
            // The task is only created when DataExchangeTask.CheckHadUploadItem reports true;
            // otherwise _dalChange keeps its earlier value, which may be null.
            if (!this._hasInitDataExchangeTask && DataExchangeTask.CheckHadUploadItem())
            {
                this._dalChange = new DataExchangeTask(this._conn, "w");
            }
            if (null == this._dalChange || !this._dalChange.NeedExchange)
            {
                return true;
            }
            // The exchange key joins name and subid with a pipe, e.g. "UsrID|uploadall", and is
            // queued as an Update action.
            this._dalChange.CreateNewExchangeTask(itemName + "|" + subId, TALVITOR.Entity.DataActionEnum.Update);
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetEnable(string subId, string itemName)
        {
            // Reads the enable column instead of itemvalue and converts it with
            // TypeConvert.ToBool.
            return TALVITOR.Utility.TypeConvert.ToBool(base.ExecuteScalar(string.Concat(new string[]{"select enable from tbl_sysset where itemname = '"
                                                                                             , EscapeSqlValue(itemName), "' and subid = '", EscapeSqlValue(subId), "'"})));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateSystemStartDate(string startDate)
        {
            // Every item whose name contains "Date" is rewritten when the stored start date
            // differs. Each write goes through SetValue, so the cache and the exchange queue are
            // updated along with it.
            if (startDate != this.GetValue("SystemStartDate"))
            {
                // The LIKE pattern also matches SystemStartDate itself, so that row is rewritten
                // in the same loop. After one pass, GetValue returns startDate, and a second call
                // with the same date does nothing.
                DataTable table = base.ExecuteTable("select itemname,subid from tbl_sysset where itemname like '%Date%'");
                foreach (DataRow row in table.Rows)
                {
                    this.SetValue(row["subid"].ToString(), row["itemname"].ToString(), startDate);
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateAdjustmnetPriceColumns(string invfrees)
        {
            // The {0} placeholder is filled with a table name, so one statement text serves both
            // tbl_voucherdetail and tmp_voucher.
            StringBuilder sql = new StringBuilder();
            sql.Append("update {0} set buseprice=0");
            sql.Append(" where buseprice<>0");
            // Every buseprice flag is cleared first, so only the names in invfrees end up set to
            // 1.
            this.ExecuteNonQuery(string.Format(sql.ToString(), "tbl_voucherdetail"));
            this.ExecuteNonQuery(string.Format(sql.ToString(), "tmp_voucher"));
            sql.Remove(0, sql.Length);
            // The declaration batch is run on its own. The builder is not cleared afterwards, so
            // this text also becomes the start of the update batch built below.
            sql.Append("DECLARE @busefree nvarchar(250)");
            sql.Append("\r\nSELECT @busefree=''");
            this.ExecuteNonQuery(sql.ToString());
            // An empty list stops here, leaving every flag in both voucher tables at 0.
            if (invfrees.Length == 0)
            {
                return;
            }
            // Turns the pipe-separated list into an SQL IN list, e.g. "A|B" becomes 'A','B'.
            // Quotes are doubled before the pipes become separators, so a quote inside a name
            // stays inside its literal.
            string columns = "'" + EscapeSqlValue(invfrees).Replace("|", "','") + "'";
            sql.Append("\r\nupdate {0} set buseprice=1");
            sql.Append(" where itemname in (" + columns + ")");
            this.ExecuteNonQuery(string.Format(sql.ToString(), "tbl_voucherdetail"));
            this.ExecuteNonQuery(string.Format(sql.ToString(), "tmp_voucher"));
            sql.Remove(0, sql.Length);
            // invbaseinfo is not reset first: listed names are raised to 1, and all other rows
            // keep their current flag.
            sql.Append("update invbaseinfo set buseprice=1");
            sql.Append(" where itemname in (" + columns + ") and buseprice=0");
            this.ExecuteNonQuery(sql.ToString());
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetVoucherItemType(string tablename, string item, int itemType)
        {
            // An empty item name does nothing. An empty tablename drops the itemtable filter, so
            // every row with that itemname is updated.
            if (item.Length == 0)
            {
                return;
            }
            StringBuilder sql = new StringBuilder();
            sql.Append("update tbl_voucher set itemtype=");
            sql.Append(itemType.ToString());
            sql.Append(" where itemname='");
            sql.Append(EscapeSqlValue(item));
            sql.Append("'");
            if (tablename.Length > 0)
            {
                sql.Append(" and itemtable='" + EscapeSqlValue(tablename) + "'");
            }
            this.ExecuteNonQuery(sql.ToString());
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateVoucherItem(string tablename, string item, bool buseflag, int iItemType)
        {
            if (item.Length == 0)
            {
                return;
            }
            StringBuilder sql = new StringBuilder();
            sql.Append("update tbl_voucher set buseflag=");
            sql.Append(buseflag ? "1" : "0");
            // itemtype is written only for positive values; 0 or a negative value leaves it as it
            // is.
            if (iItemType > 0)
            {
                sql.Append(",itemtype=");
                sql.Append(iItemType.ToString());
            }
            sql.Append(" where itemname='");
            sql.Append(EscapeSqlValue(item));
            sql.Append("'");
            if (tablename.Length > 0)
            {
                sql.Append(" and itemtable='" + EscapeSqlValue(tablename) + "'");
            }
            this.ExecuteNonQuery(sql.ToString());
            sql.Remove(0, sql.Length);
            // The detail template skips rows already holding the target flag, so unchanged rows
            // are not rewritten.
            sql.Append("update {0} set ");
            sql.Append("buseflag=");
            sql.Append(buseflag ? "1" : "0");
            sql.Append(" where buseflag<>");
            sql.Append(buseflag ? "1" : "0");
            sql.Append(" and itemname='");
            sql.Append(EscapeSqlValue(item));
            sql.Append("'");
            if (tablename.Length > 0)
            {
                // With a tablename, detail rows must also have itemcode equal to the item name.
                sql.Append(" and itemtable='" + EscapeSqlValue(tablename) + "' and itemcode='");
                sql.Append(EscapeSqlValue(item));
                sql.Append("'");
            }
            this.ExecuteNonQuery(string.Format(sql.ToString(), "tbl_voucherdetail"));
            this.ExecuteNonQuery(string.Format(sql.ToString(), "tmp_voucher"));
            sql.Remove(0, sql.Length);
            // The same flag is mirrored into tbl_exchangetable, which stores the table name in
            // tablename_english rather than itemtable.
            sql.Append("update tbl_exchangetable set buseflag=");
            sql.Append(buseflag ? "1" : "0");
            sql.Append(" where buseflag<>");
            sql.Append(buseflag ? "1" : "0");
            sql.Append(" and itemname='");
            sql.Append(EscapeSqlValue(item));
            sql.Append("'");
            if (tablename.Length > 0)
            {
                sql.Append(" and tablename_english='" + EscapeSqlValue(tablename) + "'");
            }
            this.ExecuteNonQuery(sql.ToString());
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ExistsUnAuditAndUnAccountOrders()
        {
            // Returns true at the first hit: first any unaudited order, then any pending account
            // row not yet created. Only when neither query returns a row is the result false.
            if (null != this.ExecuteScalar("Select ID From tbl_OrderMain Where IsAudit=0"))
            {
                return true;
            }
            if (null != this.ExecuteScalar("Select IsCreateAccount From tbl_AccountPendingList Where IsCreateAccount=0"))
            {
                return true;
            }
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ExistAuditedRecord()
        {
            // True when any ItemType 1 row in sys_AuditTrail has AfterChange containing the fixed
            // text pattern.
            return !(null == this.ExecuteScalar("Select * From sys_AuditTrail Where ItemType=1 and AfterChange like '%审核单据: 是%'"));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadModuleSettings(string subId)
        {
            // Column 0 is taken as the name and column 1 as the value, so this relies on the
            // column order of tbl_sysset under select *.
            DataTable table = this.ExecuteTable("select * from tbl_sysset where subid='" + EscapeSqlValue(subId) + "'");
            foreach (DataRow row in table.Rows)
            {
                string itemName = row[0].ToString().ToLower();
                if (TALVITOR.DBUtility.PubConstant.AppSettingCache.ContainsKey(itemName))
                {
                    TALVITOR.DBUtility.PubConstant.AppSettingCache[itemName] = row[1];
                }
                else
                {
                    TALVITOR.DBUtility.PubConstant.AppSettingCache.Add(itemName, row[1]);
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ModuleSettingsIsLoaded(string SubId)
        {
            // Checks a single name returned for the subid against the cache, without lowercasing
            // it, as a sign that the module was loaded.
            string Value = TALVITOR.Utility.TypeConvert.ToString(this.ExecuteScalar(("select itemname from tbl_sysset where subid='"
                                                                               + EscapeSqlValue(SubId) + "'")));
            // An empty name gives true, so the caller sees nothing to load.
            if (Value.Length > 0)
            {
                return TALVITOR.DBUtility.PubConstant.AppSettingCache.ContainsKey(Value);
            }
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadPOSModuleSettings()
        {
            // Global rows (empty subid) load first. Then rows for all other subids, except one
            // excluded item name, overwrite them; when several subids share a name, the last row
            // returned wins.
            DataTable table = this.ExecuteTable("select * from tbl_sysset where subid = ''");
            foreach (DataRow row in table.Rows)
            {
                string key = row[0].ToString().ToLower();
                if (TALVITOR.DBUtility.PubConstant.AppSettingCache.ContainsKey(key))
                {
                    TALVITOR.DBUtility.PubConstant.AppSettingCache[key] = row[1];
                }
                else
                {
                    TALVITOR.DBUtility.PubConstant.AppSettingCache.Add(key, row[1]);
                }
            }
            table = this.ExecuteTable("select * from tbl_sysset where subid != '' and itemname <> '专柜号'");
            foreach (DataRow row in table.Rows)
            {
                string key = row[0].ToString().ToLower();
                if (TALVITOR.DBUtility.PubConstant.AppSettingCache.ContainsKey(key))
                {
                    TALVITOR.DBUtility.PubConstant.AppSettingCache[key] = row[1];
                }
                else
                {
                    TALVITOR.DBUtility.PubConstant.AppSettingCache.Add(key, row[1]);
                }
            }
            this.RepairPOSSettingCache();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RepairPOSSettingCache()
        {
            // Runs only when the default key is present. The four working keys are then
            // overwritten with their stored default values.
            if (!TALVITOR.DBUtility.PubConstant.AppSettingCache.ContainsKey("userechargedefault"))
            {
                return;
            }
            TALVITOR.DBUtility.PubConstant.AppSettingCache["userecharge"] = TALVITOR.DBUtility.PubConstant.AppSettingCache["userechargedefault"];
            TALVITOR.DBUtility.PubConstant.AppSettingCache["pointsname"] = TALVITOR.DBUtility.PubConstant.AppSettingCache["pointsdefaultvalue"];
            TALVITOR.DBUtility.PubConstant.AppSettingCache["couponname"] = TALVITOR.DBUtility.PubConstant.AppSettingCache["coupondefaultvalue"];
            TALVITOR.DBUtility.PubConstant.AppSettingCache["rechargename"] = TALVITOR.DBUtility.PubConstant.AppSettingCache["rechargenamedefaultvalue"];
            // If recharge is still off but recharge cards are on and a card name is set, the
            // card's itemdesc is read from tbl_cardexchangemode, and userecharge becomes "1" when
            // the converted result equals the text "system.dbnull".
            if (TALVITOR.DBUtility.PubConstant.GetAppSettingBoolean("userecharge"))
            {
                return;
            }
            if (!TALVITOR.DBUtility.PubConstant.GetAppSettingBoolean("userechargecard"))
            {
                return;
            }
            string CARD_NAME = (string)TALVITOR.DBUtility.PubConstant.GetAppSetting("cardname");
            if (CARD_NAME.Length <= 0)
            {
                return;
            }
            if (TALVITOR.Utility.TypeConvert.ToString(this.ExecuteScalar(("select itemdesc from tbl_cardexchangemode where itemname='" + EscapeSqlValue(CARD_NAME) + "'"))) == "system.dbnull")
            {
                TALVITOR.DBUtility.PubConstant.AppSettingCache["userecharge"] = "1";
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadPOSModuleSettings(string shopcode)
        {
            DataTable table = this.ExecuteTable("select * from tbl_sysset where subid = ''");
            foreach (DataRow row in table.Rows)
            {
                string itemName = row[0].ToString().ToLower();
                if (TALVITOR.DBUtility.PubConstant.AppSettingCache.ContainsKey(itemName))
                {
                    TALVITOR.DBUtility.PubConstant.AppSettingCache[itemName] = row[1];
                }
                else
                {
                    TALVITOR.DBUtility.PubConstant.AppSettingCache.Add(itemName, row[1]);
                }
            }
            // An empty shopcode returns before shop rows load and before RepairPOSSettingCache
            // runs, so the cache keeps only global values for this call.
            if (shopcode.Length <= 0)
            {
                return;
            }
            table = this.ExecuteTable("select itemname,itemvalue from tbl_SHOPCONFIG where shopcode='" + EscapeSqlValue(shopcode) + "'");
            foreach (DataRow row in table.Rows)
            {
                string itemName = row[0].ToString().ToLower();
                if (TALVITOR.DBUtility.PubConstant.AppSettingCache.ContainsKey(itemName))
                {
                    TALVITOR.DBUtility.PubConstant.AppSettingCache[itemName] = row[1];
                }
                else
                {
                    TALVITOR.DBUtility.PubConstant.AppSettingCache.Add(itemName, row[1]);
                }
            }
            this.RepairPOSSettingCache();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadPOSModuleSettings(string shopcode, string posId)
        {
            DataTable table = this.ExecuteTable("select * from tbl_sysset where subid = ''");
            foreach (DataRow row in table.Rows)
            {
                string itemName = row[0].ToString().ToLower();
                if (TALVITOR.DBUtility.PubConstant.AppSettingCache.ContainsKey(itemName))
                {
                    TALVITOR.DBUtility.PubConstant.AppSettingCache[itemName] = row[1];
                }
                else
                {
                    TALVITOR.DBUtility.PubConstant.AppSettingCache.Add(itemName, row[1]);
                }
            }
            // An empty shopcode skips both the POS-aware shop load and the repair step.
            if (shopcode.Length <= 0)
            {
                return;
            }
            this.LoadShopConfigList(shopcode, posId);
            this.RepairPOSSettingCache();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadShopConfigList(string shopcode)
        {
            // The shopcode match is exact and posid is not filtered, so per-POS rows load under
            // their stored, suffixed names.
            DataTable table = this.ExecuteTable("select itemname,itemvalue from tbl_SHOPCONFIG where shopcode='" + EscapeSqlValue(shopcode) + "'");
            foreach (DataRow row in table.Rows)
            {
                string itemName = row[0].ToString().ToLower();
                if (TALVITOR.DBUtility.PubConstant.AppSettingCache.ContainsKey(itemName))
                {
                    TALVITOR.DBUtility.PubConstant.AppSettingCache[itemName] = row[1];
                }
                else
                {
                    TALVITOR.DBUtility.PubConstant.AppSettingCache.Add(itemName, row[1]);
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadShopConfigList(string shopcode, string posId)
        {
            // Shop codes match regardless of case. Rows whose posid is null, empty or '0' are
            // shared by all POS; rows for this posId are loaded along with them.
            DataTable table = this.ExecuteTable("select itemname,itemvalue,posid from tbl_SHOPCONFIG where Upper(shopcode)=Upper('"
                                                + EscapeSqlValue(shopcode) + "') and (posid is null or posid='' or posid='0' or posid='"
                                                + EscapeSqlValue(posId) + "')");
            // Making itemname the key lets Rows.Find locate the shared row by name. Setting the
            // key throws if the result holds duplicate item names.
            table.PrimaryKey = new DataColumn[]{table.Columns[0]};
            if (posId.Length > 0)
            {
                foreach (DataRow dataRow in table.Rows)
                {
                    // Rows marked Deleted earlier in this loop are skipped, because their fields
                    // can't be read.
                    if (dataRow.RowState == DataRowState.Deleted)
                    {
                        continue;
                    }
                    // Rows with an empty posid are shared rows and are never renamed; a posid of
                    // '0' is not empty and goes through the suffix check.
                    if (TALVITOR.Utility.TypeConvert.ToString(dataRow["posid"]).Length <= 0)
                    {
                        continue;
                    }
                    string rowItemName = TALVITOR.Utility.TypeConvert.ToString(dataRow["itemname"]);
                    if (!rowItemName.EndsWith(posId))
                    {
                        continue;
                    }
                    // The posId and one separator character are stripped from the end of the name.
                    // For example, "Printer_03" with posId "03" gives length 10-2-1 = 7, so
                    // "Printer". The shared "Printer" row is then deleted, and the POS row takes
                    // its name and overrides it.
                    string itemName = rowItemName.Substring(0, rowItemName.Length - posId.Length - 1);
                    DataRow row = table.Rows.Find(itemName);
                    if (null != row)
                    {
                        row.Delete();
                    }
                    dataRow["itemname"] = itemName;
                }
                // Removes the deleted shared rows, so the cache loop below sees only one row per
                // name.
                table.AcceptChanges();
            }
            foreach (DataRow dataRow in table.Rows)
            {
                string key = dataRow[0].ToString().ToLower();
                if (TALVITOR.DBUtility.PubConstant.AppSettingCache.ContainsKey(key))
                {
                    TALVITOR.DBUtility.PubConstant.AppSettingCache[key] = dataRow[1];
                }
                else
                {
                    TALVITOR.DBUtility.PubConstant.AppSettingCache.Add(key, dataRow[1]);
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetShopConfigValue(string itemName)
        {
            // No shop filter, so any shop's row with this name can supply the value.
            return TALVITOR.Utility.TypeConvert.ToString(base.ExecuteScalar("select itemvalue from tbl_shopconfig where itemname = '" + EscapeSqlValue(itemName) + "'"));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetShopConfigValue(string shopCode, string itemName)
        {
            return TALVITOR.Utility.TypeConvert.ToString(base.ExecuteScalar(string.Concat(new string[]{"select itemvalue from tbl_shopconfig where itemname = '"
                                                                                             , EscapeSqlValue(itemName), "' and shopcode = '", EscapeSqlValue(shopCode), "'"})));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetShopConfigValue(string shopCode, string posId, string itemName)
        {
            // The shop-specific query is listed before the fallback rows with an empty shopcode,
            // and only the first value returned is used; both parts require the same posid.
            object obj = this.ExecuteScalar("SELECT ITEMVALUE FROM TBL_SHOPCONFIG WHERE SHOPCODE = '" + EscapeSqlValue(shopCode) + "' AND ITEMNAME='" + EscapeSqlValue(itemName) + "' AND POSID='" + EscapeSqlValue(posId) + "' UNION ALL SELECT ITEMVALUE FROM  TBL_SHOPCONFIG WHERE ITEMNAME='" + EscapeSqlValue(itemName) + "' AND POSID='" + EscapeSqlValue(posId) + "' AND SHOPCODE=''");
            // No row at all gives an empty string instead of null.
            if (null == obj)
            {
                return "";
            }
            return obj.ToString();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable GetRemoteDBConfig()
        {
            // Returns only the itemvalue column for every remotedb* row across all shops and POS,
            // in name, shop and POS order.
            return base.ExecuteTable("select itemvalue from tbl_shopconfig where itemname like 'remotedb%' order by itemname,shopcode,posid");
        }
    }
}
