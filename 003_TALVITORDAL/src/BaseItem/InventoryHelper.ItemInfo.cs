/*
 * Reads inventory master data and stock balances for the partial InventoryHelper class. Most
 * lookups build one SELECT against dbo.Inventory or dbo.InventoryClass. Each code is embedded as a
 * quoted literal after EscapeSqlText doubles its quotes, and the scalar or first row is turned
 * into a decimal, string or bool with Convert. Stock balances go another way. The weight and
 * quantity wrappers both call GroupInventoryRDBalance, which builds a free-item column list,
 * cached in the shared PubConstant.AppSettingCache after the first load, and runs
 * FN_getInvRDBalance2 with an output parameter. GetInventoryRelationCodes keeps the result of a
 * WarehouseLocation existence check in the existsFN_getWHLocation field, so the check is not
 * repeated once that field is set.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using TALVITOR.DBUtility;
using TALVITOR.Entity;
using TALVITOR.Utility;

namespace TALVITOR.DAL.BaseItem
{
    public partial class InventoryHelper : BaseData
    {
        /// <summary>
        /// 获取存货在仓库的安全库存量等
        /// </summary>
        /// <param name="invCode">存货编码</param>
        /// <param name="safeNum">安全库存量</param>
        /// <param name="topNum">最高库存量</param>
        /// <param name="lowNum">最低</param>
        public void GetInventorySaveStock(string invCode, out decimal safeNum, out decimal topNum, out decimal lowNum)
        {
            // Only the first matching row is read, and its columns are taken by position. The
            // SELECT order SafeStore, UpperLimit, LowerLimit must stay aligned with safeNum,
            // topNum and lowNum.
            DataTable dt = ExecuteTable("SELECT SafeStore,UpperLimit, LowerLimit FROM dbo.Inventory WHERE InvCode=N'" + EscapeSqlText(invCode) + "'");
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                safeNum = Convert.ToDecimal(dr[0]);
                topNum = Convert.ToDecimal(dr[1]);
                lowNum = Convert.ToDecimal(dr[2]);
            }
            else
            {
                // An unknown invCode yields zero for all three out values instead of failing. A
                // NULL column in a found row is not turned into zero by this branch.
                safeNum = 0;
                topNum = 0;
                lowNum = 0;
            }
        }

        /// <summary>
        /// 获取存货在某个仓库的实时重量（扣除预出库量）
        /// </summary>
        /// <param name="whCode">仓库编码</param>
        /// <param name="number">借贷方向，1借(增加)0贷(减少)</param>
        /// <param name="curOrderID">当前单据ID，计算时不考虑此单据重量</param>
        /// <param name="curDate">业务日期</param>
        public decimal GetInventoryStockOfWeight(string whCode, InventoryInfo stInv, object number, long curOrderID, string curDate)
        {
            // Same balance path as the quantity variant; only the text "weight" differs, and it is
            // passed through as @GroupObject.
            return this.GroupInventoryRDBalance(whCode, stInv, number, curOrderID, curDate, "weight");
        }

        /// <summary>
        /// 消耗出入库单据重量、数量（重量数量运算类似，仅按结余公司的业务类型不同而已）
        /// </summary>
        public decimal GetInventoryStockOfQuantity(string whCode, InventoryInfo stInv, object number, long curOrderID, string curDate)
        {
            // Identical to the weight variant except that "quantity" is sent as @GroupObject.
            return this.GroupInventoryRDBalance(whCode, stInv, number, curOrderID, curDate, "quantity");
        }

        /// <summary>
        /// 消耗出入库单据重量、数量（重量数量运算类似，仅按结余公司的业务类型不同而已）
        /// </summary>
        public decimal GroupInventoryRDBalance(string whCode, InventoryInfo stInv, object number, long curOrderID, string curDate, string groupObject)
        {
            string freeSql = string.Empty;
            SqlParameter[] CommandParameters = null;

            // An empty inventory code returns 0 at once, without touching the database or the
            // free-item cache.
            if (stInv.InvCode.Length == 0)
            {
                return 0;
            }

            #region 存货自由项
            // The comma-separated free-item column list is cached under "InventoryFreeItems" in
            // the shared AppSettingCache. LoadInventoryFreeItems is therefore only queried until
            // the first value is stored.
            if (TALVITOR.DBUtility.PubConstant.AppSettingCache.ContainsKey("InventoryFreeItems"))
            {
                freeSql = (string)TALVITOR.DBUtility.PubConstant.AppSettingCache["InventoryFreeItems"];
            }
            else
            {
                DataTable dt = LoadInventoryFreeItems();
                if (dt.Rows.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Example: rows Free1 and Free2 give "Free1,Free2"; a comma goes before
                        // every name but the first.
                        if (sb.Length > 0) sb.Append(",");
                        sb.Append(dr["FreeColName"].ToString());
                    }
                    freeSql = sb.ToString();
                }
                // The empty string is cached too when no free items exist, so an empty setup is
                // not reloaded on later calls.
                TALVITOR.DBUtility.PubConstant.AppSettingCache["InventoryFreeItems"] = freeSql;
            }
            // The cached list and stInv are passed to CreateInvFreeSql, and its result, not the
            // raw list, becomes @NewFreeItems. That parameter is declared with a size of 600
            // characters.
            freeSql = CreateInvFreeSql(stInv, freeSql);
            #endregion

            // The order of these parameters must match both the index assignments below and the
            // positional EXEC text. The last entry carries the result back.
            CommandParameters = new SqlParameter[]{
                        new SqlParameter ("WhCode", SqlDbType.NVarChar,12),
                        new SqlParameter ("InvCode", SqlDbType.NVarChar,20),

                        new SqlParameter ("NewFreeItems", SqlDbType.NVarChar,600),
                        new SqlParameter ("Number",SqlDbType.NVarChar,20),
                        new SqlParameter ("ChangeID",SqlDbType.BigInt,20),
                        new SqlParameter ("ChangeDate",SqlDbType.NVarChar,20),
                        new SqlParameter ("GroupObject",SqlDbType.NVarChar,20),
                        new SqlParameter("ChangeRate",SqlDbType.Decimal,18) };

            CommandParameters[0].Value = whCode;
            CommandParameters[1].Value = stInv.InvCode;


            CommandParameters[2].Value = freeSql;
            // A null number is sent as DBNull so the procedure receives SQL NULL. A parameter
            // whose Value is plain null would instead count as not supplied.
            CommandParameters[3].Value = (number == null ? DBNull.Value : number);
            CommandParameters[4].Value = curOrderID;
            CommandParameters[5].Value = curDate;
            CommandParameters[6].Value = groupObject;
            // ChangeRate is output-only with scale 6, so the returned decimal keeps up to six
            // decimal places.
            CommandParameters[7].Direction = ParameterDirection.Output;
            CommandParameters[7].Scale = 6;
            // The procedure runs through a text EXEC with OUTPUT on @ChangeRate, and that value
            // can only be read after ExecuteNonQuery returns.
            ExecuteNonQuery("EXEC FN_getInvRDBalance2 @WhCode,@InvCode,@NewFreeItems,@Number,@ChangeID,@ChangeDate,@GroupObject,@ChangeRate OUTPUT", CommandType.Text, CommandParameters);
            return Convert.ToDecimal(CommandParameters[7].Value);
        }

        #region 计量单位

        /// <summary>
        /// 获取计量单位之间折算率
        /// </summary>
        /// <param name="unitGroupCode">单位组编码</param>
        /// <param name="unitName">单位名称</param>
        public decimal GetUnitRate(string unitGroupCode, string unitName)
        {
            // If either code is empty, 0 is returned without a query. If the scalar comes back
            // null, Convert.ToDecimal also yields 0.
            if (unitGroupCode.Length == 0 || unitName.Length == 0) return 0;
            return Convert.ToDecimal(ExecuteScalar("SELECT ChangeRate FROM dbo.ComputationUnit WHERE GroupCode=N'" + EscapeSqlText(unitGroupCode) + "' AND GroupUnitName=N'" + EscapeSqlText(unitName) + "'"));
        }

        #endregion

        #region 存货档案

        /// <summary>
        /// 获取存货档案对应栏目的值
        /// </summary>
        /// <param name="invCode">存货编号</param>
        /// <param name="relationFieldName">对应栏目名称</param>
        public string GetInventoryRelationCodeValue(string invCode, string relationFieldName)
        {
            // The column name comes from the caller, so QuoteSqlName bracket-quotes it as an
            // identifier rather than escaping it as text.
            if (relationFieldName.Length == 0) return string.Empty;
            return Convert.ToString(ExecuteScalar("SELECT " + QuoteSqlName(relationFieldName) + " FROM dbo.Inventory WHERE InvCode=N'" + EscapeSqlText(invCode) + "'"));
        }

        /// <summary>
        /// 获取存货默认进出仓库
        /// </summary>
        /// <param name="invCode">存货编号</param>
        /// <param name="whCode">仓库编码</param>
        /// <param name="whLocationCode">仓位编码</param>
        /// <param name="cuscode">客户编码</param>
        /// <param name="invCCode">销售类别编码</param>
        /// <param name="depCode">销售部门编码</param>
        public void GetInventoryRelationCodes(string invCode, ref string whCode, ref string whLocationCode, ref string cuscode, ref string invCCode, ref string depCode)
        {
            DataTable dt;
            // A value of -1 means the WarehouseLocation check has not run yet, and the check only
            // runs when a warehouse code was supplied. Afterwards the field holds 0 or 1.
            if (existsFN_getWHLocation == -1 && whCode.Length > 0)
            {
                Object returnValue = ExecuteScalar("SELECT OBJECT_ID(N'WarehouseLocation')");
                // OBJECT_ID returns NULL for a missing object, which may arrive as DBNull rather
                // than null, so both are treated as missing.
                existsFN_getWHLocation = (returnValue == null || returnValue == DBNull.Value) ? 0 : 1;
            }

            // When WarehouseLocation exists, the location comes from dbo.FN_getWHLocation, called
            // with the caller's incoming whCode. Otherwise the stored WHLocationCode column is
            // read. The incoming whCode is used here, before it is overwritten below.
            dt = ExecuteTable("SELECT WHCode,CusCode,InvCCode,DepCode,"
                + (existsFN_getWHLocation == 1 ? "dbo.FN_getWHLocation('" + EscapeSqlText(invCode) + "','" + EscapeSqlText(whCode) + "')" : "WHLocationCode") + " AS WHLocationCode "
                + " FROM dbo.Inventory WHERE InvCode='" + EscapeSqlText(invCode) + "'");
            if (dt.Rows.Count != 0)
            {
                DataRow dr = dt.Rows[0];
                // All five ref values are replaced from the inventory row, so the whCode the
                // caller passed in is not kept.
                whCode = Convert.ToString(dr["WHCode"]);
                cuscode = Convert.ToString(dr["CusCode"]);
                invCCode = Convert.ToString(dr["InvCCode"]);
                depCode = Convert.ToString(dr["DepCode"]);
                whLocationCode = Convert.ToString(dr["WHLocationCode"]);
            }
            else
            {
                // With no inventory row, every ref value is cleared, including the whCode the
                // caller supplied.
                whCode = string.Empty;
                whLocationCode = string.Empty;
                cuscode = string.Empty;
                invCCode = string.Empty;
                depCode = string.Empty;
            }
        }

        /// <summary>
        /// 获取存货分类编码
        /// </summary>
        /// <param name="invCode">存货编号</param>
        /// <returns>存货分类编码</returns>
        public string GetInvCCode(string invCode)
        {
            return Convert.ToString(ExecuteScalar("SELECT InvCCode FROM dbo.Inventory WHERE InvCode=N'" + EscapeSqlText(invCode) + "'"));
        }

        /// <summary>
        /// 获取存货信息
        /// </summary>
        /// <param name="invCode">存货编码</param>
        public DataTable GetInventoryInfo(string invCode)
        {
            return ExecuteTable("SELECT * FROM dbo.Inventory WHERE InvCode=N'" + EscapeSqlText(invCode) + "'");
        }

        /// <summary>
        /// 获取存货名称
        /// </summary>
        /// <param name="invCode">存货编码</param>
        public string GetInvName(string invCode)
        {
            return Convert.ToString(ExecuteScalar("SELECT InvName FROM dbo.Inventory WHERE InvCode=N'" + EscapeSqlText(invCode) + "'"));
        }

        /// <summary>
        /// 获取存货子库存单位
        /// </summary>
        /// <param name="invCode">存货编码</param>
        /// <param name="subId">子库存单位Id</param>
        public string GetInvUnitInSub(string invCode, string subId)
        {
            string fieldName;
            // subId is trimmed before matching. For example, " 3 " selects SaleUnitName, and any
            // unlisted value, including an empty string, falls back to ComUnitName.
            switch (subId.Trim())
            {
                case "0":
                    fieldName = "StockUnitName";
                    break;
                case "1":
                case "2":
                    fieldName = "PurchaseUnitName";
                    break;
                case "3":
                    fieldName = "SaleUnitName";
                    break;
                case "4":
                case "5":
                    fieldName = "ba";
                    break;
                default:
                    fieldName = "ComUnitName";
                    break;
            }

            // fieldName can only be one of the fixed names set by the switch, so it is
            // concatenated without QuoteSqlName.
            return Convert.ToString(ExecuteScalar("SELECT " + fieldName + " FROM dbo.Inventory WHERE InvCode=N'" + EscapeSqlText(invCode) + "'"));
        }

        /// <summary>
        /// 获取存货主计量单位组
        /// </summary>
        /// <param name="invCode">存货编码</param>
        public string GetInvUnitGroupCode(string invCode)
        {
            return Convert.ToString(ExecuteScalar("SELECT UnitGroupCode FROM dbo.Inventory WHERE InvCode=N'" + EscapeSqlText(invCode) + "'"));
        }

        /// <summary>
        /// 获取存货计量单位重量
        /// </summary>
        /// <param name="invCode">存货编码</param>
        public decimal GetInvUnitWeigth(string invCode)
        {
            return Convert.ToDecimal(ExecuteScalar("SELECT UnitWeight FROM dbo.Inventory WHERE InvCode=N'" + EscapeSqlText(invCode) + "'"));
        }

        /// <summary>
        /// 获取存货损耗率
        /// </summary>
        /// <param name="invCode">存货编码</param>
        public decimal GetInvWastage(string invCode)
        {
            return Convert.ToDecimal(ExecuteScalar("SELECT wastage FROM dbo.Inventory WHERE InvCode=N'" + EscapeSqlText(invCode) + "'"));
        }

        /// <summary>
        /// 获取存货主计量单位名称
        /// </summary>
        /// <param name="invCode">存货编码</param>
        public string GetInvMainUnitName(string invCode)
        {
            return Convert.ToString(ExecuteScalar("SELECT ComUnitName FROM dbo.Inventory WHERE InvCode=N'" + EscapeSqlText(invCode) + "'"));
        }

        /// <summary>
        /// 获取存货分类名称
        /// </summary>
        /// <param name="invCCode">存货分类编码</param>
        public string GetInvCName(string invCCode)
        {
            return Convert.ToString(ExecuteScalar("SELECT InvCClass FROM dbo.InventoryClass WHERE CodeID=N'" + EscapeSqlText(invCCode) + "'"));
        }

        /// <summary>
        /// 判断存货分类是否末级
        /// </summary>
        /// <param name="invCCode">存货分类编码</param>
        public bool InvCCodeIsEndGrade(string invCCode)
        {
            // If the scalar comes back null, Convert.ToBoolean gives false, so an unknown class
            // code reads as not end-grade.
            return Convert.ToBoolean(ExecuteScalar("SELECT InvEndGrade FROM dbo.InventoryClass WHERE CodeID=N'" + EscapeSqlText(invCCode) + "'"));
        }

        /// <summary>
        /// 获取存货现象属性
        /// </summary>
        /// <param name="invCode">存货编码</param>
        public string GetInvPresentProperty(string invCode)
        {
            return Convert.ToString(ExecuteScalar("SELECT Presend FROM dbo.Inventory WHERE InvCode=N'" + EscapeSqlText(invCode) + "'"));
        }

        /// <summary>
        /// 获取存货是否采购
        /// </summary>
        /// <param name="invCode">存货编码</param>
        public bool GetInvPurchaseFlag(string invCode)
        {
            // As with the end-grade check, a null scalar converts to false here.
            return Convert.ToBoolean(ExecuteScalar("SELECT buyer FROM dbo.Inventory WHERE InvCode=N'" + EscapeSqlText(invCode) + "'"));
        }

        #endregion

        #region 存货类别

        /// <summary>
        /// 获取存货类别
        /// </summary>
        public DataTable LoadInventoryClass()
        {
            return ExecuteTable("SELECT * FROM dbo.InventoryClass");
        }

        #endregion

        #region 存货类型

        /// <summary>
        /// 获取存货类型
        /// </summary>
        public DataTable LoadInventoryType()
        {
            return ExecuteTable("SELECT InvCtypeCode,InvCtypeName FROM dbo.InventoryCType");
        }

        #endregion

        #region 材料配比

        /// <summary>
        /// 判断存货是否配比存货
        /// </summary>
        /// <param name="invCode">存货编码</param>
        public bool CheckInventoryIsPOSBom(string invCode)
        {
            // invCode is compared with the InvCCode column of POS_Bom. Any non-null scalar,
            // meaning a row was found, counts as a match.
            return (ExecuteScalar("SELECT InvCCode FROM dbo.POS_Bom WHERE InvCCode=N'" + EscapeSqlText(invCode) + "'") != null);
        }

        #endregion

        /// <summary>
        /// Doubles single quotes so the value can sit inside a '...' literal; for example, O'Brien
        /// becomes O''Brien. A null input stays null, and string concatenation treats it as empty.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private static string QuoteSqlName(string name)
        {
            // Trims the name, doubles each closing bracket and wraps the result in brackets. For
            // example, " Unit]X " becomes [Unit]]X].
            return "[" + name.Trim().Replace("]", "]]") + "]";
        }
    }
}
