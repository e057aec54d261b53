/*
 * Reads promotion, accessory, point-of-sale item, warehouse, image and multi-code data for an
 * inventory helper class by building SQL text or calling the stored procedure usp_inv_GetPresent
 * through the inherited ExecuteTable, ExecuteScalar, ExecuteNonQuery and ExecuteReader calls.
 * String inputs placed inside quoted SQL literals are first passed through SqlText. Each method
 * stands alone, except that LoadPresentInfo and GetDefaultMultiCode keep per-instance fields
 * between calls. LoadPresentInfo remembers which table layout it found, and GetDefaultMultiCode
 * remembers the text it built, so only the first call on an instance queries for them.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using TALVITOR.Utility;

namespace TALVITOR.DAL.BaseItem
{
    public partial class InventoryHelper : BaseData
    {
        #region 促销

        /// <summary>
        /// Asks usp_inv_GetPresent which promotion applies to an item for a customer, subId, date
        /// and quantity, and returns its id with the procedure's memo text through the out
        /// parameter.
        /// </summary>
        public int GetPresentID(InventoryInfo stInv, string cuscode, string subId, DateTime date,
            decimal num, out string memo)
        {
            // The order of this array matters, because the values below are set by index: 0 is the
            // item code, 1 to 10 are the ten free fields, and 15 and 16 receive the procedure's
            // outputs.
            SqlParameter[] parameters = {
                    new SqlParameter("@InvCode", SqlDbType.NVarChar, 20),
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
                    new SqlParameter("@cuscode", SqlDbType.NVarChar, 50),
                    new SqlParameter("@num", SqlDbType.Decimal, 18),
                    new SqlParameter("@sdate", SqlDbType.DateTime),
                    new SqlParameter("@subId", SqlDbType.NVarChar, 2),
                    new SqlParameter("@PresentId", SqlDbType.Int),
                    new SqlParameter("@Memo", SqlDbType.NVarChar, 300)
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
            parameters[11].Value = cuscode;
            parameters[12].Value = num;
            parameters[13].Value = date;
            // An item without a code returns 0 and an empty memo without calling the database, so
            // callers can read 0 as no promotion found. The out parameter memo must be set on this
            // path as well.
            if (String.IsNullOrEmpty(stInv.InvCode))
            {
                memo = String.Empty;
                return 0;
            }

            // The two outputs are marked only after the early return, so nothing is marked when
            // the procedure is not run.
            parameters[14].Value = subId;
            parameters[15].Direction = ParameterDirection.Output;
            parameters[16].Direction = ParameterDirection.Output;
            ExecuteNonQuery("usp_inv_GetPresent", parameters);

            // Convert.ToString turns a database null memo into an empty string instead of null.
            memo = Convert.ToString(parameters[16].Value);

            // Returns the integer that the procedure wrote into @PresentId.
            return (int)parameters[15].Value;
        }

        /// <summary>
        /// Runs the same stored procedure as GetPresentID but passes only customer, subId and date,
        /// and returns whatever result set it produces. An empty customer code returns null, not an
        /// empty table.
        /// </summary>
        public DataTable GetPresentList(string cuscode, string subId, DateTime date)
        {
            if (String.IsNullOrEmpty(cuscode))
                return null;

            SqlParameter[] parameters = {
                    new SqlParameter("@cuscode", SqlDbType.NVarChar, 50),
                    new SqlParameter("@subId", SqlDbType.NVarChar, 2),
                    new SqlParameter("@sdate", SqlDbType.DateTime)
                };

            parameters[0].Value = cuscode;
            parameters[1].Value = subId;
            parameters[2].Value = date;
            DataTable dtResult = ExecuteTable("usp_inv_GetPresent", parameters);
            return dtResult;
        }

        /// <summary>
        /// Returns every detail row of one promotion from inv_PresentDetail, keyed by Present_ID.
        /// </summary>
        public DataTable GetPresentItem(int presentid)
        {
            return ExecuteTable("select * from inv_PresentDetail where Present_ID = " + presentid.ToString());
        }

        /// <summary>
        /// Returns the Memo of one promotion. When no row matches or the value is null, the result
        /// is an empty string.
        /// </summary>
        public string GetInvPresentMemo(int presentId)
        {
            return Convert.ToString(ExecuteScalar("select Memo from Inv_Present where Present_ID = " + presentId.ToString()));
        }

        /// <summary>
        /// Loads promotion header rows from one of two table layouts and exposes the id as
        /// PresentID in both.
        /// </summary>
        public DataTable LoadPresentInfo(int presentId)
        {
            // existsPresentObj caches the layout check on this instance: -1 means not checked yet,
            // 1 means PRO_PresentInventorys has a PresentID column, and 0 means it does not. So
            // ExistCol runs at most once per instance.
            if (existsPresentObj == -1)
                if (ExistCol("PRO_PresentInventorys", "PresentID"))
                    existsPresentObj = 1;
                else
                    existsPresentObj = 0;

            if (existsPresentObj == 0)
            {
                // In the older layout, Present_ID is also aliased as PresentID, so callers can
                // read the same column name either way.
                return ExecuteTable("select Present_ID PresentID, * from Inv_Present where Present_ID = " + presentId.ToString());
            }

            // Joins the promotion to customers and to enumv entries named 'scust' that match the
            // customer class, and skips disabled rows. A promotion with no matching customer
            // returns no rows.
            return ExecuteTable("select t1.PresentID, t1.sdate, t1.edate, t1.enable, t3.codename scusname, t3.codecode scuscode "
                       + "from PRO_PresentInventorys t1, enumv t2, Cusdoc t3 where t1.PresentID =  " + presentId.ToString() + " and t3.CusCode = t1.scustomercode and t2.name = 'scust' and t2.code = t3.CusClass and t1.disabled = 0");
        }

        #endregion 促销

        #region 配件销售

        public DataTable LoadPriceClassDef()
        {
            // Reads the two define fields stored on the Customer_Ext row whose cCode is
            // 'SYS_DEFAULE'.
            return ExecuteTable("select c.cDefine26,c.cDefine27 from Customer_Ext c where cCode = 'SYS_DEFAULE'");
        }

        /// <summary>
        /// 是否存在前台开放的配件商品
        /// </summary>
        /// <returns></returns>
        public bool ExistAccessaryInv()
        {
            // Fetches at most one code and only checks whether anything came back, so the table is
            // not counted.
            return ExecuteScalar("select top 1 InvCode from [Inv_Accessories]") != null;
        }

        /// <summary>
        /// 得到配件商品列表
        /// </summary>
        /// <returns></returns>
        public DataTable LoadAccessaryInvCodeList()
        {
            return ExecuteTable("select InvCode from Inv_Accessories");
        }

        /// <summary>
        /// 配件商品
        /// </summary>
        /// <param name="invCode"></param>
        /// <returns></returns>
        public bool IsAccessaryInv(string invCode)
        {
            // True when at least one Inv_Accessories row has this item code.
            return Convert.ToInt32(ExecuteScalar("select count(1) from [Inv_Accessories] where [InvCode]= '" + SqlText(invCode) + "'")) > 0;
        }

        /// <summary>
        /// 加载商品的所有父配件商品
        /// </summary>
        /// <param name="invCode"></param>
        /// <returns></returns>
        public DataTable LoadInvAccessaries(string invCode)
        {
            return ExecuteTable("select * from [Inv_Accessories] where [InvCode] = '" + SqlText(invCode) + "'");
        }

        #endregion 配件销售

        #region 仓库商品

        /// <summary>
        /// 商品大类加载
        /// </summary>
        /// <returns></returns>
        public DataTable LoadInventoryClassForPOS()
        {
            // Returns only top-level classes, those whose ParentInvClass is an empty string, that
            // are enabled and shown on screen. They are sorted by the orderby column.
            return ExecuteTable("select t1.InvClsCode, t1.InvClsName, t1.ParentInvClass, t1.Level, t1.EndFlag from Inv_InvClass t1(nolock) where t1.EnableFlag = 1 and t1.InvScreenFlag = 1 and t1.ParentInvClass = '' order by t1.orderby");
        }

        /// <summary>
        /// 商品加载
        /// </summary>
        /// <param name="invClassCode"></param>
        /// <returns></returns>
        public DataTable LoadInventorysForPOS(string invClassCode)
        {
            // Matches by class code prefix: the first N characters of InvClsCode are compared with
            // the argument, where N is its length. For example, "01" matches classes "01" and
            // "0102", but not "0201".
            return ExecuteTable(@"select t1.InvName, t1.InvCode, t1.InvNameSpell, t1.InvClsCode from Inv_InventoryDef t1(nolock) where t1.InvScreenFlag = 1 and left(t1.InvClsCode, "
                                + invClassCode.Length.ToString() + ") = '" + SqlText(invClassCode) + @"'
                                order by t1.InvClsCode");
        }

        /// <summary>
        /// 商品加载
        /// </summary>
        /// <param name="invClassCode"></param>
        /// <returns></returns>
        public DataTable LoadInventorysForPOS(string invClassCode, string filterString, int topCount)
        {
            // topCount of 0 or less leaves out the TOP clause. An empty class code drops the
            // prefix test. A non-empty filter matches an exact item code, a barcode containing the
            // text, or a spelling starting with it, so "ab" matches spelling "abc" but not "cab".
            // Because of the left join, an item appears once for each matching price-list row.
            string quert = "select " + (topCount > 0 ? "top " + topCount.ToString() : "") + @" t1.InvName, t1.InvCode, t1.InvNameSpell, t1.InvClsCode, t2.Barcode 
                    from Inv_InventoryDef t1(nolock) left join Inv_PriceList t2(nolock) on t1.InvCode = t2.InvCode where t1.InvScreenFlag = 1" + (invClassCode.Length > 0 ? " and left(t1.InvClsCode, " + invClassCode.Length + ") = '" + SqlText(invClassCode) + "'" : "") +
                                (filterString.Length > 0 ? String.Format(@" and (t1.InvCode = '{0}' 
                                            or t2.Barcode like '%{0}%'
                                            or t1.InvNameSpell like '{0}%')", SqlText(filterString)) : "") + @"
                                order by t1.InvClsCode";

            return ExecuteTable(quert);
        }

        /// <summary>
        /// 商品加载
        /// </summary>
        /// <param name="invClassCode"></param>
        /// <returns></returns>
        public DataTable LoadInventorysForImagePOS(string invClassCode)
        {
            // Same prefix rule as the POS overload, but limited to rows with inveditflag = 1. It
            // adds a constant false column isnofree to each row.
            return ExecuteTable(@"select *, cast(0 as bit) isnofree from Inv_InventoryDef t1(nolock) where t1.inveditflag = 1 and t1.InvScreenFlag = 1 and left(t1.InvClsCode, "
                                + invClassCode.Length.ToString() + ") = '" + SqlText(invClassCode) + @"'
                                order by t1.InvClsCode");
        }

        /// <summary>
        /// 商品加载
        /// </summary>
        /// <param name="invClassCode"></param>
        /// <returns></returns>
        public DataTable LoadInventorysForImagePOS(string invClassCode, int topCount)
        {
            // Same as the single-argument version, except that topCount above 0 limits the row
            // count and an empty class code drops the prefix test.
            return ExecuteTable("select " + (topCount > 0 ? "top " + topCount.ToString() : "") + @" *, cast(0 as bit) isnofree from Inv_InventoryDef t1(nolock) where t1.inveditflag = 1 and t1.InvScreenFlag = 1 " +
                                (invClassCode.Length > 0 ? "and left(t1.InvClsCode, " + invClassCode.Length + ") = '" + SqlText(invClassCode) + "'" : "") + @"
                                order by t1.InvClsCode");
        }

        /// <summary>
        /// 商品加载
        /// </summary>
        /// <param name="invClassCode"></param>
        /// <returns></returns>
        public DataTable LoadInventorysForImagePOS(string invClassCode, string filterString, int topCount)
        {
            // Combines the image-screen columns and the constant isnofree with the barcode, code
            // and spelling filter of the three-argument POS overload. The same TOP and
            // empty-argument rules apply.
            string quert = "select " + (topCount > 0 ? "top " + topCount.ToString() : "") + @" *, cast(0 as bit) isnofree
                    from Inv_InventoryDef t1(nolock) left join Inv_PriceList t2(nolock) on t1.InvCode = t2.InvCode where t1.inveditflag = 1 and t1.InvScreenFlag = 1" + (invClassCode.Length > 0 ? " and left(t1.InvClsCode, " + invClassCode.Length + ") = '" + SqlText(invClassCode) + "'" : "") +
                                (filterString.Length > 0 ? String.Format(@" and (t1.InvCode = '{0}' 
                                            or t2.Barcode like '%{0}%'
                                            or t1.InvNameSpell like '{0}%')", SqlText(filterString)) : "") + @"
                                order by t1.InvClsCode";
            return ExecuteTable(quert);
        }

        /// <summary>
        /// 商品加载
        /// </summary>
        /// <param name="invCode"></param>       
        public DataTable LoadInventoryInfoForPOS(string invCode)
        {
            DataTable dtInventory;

            // The first query also selects WxFlag. Whenever it returns a row, that table goes back
            // to the caller as is.
            dtInventory = ExecuteTable(@"select t1.InvCode, t1.InvName, t1.DefaultPrice salePrice, t2.UOMName,t1.InvNameSpell,t1.InvClsCode,t1.PriceFlag,t1.DiscFlag,t1.WxFlag from Inv_InventoryDef t1 (nolock) left join Inv_UOMDef t2 (nolock) on t1.UOMDefDefine1 = t2.UOM where t1.InvCode = '" + SqlText(invCode) + "'");
            if (dtInventory.Rows.Count > 0)
                return dtInventory;

            // Only when the first query finds no row is its table disposed and the query run again
            // without WxFlag. The second table is returned even when it is empty.
            dtInventory.Dispose();
            dtInventory = ExecuteTable(@"select t1.InvCode, t1.InvName, t1.DefaultPrice salePrice, t2.UOMName,t1.InvNameSpell,t1.InvClsCode,t1.PriceFlag,t1.DiscFlag from Inv_InventoryDef t1 (nolock) left join Inv_UOMDef t2 (nolock) on t1.UOMDefDefine1 = t2.UOM where t1.InvCode = '" + SqlText(invCode) + "'");
            return dtInventory;
        }

        /// <summary>
        /// 商品加载
        /// </summary>
        /// <param name="invCode"></param>       
        public DataTable LoadInventoryInfoForPOS(string invCode, bool isReturnMemberPrice)
        {
            // With isReturnMemberPrice set, the column CorrespondingSmallUnitPriceMemberCard is
            // put first in the select list. Otherwise only code, name, default price as salePrice,
            // and unit name are returned.
            string query = @"select " +
                (isReturnMemberPrice ? "CorrespondingSmallUnitPriceMemberCard," : "")
                + @" t1.InvCode, 
				t1.InvName, 
				t1.DefaultPrice salePrice, 
				t2.UOMName 
				from Inv_InventoryDef t1 (nolock) left join Inv_UOMDef t2 (nolock) on t1.UOMDefDefine1 = t2.UOM where t1.InvCode = '" + SqlText(invCode) + "'";

            DataTable dtInventory = ExecuteTable(query);
            return dtInventory;
        }

        /// <summary>
        /// 替换商品
        /// </summary>
        /// <param name="parentCode"></param>
        /// <returns></returns>
        public DataTable LoadSubInvsOfAccessaries(string parentCode)
        {
            // Returns the Inv_FitStore rows whose cInitCode equals the given parent code.
            return ExecuteTable("select * from Inv_FitStore where cInitCode = '" + SqlText(parentCode) + "'");
        }

        /// <summary>
        /// 当前cInvCode 是否需要厨房打印
        /// </summary>
        /// <param name="invCode"></param>
        /// <returns></returns>
        public bool NeedKitchenPrint(string invCode, int kitchenIndex)
        {
            // The kitchen index selects the column by name: for example, 2 tests [PrintKit2] = 1.
            // The result is true when any Inv_Kitchen row for the item sets that flag.
            return Convert.ToInt32(ExecuteScalar("select count(1) from [Inv_Kitchen] where [PrintKit" + kitchenIndex.ToString() + "] = 1 and [cInvCode] = '" + SqlText(invCode) + "'")) > 0;
        }

        #endregion 仓库商品

        #region 仓库 ck_Whouse

        /// <summary>
        /// 加载所有仓库
        /// </summary>
        /// <param name="filterByUser">限制用户加载的仓库， null为用户操作员，不为null为该用户加载的仓库。</param>
        /// <returns></returns>
        public DataTable LoadWarehouse(string filterByUser)
        {
            // A null or empty user returns every warehouse. Otherwise only warehouses listed in
            // ck_Ext4 for that UCode are returned. InvtEmtpyType is returned under the name
            // WhType.
            return ExecuteTable("select WhCode, WhName, InvtEmtpyType WhType, WhArea, WhTelephone, WhLeader, WhFax, WhAddress, WhMemo, WhDepCode from Inv_WarehouseDef " +
                (!String.IsNullOrEmpty(filterByUser) ? "where WhCode in (select CkCode from ck_Ext4 where UCode = '" + SqlText(filterByUser) + "')" : "") +
                " order by WhCode");
        }

        #endregion 仓库 ck_Whouse

        public bool IsWholeMaterial(string invCode)
        {
            // True when the item code has at least one row in Inv_makebill.
            return Convert.ToInt32(ExecuteScalar("select count(1) from Inv_makebill where cinvcode = '" + SqlText(invCode) + "'")) > 0;
        }

        /// <summary>
        /// Finds the image id stored in cCodeImg for the item, then reads the image bytes in
        /// foodimage from m_inventoryimage under that id.
        /// </summary>
        public byte[] GetInventoryImage(string inventoryCode)
        {
            string invImageId;

            invImageId = Convert.ToString(ExecuteScalar("select cCodeImg from Inv_InvStandard" + GetWithNoLockInSqlString + " where cInvCode = '" + SqlText(inventoryCode) + "'"));
            // No image id means no image, so the second query is skipped and null is returned.
            if (StringHelper.GetValueLength(invImageId) <= 0)
                return null;

            object resTuple = ExecuteScalar("select foodimage from m_inventoryimage" + GetWithNoLockInSqlString + " where foodid = '" + SqlText(invImageId) + "'");
            // A missing row and a database null both give null, so only real bytes reach the cast.
            if (resTuple == null || resTuple == DBNull.Value)
                return null;
            return (byte[])resTuple;
        }

        public bool CheckInventoryHadImage(string inventoryCode)
        {
            // Makes the same id lookup as GetInventoryImage but does not read the bytes. An item
            // with an id counts as having an image even if no m_inventoryimage row exists.
            return StringHelper.GetValueLength(Convert.ToString(ExecuteScalar("select cCodeImg from Inv_InvStandard" + GetWithNoLockInSqlString + " where cInvCode = '" + SqlText(inventoryCode) + "'"))) > 0;
        }

        public string GetDefaultMultiCode()
        {
            // The cached text is returned once it has been built on this instance. An empty string
            // is also non-null, so when no default exists the query is not repeated.
            if (_defaultMultiCode != null)
            {
                return _defaultMultiCode;
            }
            using (IDataReader reader = this.ExecuteReader("select MultiCode from Inv_MultiCodeDef where ISDefault=1"))
            {
                StringBuilder str = new StringBuilder();
                // Joins every default MultiCode with commas and no spaces: rows "A" and "B" give
                // "A,B", and a single row gives just that code.
                while (reader.Read())
                {
                    if (str.Length > 0)
                    {
                        str.Append(",");
                    }
                    str.Append(reader.GetString(0));
                }
                _defaultMultiCode = str.ToString();
                return _defaultMultiCode;
            }
        }
        public string GetMultiList(string multicode)
        {
            // Passes the code to the database function dbo.MultiCodeList and returns its scalar
            // result as a string, which is empty when the result is null.
            return Convert.ToString(ExecuteScalar("select dbo.MultiCodeList('" + SqlText(multicode) + "')"));
        }
    }
}
