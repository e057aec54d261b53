/*
 * Wraps a table with a two-column key and keeps it in a DataSet. _Init builds the adapter through
 * the base class and records the source columns of the first two select parameters. It then seeds
 * every select parameter with 0 or an empty string and fills a new DataSet. UpdateDataSet writes
 * pending changes inside a transaction. LoadRoute reads the Route table on its own query,
 * independent of the wrapped table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using TALVITOR.DBUtility;

namespace TALVITOR.DAL.BaseItem
{
    /// <summary>
    /// 路线及区域基础数据容器。
    /// </summary>
    public class RouteAndDistrict : TableData
    {

        #region 构造函数

        /// <summary>
        /// Builds the adapter for this table, records the first two select-parameter columns as the
        /// composite key, then fills the data set; a table with fewer than two key parameters is
        /// rejected.
        /// </summary>
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="tableName">路线及区域表名(双主键)</param>
        public RouteAndDistrict(string tableName)
        {
            _tableName = tableName;
            _Init();
        }

        private void _Init()
        {
            dataAdapter = this.CreateDataAdapter(_tableName, String.Empty, true);

            baseItemPrimary1 = dataAdapter.SelectCommand.Parameters[0].SourceColumn;

            // This check runs after parameter 0 has already been read, so it rejects a table whose
            // select command has exactly one parameter.
            if (dataAdapter.SelectCommand.Parameters.Count <= 1)
            {
                throw new Exception("基础数据字段类型定义错误!");
            }

            baseItemPrimary2 = dataAdapter.SelectCommand.Parameters[1].SourceColumn;

            SqlDbType dbType;
            // Seeds values for the initial fill: BigInt and Int parameters get 0, and every other
            // type, including dates or decimals, gets an empty string.
            foreach (SqlParameter parameter in dataAdapter.SelectCommand.Parameters)
            {

                dbType = parameter.SqlDbType;

                if (dbType == SqlDbType.BigInt || dbType == SqlDbType.Int)
                {
                    parameter.Value = 0;
                    continue;
                }

                parameter.Value = string.Empty;
            }

            // A new DataSet is assigned just before the fill.
            dataSet = new DataSet();
            this.FillDataSet();
          }
     
        
        /// <summary>
        /// These hold the source column names of select parameters 0 and 1, assigned once in _Init.
        /// </summary>
        private string baseItemPrimary1 ;
        private string baseItemPrimary2;

       
        #endregion
       
 

        #region 数据存储


     
        /// <summary>
        /// 更新DataSet数据库。
        /// </summary>
        public override void UpdateDataSet()
        {
            // GetChanges returns null when no row was added, modified or deleted, so an unchanged
            // table returns without opening a transaction.
            DataTable dtTable = ((DataTable)DataTable).GetChanges();
            
            if (dtTable == null)//数据未更改
            {
                return;
            }
      
            this.BeginTran();

            try
            {           
                base.UpdateDataSet();
                this.CommitTran();
            }
            catch
            {
                this.RollbackTran();
                throw;
            }
        }
        #endregion

        #region 路线规划
        /// <summary>
        /// 获取全部路线记录。
        /// </summary>
        public DataTable LoadRoute()
        {
            // Returns every route, sorted by route code.
            string cmdText = "select [routeId], [routeCode],[routeName],[Begin],[End],[Remark] from [Route] order by [RouteCode]";
            return this.ExecuteTable(cmdText);
        }
        #endregion
    }
}
