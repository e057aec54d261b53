/*
 * Reads and builds batch-number data for inventory items in SQL Server. An item is named by
 * InvCode plus the ten values InvFree1 to InvFree10. The lookups and existence checks build inline
 * SQL text with quote-doubled literals, and the other methods call stored procedures with typed
 * parameters. CreateInvBatchCode builds a prefix and date string locally and only asks a stored
 * procedure for a serial when a serial length is given. The methods share no state of their own;
 * all run through the base class's execution helpers.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using System.Data;
using System.Runtime.CompilerServices;

using TALVITOR.Entity;
using TALVITOR.DBUtility;

namespace TALVITOR.DAL.BaseItem
{
    public partial class InventoryHelper : BaseData
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' literal in the inline SQL,
        /// so O'Neil becomes O''Neil. Null stays null, and StringBuilder.Append of a null string
        /// adds nothing, so a null field becomes the empty literal ''.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            if (value == null)
            {
                return null;
            }
            return value.Replace("'", "''");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetNumberInfo(InventoryInfo stInv, string number, ref string produceDate, ref int periodOfValidity, ref string sterilizeDate, ref int periodOfSterilize)
        {
            StringBuilder bld = new StringBuilder();
            DataTable dt = null;
            DataRow row = null;

            // The "1=1" lets every condition start with "and". Each InvFree column is matched by
            // equality, so a row is found only when the number and all ten values match exactly.
            bld.Append("select * from View_InventoryNumber where 1=1 and InvCode = '");
            bld.Append(EscapeSqlLiteral(stInv.InvCode));
            bld.Append("' and InvFree1 = '");
            bld.Append(EscapeSqlLiteral(stInv.InvFree1));
            bld.Append("' and InvFree2 = '");
            bld.Append(EscapeSqlLiteral(stInv.InvFree2));
            bld.Append("' and InvFree3 = '");
            bld.Append(EscapeSqlLiteral(stInv.InvFree3));
            bld.Append("' and Number = '");
            bld.Append(EscapeSqlLiteral(number));
            bld.Append("' and InvFree4 = '");
            bld.Append(EscapeSqlLiteral(stInv.InvFree4));
            bld.Append("' and InvFree5 = '");
            bld.Append(EscapeSqlLiteral(stInv.InvFree5));
            bld.Append("' and InvFree6 = '");
            bld.Append(EscapeSqlLiteral(stInv.InvFree6));
            bld.Append("' and InvFree7 = '");
            bld.Append(EscapeSqlLiteral(stInv.InvFree7));
            bld.Append("' and InvFree8 = '");
            bld.Append(EscapeSqlLiteral(stInv.InvFree8));
            bld.Append("' and InvFree9 = '");
            bld.Append(EscapeSqlLiteral(stInv.InvFree9));
            bld.Append("' and InvFree10 = '");
            bld.Append(EscapeSqlLiteral(stInv.InvFree10));
            bld.Append("'");

            // Only the first row is read when several match, and the query has no order by.
            dt = ExecuteTable(bld.ToString());
            // The ref arguments are left untouched when nothing matches.
            if (dt.Rows.Count == 0)
            {
                return false;
            }

            row = dt.Rows[0];
            produceDate = Convert.ToString(row["ProduceDate"]);
            // Convert.ToInt32 throws on DBNull, so a matching row with a null ValidityDate or
            // SterilizationPeriod raises an exception instead of returning false. Convert.ToString
            // turns DBNull into an empty string.
            periodOfValidity = Convert.ToInt32(row["ValidityDate"]);
            sterilizeDate = Convert.ToString(row["SterilizationDate"]);
            periodOfSterilize = Convert.ToInt32(row["SterilizationPeriod"]);
            return true;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HasManageNumber(string invCode)
        {
            // Only tests whether InvCode has a row in Inventory. No other column is read.
            return IsExistRows(ExecuteScalar("select InvCode from Inventory where InvCode='" + EscapeSqlLiteral(invCode) + "'"));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable LoadInventoryNumbers(InventoryInfo stInv, string whCode, bool hasProduceDate, bool hasSterilizeDate, int manageNumberType, int stockType, long orderid)
        {
            // An empty InvCode returns null rather than an empty table, so callers must check for
            // null. A null InvCode throws here.
            if (stInv.InvCode.Length == 0)
            {
                return null;
            }

            // The value assignments below go by index, so this order must stay in step with them.
            SqlParameter[] sqlParams = new SqlParameter[]{
                                  new SqlParameter("@InvCode", SqlDbType.NVarChar, 20),
                                  new SqlParameter("@WhCode", SqlDbType.NVarChar, 12),
                                  new SqlParameter("@InvFree1", SqlDbType.NVarChar, 30),
                                  new SqlParameter("@InvFree2", SqlDbType.NVarChar, 30),
                                  new SqlParameter("@InvFree3", SqlDbType.NVarChar, 30),
                                  new SqlParameter("@InvFree4", SqlDbType.NVarChar, 30),
                                  new SqlParameter("@InvFree5", SqlDbType.NVarChar, 30),
                                  new SqlParameter("@InvFree6", SqlDbType.NVarChar, 30),
                                  new SqlParameter("@InvFree7", SqlDbType.NVarChar, 30),
                                  new SqlParameter("@InvFree8", SqlDbType.NVarChar, 30),
                                  new SqlParameter("@InvFree9", SqlDbType.NVarChar, 30),
                                  new SqlParameter("@InvFree10", SqlDbType.NVarChar, 30),
                                  new SqlParameter("@CheckHasProduceDate", SqlDbType.Bit),
                                  new SqlParameter("@CheckHasSterilizeDate", SqlDbType.Bit),
                                  new SqlParameter("@ManageNumberType", SqlDbType.Int),
                                  new SqlParameter("@StockType", SqlDbType.Int),
                                  new SqlParameter("@Orderid", SqlDbType.BigInt),
                                  new SqlParameter("@InvFree11", SqlDbType.NVarChar, 30)};

            sqlParams[0].Value = stInv.InvCode;
            sqlParams[1].Value = whCode;
            sqlParams[2].Value = stInv.InvFree1;
            sqlParams[3].Value = stInv.InvFree2;
            sqlParams[4].Value = stInv.InvFree3;
            sqlParams[5].Value = stInv.InvFree4;
            sqlParams[6].Value = stInv.InvFree5;
            sqlParams[7].Value = stInv.InvFree6;
            sqlParams[8].Value = stInv.InvFree7;
            sqlParams[9].Value = stInv.InvFree8;
            sqlParams[10].Value = stInv.InvFree9;
            sqlParams[11].Value = stInv.InvFree10;
            sqlParams[12].Value = hasProduceDate;
            sqlParams[13].Value = hasSterilizeDate;
            sqlParams[14].Value = manageNumberType;
            sqlParams[15].Value = stockType;
            sqlParams[16].Value = orderid;
            // @InvFree11 is always sent empty; InventoryInfo supplies no value for it.
            sqlParams[17].Value = string.Empty;
            // The columns of the returned table are defined by the stored procedure.
            return ExecuteTable("sp_SelectInventoryNumberSmart", sqlParams);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string CreateInvBatchCode(string invcode, string prefixcode, DateTime date, int type, int Seriallenght)
        {
            string retstring = string.Empty;
            SqlParameter[] sqlParams = null;

            // An empty item code and an item code not found in Inventory both give an empty
            // string. In either case no date part or prefix is returned.
            if (invcode.Length == 0)
            {
                return string.Empty;
            }
            if (ExecuteScalar("select InvCode from Inventory where InvCode='" + EscapeSqlLiteral(invcode) + "'") == null)
            {
                return string.Empty;
            }

            retstring = string.Empty;
            // type chooses the date part. 0 and 3 give a four-digit year, 2 and 5 give yyyyMMdd,
            // and 1 and 4 give yyMMdd. Any other value leaves it empty, so the result is the
            // prefix alone. For example, prefix "P" with type 1 yields "P" followed by six digits.
            switch (type)
            {
                case 0:
                case 3:
                    retstring = date.ToString("yyyy");
                    break;
                case 2:
                case 5:
                    retstring = date.ToString("yyyyMMdd");
                    break;
                case 1:
                case 4:
                    retstring = date.ToString("yyMMdd");
                    break;
                default:
                    break;
            }

            // The prefix goes in front of the date part. A null prefix throws here.
            if (prefixcode.Length > 0)
            {
                retstring = prefixcode + retstring;
            }

            // A serial length of zero or less skips the database, so the prefix plus date is
            // returned with no serial.
            if (Seriallenght <= 0)
            {
                return retstring;
            }

            // The procedure receives the prefix plus date as @Date and hands back the full code
            // through the output @BatchCode.
            sqlParams = new SqlParameter[4];
            sqlParams[0] = new SqlParameter("@InvCode", SqlDbType.NVarChar, 20);
            sqlParams[1] = new SqlParameter("@Date", SqlDbType.NVarChar, 20);
            sqlParams[2] = new SqlParameter("@SerialLenght", SqlDbType.Int);
            sqlParams[3] = new SqlParameter("@BatchCode", SqlDbType.NVarChar, 30);
            sqlParams[0].Value = invcode;
            sqlParams[1].Value = retstring;
            sqlParams[2].Value = Seriallenght;
            sqlParams[3].Direction = ParameterDirection.Output;
            ExecuteNonQuery("sp_CreateInvBatchCode", sqlParams);
            // If the procedure leaves the output as DBNull, Convert.ToString gives an empty
            // string.
            return Convert.ToString(sqlParams[3].Value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CustomerOnlyAcceptNewInv(string cuscode)
        {
            // True or false follows whether a Customer row with this code has AcceptNewInv set to
            // 1.
            return IsExistRows(ExecuteScalar("select * from Customer where AcceptNewInv=1 and CusCode='" + EscapeSqlLiteral(cuscode) + "'"));
        }

        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetInventoryWeight(ref InventoryInfo stInv)
        {
            // An empty code returns at once and leaves stInv unchanged.
            if (stInv.InvCode.Length == 0)
            {
                return;
            }

            // The first eleven parameters carry the item's identity. The last one receives the
            // weight.
            SqlParameter[] allParams = new SqlParameter[] { new SqlParameter("@InvCode", SqlDbType.NVarChar, 30),
                        new SqlParameter("@InvFree1", SqlDbType.NVarChar, 30), new SqlParameter("@InvFree2", SqlDbType.NVarChar, 30),
                        new SqlParameter("@InvFree3", SqlDbType.NVarChar, 30), new SqlParameter("@InvFree4", SqlDbType.NVarChar, 30),
                        new SqlParameter("@InvFree5", SqlDbType.NVarChar, 30), new SqlParameter("@InvFree6", SqlDbType.NVarChar, 30),
                        new SqlParameter("@InvFree7", SqlDbType.NVarChar, 30), new SqlParameter("@InvFree8", SqlDbType.NVarChar, 30),
                        new SqlParameter("@InvFree9", SqlDbType.NVarChar, 30), new SqlParameter("@InvFree10", SqlDbType.NVarChar, 30),
                        new SqlParameter("@InvWeight", SqlDbType.Decimal, 18) };

            allParams[0].Value = stInv.InvCode;
            allParams[1].Value = stInv.InvFree1;
            allParams[2].Value = stInv.InvFree2;
            allParams[3].Value = stInv.InvFree3;
            allParams[4].Value = stInv.InvFree4;
            allParams[5].Value = stInv.InvFree5;
            allParams[6].Value = stInv.InvFree6;
            allParams[7].Value = stInv.InvFree7;
            allParams[8].Value = stInv.InvFree8;
            allParams[9].Value = stInv.InvFree9;
            allParams[10].Value = stInv.InvFree10;
            allParams[11].Direction = ParameterDirection.Output;
            // Scale 6 keeps six decimal places in the returned weight.
            allParams[11].Scale = 6;
            ExecuteNonQuery("sp_UpdateCompleteWeight", allParams);
            // The weight is read from the output parameter after the procedure runs. A DBNull
            // output makes this cast throw. Because stInv is passed by ref, the new weight reaches
            // the caller's variable.
            stInv.InvWeight = (decimal)allParams[11].Value;
        }
        
    }
}
