/*
 * Computes an item's inventory cost through the stored procedure CalInvCost, and reads single
 * price columns from the inventory table. Both GetInventoryCost overloads build a comma-separated
 * list of free-item column names from LoadInventoryFreeItems on first use and store it in the
 * shared PubConstant.AppSettingCache under "InvCostSql". Later calls, from either overload, read
 * that list back through GetAppSetting. CreateInvFreeSql turns the list into the @sql argument,
 * and the procedure's @Cost output is written into stInv.Cost. The three price getters each run a
 * scalar query by invcode, restricted to rows where INVTAG<>2.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using TALVITOR.DBUtility;
using TALVITOR.Entity;
using TALVITOR.Utility;
// **********************************************
// 表名：Inventory
// 说明：库存主信息表
// **********************************************
namespace TALVITOR.DAL.BaseItem
{
    public partial class InventoryHelper : BaseData
    {
       
        /// <summary>
        /// Takes stInv by ref and writes only its Cost. If InvCode is null or empty, the method
        /// returns before any query and leaves Cost unchanged.
        /// </summary>
        public   void GetInventoryCost(ref  InventoryInfo stInv,string  whcode,int rdflag, string cdate)
        {
            string EXwhere = string.Empty;

            DataTable  DtblInvLimit = default(DataTable);

            bool Foreach_Flag = false;
            string sSQL = null;

            // 预加载SQLServer 存储过程
            SqlParameter[] paras = new SqlParameter[7];

            if (string.IsNullOrEmpty(stInv.InvCode))
            {
                return;
            }

            // The key is set even when LoadInventoryFreeItems returns no rows. It then holds an
            // empty string, so later calls take the cached branch and do not reload.
            if (!PubConstant.AppSettingCache.ContainsKey("InvCostSql"))
            {
                // 加载存货过滤项
                DtblInvLimit = LoadInventoryFreeItems();
                Foreach_Flag = true;
                // 计算EXwhere 的查询范围
                foreach (DataRow DtrEach in DtblInvLimit.Rows)
                {
                    // Foreach_Flag is true only before the first row, so no comma comes before the
                    // first name. For example, rows A, B and C give "A,B,C".
                    if (!Foreach_Flag)
                    {
                        EXwhere = EXwhere + ",";
                    }
                    else
                    {
                        Foreach_Flag = false;
                    }
                    EXwhere = EXwhere + DtrEach["FreeColName"].ToString();
                }
                // Both overloads write and read this one key, so whichever runs first fills it for
                // the other.
                PubConstant.AppSettingCache["InvCostSql"] = EXwhere;
            }
            else
            {
                // 使用缓存
                EXwhere = PubConstant.GetAppSetting("InvCostSql");
            }

            // The column list is combined with stInv's values here, and the result is passed to
            // the procedure as @sql.
            sSQL = CreateInvFreeSql(stInv, EXwhere);

            paras[0] = new SqlParameter("@InvCode", SqlDbType.NVarChar, 30);
            paras[1] = new SqlParameter("@whcode", SqlDbType.NVarChar, 20);
            paras[2] = new SqlParameter("@sql", SqlDbType.NVarChar, 600);
            paras[3] = new SqlParameter("@cdate", SqlDbType.NVarChar, 10);
            paras[4] = new SqlParameter("@rdflag", SqlDbType.Int);
            paras[5] = new SqlParameter("@Cost", SqlDbType.Decimal, 18);
            paras[6] = new SqlParameter("@exp", SqlDbType.NVarChar, 200);

            paras[0].Value = stInv.InvCode;
            paras[1].Value = whcode;

            paras[2].Value = sSQL;
            paras[3].Value = cdate;

            paras[4].Value = rdflag;


            // @Cost and @exp come back from CalInvCost. This method never reads @exp.
            paras[5].Direction = ParameterDirection.Output;
            paras[6].Direction = ParameterDirection.Output;
            // Gives the returned @Cost six decimal places.
            paras[5].Scale = 6;

            ExecuteNonQuery("CalInvCost", paras);
            // Index 5 is @Cost in this overload. The other overload shifts it to index 6.
            stInv.Cost = TypeConvert.ToDecimal(paras[5].Value);
        }
        public void GetInventoryCost(ref InventoryInfo stInv, string whcode, int rdflag, int sourceId, string cdate)
        {
            string EXwhere = string.Empty;
            DataTable DtblInvLimit = default(DataTable);
            bool Foreach_Flag = false;
            string sSQL = null;
            SqlParameter[] paras = new SqlParameter[8];

            if (string.IsNullOrEmpty(stInv.InvCode))
            {
                return;
            }

            #region 拼接 剔除 库存
            if (!PubConstant.AppSettingCache.ContainsKey("InvCostSql"))
            {
                // 加载存货过滤项
                DtblInvLimit = LoadInventoryFreeItems();
                Foreach_Flag = true;

                #region
                // 计算EXwhere 的查询范围
                foreach (DataRow DtrEach in DtblInvLimit.Rows)
                {
                    if (!Foreach_Flag)
                    {
                        EXwhere = EXwhere + ",";
                    }
                    else
                    {
                        Foreach_Flag = false;
                    }
                    EXwhere = EXwhere + DtrEach["FreeColName"].ToString();
                }
                PubConstant.AppSettingCache["InvCostSql"] = EXwhere;
                #endregion
            }
            else
            {
                // 使用缓存
                EXwhere = PubConstant.GetAppSetting("InvCostSql");
            }
            #endregion
            sSQL = CreateInvFreeSql(stInv, EXwhere);

            paras[0] = new SqlParameter("@InvCode", SqlDbType.NVarChar, 30);
            paras[1] = new SqlParameter("@whcode", SqlDbType.NVarChar, 20);
            paras[2] = new SqlParameter("@sql", SqlDbType.NVarChar, 600);
            paras[3] = new SqlParameter("@cdate", SqlDbType.NVarChar, 10);
            paras[4] = new SqlParameter("@rdflag", SqlDbType.Int);
            paras[5] = new SqlParameter("@sourceId", SqlDbType.BigInt);
            paras[6] = new SqlParameter("@Cost", SqlDbType.Decimal, 18);
            paras[7] = new SqlParameter("@exp", SqlDbType.NVarChar, 200);

            paras[0].Value = stInv.InvCode;
            paras[1].Value = whcode;
            paras[2].Value = sSQL;
            paras[3].Value = cdate;
            paras[4].Value = rdflag;
            paras[5].Value = sourceId;
            paras[6].Direction = ParameterDirection.Output;
            paras[7].Direction = ParameterDirection.Output;
            paras[6].Scale = 6;
            // Calls the same CalInvCost procedure as the first overload, so the procedure must
            // accept @sourceId along with the other parameters.
            ExecuteNonQuery("CalInvCost", paras);
            stInv.Cost = TypeConvert.ToDecimal(paras[6].Value);
        }
        /// <summary>
        /// 获得最新进价
        /// </summary>
        public   decimal GetTopPurchasePrice(string invCode)
        {
            // Null becomes an empty string and single quotes are doubled before the code is placed
            // in the literal. For example, O'B becomes 'O''B'. The result is INVPRICEZG for a row
            // whose INVTAG is not 2.
            return TypeConvert.ToDecimal(ExecuteScalar("select INVPRICEZG from inventory where INVTAG<>2 and invcode='" + (invCode ?? string.Empty).Replace("'", "''") + "'"));
        }

        /// <summary>
        /// 获得最低售价
        /// </summary>
        public   decimal GetLowSalePrice(string invCode)
        {
            // Uses the same lookup as GetTopPurchasePrice but reads INVHISTOPRICEMINI.
            return TypeConvert.ToDecimal(ExecuteScalar("select INVHISTOPRICEMINI from inventory where INVTAG<>2 and invcode='" + (invCode ?? string.Empty).Replace("'", "''") + "'"));
        }

        /// <summary>
        /// 获得最新价
        /// </summary>
        public   decimal GetNewPurchasePrice(string invCode)
        {
            // Uses the same lookup again but reads INVPRZCJ1.
            return TypeConvert.ToDecimal(ExecuteScalar("select INVPRZCJ1 from inventory where INVTAG<>2 and invcode='" + (invCode ?? string.Empty).Replace("'", "''") + "'"));
        }
      
    }
}
