/*
 * Wraps the table named at construction in a data adapter and DataSet so one row, keyed by the
 * select command's first parameter, can be loaded, added, deleted and written back through
 * UpdateDataSet.
 */
using TALVITOR.DBUtility;
using TALVITOR.Entity;
using TALVITOR.Utility;
using System;
using System.Data;

namespace TALVITOR.DAL
{
    /// <summary>
    /// 通用弹出窗口表操作类
    /// </summary>
    public class GeneralUpdateTable : TableData
    {
        #region Init
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="tableName">表名</param>
        public GeneralUpdateTable(string tableName)
        {
            _tableName = tableName;
            _Init();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void _Init()
        {
            dataAdapter = CreateDataAdapter(_tableName, string.Empty, true);

            // The key parameter gets a placeholder of matching type, 0 for Int32 or Int64 keys and
            // an empty string otherwise, so the first Fill can run before a real key is known.
            if (dataAdapter.SelectCommand.Parameters[0].DbType == DbType.Int32 || dataAdapter.SelectCommand.Parameters[0].DbType == DbType.Int64)

                dataAdapter.SelectCommand.Parameters[0].Value = 0;

            else

                dataAdapter.SelectCommand.Parameters[0].Value = string.Empty;

            dataSet = new DataSet();

            dataAdapter.Fill(dataSet, _tableName);
        }
        #endregion


        #region Function
        /// <summary>
        /// 新增
        /// </summary>
        public DataRow AddRow()
        {
            return NewMainRow();
        }

        /// <summary>
        /// 删除
        /// </summary>
        public void DeleteRow(object primaryvalue)
        {
            DataRow row = LoadRow(primaryvalue);

            if (null != row)
            {
                // Delete only marks the loaded row, and UpdateRow sends that deletion to the
                // database; if no row matches the key, nothing happens.
                row.Delete();

                UpdateRow();
            }
        }

        /// <summary>
        /// 加载
        /// </summary>
        public DataRow LoadRow(object primaryvalue)
        {
            dataAdapter.SelectCommand.Parameters[0].Value = primaryvalue;

            // Clearing first keeps rows from an earlier key from staying beside the new result.
            dataSet.Tables[0].Clear();

            FillDataSet();

            return RowMain;
        }

        /// <summary>
        /// 更新
        /// </summary>
        public void UpdateRow()
        {
            UpdateDataSet(dataAdapter, dataSet.Tables[0], _tableName);
        }
        #endregion
    }
}
