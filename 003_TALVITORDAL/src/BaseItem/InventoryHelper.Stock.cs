/*
 * Reads the current stock of one item in one warehouse and returns it as a decimal. For the Access
 * provider the work is handed to GetInventoryStock_Access; otherwise the stored procedure
 * CL_GetInventoryStock runs and its @invtotal output parameter is returned. The overloads that
 * take an InventoryInfo also send a condition built from the item's free fields and the
 * onlyReturnNewInv flag. The overloads that take an item code send neither. Overloads without
 * curOrderID forward 0 for it.
 */
using System;
using System.Data;
using System.Data.Common;

using TALVITOR.Entity;

using TALVITOR.Utility.Config;
using TALVITOR.DBUtility.CommonDB;
using TALVITOR.DBUtility;

using System.Data.SqlClient;
using System.Runtime.CompilerServices;

using TALVITOR.Utility;

namespace TALVITOR.DAL.BaseItem
{
    public partial class InventoryHelper:BaseData
    {
        #region 标准版取库存
        /// <summary>
        /// 取指定仓库的仓库物品当前库存
        /// </summary>
        /// <param name="whCode">仓库编码</param>
        /// <param name="stInv">仓库物品</param>
        /// <param name="number">批号</param>
        /// <param name="date">日期</param>
        /// <param name="calcPreNum">是否需要计算预扣、预占库存数量</param>
        /// <param name="onlyReturnNewInv">【说明:涉及单据库存查询是否需要升级由该参数控制  true=只返回新版返回值 false=当新版没取到值时,返回单据的字段值（临时过度用于单据打开时,单据的分仓明细库存为空时,按单据明细字段取一次库存）】</param>
        /// <returns></returns>
        public Decimal GetInventoryStock(string whCode, InventoryInfo stInv, object number, string date, bool calcPreNum, bool onlyReturnNewInv)
        {
            // Forwards with curOrderID set to 0, so no current document ID is supplied for
            // exclusion.
            return GetInventoryStock(whCode, stInv, number, 0, date, calcPreNum, onlyReturnNewInv);
        }

        /// <summary>
        /// 取指定仓库的仓库物品当前库存
        /// </summary>
        /// <param name="whCode">仓库编码</param>
        /// <param name="stInv">仓库物品</param>
        /// <param name="number">批号</param>
        /// <param name="date">日期</param>
        /// <param name="calcPreNum">是否需要计算预扣、预占库存数量</param>
        /// <param name="curOrderID">当前单据的主键ID(除提单据的占用量数、根据根据单据ID来排除该单据的预扣存量)</param>
        /// <param name="OnlyReturnNewInv">【说明:涉及单据库存查询是否需要升级由该参数控制  true=只返回新版返回值 false=当新版没取到值时,返回单据的字段值（临时过度用于单据打开时,单据的分仓明细库存为空时,按单据明细字段取一次库存）】</param>
        /// <returns></returns>
        public Decimal GetInventoryStock(string whCode, InventoryInfo stInv, object number, long curOrderID, string date, bool calcPreNum, bool OnlyReturnNewInv)
        {
            string freeCon;
            // A null or empty item code returns 0 before any database access; a null stInv itself
            // would throw here.
            if (string.IsNullOrEmpty(stInv.InvCode))
            {
                return 0m;
            }
            
            // The Access check comes before any SQL Server parameters are built, so Access never
            // reaches the stored procedure call below.
            if (_conn.DBProvider == DBProviderEnum.Access)
            {
                return this.GetInventoryStock_Access(whCode, stInv, number, curOrderID, date, calcPreNum, OnlyReturnNewInv);
            }

            // Builds the free-field condition text from stInv; it is sent as @freecon, declared as
            // NVarChar of size 600.
            freeCon = this.CreateInvFreeSql(stInv, CreateStockInvFreeSql());
            
            try
            {
                SqlParameter[] p = new SqlParameter[9];
                p[0] = new SqlParameter("@whcode", SqlDbType.NVarChar, 12);
                p[1] = new SqlParameter("@invcode", SqlDbType.NVarChar, 20);
                p[2] = new SqlParameter("@freecon", SqlDbType.NVarChar, 600);
                p[3] = new SqlParameter("@number", SqlDbType.NVarChar, 20);
                p[4] = new SqlParameter("@curOrderID", SqlDbType.BigInt, 20);
                p[5] = new SqlParameter("@date", SqlDbType.NVarChar, 20);
                p[6] = new SqlParameter("@calcPreNum", SqlDbType.Bit);
                p[7] = new SqlParameter("@onlyReturnNewInv", SqlDbType.Bit);
                p[8] = new SqlParameter("@invtotal", SqlDbType.Decimal, 18);

                p[0].Value = whCode;
                p[1].Value = stInv.InvCode;
                p[2].Value = freeCon;
                // A null batch number is sent as DBNull.Value so the procedure receives SQL NULL
                // rather than an unset parameter.
                p[3].Value = number == null ? DBNull.Value : number;
                p[4].Value = curOrderID;
                p[5].Value = date;
                p[6].Value = calcPreNum;
                p[7].Value = OnlyReturnNewInv;
                // @invtotal is the only output; its scale of 6 lets the returned stock carry six
                // decimal places.
                p[8].Direction = ParameterDirection.Output;
                p[8].Scale = 6;

                this.ExecuteNonQuery("CL_GetInventoryStock", p);

                // The cast expects the procedure to have set @invtotal; a DBNull there would make
                // the cast throw InvalidCastException.
                return (decimal)p[8].Value;
            }
            catch
            {
               // A bare rethrow passes any database error to the caller with its original stack
               // trace.
               throw;
            }
        }

