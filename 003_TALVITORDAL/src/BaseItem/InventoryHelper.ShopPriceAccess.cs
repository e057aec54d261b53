/*
 * Fills price fields of an InventoryInfo by calling SQL Server stored procedures through the
 * shared ExecuteNonQuery. Both methods build a gift-line SQL fragment with CreateInvFreeSql(stInv,
 * "0"), send it with the item code as input parameters, and copy output parameters back into
 * stInv, which is passed by ref. GetInventoryPrice_Access sets new price, discount rate, promotion
 * flag and other code for a date, shop and card code; GetNumDisRate_Access sets only the discount
 * rate for a customer and quantity.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Runtime.CompilerServices;
using TALVITOR.Utility;

namespace TALVITOR.DAL.BaseItem
{
	/// <summary>
	/// 商品帮助信息数据对象
	/// </summary>
	public partial class InventoryHelper : BaseData
	{
		#region 赠品扣数 查询 无可用即返回 
		/// <summary>
		/// 扣数
		/// </summary>
		/// <param name="stInv"></param>
		/// <param name="date"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void GetInventoryPrice_Access(ref InventoryInfo stInv, string date, string shopCode, string cardCode)
        {

            string sSQL = "";
            // Returns with stInv untouched unless BeenNullOrEmptyStr is true for InvCode; the same
            // test below decides whether shopCode and cardCode are sent or replaced by DBNull.
            if (!BeenNullOrEmptyStr(stInv.InvCode)) return;
            //赠行拼接
            sSQL = CreateInvFreeSql(stInv, "0");

            // The code below addresses parameters by index, so order matters: index 0 (@VIPCODE)
            // takes shopCode, index 1 (@VIPKIND) takes cardCode, and indexes 5 to 9 are outputs.
            SqlParameter[] pams = new SqlParameter[]
				{
					new SqlParameter ("@VIPCODE",SqlDbType.NVarChar,20),
                    new SqlParameter ("@VIPKIND",SqlDbType.NVarChar,30),
					new SqlParameter("@INVCODE",SqlDbType.NVarChar,30),
					new SqlParameter("@SQLSTR",SqlDbType.NVarChar,600),
                    new SqlParameter("@YNDATE",SqlDbType.NVarChar,10),
					new SqlParameter("@NEWPRICE",SqlDbType.Decimal,18),
					new SqlParameter("@DISRATE",SqlDbType.Decimal,18),
					new SqlParameter("@PROFAVER",SqlDbType.Bit),
					new SqlParameter("@OTHERCODE",SqlDbType.NVarChar,20),
					new SqlParameter("@PROMOTION",SqlDbType.NVarChar,200),
				};
            //折扣信息
            if (BeenNullOrEmptyStr(shopCode))
            {
                pams[0].Value = shopCode;
            }
            else
            {
                pams[0].Value = DBNull.Value;
            }
            if (BeenNullOrEmptyStr(cardCode))
            {
                pams[1].Value = cardCode;
            }
            else
            {
                pams[1].Value = DBNull.Value;
            }
            pams[2].Value = stInv.InvCode;

            pams[3].Value = sSQL;
            pams[4].Value = date;

            pams[5].Direction = ParameterDirection.Output;
            pams[6].Direction = ParameterDirection.Output;
            pams[7].Direction = ParameterDirection.Output;
            pams[8].Direction = ParameterDirection.Output;
            pams[9].Direction = ParameterDirection.Output;
            // Scale 6 lets the decimal outputs carry up to six decimal places, so fractional
            // prices and rates such as 0.875000 come back intact.
            pams[5].Scale = 6;
            pams[6].Scale = 6;

            ExecuteNonQuery("PR_BC_GetInventoryPrice_New", pams);
            // Outputs are read only after ExecuteNonQuery has run; @PROFAVER is converted to a
            // bool and stored in Promotion, and @OTHERCODE in OtherCode.
            stInv.NewPrice = TypeConvert.ToDecimal(pams[5].Value);
            stInv.DisRate = TypeConvert.ToDecimal(pams[6].Value);
            stInv.Promotion = TypeConvert.ToBool(pams[7].Value);
            stInv.OtherCode = pams[8].Value.ToString();
        }
		#endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
 		public void GetNumDisRate_Access(ref InventoryInfo stInv, string cuscode, decimal num)
        {
            string sSQL;
            sSQL = "";
            if (!BeenNullOrEmptyStr(stInv.InvCode)) return;
            sSQL = CreateInvFreeSql(stInv, "0");
            try
            {
                SqlParameter[] pams = new SqlParameter[5]
                {
                    new SqlParameter("@CUSTOMER",SqlDbType.NVarChar,50),
                    new SqlParameter("@INVCODE",SqlDbType.NVarChar,30),
                    new SqlParameter("@SQLSTR",SqlDbType.NVarChar,600),
                    new SqlParameter("@QTY",SqlDbType.Decimal,18),
                    new SqlParameter("@DISRATE",SqlDbType.Decimal,18)
                };
                // An empty customer code is sent as DBNull; any other value, null included, is
                // passed through as given.
                pams[0].Value = !String.Equals(cuscode, "") ? (object)cuscode : DBNull.Value;
                pams[1].Value = stInv.InvCode;
                pams[2].Value = sSQL;
                pams[3].Value = num;

                // @DISRATE is the only output, so only stInv.DisRate changes; NewPrice and the
                // other fields keep their earlier values.
                pams[4].Direction = ParameterDirection.Output;
                pams[4].Scale = 6;
                ExecuteNonQuery("PR_BC_GetNumDisRate", pams);
                stInv.DisRate = TypeConvert.ToDecimal(pams[4].Value);
            }
            catch
            {
                throw;
            }
        }
	}
}
