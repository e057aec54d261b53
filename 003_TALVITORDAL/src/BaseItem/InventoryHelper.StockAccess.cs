/*
 * Works out an item's available stock as row counts rather than summed quantities. It counts
 * checked-out StockInv rows for the item, then subtracts counts of occupying, uncrossed order
 * details. Depending on calcPreNum and app settings, it also subtracts a net count of unsplit
 * dispatch details. Every query is built in one reused StringBuilder, cleared before each use.
 * Each query shares the same optional filters: warehouse code, the free-attribute fragment wl and
 * the dispatch-warehouse list. When OnlyReturnNewInv is set, the item's InvManageCode row first
 * supplies an extra date window, and only the first stock count uses it.
 */
using System;
using System.Data;
using System.Text;
using TALVITOR.Utility;
using TALVITOR.DBUtility;
using TALVITOR.Entity;
using System.Data.Common;

namespace TALVITOR.DAL.BaseItem
{
    /// <summary>
    /// 库存操作帮助类
    /// <para>调用该类的代码，需要自己维护好事务提交和回滚和关闭连接</para>
    /// </summary>
    public partial class InventoryHelper : BaseData
    {

        #region Access数据库，访问库存的方法

        /// <summary>
        /// 获得物料的实际库存
        /// </summary>
        /// <param name="whCode">仓库编码</param>
        /// <param name="stInv">物料信息</param>
        /// <param name="number">发货仓库为null：实际库存的发货仓库字段为空,不为null：发货仓库白名单字段，多个仓库编码以;分割</param>
        /// <param name="date">当前订单的预计出货日期yyyy-MM-dd</param>
        /// <returns>实际库存</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private decimal GetInventoryStock_Access(string whCode, InventoryInfo stInv, object number, long curOrderID, string date, bool calcPreNum, bool OnlyReturnNewInv)
        {
            // Only the OnlyReturnNewInv branch opens this reader, and that branch's finally block
            // closes it.
            DbDataReader rd = null;
            // Holds the date-window fragment appended only to the first StockInv count; it stays
            // empty unless the InvManageCode check below keeps OnlyReturnNewInv true.
            string o = string.Empty;
            StringBuilder sb = null;
            string sn = "";

            // rvalue starts as the StockInv count and each reservation count is subtracted from
            // it, so the returned value can go below zero.
            decimal rvalue = 0, rNoCheckValue = 0, rd1checkValue = 0;
            int d1 = 0;
            // Collects dispatch-detail counts net of the counts outside the dispatch-warehouse
            // list; it is subtracted from rvalue only when the net is positive.
            decimal rReducedStockedNum = 0;
            string wl = string.Empty;
            string d1Date = string.Empty;

            if (OnlyReturnNewInv)
            {
                // Reads the item's InvManageCode row, whose first and second columns pick the date
                // function and supply its numeric argument.
                rd = this.ExecuteReader(" select a.StoreMonFieldName,a.OccupyRuleA  from InvManageCode a  where   a.InvCode='" + EscapeSqlLiteral(stInv.InvCode) + "' " + GetBooleanValueInSql(true));
                try
                {
                    // If there is no row, the first column is null or the second column is zero,
                    // the date window is dropped; the || short-circuits, so the columns are not
                    // read when Read returns false.
                    if (!rd.Read() || rd[0] == DBNull.Value || Convert.ToInt32(rd[1]) == 0)
                    {
                        OnlyReturnNewInv = false;
                    }
                    if (OnlyReturnNewInv)
                    {
                        // The default query reads column sqlName; the SqlServer2000 and Oracle
                        // branches both switch to column sqlNameForDataBaseType instead.
                        string combineDateStr = "select a.sqlName from systems_db_function_list a where a.belongStringFieldName='DateStrPlusInt' ";
                        if (Convert.ToString(rd[0]) == "SqlServer2000")
                        {
                            combineDateStr = " select a.sqlNameForDataBaseType from systems_db_function_list a where a.belongStringFieldName='DateStrPlusInt' ";
                        }
                        else if (Convert.ToString(rd[1]) == "Oracle")
                        {
                            combineDateStr = " select a.sqlNameForDataBaseType from systems_db_function_list a where a.belongStringFieldName='DateStrPlusInt' ";
                        }
                        // The chosen query text is placed in parentheses before an argument list
                        // built from the second column and the literal 3, e.g. a value of 7 gives
                        // "('7',3)"; OrderDateDS must also not exceed the server time expression.
                        o = string.Concat(new string[] { " and a.OrderDateDS<=(", combineDateStr, " ('", rd.GetInt32(1).ToString(), "',3)) and a.OrderDateDS<=", ServerTimeFunctionName });
                    }
                }
                catch
                {
                    // Rethrows unchanged; the try exists so the finally closes the reader on both
                    // success and failure.
                    throw;
                }
                finally
                {
                    this.DoCloseDataReader(rd);
                }
            }

            // Extra filter fragment derived from the item's free attributes, appended to every
            // later query when non-empty.
            wl = CreateInvFreeSql(stInv, CreateStockInvFreeSql());

            sb = new StringBuilder();
            // Convert.ToString turns both null and DBNull into an empty string, so sn is empty
            // whenever number carries no value.
            sn = Convert.ToString(number);
            // The whitelist holds one or more warehouse codes separated by ';', compared as a list.
            string snList = "'" + EscapeSqlLiteral(sn).Replace(";", "','") + "'";

            #region StockInv

            // The customer and ProfessionalGroup joins are added only when both a warehouse and a
            // dispatch list are given; the inner join leaves out stock rows whose CustmCode has no
            // customer match.
            if (whCode.Length > 0 && sn.Length > 0)
            {
                sb.Append(@"select Count(1) from StockInv a Inner join customer b on(a.CustmCode=b.CustomerCode)
                                        Left join ProfessionalGroup c on(c.GroupCode=b.GroupCode) ");
            }
            else
            {
                sb.Append(" select Count(1) from StockInv a ");
            }
            sb.Append(" where a.outCheckState=1 and a.InvCode='" + EscapeSqlLiteral(stInv.InvCode) + "' ");
            if (whCode.Length > 0)
            {
                sb.Append(" and a.WarehouseCode ='" + EscapeSqlLiteral(whCode) + "' ");
            }
            if (wl.Length > 0)
            {
                sb.Append(wl);
            }
            if (o.Length > 0)
            {
                sb.Append(o);
            }
            // The dispatch-warehouse list filters only when number is neither null nor DBNull;
            // otherwise rows from any dispatch warehouse are counted.
            if (number != null && number != DBNull.Value)
            {
                sb.Append(" and a.SendWarehouseCode in (" + snList + ") ");
            }
            // Starting value: the number of matching stock rows, e.g. 10.
            rvalue = JudgeHasNum(ExecuteScalar(sb.ToString()));

            #endregion

            #region CustOrderDetail未跳转的预占

            // Occupying, uncrossed order details dated on or after the given date are subtracted,
            // e.g. 10 stock rows and 3 such details leave 7; an empty date skips this step.
            if (date.Length > 0)
            {
                sb.Clear();
                sb.Append(@" select Count(1) from CustOrderDetail a Inner join customer b on(a.CustomerCode=b.CustomerCode)
                                        Left join ProfessionalGroup c on(c.GroupCode=b.GroupCode) where a.IsCrossed=0 and a.isOccupy =1 ");
                sb.Append(" and a.OrderDate >='" + EscapeSqlLiteral(date) + "' ");
                sb.Append(" and a.InvCode='" + EscapeSqlLiteral(stInv.InvCode) + "' " + GetBooleanValueInSql(true));
                if (whCode.Length > 0)
                {
                    sb.Append(" and a.WarehouseCode ='" + EscapeSqlLiteral(whCode) + "' ");
                }
                if (wl.Length > 0)
                {
                    sb.Append(wl);
                }
                if (number != null && number != DBNull.Value)
                {
                    sb.Append(" and a.SendWarehouseCode in (" + snList + ") ");
                }
                rNoCheckValue = JudgeHasNum(ExecuteScalar(sb.ToString()));
                if (rNoCheckValue > 0)
                {
                    rvalue -= rNoCheckValue;
                }
            }

            // Occupying details of every other order are subtracted; excluding the current order
            // keeps its own occupancy from reducing the stock it is checked against.
            if (curOrderID > 0)
            {
                sb.Clear();
                sb.Append(@" select Count(1) from CustOrderDetail a Inner join customer b on(a.CustomerCode=b.CustomerCode)
                                        Left join ProfessionalGroup c on(c.GroupCode=b.GroupCode) where a.IsCrossed=0 and a.isOccupy =1 ");
                sb.Append(" and a.OrderID<>" + curOrderID.ToString());
                sb.Append(" and a.InvCode='" + EscapeSqlLiteral(stInv.InvCode) + "' " + GetBooleanValueInSql(true));
                if (whCode.Length > 0)
                {
                    sb.Append(" and a.WarehouseCode ='" + EscapeSqlLiteral(whCode) + "' ");
                }
                if (wl.Length > 0)
                {
                    sb.Append(wl);
                }
                if (number != null && number != DBNull.Value)
                {
                    sb.Append(" and a.SendWarehouseCode in (" + snList + ") ");
                }
                rd1checkValue = JudgeHasNum(ExecuteScalar(sb.ToString()));
                if (rd1checkValue > 0)
                {
                    rvalue -= rd1checkValue;
                }
            }

            #endregion

            // With calcPreNum false, the result covers stock and reservations only, and the
            // dispatch-detail settings below are never read.
            if (!calcPreNum)
            {
                return rvalue;
            }

            #region D1

            //D1天扣减的库存
            d1 = PubConstant.GetAppSettingInteger("实际库存取D1出库订单数量天数");
            // The cutoff is d1 days before the given date at midnight, e.g. d1 = 3 gives three
            // days earlier at 00:00:00; Convert.ToDateTime throws if date cannot be parsed.
            if (d1 > 0 && date.Length > 0)
            {
                DateTime adate = Convert.ToDateTime(date);
                DateTime datev = adate.AddDays(-d1);
                d1Date = datev.ToString("yyyy-MM-dd 00:00:00");
            }

            #endregion

            #region  未跳转且待发货

            if (PubConstant.GetAppSettingBoolean("实际库存扣减未跳转分发单"))
            {
                sb.Clear();
                // The left join with isnull(b.IsCrossed,0) = 0 also counts dispatch rows that have
                // no matching order detail, treating them as not crossed.
                sb.Append(@" select Count(1) from SendDetail a LEFT join CustOrderDetail b on(a.UnionOrderDetailCode=b.UnionOrderDetailCode)
                                        Inner join customer c on(a.CustomerCode=c.CustomerCode)
                                        Left join ProfessionalGroup d on(d.GroupCode=c.GroupCode) where isnull(b.IsCrossed,0)= 0 ");
                if (d1Date.Length > 0)
                {
                    sb.Append(" and a.OrderDate >='" + d1Date + "'");
                }
                else
                {
                    // With no cutoff, this placeholder condition keeps the query shape unchanged
                    // and adds no date limit.
                    sb.Append(" and 1=1 ");
                }
                sb.Append(" and a.InvCode='" + EscapeSqlLiteral(stInv.InvCode) + "' and a.SplitDate is null " + GetBooleanValueInSql(true));
                if (whCode.Length > 0)
                {
                    sb.Append(" and a.WarehouseCode ='" + EscapeSqlLiteral(whCode) + "' ");
                }
                if (wl.Length > 0)
                {
                    sb.Append(wl);
                }
                if (number != null && number != DBNull.Value)
                {
                    sb.Append(" and a.SendWarehouseCode in (" + snList + ") ");
                }
                // Counts unsplit dispatch rows for the item, adding them to the pending reduction.
                rReducedStockedNum += JudgeHasNum(ExecuteScalar(sb.ToString()));
            }

            // Independent second setting: counts unsplit dispatch rows with IsNeedCheck = 0,
            // adding them to the same reduction.
            if (PubConstant.GetAppSettingBoolean("未跳转分发单的未校验的"))
            {
                sb.Clear();
                sb.Append(@" select Count(1) from SendDetail a LEFT join CustOrderDetail b on(a.UnionOrderDetailCode=b.UnionOrderDetailCode)
                                        Inner join customer c on(a.CustomerCode=c.CustomerCode)
                                        Left join ProfessionalGroup d on(d.GroupCode=c.GroupCode) where isnull(b.IsCrossed,0)= 0 ");
                if (d1Date.Length > 0)
                {
                    sb.Append(" and a.OrderDate >='" + d1Date + "'");
                }
                else
                {
                    sb.Append(" and 1=1 ");
                }
                sb.Append(" and a.InvCode='" + EscapeSqlLiteral(stInv.InvCode) + "' and a.IsNeedCheck=0 and a.SplitDate is null ");
                if (whCode.Length > 0)
                {
                    sb.Append(" and a.WarehouseCode ='" + EscapeSqlLiteral(whCode) + "' ");
                }
                if (curOrderID > 0)
                {
                    // isnull(b.OrderID,0) keeps rows without a linked detail, while rows of the
                    // current order are left out.
                    sb.Append(" and isnull(b.OrderID,0)<>" + curOrderID.ToString());
                }
                if (wl.Length > 0)
                {
                    sb.Append(wl);
                }
                if (number != null && number != DBNull.Value)
                {
                    sb.Append(" and a.SendWarehouseCode in (" + snList + ") ");
                }
                rReducedStockedNum += JudgeHasNum(ExecuteScalar(sb.ToString()));
            }

            #endregion

            #region 发货仓库白名单以外的数量

            // Runs only when a dispatch list is given and there is something to reduce; it takes
            // back counts that lie outside the listed dispatch warehouses.
            if (rReducedStockedNum > 0 && number != null && number != DBNull.Value)
            {
                sb.Clear();
                sb.Append(" select Count(1) from StockInv a ");
                sb.Append(" where a.outCheckState=1 and a.InvCode='" + EscapeSqlLiteral(stInv.InvCode) + "' ");
                if (whCode.Length > 0)
                {
                    sb.Append(" and a.WarehouseCode ='" + EscapeSqlLiteral(whCode) + "' ");
                }
                if (wl.Length > 0)
                {
                    sb.Append(wl);
                }
                // Note the inverted comparison: these are rows whose dispatch warehouse is outside
                // the given ones.
                sb.Append(" and a.SendWarehouseCode not in (" + snList + ") ");
                // Stock rows dispatched from other warehouses are subtracted from the reduction,
                // not from rvalue.
                rReducedStockedNum -= JudgeHasNum(ExecuteScalar(sb.ToString()));

                // Same reservation query as above for the date, but restricted to dispatch
                // warehouses outside the list.
                if (date.Length > 0)
                {
                    sb.Clear();
                    sb.Append(@" select Count(1) from CustOrderDetail a Inner join customer b on(a.CustomerCode=b.CustomerCode)
                                        Left join ProfessionalGroup c on(c.GroupCode=b.GroupCode) where a.IsCrossed=0 and a.isOccupy =1 ");
                    sb.Append(" and a.OrderDate >='" + EscapeSqlLiteral(date) + "' ");
                    sb.Append(" and a.InvCode='" + EscapeSqlLiteral(stInv.InvCode) + "' " + GetBooleanValueInSql(true));
                    if (whCode.Length > 0)
                    {
                        sb.Append(" and a.WarehouseCode ='" + EscapeSqlLiteral(whCode) + "' ");
                    }
                    if (wl.Length > 0)
                    {
                        sb.Append(wl);
                    }
                    sb.Append(" and a.SendWarehouseCode not in (" + snList + ") ");
                    rReducedStockedNum -= JudgeHasNum(ExecuteScalar(sb.ToString()));
                }

                // Same other-order reservation query as above, but limited to dispatch warehouses
                // outside the list.
                if (curOrderID > 0)
                {
                    sb.Clear();
                    sb.Append(@" select Count(1) from CustOrderDetail a Inner join customer b on(a.CustomerCode=b.CustomerCode)
                                        Left join ProfessionalGroup c on(c.GroupCode=b.GroupCode) where a.IsCrossed=0 and a.isOccupy =1 ");
                    sb.Append(" and a.OrderID <> " + curOrderID.ToString());
                    sb.Append(" and a.InvCode='" + EscapeSqlLiteral(stInv.InvCode) + "' " + GetBooleanValueInSql(true));
                    if (whCode.Length > 0)
                    {
                        sb.Append(" and a.WarehouseCode ='" + EscapeSqlLiteral(whCode) + "' ");
                    }
                    if (wl.Length > 0)
                    {
                        sb.Append(wl);
                    }
                    sb.Append(" and a.SendWarehouseCode not in (" + snList + ") ");
                    rReducedStockedNum -= JudgeHasNum(ExecuteScalar(sb.ToString()));
                }
            }

            #endregion

            // Only a positive net reduction is applied, e.g. 5 dispatch rows minus 2 outside the
            // list subtracts 3, while 5 minus 6 subtracts nothing.
            if (rReducedStockedNum > 0)
            {
                rvalue -= rReducedStockedNum;
            }
            // Result of stock count minus reservations minus any positive dispatch reduction; it
            // may be negative.
            return rvalue;
        }

        #endregion
    }
}
