/*
 * Resolves a unit price and a discount rate for one inventory item, optionally for a customer name
 * and a date, and writes them into the InventoryInfo passed by reference. GetInventoryPrice_Access
 * tries its sources in order. First come customer special prices, when the first two
 * UsePriceEnable flags allow them. Next is INV_PRICE, using the customer's sale-style price
 * policy, and then the item's list price in INV_INVLIST. Last come customer and item-class
 * discount rates, guarded by flags three to five. GetInventoryBaseItemPrice is the customer
 * fallback it calls, and it returns true once it has written a price so the caller can stop
 * searching.
 */
using System;
using System.Data.Common;
using System.Data.OracleClient;
using TALVITOR.DBUtility;
using TALVITOR.Entity;
using TALVITOR.Utility;

namespace TALVITOR.DAL.BaseItem
{
    /// <summary>
    /// 主要是為了操作存貨資料而創建
    /// </summary>
    public partial class InventoryHelper : BaseData
    {
        /// <summary>
        /// 查詢存貨單價, 由 OleDbDataReader 讀取
        /// </summary>
        /// <param name="stInv"></param>
        /// <param name="date"></param>
        /// <param name="cuscode"></param>
        /// <param name="needReturnOtherCode"></param>
        /// <param name="isSalePrice"></param>
        private void GetInventoryPrice_Access(ref InventoryInfo stInv, string date, string cuscode, bool needReturnOtherCode, bool isSalePrice)
        {
            string strInvSql = "", strInvSql_f = "", strCusCode = "", strUnitSql = "", strDate = "";
            string strCusSql = "", strSaleStyle = "", strInvccode = "", strFlagSql = "", strSaleSql = "", strDiscountSql = "";
            int nPricePolicy = 0;
            bool bPriceCCU = false;
            DbDataReader odrPriceData = null;
            // An empty item code returns before anything is reset, so Promotion, NewPrice and
            // DisRate keep whatever values the caller's InventoryInfo already had.
            if (stInv.InvCode.Length == 0)
            {
                return;
            }
            // The fragment returned here is the base filter for the item queries; strInvSql later
            // adds the unit condition to it, while GetInventoryBaseItemPrice receives both pieces
            // separately.
            strInvSql_f = CreateInvFreeSql(stInv, SysParms.InvFreeItems);
            // The date is reformatted as year/month/day without leading zeros; Convert.ToDateTime
            // throws a FormatException when the text is not a parseable date.
            if (date.Length > 0) strDate = Convert.ToDateTime(date).ToString("yyyy/M/d");
            // These resets make NewPrice 0 the marker for "no price found yet", which every later
            // step tests before trying the next source.
            stInv.Promotion = false;
            stInv.NewPrice = 0;
            stInv.DisRate = 0;
            _conn.Open();
            try
            {
                // UsePriceEnable is read positionally and needs at least five characters,
                // otherwise indexing throws; each '1' enables one source, e.g. "11001" enables
                // customer specials by name and by code plus the customer-assist discount.
                string usePriceEnable = SysParms.UsePriceEnable;
                bool IsUsePrice_1 = usePriceEnable[0] == '1';
                bool IsUsePrice_2 = usePriceEnable[1] == '1';
                bool IsUsePrice_3 = usePriceEnable[2] == '1';
                bool IsUsePrice_4 = usePriceEnable[3] == '1';
                bool IsUsePrice_5 = usePriceEnable[4] == '1';
                bool isPromotion = false;

                string BasePriceField = "";
                string strUnit = Convert.ToString(stInv.InvUnit_A);
                bool isUnitPrice = SysParms.UseUnitPrice == 1;
                // When a customer is given and NonPromotionIncludePriceNew is set, isPromotion is
                // passed on as includenew, which makes GetInventoryBaseItemPrice try the newest
                // base prices before customer specials; BasePriceField is filled only when unit
                // pricing is on.
                if (cuscode.Length > 0 && SysParms.NonPromotionIncludePriceNew)
                {
                    isPromotion = true;
                    if (isUnitPrice)
                    {
                        BasePriceField = "INVPRICE";
                    }
                }
                else
                {
                    isPromotion = false;
                }

                // The unit condition is added only under unit pricing and only when the item has
                // an InvUnit_A value, so otherwise prices are matched for any unit.
                if (isUnitPrice && strUnit.Length > 0)
                {
                    strUnitSql = " AND ID = '" + SqlText(strUnit) + "'";
                }
                strInvSql = strInvSql_f + strUnitSql;

                if (cuscode.Length > 0)
                {
                    if (IsUsePrice_1 || IsUsePrice_2)
                    {
                        // The cuscode argument is matched against CUSNAME, so it holds a customer
                        // name; the customer code found here is an empty string when no row comes
                        // back, because Convert.ToString turns null into "".
                        strCusCode = Convert.ToString(ExecuteScalar("SELECT CUSCODE FROM OCUST WHERE CUSNAME = '" + SqlText(cuscode) + "'"));
                        if (date.Length > 0)
                        {
                            strCusSql = "SELECT * FROM INV_INVTOCUSSP WHERE INVCODE = '" + SqlText(stInv.InvCode) + "' AND SP_DATE <= " + GetDateFilterInSql(date) + " AND EXP_DATE >= " + GetDateFilterInSql(date) + " AND UNIT = " + strDate + "" + strDate + ")";
                            // The two flags choose which customer identifier filters special-price
                            // rows: with both set, a row matches either the passed name or the
                            // looked-up code.
                            if (IsUsePrice_1 == true && IsUsePrice_2 == true)
                            {
                                strCusSql += " AND (CUSCODE = '" + SqlText(cuscode) + "' OR CUSCODE = '" + SqlText(strCusCode) + "')";
                            }
                            else if (IsUsePrice_1 == true)
                            {
                                strCusSql = strCusSql + " AND CUSCODE = '" + SqlText(cuscode) + "'";
                            }
                            else if (IsUsePrice_2 == true)
                            {
                                strCusSql = strCusSql + " AND CUSCODE = '" + SqlText(strCusCode) + "'";
                            }
                            odrPriceData = ExecuteReader(strCusSql + strInvSql + "");
                            // Only the first returned row is read; no ordering is applied, so with
                            // several matching rows the one used depends on the database.
                            if (!odrPriceData.Read())
                            {
                                odrPriceData.Close();
                                // With no dated special row, the undated customer fallback runs; a
                                // true result means stInv already holds a price and the method
                                // stops, a false result falls through to the policy lookup with
                                // NewPrice still 0.
                                if (GetInventoryBaseItemPrice(ref stInv, BasePriceField, cuscode, strCusCode, strInvSql, strInvSql_f, strUnitSql, isSalePrice, isPromotion))
                                {
                                    return;
                                }
                            }
                            else
                            {
                                // isSalePrice selects the SALEPRICE column, otherwise PRICE; a
                                // stored discount rate of zero is normalised to 100, the same
                                // default the method ends with, and Promotion marks a dated
                                // special.
                                stInv.NewPrice = isSalePrice ? Convert.ToDecimal(odrPriceData["SALEPRICE"]) : Convert.ToDecimal(odrPriceData["PRICE"]);
                                stInv.DisRate = Convert.ToDecimal(odrPriceData["DISRATE"]);
                                if (Decimal.Equals(stInv.DisRate, 0)) stInv.DisRate = 100;
                                stInv.Promotion = true;
                                odrPriceData.Close();
                                return;
                            }
                        }
                        else if (date.Length == 0)
                        {
                            if (GetInventoryBaseItemPrice(ref stInv, BasePriceField, cuscode, strCusCode, strInvSql, strInvSql_f, strUnitSql, isSalePrice, isPromotion))
                            {
                                return;
                            }
                        }
                    }
                }

                if (cuscode.Length > 0)
                {
                    // The customer's sale style must be numeric for Convert.ToInt32, and it only
                    // becomes the price policy when POISTYLE reports PRICECCU true for that style;
                    // otherwise policy 0 is used.
                    strSaleStyle = Convert.ToString(ExecuteScalar("SELECT CSALESTYLE FROM OCUST WHERE CUSNAME = '" + SqlText(cuscode) + "'"));
                    if (strSaleStyle.Length > 0)
                    {
                        nPricePolicy = Convert.ToInt32(strSaleStyle);
                        bPriceCCU = Convert.ToBoolean(ExecuteScalar("SELECT PRICECCU FROM POISTYLE WHERE POISID = '" + SqlText(strSaleStyle) + "'"));
                        if (!bPriceCCU)
                        {
                            nPricePolicy = 0;
                        }
                    }
                    else
                    {
                        strSaleStyle = "''";
                        nPricePolicy = 0;
                    }
                    // Policy 0 reads the CSP_ columns, while policy n reads the numbered columns,
                    // e.g. style "3" with PRICECCU true gives PRICE3, SALEPRICE3 and DISRATE3; all
                    // are aliased to PRICE, SALEPRICE and DISRATE so one reading path serves every
                    // policy.
                    if (nPricePolicy <= 0)
                    {
                        strFlagSql = "CSALEPRICE";
                        strSaleSql = "CSP_UNITPRICE";
                        strDiscountSql = "CSP_DISRATE";
                    }
                    else
                    {
                        strFlagSql = "SALEPRICE" + Convert.ToString(nPricePolicy);
                        strSaleSql = "PRICE" + Convert.ToString(nPricePolicy);
                        strDiscountSql = "DISRATE" + Convert.ToString(nPricePolicy);
                    }
                }
                else
                {
                    strFlagSql = "CSALEPRICE";
                    strSaleSql = "CSP_UNITPRICE";
                    strDiscountSql = "CSP_DISRATE";
                }
                // This runs only while no customer price was found. A dated INV_PRICE row is tried
                // first and sets Promotion. If none matches, an undated row for the same item is
                // used without marking Promotion.
                if (date.Length > 0 && Decimal.Equals(stInv.NewPrice, 0))
                {
                    odrPriceData = ExecuteReader("SELECT " + strSaleSql + " AS PRICE, " + strFlagSql + " AS SALEPRICE, " + strDiscountSql + " AS DISRATE FROM INV_PRICE WHERE INVCODE = '" + SqlText(stInv.InvCode) + "' AND CURDATE <= " + GetDateFilterInSql(date) + " AND EXPDATE >= " + GetDateFilterInSql(date) + " AND UNIT = " + strDate + " AND POISID = " + strDate + ")" + strInvSql + "");
                    if (!odrPriceData.Read())
                    {
                        odrPriceData.Close();
                        odrPriceData = ExecuteReader("SELECT " + strSaleSql + " AS PRICE, " + strFlagSql + " AS SALEPRICE, " + strDiscountSql + " AS DISRATE FROM INV_PRICE WHERE INVCODE = '" + SqlText(stInv.InvCode) + "' " + strInvSql);
                        // On a successful read this reader is not closed in this branch; the
                        // finally block closes it.
                        if (odrPriceData.Read())
                        {
                            stInv.NewPrice = isSalePrice ? Convert.ToDecimal(odrPriceData["SALEPRICE"]) : Convert.ToDecimal(odrPriceData["PRICE"]);
                            stInv.DisRate = Convert.ToDecimal(odrPriceData["DISRATE"]);
                        }
                        else
                        {
                            odrPriceData.Close();
                        }
                    }
                    else
                    {
                        stInv.NewPrice = isSalePrice ? Convert.ToDecimal(odrPriceData["SALEPRICE"]) : Convert.ToDecimal(odrPriceData["PRICE"]);
                        stInv.DisRate = Convert.ToDecimal(odrPriceData["DISRATE"]);
                        stInv.Promotion = true;
                        odrPriceData.Close();
                    }
                }
                else if (date.Length == 0 && Decimal.Equals(stInv.NewPrice, 0))
                {
                    // Without a date only the undated INV_PRICE row is tried, and a zero discount
                    // rate is normalised to 100 as on the other paths.
                    odrPriceData = ExecuteReader("SELECT " + strSaleSql + " AS PRICE, " + strFlagSql + " AS SALEPRICE, " + strDiscountSql + " AS DISRATE FROM INV_PRICE WHERE INVCODE = '" + SqlText(stInv.InvCode) + "' " + strInvSql);
                    if (odrPriceData.Read())
                    {
                        stInv.NewPrice = isSalePrice ? Convert.ToDecimal(odrPriceData["SALEPRICE"]) : Convert.ToDecimal(odrPriceData["PRICE"]);
                        stInv.DisRate = Convert.ToDecimal(odrPriceData["DISRATE"]);
                        if (Decimal.Equals(stInv.DisRate, 0)) stInv.DisRate = 100;
                    }
                    odrPriceData.Close();
                }
                // As a last price source the item's list price is taken, but only a positive value
                // is accepted, so a missing row (converted to 0) or a non-positive price leaves
                // NewPrice at 0.
                if (Decimal.Equals(stInv.NewPrice, 0))
                {
                    Decimal dTempPrice = Convert.ToDecimal(ExecuteScalar("SELECT TOP 1 INVPRICE FROM INV_INVLIST WHERE INVCODE = '" + SqlText(stInv.InvCode) + "'"));
                    if (dTempPrice > 0)
                    {
                        stInv.NewPrice = dTempPrice;
                    }
                }

                // InvCode was already checked as non-empty at the top, so this discount block
                // always runs; the item class code and the customer code fetched here feed the
                // discount queries below.
                if (stInv.InvCode.Length > 0)
                {
                    strInvccode = Convert.ToString(ExecuteScalar("SELECT INVCCODE FROM INV_INVLIST WHERE INVCODE = '" + SqlText(stInv.InvCode) + "'"));
                    if (cuscode.Length > 0)
                    {
                        strCusCode = Convert.ToString(ExecuteScalar("SELECT CUSCODE FROM OCUST WHERE CUSNAME = '" + SqlText(cuscode) + "'"));
                    }
                    else
                    {
                        strCusCode = "";
                    }
                    // Discount overrides run in a fixed order: by customer name (flag 3), by
                    // customer code (flag 4), then the customer-assist table (flag 5). The first
                    // positive rate returns immediately and keeps the price already found. Each
                    // enabled step overwrites DisRate, so a zero result replaces a rate taken from
                    // the price tables.
                    if (IsUsePrice_3 && cuscode.Length > 0)
                    {
                        string strCusAmt = SqlText(strInvccode) + " AND CUSCODE = '" + SqlText(cuscode) + "'";
                        stInv.DisRate = Convert.ToDecimal(ExecuteScalar("SELECT CUSDISRATE FROM " + strCusAmt));
                        if (stInv.DisRate > 0)
                        {
                            return;
                        }
                    }
                    if (IsUsePrice_4 && strCusCode.Length > 0)
                    {
                        string strCusCcodeAmt = SqlText(strInvccode) + " AND CUSCODE = '" + SqlText(strCusCode) + "'";
                        stInv.DisRate = Convert.ToDecimal(ExecuteScalar("SELECT CUSDISRATE FROM " + strCusCcodeAmt));
                        if (stInv.DisRate > 0)
                        {
                            return;
                        }
                    }
                }
                if (IsUsePrice_5 && cuscode.Length > 0)
                {
                    stInv.DisRate = Convert.ToDecimal(ExecuteScalar("SELECT CSP_DISRATE FROM POCUSTASSIST WHERE CUSCODE = '" + SqlText(cuscode) + "' AND INVCODE = ALL"));
                    if (stInv.DisRate > 0)
                    {
                        return;
                    }
                }
                // When no source produced a rate, 100 is the default.
                if (Decimal.Equals(stInv.DisRate, 0))
                {
                    stInv.DisRate = 100;
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                // CleanUp Resources
                if (odrPriceData != null && !odrPriceData.IsClosed)
                {
                    // Closes any reader still open here, e.g. the one left open after a successful
                    // undated INV_PRICE read, including when an exception is rethrown.
                    odrPriceData.Close();
                }
            }
        }
        /// <summary>
        /// Customer price fallback: with includenew it first tries the newest INV_INVTOCUSSP row by
        /// BP_SDATE, using the column named by newpricefield, and then the newest BASE_PRICE row.
        /// After that it tries customer special prices ordered newest CSP_SDATE first. The first
        /// row found sets NewPrice and DisRate, with zero rates turned into 100, and returns true.
        /// A false result leaves stInv unchanged. On the includenew paths issaleprice is ignored.
        /// </summary>
        private bool GetInventoryBaseItemPrice(ref InventoryInfo stInv, string newpricefield, string cuscode, string cusccode, string sInvSql, string invfree_sql, string cinvunitsql, bool issaleprice, bool includenew)
        {
            DbDataReader odrPriceData = null;
            try
            {
                if (includenew)
                {
                    // IFNULL turns a null BP_DISRATE into 100 inside the query, while the check
                    // after reading covers a stored zero.
                    odrPriceData = ExecuteReader("SELECT " + newpricefield + " AS PRICE, IFNULL(BP_DISRATE, 100) AS DISRATE FROM INV_INVTOCUSSP WHERE INVCODE = '" + SqlText(stInv.InvCode) + "' AND CUSCODE = '" + SqlText(cuscode) + "' " + invfree_sql + cinvunitsql + " ORDER BY BP_SDATE DESC");
                    if (odrPriceData.Read())
                    {
                        stInv.NewPrice = Convert.ToDecimal(odrPriceData["PRICE"]);
                        stInv.DisRate = Convert.ToDecimal(odrPriceData["DISRATE"]);
                        if (Decimal.Equals(stInv.DisRate, 0)) stInv.DisRate = 100;

                        odrPriceData.Close();
                        return true;
                    }
                    else
                    {
                        odrPriceData.Close();
                        odrPriceData = ExecuteReader("SELECT BP_UNITPRICE AS SALEPRICE, BP_DISRATE AS DISRATE FROM BASE_PRICE WHERE INVCODE = '" + SqlText(stInv.InvCode) + "' AND CUSCODE = '" + SqlText(cuscode) + "'" + invfree_sql + " ORDER BY BP_SDATE DESC");
                        if (odrPriceData.Read())
                        {
                            stInv.NewPrice = Convert.ToDecimal(odrPriceData["SALEPRICE"]);
                            stInv.DisRate = Convert.ToDecimal(odrPriceData["DISRATE"]);
                            if (Decimal.Equals(stInv.DisRate, 0)) stInv.DisRate = 100;

                            odrPriceData.Close();
                            return true;
                        }
                        else
                        {
                            odrPriceData.Close();
                        }
                    }
                }
                odrPriceData = ExecuteReader("SELECT * FROM INV_INVTOCUSSP WHERE INVCODE = '" + SqlText(stInv.InvCode) + "' AND CUSCODE = '" + SqlText(cuscode) + " OR CUSCODE = " + SqlText(cusccode) + "' " + sInvSql + " ORDER BY CSP_SDATE DESC");
                if (odrPriceData.Read())
                {
                    stInv.NewPrice = issaleprice ? Convert.ToDecimal(odrPriceData["SALEPRICE"]) : Convert.ToDecimal(odrPriceData["PRICE"]);
                    stInv.DisRate = Convert.ToDecimal(odrPriceData["DISRATE"]);
                    if (Decimal.Equals(stInv.DisRate, 0)) stInv.DisRate = 100;

                    odrPriceData.Close();
                    return true;
                }
                else
                {
                    odrPriceData.Close();
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                if (odrPriceData != null && !odrPriceData.IsClosed)
                {
                    odrPriceData.Close();
                }
            }

            return false;
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, e.g. a'b
        /// becomes a''b; null is returned as null, and the callers concatenate the result directly
        /// into their SQL text.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