        /// <summary>
        /// 取指定仓库的仓库物品当前库存
        /// </summary>
        /// <param name="whCode">仓库编码</param>
        /// <param name="invCode">仓库物品编码</param>
        /// <param name="number">批号</param>
        /// <param name="date">日期</param>
        /// <param name="calcPreNum">是否需要计算预扣、预占库存数量</param>
        /// <returns></returns>
        public Decimal GetInventoryStock(string whCode, string invCode, object number, string date, bool calcPreNum)
        {
            // Same as the InventoryInfo overload: curOrderID defaults to 0.
            return this.GetInventoryStock(whCode, invCode, number, 0, date, calcPreNum);
        }

        /// <summary>
        /// 取指定仓库的仓库物品当前库存
        /// </summary>
        /// <param name="whCode">仓库编码</param>
        /// <param name="invCode">仓库物品编码</param>
        /// <param name="number">批号</param>
        /// <param name="date">日期</param>
        /// <param name="calcPreNum">是否需要计算预扣、预占库存数量</param>
        /// <param name="curOrderID">当前单据的主键ID(除提单据的占用量数、根据根据单据ID来排除该单据的预扣存量)</param>
        /// <returns></returns>
        public Decimal GetInventoryStock(string whCode, string invCode, object number, long curOrderID, string date, bool calcPreNum)
        {
            // A minimal InventoryInfo carrying only the code is built here because the Access path
            // needs one; other item fields stay at their defaults.
            InventoryInfo stInv = new InventoryInfo();
            stInv.InvCode = invCode;

            if (string.IsNullOrEmpty(invCode))
            {
                return 0m;
            }

            if (_conn.DBProvider == DBProviderEnum.Access)
            {
                // Passes false for onlyReturnNewInv, since this overload has no such argument.
                return this.GetInventoryStock_Access(whCode, stInv, number, curOrderID, date, calcPreNum, false);
            }

            try
            {
                // Seven parameters are sent to the same procedure name, leaving out @freecon and
                // @onlyReturnNewInv.
                SqlParameter[] p = new SqlParameter[7];
                p[0] = new SqlParameter("@whcode", SqlDbType.NVarChar, 12);
                p[1] = new SqlParameter("@invcode", SqlDbType.NVarChar, 20);
                p[2] = new SqlParameter("@number", SqlDbType.NVarChar, 20);
                p[3] = new SqlParameter("@curOrderID", SqlDbType.BigInt, 20);
                p[4] = new SqlParameter("@date", SqlDbType.NVarChar, 20);
                p[5] = new SqlParameter("@calcPreNum", SqlDbType.Bit);
                p[6] = new SqlParameter("@invtotal", SqlDbType.Decimal, 18);

                p[0].Value = whCode;
                p[1].Value = invCode;
                p[2].Value = number == null ? DBNull.Value : number;
                p[3].Value = curOrderID;
                p[4].Value = date;
                p[5].Value = calcPreNum;
                p[6].Direction = ParameterDirection.Output;
                p[6].Scale = 6;

                this.ExecuteNonQuery("CL_GetInventoryStock", p);
                // Reads the output at index 6, since the parameter array here is shorter than in
                // the InventoryInfo overload; a DBNull value would throw on the cast.
                return (decimal)p[6].Value;
            }
            catch
            {
                throw;
            }
        }

        #endregion
    }
}
