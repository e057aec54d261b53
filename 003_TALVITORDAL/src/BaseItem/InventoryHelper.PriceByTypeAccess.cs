/*
 * Looks up a unit price or a stock cost for one inventory item and writes it back into the
 * InventoryInfo passed by ref. Both methods first work out a list of free-item column names. That
 * list comes from an app setting, or from LoadInventoryFreeItems, whose result is cached in the
 * shared PubConstant.AppSettingCache. CreateInvFreeSql turns the list into a condition string. A
 * parameterised command then runs, and the method reads its decimal output parameter. The price
 * method picks the settings key and the command by PriceEnum, hands Price_2 to another
 * GetInventoryPrice overload, and can run a second command to fetch the customer's own code for
 * the item.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Data.OracleClient;
using TALVITOR.DBUtility;

using TALVITOR.Entity;
using TALVITOR.Utility;

namespace TALVITOR.DAL.BaseItem
{
    /// <summary>
    /// 对库存表的相关操作
    /// </summary>
    public partial class InventoryHelper : BaseData
    {
        /// <summary>
        /// 从数据库获取库存实时的单价--老版本
        /// </summary>
        /// <param name="stInv">存货详细结构信息</param>
        /// <param name="cuscode">往来单位编码</param>
        /// <param name="date">业务日期</param>
        /// <param name="invPriceType">单价类型</param>
        /// <param name="needReturnOtherCode">是否需要根据客户返回其他码</param>
        public void GetInventoryPrice_Access(ref InventoryInfo stInv, string cuscode,
            string date, PriceEnum invPriceType, bool needReturnOtherCode)
        {
            #region 一般实现

            // An empty item code returns at once and leaves NewPrice and OtherCode as they were.
            // InvCode must be non-null, because its Length is read.
            if (stInv.InvCode.Length == 0)
            {
                return;
            }

            //零售价直接取得客户信用价格
            if (invPriceType == TALVITOR.Entity.PriceEnum.Price_2)
            {
                // Price_2 is handled entirely by the other overload. That call passes false as its
                // last argument, and nothing below runs for it.
                GetInventoryPrice(ref stInv, date, cuscode, needReturnOtherCode, false);
                return;
            }

            //取得参与单价计算的自由项
            string invFreeItems = string.Empty;

            if (invPriceType == TALVITOR.Entity.PriceEnum.Price_1)
            {
                // The purchase and last-price types read their column lists straight from app
                // settings without checking the cache. Only the default branch below fills the
                // cache.
                invFreeItems = (string)PubConstant.GetAppSetting(PurchaseFreeItemsKey);
            }
            else if (invPriceType == TALVITOR.Entity.PriceEnum.Price_3
                || invPriceType == TALVITOR.Entity.PriceEnum.Price_4
                || invPriceType == TALVITOR.Entity.PriceEnum.Price_7)
            {
                invFreeItems = (string)PubConstant.GetAppSetting(LastPriceFreeItemsKey);
            }
            else if (PubConstant.AppSettingCache.Contains(InvFreeItemsKey))
            {
                invFreeItems = (string)PubConstant.GetAppSetting(InvFreeItemsKey);
            }
            else
            {
                // On a cache miss the FreeColName values are joined with FreeItemSeparator and no
                // trailing separator. For example, rows A and B give "A" + separator + "B", and no
                // rows give an empty string. The result is stored under InvFreeItemsKey, so later
                // calls by either method skip the load.
                DataTable dt = LoadInventoryFreeItems();
                bool first = true;

                foreach (DataRow dr in dt.Rows)
                {
                    if (!first)
                    {
                        invFreeItems += FreeItemSeparator;
                    }
                    first = false;
                    invFreeItems += dr["FreeColName"].ToString();
                }

                PubConstant.AppSettingCache[InvFreeItemsKey] = invFreeItems;
            }

            // The same item's free-item values combined with the chosen column list give the
            // condition passed as @InvFreeCondition to both command shapes below.
            string invFreeStr = CreateInvFreeSql(stInv, invFreeItems);

            if (invPriceType == TALVITOR.Entity.PriceEnum.Price_1)
            {
                // The purchase-price command takes eight parameters, the last three of which are
                // outputs. Only @UnitPrice is read back, while @IsCusPrice and @Remark are ignored
                // here.
                SqlParameter[] parms =
                {
                    new SqlParameter("@CusCode",SqlDbType.NVarChar,50),
                    new SqlParameter("@InvCode",SqlDbType.NVarChar,30),
                    new SqlParameter("@InvFreeCondition",SqlDbType.NVarChar,600),
                    new SqlParameter("@InvUnit",SqlDbType.NVarChar,10),
                    new SqlParameter("@CDate",SqlDbType.NVarChar,10),
                    new SqlParameter("@UnitPrice",SqlDbType.Decimal,18),
                    new SqlParameter("@IsCusPrice",SqlDbType.Bit),
                    new SqlParameter("@Remark",SqlDbType.NVarChar,200)
                };
                // An empty customer code is sent as DBNull rather than an empty string. A null
                // cuscode passes this test and is assigned as null.
                parms[0].Value = cuscode != "" ? (object)cuscode : DBNull.Value;
                parms[1].Value = stInv.InvCode;
                parms[2].Value = invFreeStr;
                parms[3].Value = stInv.InvUnit_A == null ? string.Empty : stInv.InvUnit_A;
                parms[4].Value = date;
                parms[5].Direction = ParameterDirection.Output;
                parms[6].Direction = ParameterDirection.Output;
                parms[7].Direction = ParameterDirection.Output;
                // Scale 6 lets the returned decimal keep up to six decimal places.
                parms[5].Scale = 6;

                ExecuteNonQuery(Sql.Sql88.GetPurchasePrice, parms);
                stInv.NewPrice = TypeConvert.ToDecimal(parms[5].Value);
            }
            else
            {
                // All other price types share one parameter shape. The numeric PriceEnum value
                // goes in @PriceType, so one sale-price command can serve several types.
                SqlParameter[] parms =
                {
                    new SqlParameter("@InvCode",SqlDbType.NVarChar,30),
                    new SqlParameter("@InvFreeCondition",SqlDbType.NVarChar,600),
                    new SqlParameter("@InvUnit",SqlDbType.NVarChar,10),
                    new SqlParameter("@CusCode",SqlDbType.NVarChar,50),
                    new SqlParameter("@PriceType",SqlDbType.Int),
                    new SqlParameter("@Price",SqlDbType.Decimal,18)
                };
                parms[0].Value = stInv.InvCode;
                parms[1].Value = invFreeStr;
                parms[2].Value = stInv.InvUnit_A ?? string.Empty;
                // Unlike the purchase branch, this reads cuscode.Length, so cuscode must not be
                // null here. Empty is again sent as DBNull.
                parms[3].Value = cuscode.Length != 0 ? (object)cuscode : DBNull.Value;
                parms[4].Value = (int)invPriceType;
                parms[5].Direction = ParameterDirection.Output;
                parms[5].Scale = 6;

                string sql;

                // Price_8, Price_3 and Price_4 each have their own command. Every remaining type,
                // Price_7 included, goes to GetSalePrice, although Price_7 took its column list
                // from the last-price setting above.
                if (invPriceType == TALVITOR.Entity.PriceEnum.Price_8)
                {
                    sql = Sql.Sql88.GetFuquansSalePrice;
                }
                else if (invPriceType == TALVITOR.Entity.PriceEnum.Price_3)
                {
                    sql = Sql.Sql88.KJ_PUR_PRICE_LAST_TIME;
                }
                else if (invPriceType == TALVITOR.Entity.PriceEnum.Price_4)
                {
                    sql = Sql.Sql88.KJ_SALE_PRICE_LAST_TIME;
                }
                else
                {
                    sql = Sql.Sql88.GetSalePrice;
                }

                ExecuteNonQuery(sql, parms);
                // The price is written to NewPrice before any other-code lookup, so it is set even
                // if that lookup fails.
                stInv.NewPrice = TypeConvert.ToDecimal(parms[5].Value);
            }

            //需要根据客户返回客户存货编码
            if (needReturnOtherCode && cuscode.Length > 0)
            {
                // The other-code lookup needs a customer. It passes all ten free-item values one
                // by one rather than the condition string, so it does not depend on the column
                // list.
                SqlParameter[] parms =
                {
                    new SqlParameter("@InvCode",SqlDbType.NVarChar,30),
                    new SqlParameter("@InvFree1",SqlDbType.NVarChar,30),
                    new SqlParameter("@InvFree2",SqlDbType.NVarChar,30),
                    new SqlParameter("@InvFree3",SqlDbType.NVarChar,30),
                    new SqlParameter("@InvFree4",SqlDbType.NVarChar,30),
                    new SqlParameter("@InvFree5",SqlDbType.NVarChar,30),
                    new SqlParameter("@InvFree6",SqlDbType.NVarChar,30),
                    new SqlParameter("@InvFree7",SqlDbType.NVarChar,30),
                    new SqlParameter("@InvFree8",SqlDbType.NVarChar,30),
                    new SqlParameter("@InvFree9",SqlDbType.NVarChar,30),
                    new SqlParameter("@InvFree10",SqlDbType.NVarChar,30),
                    new SqlParameter("@CusCode",SqlDbType.NVarChar,50),
                    new SqlParameter("@OtherCode",SqlDbType.NVarChar,20)
                };
                parms[0].Value = stInv.InvCode;
                parms[1].Value = stInv.InvFree1;
                parms[2].Value = stInv.InvFree2;
                parms[3].Value = stInv.InvFree3;
                parms[4].Value = stInv.InvFree4;
                parms[5].Value = stInv.InvFree5;
                parms[6].Value = stInv.InvFree6;
                parms[7].Value = stInv.InvFree7;
                parms[8].Value = stInv.InvFree8;
                parms[9].Value = stInv.InvFree9;
                parms[10].Value = stInv.InvFree10;

                //客户编码

                parms[11].Value = cuscode;
                parms[12].Direction = ParameterDirection.Output;//客户存货编码

                ExecuteNonQuery(Sql.Sql88.GetInventoryOtherCode, parms);

                // The output parameter @OtherCode is declared with size 20, which bounds the
                // returned text.
                stInv.OtherCode = Convert.ToString(parms[12].Value);
            }
            #endregion
        }

        /// <summary>
        /// 从数据库获取库存成本
        /// </summary>
        /// <param name="stInv"></param>
        /// <param name="whcode"></param>
        /// <param name="rdflag"></param>
        /// <param name="cdate"></param>
        public void GetInventoryCost_Access(ref InventoryInfo stInv, string whcode,
            int rdflag, string cdate)
        {
            // As with the price lookup, an empty item code leaves Cost unchanged, and InvCode must
            // be non-null.
            if (stInv.InvCode.Length == 0)
            {
                return;
            }

            string invFreeItems = string.Empty;

            // This method always uses the general free-item list, whatever the caller's purpose.
            // It shares the cache entry with the default price branch.
            if (PubConstant.AppSettingCache.Contains(InvFreeItemsKey))
            {
                invFreeItems = Convert.ToString(PubConstant.GetAppSetting(InvFreeItemsKey));
            }
            else
            {
                DataTable dt = LoadInventoryFreeItems();
                bool first = true;

                foreach (DataRow dr in dt.Rows)
                {
                    if (!first)
                    {
                        invFreeItems += FreeItemSeparator;
                    }
                    first = false;
                    invFreeItems += dr["FreeColName"].ToString();
                }

                PubConstant.AppSettingCache[InvFreeItemsKey] = invFreeItems;
            }

            string invFreeStr = CreateInvFreeSql(stInv, invFreeItems);

            const string sql = Sql.Sql88.GetCostPrice;

            // The declared @whcode and @rdflag are passed through as given; this code does not
            // check their values.
            SqlParameter[] parms = 
			{
				new SqlParameter("@InvCode",SqlDbType.NVarChar,30),
				new SqlParameter("@whcode",SqlDbType.NVarChar,20),
				new SqlParameter("@InvFreeCondition",SqlDbType.NVarChar,600),
				new SqlParameter("@CDate",SqlDbType.NVarChar,10),
				new SqlParameter("@rdflag",SqlDbType.Int),
				new SqlParameter("@Cost",SqlDbType.Decimal,18),
				new SqlParameter("@Remark",SqlDbType.NVarChar,200)
			};
            parms[0].Value = stInv.InvCode;
            parms[1].Value = whcode;
            parms[2].Value = invFreeStr;
            parms[3].Value = cdate;
            parms[4].Value = rdflag;
            parms[5].Direction = ParameterDirection.Output;
            parms[6].Direction = ParameterDirection.Output;
            // The cost output keeps up to six decimal places. @Remark is also an output but is not
            // read.
            parms[5].Scale = 6;

            ExecuteNonQuery(sql, parms);
            stInv.Cost = TypeConvert.ToDecimal(parms[5].Value);
        }
    }
}
