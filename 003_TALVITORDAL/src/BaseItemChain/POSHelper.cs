/*
 * Supplies the cash register system with its shift times, function table, shop roles, routes,
 * route shops, delivery days and foreign currencies, running SQL through the BaseData helpers.
 * BuildPOSWorkTime writes row by row inside one transaction that it opens, commits or rolls back
 * itself. UpdatePOSFunctions saves a whole edited table. The other methods return DataTables, and
 * routeCode is the only caller text that gets quote-escaped into SQL.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using TALVITOR.Entity;
using TALVITOR.DBUtility;

namespace TALVITOR.DAL.BaseItemChain
{
    /// <summary>
    /// 提供收银机系统所需的一些功能数据方法
    /// </summary>
    public class POSHelper : BaseData
    {
        #region Private Methods

        private void _Init()
        {
        }

        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// 生成收银机交班时间
        /// </summary>
        /// <param name="startdate">起始时间</param>
        /// <param name="enddate">结束时间</param>
        /// <param name="period">交班时间 单位:小时</param>
        public void BuildPOSWorkTime(DateTime startdate, DateTime enddate, int period)
        {
            int day = 1;
            DateTime end = new DateTime();
            BeginTran();
            try
            {
                // 先清空所有交班时间
                ExecuteNonQuery("Delete from PosWorkTime");

                // Cuts the range into slices of period hours; e.g. 08:00 to 20:00 with period 8
                // gives WorkCode 1 from 08:00 to 16:00 and WorkCode 2 from 16:00 to 20:00, the
                // last slice clipped to enddate.
                while (startdate < enddate)
                {
                    end = startdate.AddHours(period);
                    if (end.CompareTo(enddate) > 0)
                    {
                        end = enddate;
                    }
                    // Only the time of day is stored, so the date part of both bounds is dropped
                    // and a slice crossing midnight gets a stop time earlier than its start time.
                    ExecuteNonQuery(
                        "Insert into PosWorkTime ( WorkCode,startTime,stopTime) values ('"
                        + day + "','" + startdate.ToString("HH:mm:ss") + "','" + end.ToString("HH:mm:ss") + "')");
                    day++;
                    startdate = end;
                }
                CommitTran();
            }
            catch
            {
                // Rolling back also undoes the delete above, so a failure leaves the old shift
                // times in place before the exception is rethrown.
                RollbackTran();
                throw;
            }
        }

        /// <summary>
        /// 加载收银机功能表
        /// </summary>
        /// <returns></returns>
        public DataTable LoadPosFunctions()
        {
            return ExecuteTable("Select * from POSFunctions");
        }

        /// <summary>
        /// 更新收银机功能表
        /// </summary>
        /// <param name="tblFunctions"></param>
        public void UpdatePOSFunctions(DataTable tblFunctions)
        {
            UpdateDataTableNoDataAdpater(tblFunctions, "POSFunctions");
        }

        /// <summary>
        /// 加载商场角色列表
        /// </summary>
        /// <param name="includeAdmin">是否包括管理员角色</param>
        /// <returns></returns>
        public DataTable LoadShopRole(bool includeAdmin)
        {
            // The ship shop columns are added only when includeAdmin is false; either way only
            // roles with isactive '1' are returned.
            string sql = "select shoproleid,shoprolename,maxbuildshoplevel"
                + (includeAdmin ? "" : ",shipshopname,shipshopcode,shipshopid")
                + " from shoprole where isactive='1'";

            return ExecuteTable(sql);
        }

        /// <summary>
        /// 加载线路列表
        /// </summary>
        /// <returns></returns>
        public DataTable LoadRouteList()
        {
            return ExecuteTable("Select * from Route order by Routeno");
        }

        /// <summary>
        /// 加载线路列表中的门店，依据线路编号 routeCode,为空加载所有门店
        /// </summary>
        /// <param name="routeCode"></param>
        /// <returns></returns>
        public DataTable LoadShopListOfRoute(string routeCode)
        {
            // routeCode must not be null since its Length is read; an empty code returns every
            // active shop ordered by shop code, while a non-empty code joins the shop-route table
            // and keeps active shops with that route code.
            return ExecuteTable("Select r." + BaseShopInfo.colShopId + " from " + BaseShopInfo.tableShopInfo + " r"
                + (routeCode.Length > 0 ? "," + BaseShopInfo.tableRShopRoute + " sr where r.routeCode='" + EscapeSqlText(routeCode) + "' and r." + BaseShopInfo.colShopId + "=sr." + BaseShopInfo.colShopId : "")
                + (routeCode.Length > 0 ? " and " : " where ") + BaseShopInfo.colIsActive + "='" + CLDBConstant.ActiveFlag.Yes + "' order by " + BaseShopInfo.colShopCode);
        }

        /// <summary>
        /// 加载门店的送货配送日期
        /// </summary>
        /// <returns></returns>
        public DataTable LoadShopDeliverySchedule()
        {
            // Lists only active schedules of shops whose shiprouteid is found in the Route table.
            return ExecuteTable("select ds.ScheduleDay,s.ShopName from DeliverySchedule ds,ShopInfo s"
                + " where ds.ShopId=s.ShopId and ds.IsActive='" + CLDBConstant.ActiveFlag.Yes + "' and s.shiprouteid in (select routeid from route)");
        }

        public DataTable LoadForeignCurrency()
        {
            return ExecuteTable("select * from FOREIGNCURRENCY where isactive='"
                + CLDBConstant.ActiveFlag.Yes + "' order by ForeignCurNo");
        }

        #endregion
    }
}
