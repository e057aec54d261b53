/*
 * Looks up weight and price data for an inventory item through stored procedures, writing the
 * results into ref arguments or into fields of an InventoryInfo. GetInventoryHandWeight sends the
 * item code and ten free-attribute values to System_CheckWeight and copies back three decimal
 * outputs. GetInventoryPrice hands Access connections to GetInventoryPrice_Access. Otherwise it
 * builds a filter string with CreateInvFreeSql and calls System_GetPrice for the price, discount
 * rate and promotion flag. When asked, it then calls System_GetInventoryPrice for the customer's
 * own item code. Both methods return at once, changing nothing, when the item code is empty.
 */
using System;
using TALVITOR.Entity;
using System.Data.SqlClient;
using System.Data;
using TALVITOR.DBUtility;
namespace TALVITOR.DAL.BaseItem
{
    public partial class InventoryHelper:BaseData
    {
        /// <summary>
        /// 取得存货手码重量
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public void GetInventoryHandWeight(InventoryInfo stInv, ref decimal handweight, ref decimal handnum, ref decimal invweight)
        {
            SqlParameter[] parameters = null;
            // An empty code returns before any database call, so handweight, handnum and invweight
            // keep the values the caller passed in.
            if (stInv.InvCode.Length == 0) return;
            try
            {
                // The outputs are read back by position 11 to 13, so inserting or reordering
                // parameters here shifts those indexes.
                SqlParameter[] spar = new SqlParameter[]
                    {
                    new SqlParameter("@InvCode", SqlDbType.NVarChar, 30),
                    new SqlParameter("@Free1", SqlDbType.NVarChar, 30),
                    new SqlParameter("@Free2", SqlDbType.NVarChar, 30),
                    new SqlParameter("@Free3", SqlDbType.NVarChar, 30),
                    new SqlParameter("@Free4", SqlDbType.NVarChar, 30),
                    new SqlParameter("@Free5", SqlDbType.NVarChar, 30),
                    new SqlParameter("@Free6", SqlDbType.NVarChar, 30),
                    new SqlParameter("@Free7", SqlDbType.NVarChar, 30),
                    new SqlParameter("@Free8", SqlDbType.NVarChar, 30),
                    new SqlParameter("@Free9", SqlDbType.NVarChar, 30),

                    new SqlParameter("@Free10", SqlDbType.NVarChar, 30),
                    new SqlParameter("@HandWeight", SqlDbType.Decimal, 18),
                    new SqlParameter("@HandNum", SqlDbType.Decimal, 18),
                    new SqlParameter("@InvWeight", SqlDbType.Decimal, 18)
                };
                parameters = spar;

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
                // Each decimal output gets scale 6 so fractional digits survive the round trip;
                // SqlParameter's default scale is 0.
                parameters[11].Direction = ParameterDirection.Output;
                parameters[11].Scale = 6;
                parameters[12].Direction = ParameterDirection.Output;
                parameters[12].Scale = 6;
                parameters[13].Direction = ParameterDirection.Output;
                parameters[13].Scale = 6;
                this.ExecuteNonQuery("System_CheckWeight", parameters);
                // These are direct casts, so an output the procedure leaves NULL comes back as
                // DBNull and the cast throws InvalidCastException.
                handweight = (decimal)parameters[11].Value;
                handnum = (decimal)parameters[12].Value;
                invweight = (decimal)parameters[13].Value;
            }
            catch
            {
                // The bare throw rethrows the original exception with its stack trace, so callers
                // see the database error unchanged.
                throw;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetInventoryPrice(ref InventoryInfo stInv, string date, string cuscode, bool needReturnOtherCode, bool isSalePrice)
        {
            // This check comes before the provider test, so an empty code skips the Access path as
            // well and leaves stInv unchanged.
            if (stInv.InvCode.Length == 0) return;
            SqlParameter[] parameters;
            // Access connections take their own path and return here, so none of the SQL Server
            // parameters below are built for them.
            if (_conn.DBProvider == DBProviderEnum.Access)
            {
                GetInventoryPrice_Access(ref stInv, date, cuscode, needReturnOtherCode, isSalePrice);
                return;
            }

            // The appended condition keeps rows with neither a customer nor a vendor code, or rows
            // whose customer or vendor code equals @cuscode, sorted by CUSCODE then VENDORCODE.
            // The whole string goes to the procedure as @csql, which is limited to 600 characters.
            String sqy = CreateInvFreeSql(stInv, " AND ((FRE.CUSCODE = '' AND FRE.VENDORCODE = '') OR FRE.CUSCODE = @cuscode OR FRE.VENDORCODE = @cuscode) ORDER BY FRE.CUSCODE, FRE.VENDORCODE");
            try
            {
                parameters = new SqlParameter[]{
                new SqlParameter("@cuscode", SqlDbType.NVarChar,50),
                new SqlParameter("@InvCode", SqlDbType.NVarChar,30),
                new SqlParameter("@csql", SqlDbType.NVarChar,600),
                new SqlParameter("@InvUnit", SqlDbType.NVarChar,10),
                new SqlParameter("@date", SqlDbType.NVarChar,10),
                new SqlParameter("@InvPrice", SqlDbType.Decimal, 18),
                new SqlParameter("@PRICE", SqlDbType.Decimal, 18),
                new SqlParameter("@RATE", SqlDbType.Decimal, 18),
                new SqlParameter("@DISRATE", SqlDbType.Decimal, 18),
                new SqlParameter("@Promotion",SqlDbType.Bit),
                new SqlParameter("@CustomerOtherInvcode",  SqlDbType.NVarChar,200)
                };

                // An empty customer code is sent as SQL NULL rather than as an empty string.
                parameters[0].Value = cuscode=="" ?System.DBNull.Value:(object)cuscode;
                parameters[1].Value = stInv.InvCode;
                parameters[2].Value = sqy;
                // A null unit is sent as an empty string, so the procedure always receives a
                // value.
                parameters[3].Value = stInv.InvUnit_A == null ? string.Empty : stInv.InvUnit_A;
                parameters[4].Value = date;
                parameters[5].Direction = ParameterDirection.Output;
                parameters[6].Direction = ParameterDirection.Output;
                parameters[7].Direction = ParameterDirection.Output;
                parameters[8].Direction = ParameterDirection.Output;
                parameters[9].Direction = ParameterDirection.Output;
                parameters[10].Direction = ParameterDirection.Output;
                // Only the four decimal outputs get scale 6. @Promotion is a bit and
                // @CustomerOtherInvcode is text.
                parameters[5].Scale = 6;
                parameters[6].Scale = 6;
                parameters[7].Scale = 6;
                parameters[8].Scale = 6;
                this.ExecuteNonQuery("System_GetPrice", parameters);
                // isSalePrice chooses the output. True takes @PRICE (index 6), false takes
                // @InvPrice (index 5). @RATE and @CustomerOtherInvcode are returned but not copied
                // into stInv.
                stInv.NewPrice = isSalePrice? Convert.ToDecimal(parameters[6].Value):Convert.ToDecimal(parameters[5].Value);
                stInv.DisRate = Convert.ToDecimal(parameters[8].Value);
                stInv.Promotion=Convert.ToBoolean(parameters[9].Value);
            }
            catch
            {
                throw;
            }

            if (needReturnOtherCode && cuscode.Length > 0)
            {
                parameters = new SqlParameter[]{
                new SqlParameter("@InvCode", SqlDbType.NVarChar,30),
                new SqlParameter("@Free1", SqlDbType.NVarChar,30),
                new SqlParameter("@Free2", SqlDbType.NVarChar,30),
                new SqlParameter("@Free3", SqlDbType.NVarChar,30),
                new SqlParameter("@Free4", SqlDbType.NVarChar,30),
                new SqlParameter("@Free5", SqlDbType.NVarChar,30),
                new SqlParameter("@Free6", SqlDbType.NVarChar,30),
                new SqlParameter("@Free7", SqlDbType.NVarChar,30),
                new SqlParameter("@Free8", SqlDbType.NVarChar,30),
                new SqlParameter("@Free9", SqlDbType.NVarChar,30),
                new SqlParameter("@Free10", SqlDbType.NVarChar,30),
                new SqlParameter("@cuscode", SqlDbType.NVarChar,50),
                new SqlParameter("@OtherInvcode", SqlDbType.NVarChar,20)
                };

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
                parameters[11].Value = cuscode.Length != 0 ? (object)cuscode : System.DBNull.Value;
                parameters[12].Direction = ParameterDirection.Output;
                this.ExecuteNonQuery("System_GetInventoryPrice", parameters);
                // Convert.ToString turns a DBNull output into an empty string, so OtherCode is ""
                // when no alternate code is found.
                stInv.OtherCode = Convert.ToString(parameters[12].Value);
            }
        }
    }
}
