/*
 * Looks up an inventory item's price, or its cost on a delivery order, by calling stored
 * procedures and writing the result back into the InventoryInfo passed by ref. Both methods first
 * get a pipe-separated list of free-item column names. That list comes from an app setting, or
 * from LoadInventoryFreeItems rows cached under the shared InvFreeValue key. CreateInvFreeSql
 * combines the list with the item, and the result is sent to the procedure as @FreeSql.
 * GetInventoryPrice picks the procedure and parameter set from the price type, and can then fetch
 * an extra code for the customer.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using TALVITOR.Entity;
using TALVITOR.DBUtility;

namespace TALVITOR.DAL.BaseItem
{
    public partial class InventoryHelper : BaseData
    {
        /// <summary>
        /// 获取库存的价格
        /// </summary>
        /// <param name="stInv"></param>
        /// <param name="cuscode"></param>
        /// <param name="date"></param>
        /// <param name="invPriceType"></param>
        /// <param name="needReturnOtherCode"></param>
        public void GetInventoryPrice(ref InventoryInfo stInv, string cuscode, string date, PriceEnum invPriceType, bool needReturnOtherCode)
        {
            // An empty item code returns at once, so NewPrice and OtherCode keep whatever values
            // the caller already had.
            if (stInv.InvCode.Length == 0)
                return;

            // Price_2 is handled entirely by the five-argument overload, so none of the setting
            // lookup or procedure choice below applies to it.
            if (invPriceType == PriceEnum.Price_2)
            {
                GetInventoryPrice(ref stInv, date, cuscode, needReturnOtherCode, false);
                return;
            }

            string invFreeValue = string.Empty;
            // Price_1 has its own setting, and Price_3, Price_4 and Price_7 share another. Every
            // other type uses the shared InvFreeValue entry, which is built and cached on first
            // use.
            if (invPriceType == PriceEnum.Price_1)
            {
                invFreeValue = (string)TALVITOR.DBUtility.PubConstant.GetAppSetting("InvFreeValue_Price1");
            }
            else if (invPriceType == PriceEnum.Price_3 || invPriceType == PriceEnum.Price_4 || invPriceType == PriceEnum.Price_7)
            {
                invFreeValue = (string)TALVITOR.DBUtility.PubConstant.GetAppSetting("InvFreeValue_Price3");
            }
            else if (TALVITOR.DBUtility.PubConstant.AppSettingCache.ContainsKey("InvFreeValue"))
            {
                invFreeValue = (string)TALVITOR.DBUtility.PubConstant.GetAppSetting("InvFreeValue");
            }
            else
            {
                // Builds a pipe-separated list from the FreeColName column of each row, with no trailing
                // separator. For example, rows "A", "B" and "C" give "A|B|C".
                DataTable dt = LoadInventoryFreeItems();
                bool isFirst = true;
                foreach (DataRow row in dt.Rows)
                {
                    if (isFirst)
                        isFirst = false;
                    else
                        invFreeValue = invFreeValue + "|";
                    invFreeValue = invFreeValue + row["FreeColName"].ToString();
                }

                // The result is cached even when the table has no rows. In that case an empty
                // string is stored, and later calls reuse it instead of querying again.
                // GetInventoryCostForDeliveryOrder reads and fills the same key.
                TALVITOR.DBUtility.PubConstant.AppSettingCache["InvFreeValue"] = invFreeValue;
            }

            // invFreeValue holds the column list, for example "A|B|C", which CreateInvFreeSql
            // turns into the text sent as @FreeSql.
            string invFreeSql = CreateInvFreeSql(stInv, invFreeValue);

            try
            {
                // Price_1 uses its own procedure, which takes customer, date and unit. Every other
                // type goes through the six-parameter set below, where the type itself is passed
                // as @PriceType.
                if (invPriceType == PriceEnum.Price_1)
                {
                    SqlParameter[] priceParameters = new SqlParameter[8];
                    priceParameters[0] = new SqlParameter("@CustomerCode", SqlDbType.NVarChar, 50);
                    priceParameters[1] = new SqlParameter("@InvCode", SqlDbType.NVarChar, 30);
                    priceParameters[2] = new SqlParameter("@FreeSql", SqlDbType.NVarChar, 600);
                    priceParameters[3] = new SqlParameter("@InvUnit", SqlDbType.NVarChar, 10);
                    priceParameters[4] = new SqlParameter("@Date", SqlDbType.NVarChar, 10);
                    priceParameters[5] = new SqlParameter("@InvPrice", SqlDbType.Decimal, 18);
                    priceParameters[6] = new SqlParameter("@PriceFound", SqlDbType.Bit);
                    priceParameters[7] = new SqlParameter("@ReturnStr2", SqlDbType.NVarChar, 200);

                    // An empty customer code is sent as SQL NULL rather than as an empty string,
                    // and a null unit is sent as an empty string.
                    priceParameters[0].Value = cuscode == "" ? (object)DBNull.Value : (object)cuscode;
                    priceParameters[1].Value = stInv.InvCode;
                    priceParameters[2].Value = invFreeSql;
                    priceParameters[3].Value = stInv.InvUnit_A == null ? string.Empty : stInv.InvUnit_A;
                    priceParameters[4].Value = date;
                    priceParameters[5].Direction = ParameterDirection.Output;
                    priceParameters[6].Direction = ParameterDirection.Output;
                    priceParameters[7].Direction = ParameterDirection.Output;
                    // Scale 6 sets how many fractional digits the decimal output price keeps.
                    priceParameters[5].Scale = 6;

                    ExecuteNonQuery("ts_GetInveBillPriceNew", priceParameters);
                    // Only @InvPrice is read, and @PriceFound and @ReturnStr2 are not used here. A
                    // NULL price would make Convert.ToDecimal throw, so the procedure must set
                    // this output.
                    stInv.NewPrice = Convert.ToDecimal(priceParameters[5].Value);
                }
                else
                {
                    SqlParameter[] parameters2 = new SqlParameter[6];
                    parameters2[0] = new SqlParameter("@InvCode", SqlDbType.NVarChar, 30);
                    parameters2[1] = new SqlParameter("@FreeSql", SqlDbType.NVarChar, 600);
                    parameters2[2] = new SqlParameter("@InvUnit", SqlDbType.NVarChar, 10);
                    parameters2[3] = new SqlParameter("@CustomerCode", SqlDbType.NVarChar, 50);
                    parameters2[4] = new SqlParameter("@PriceType", SqlDbType.Int);
                    parameters2[5] = new SqlParameter("@Price", SqlDbType.Decimal, 18);

                    parameters2[0].Value = stInv.InvCode;
                    parameters2[1].Value = invFreeSql;
                    parameters2[2].Value = Convert.ToString(stInv.InvUnit_A);
                    // As in the Price_1 path, an empty customer code becomes SQL NULL.
                    parameters2[3].Value = cuscode.Length != 0 ? (object)cuscode : (object)DBNull.Value;
                    // @PriceType carries the enum's integer value, so one parameter layout serves
                    // every procedure chosen below.
                    parameters2[4].Value = (int)invPriceType;
                    parameters2[5].Direction = ParameterDirection.Output;
                    parameters2[5].Scale = 6;

                    string sName = string.Empty;
                    // Price_8, Price_3 and Price_4 each map to a named procedure. Any other type
                    // that reaches this branch, such as Price_7, uses the final name.
                    if (invPriceType == PriceEnum.Price_8)
                    {
                        sName = "spi_GetEnvelopePriceInject";
                    }
                    else if (invPriceType == PriceEnum.Price_3)
                    {
                        sName = "ts_GetInveBillPrice";
                    }
                    else if (invPriceType == PriceEnum.Price_4)
                    {
                        sName = "spi_GetVendorInvPrice";
                    }
                    else
                    {
                        sName = "什么名字1";
                    }

                    ExecuteNonQuery(sName, parameters2);
                    // The price again comes only from the output parameter, with the same
                    // six-digit scale as the Price_1 path.
                    stInv.NewPrice = Convert.ToDecimal(parameters2[5].Value);
                }
            }
            catch { throw; }

            // The extra code lookup runs only when the caller asks for it and a customer code is
            // given. Otherwise stInv keeps its previous OtherCode.
            if (!needReturnOtherCode)
                return;
            if (cuscode.Length <= 0)
                return;

            SqlParameter[] parameters = new SqlParameter[13];
            parameters[0] = new SqlParameter("@InvCode", SqlDbType.NVarChar, 30);
            parameters[1] = new SqlParameter("@Free1", SqlDbType.NVarChar, 30);
            parameters[2] = new SqlParameter("@Free2", SqlDbType.NVarChar, 30);
            parameters[3] = new SqlParameter("@Free3", SqlDbType.NVarChar, 30);
            parameters[4] = new SqlParameter("@Free4", SqlDbType.NVarChar, 30);
            parameters[5] = new SqlParameter("@Free5", SqlDbType.NVarChar, 30);
            parameters[6] = new SqlParameter("@Free6", SqlDbType.NVarChar, 30);
            parameters[7] = new SqlParameter("@Free7", SqlDbType.NVarChar, 30);
            parameters[8] = new SqlParameter("@Free8", SqlDbType.NVarChar, 30);
            parameters[9] = new SqlParameter("@Free9", SqlDbType.NVarChar, 30);
            parameters[10] = new SqlParameter("@Free10", SqlDbType.NVarChar, 30);
            parameters[11] = new SqlParameter("@CustomerCode", SqlDbType.NVarChar, 50);
            parameters[12] = new SqlParameter("@MsgNo", SqlDbType.NVarChar, 20);

            parameters[0].Value = stInv.InvCode;
            parameters[1].Value = stInv.InvFree1;
            parameters[2].Value = stInv.InvFree2;
            parameters[3].Value = stInv.InvFree3;
            parameters[4].Value = stInv.InvFree4;
            parameters[5].Value = stInv.InvFree5;
            parameters[6].Value = stInv.InvFree6;
            parameters[7].Value = stInv.InvFree7;
            parameters[8].Value = stInv.InvFree8;
            parameters[9].Value = stInv.InvFree9;
            parameters[10].Value = stInv.InvFree10;
            parameters[11].Value = cuscode;
            // All ten free-field values and the customer code are sent as inputs, and only @MsgNo
            // comes back.
            parameters[12].Direction = ParameterDirection.Output;

            ExecuteNonQuery("ts_CheckBase_FreePricesPriceType", parameters);
            // Convert.ToString turns a NULL @MsgNo into an empty string, so OtherCode is never set
            // to DBNull.
            stInv.OtherCode = Convert.ToString(parameters[12].Value);
        }

        /// <summary>
        /// 获取库存的成本(发货单)
        /// </summary>
        /// <param name="stInv"></param>
        /// <param name="sourceSaleOrderDetailId"></param>
        public void GetInventoryCostForDeliveryOrder(ref InventoryInfo stInv, long sourceSaleOrderDetailId)
        {
            // As in GetInventoryPrice, an empty code returns at once and leaves Cost unchanged.
            if (stInv.InvCode.Length == 0)
                return;

            string invFreeValue = string.Empty;
            // Only the shared InvFreeValue cache entry is used here, filled the same way as the
            // default branch of GetInventoryPrice, so whichever method runs first populates it for
            // both.
            if (TALVITOR.DBUtility.PubConstant.AppSettingCache.ContainsKey("InvFreeValue"))
            {
                invFreeValue = Convert.ToString(TALVITOR.DBUtility.PubConstant.GetAppSetting("InvFreeValue"));
            }
            else
            {
                DataTable dt = LoadInventoryFreeItems();
                bool isFirst = true;
                foreach (DataRow row in dt.Rows)
                {
                    if (isFirst)
                        isFirst = false;
                    else
                        invFreeValue = invFreeValue + "|";
                    invFreeValue = invFreeValue + row["FreeColName"].ToString();
                }

                TALVITOR.DBUtility.PubConstant.AppSettingCache["InvFreeValue"] = invFreeValue;
            }

            string invFreeSql = CreateInvFreeSql(stInv, invFreeValue);

            SqlParameter[] parameters = new SqlParameter[5];
            parameters[0] = new SqlParameter("@InvCode", SqlDbType.NVarChar, 30);
            parameters[1] = new SqlParameter("@FreeSql", SqlDbType.NVarChar, 600);
            // The sales-order detail id goes out as BigInt, matching the long argument.
            parameters[2] = new SqlParameter("@SourceSaleOrderDetailId", SqlDbType.BigInt);
            parameters[3] = new SqlParameter("@Cost", SqlDbType.Decimal, 18);
            parameters[4] = new SqlParameter("@ReturnStr2", SqlDbType.NVarChar, 200);

            parameters[0].Value = stInv.InvCode;
            parameters[1].Value = invFreeSql;
            parameters[2].Value = sourceSaleOrderDetailId;
            parameters[3].Direction = ParameterDirection.Output;
            parameters[4].Direction = ParameterDirection.Output;
            parameters[3].Scale = 6;

            ExecuteNonQuery("ts_Pub_GetInvCostForDeliveryOrder", parameters);
            // Only @Cost is read and @ReturnStr2 is not used. Scale 6 keeps six fractional digits
            // of the cost, and a NULL cost would make Convert.ToDecimal throw.
            stInv.Cost = Convert.ToDecimal(parameters[3].Value);
        }
    }
}
