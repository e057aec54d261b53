/*
 * Looks up pricing data for an item. GetInventoryPrice and GetNumDisRate each take an
 * InventoryInfo by ref and return early when it has no InvCode. Otherwise they build a filter
 * string with CreateInvFreeSql, pass it with the item code to a stored procedure, and copy that
 * procedure's output parameters back onto the same object. GetInventoryTaxRate instead reads
 * TaxRate straight from BasInventory with a scalar query.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using TALVITOR.DBUtility.Provider;
using TALVITOR.Entity;
using TALVITOR.Utility;
using TALVITOR.DBUtility;
using System.Data.Common;
using System.Runtime.CompilerServices;
using System.Runtime;


namespace TALVITOR.DAL.BaseItem
{
    public partial class InventoryHelper : BaseData
    {
        #region 查询商品的价格
        /// <summary>
        /// 查询商品的价格
        /// </summary>
        /// <param name="stInv">要查询的商品信息（InvCode和FreeSql必须赋值）</param>
        /// <param name="cardCode">会员号</param>
        /// <returns>已查询出完整数据的InventoryInfo</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetInventoryPrice(ref InventoryInfo stInv, string date, string shopCode, string cardCode)
        {
            // With no item code nothing is queried and stInv is returned untouched.
            if (String.IsNullOrEmpty(stInv.InvCode))
                return;

            // The filter text built from stInv goes to the procedure as @Sql, which is declared
            // with room for 600 characters.
            string sql = CreateInvFreeSql(stInv,"货号");

            // The first five entries are inputs and the last five are outputs. The index-based
            // assignments and reads below depend on this exact order.
            SqlParameter[] arParams = new SqlParameter[] 
            { 
                new SqlParameter("@ShopCode",SqlDbType.NVarChar,20),
                new SqlParameter("@Valdate",SqlDbType.NVarChar,30),
                new SqlParameter("@InvCode",SqlDbType.NVarChar,30),
                new SqlParameter("@Sql",SqlDbType.NVarChar,600),
                new SqlParameter("@IsGift",SqlDbType.NVarChar,10),
                new SqlParameter("@NewPrice",SqlDbType.Decimal,18),
                new SqlParameter("@DisRate",SqlDbType.Decimal,18),
                new SqlParameter("@Promotion",SqlDbType.Bit),
                new SqlParameter("@OtherCode",SqlDbType.NVarChar,20),
                new SqlParameter("@ErrMassage",SqlDbType.NVarChar,200)
            };

            // An empty or null shop code is sent as DBNull rather than as an empty string.
            arParams[0].Value = !String.IsNullOrEmpty(shopCode) ? shopCode : (object)DBNull.Value;
            arParams[1].Value = !String.IsNullOrEmpty(cardCode) ? cardCode : (object)DBNull.Value;
            arParams[2].Value = stInv.InvCode;
            arParams[3].Value = sql;
            arParams[4].Value = date;
            // Output directions must be set before ExecuteNonQuery so the procedure can fill these
            // slots.
            arParams[5].Direction = ParameterDirection.Output;
            arParams[6].Direction = ParameterDirection.Output;
            arParams[7].Direction = ParameterDirection.Output;
            arParams[8].Direction = ParameterDirection.Output;
            arParams[9].Direction = ParameterDirection.Output;
            // Scale 6 keeps six fractional digits on the decimal outputs, so a discount rate such
            // as 0.95 is not returned as a whole number.
            arParams[5].Scale = 6;
            arParams[6].Scale = 6;

            // The output parameter values can be read only after this call returns.
            base.ExecuteNonQuery("P_BasPrice", arParams);

            // Only NewPrice, DisRate, Promotion and OtherCode are overwritten; other fields of
            // stInv keep their values.
            stInv.NewPrice = TypeConvert.ToDecimal(arParams[5].Value);
            stInv.DisRate = TypeConvert.ToDecimal(arParams[6].Value);
            stInv.Promotion = TypeConvert.ToBool(arParams[7].Value);
            stInv.OtherCode = TypeConvert.ToString(arParams[8].Value);
         
        }

        #endregion
        #region 取商品的税率
        /// <summary>
        /// 取商品的税率
        /// </summary>
        /// <param name="invCode">商品的货号</param>
        /// <returns>税率 10%表示为 0.1</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public decimal GetInventoryTaxRate(string invCode)
        {
            // Doubling each single quote keeps the code inside the N'...' literal. The first
            // column of the first row is converted to decimal, so a 10% rate comes back as 0.1.
            return TypeConvert.ToDecimal(ExecuteScalar(String.Concat("select TaxRate from BasInventory where InvCode=N'", invCode == null ? null : invCode.Replace("'", "''"), "';")));
        }

        #endregion

        #region 查询商品数量折扣
        /// <summary>
        /// 取商品的数量折扣
        /// </summary>
        /// <param name="stInv">要查询的商品</param>
        /// <param name="cuscode">会员卡号</param>
        /// <param name="num">商品的数量</param>
        /// <returns>stInv</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetNumDisRate(ref InventoryInfo stInv, string cuscode, decimal num)
        {
            if (String.IsNullOrEmpty(stInv.InvCode))
                return;

            // This builds the same kind of item filter used by the price lookup.
            string sql = CreateInvFreeSql(stInv,"货号");

            try
            {
                SqlParameter[] arParams = new SqlParameter[5];
                arParams[0] = new SqlParameter("@CusCode", SqlDbType.NVarChar, 50);
                arParams[1] = new SqlParameter("@InvCode", SqlDbType.NVarChar, 30);
                arParams[2] = new SqlParameter("@sql", SqlDbType.NVarChar, 600);
                arParams[3] = new SqlParameter("@qty", SqlDbType.Decimal, 18);
                arParams[4] = new SqlParameter("@disRate", SqlDbType.Decimal, 18);
                // An empty customer code is sent as DBNull.
                arParams[0].Value = cuscode != "" ? cuscode : (object)DBNull.Value;
                arParams[1].Value = stInv.InvCode;
                arParams[2].Value = sql;
                // The quantity is passed so the procedure can base the discount on how many units
                // are bought.
                arParams[3].Value = num;
                arParams[4].Direction = ParameterDirection.Output;
                // Scale 6 keeps the returned discount rate's fractional digits.
                arParams[4].Scale = 6;
                this.ExecuteNonQuery("P_DisRate", arParams);
                // Only DisRate is updated here; the price fields set by GetInventoryPrice are left
                // as they were.
                stInv.DisRate = TypeConvert.ToDecimal(arParams[4].Value);
                
            }
            catch
            {
                // A bare throw rethrows the original exception with its stack trace intact to the
                // caller.
                throw;
            }
        }
        #endregion
    }
}
