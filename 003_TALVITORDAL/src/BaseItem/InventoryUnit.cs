/*
 * Reads and writes the measurement unit rows in ComputationUnit for each unit group;
 * ComputationGroup is the table given to the base class. The constructor builds a data adapter
 * over all ComputationUnit rows once. UpdateUnitList later writes an edited DataTable back through
 * that adapter. Loading and deleting select rows by group code, with single quotes doubled.
 */
using System;
using TALVITOR.Entity.BaseItem;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;

namespace TALVITOR.DAL.BaseItem
{
    /// <summary>
    /// 该类完成存货通用数据库操作
    /// 
    /// </summary>
    public class InventoryUnit : CommonBaseItem
    {
        /// <summary>
        /// Created in _Init during construction and reused by UpdateUnitList; that update depends
        /// on this adapter having been built.
        /// </summary>
        DbDataAdapter daUnit;


        /// <summary>
        /// 初始化数据集合
        /// </summary>
        /// <remarks>
        /// 说明： GetList方法无法判断返回集合是否为空。
        /// 对于返回集合为空的DataTable无法获取表结构
        /// </remarks>
        /// <summary>
        /// 构造函数(计量单位组表ComputationGroup)
        /// </summary>
        public InventoryUnit()
            : base("ComputationGroup")
        {
            _Init();
        }

        private void _Init()
        {
            // The null check means the adapter is built only once for each instance.
            if (daUnit == null)
            {
                daUnit = CreateDataAdapter("select * from ComputationUnit", string.Empty, true);
            }
        }

        /// <summary>
        /// 载入计量单位列表
        /// </summary>
        /// <param name="groupCode">计量单位组编码</param>
        public DataTable LoadUnitList(string groupCode)
        {
            // Units come back ordered by iGroupTypeNum, then by iChangRate within the same type
            // number.
            return ExecuteTable("select * from ComputationUnit where cGroupCode = '" + EscapeSqlText(groupCode) + "' order by iGroupTypeNum,iChangRate");
        }

        /// <summary>
        /// 根据计量单位组编码删除计量单位组中的数据
        /// </summary>
        public void DeleteUnitList(string groupCode)
        {
            // Removes every unit of the group in one statement; an unknown group code simply
            // deletes nothing.
            ExecuteNonQuery("delete from ComputationUnit where cGroupCode = '" + EscapeSqlText(groupCode) + "'");
        }

        /// <summary>
        /// 更新数据集合中的存货数据
        /// </summary>
        /// <param name="tblUnits">计量单位数据集</param>
        public void UpdateUnitList(DataTable tblUnits)
        {
            // The changes are written through the adapter built in the constructor, together with
            // the same select text that the adapter was built from.
            UpdateDataTable(daUnit, tblUnits, "select * from ComputationUnit");
        }

        private static string EscapeSqlText(string value)
        {
            // A null value stays null; "kg'" becomes "kg''".
            return value == null ? null : value.Replace("'", "''");
        }
    }

}
