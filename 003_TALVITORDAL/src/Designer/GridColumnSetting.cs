/*
 * Reads and saves column settings for a named grid in FW_GRIDCOLUMNSETTING, writing any edited
 * rows inside one transaction.
 */
using System.Data;
using TALVITOR.DBUtility;
using System.Data.OracleClient;

namespace TALVITOR.DAL.Designer
{
    public class GridColumnSetting : BaseData
    {

        /// <summary>
        /// 获得指定的栏位设置集
        /// </summary>
        public DataTable LoadSetting(string gridName)
        {
            // The grid name is passed as a bound Oracle parameter rather than concatenated into
            // the SQL.
            return ExecuteTable("SELECT * FROM FW_GRIDCOLUMNSETTING WHERE GRIDNAME = :GRIDNAME",
                                new OracleParameter("GRIDNAME", gridName));
        }

        /// <summary>
        /// 保存栏位设置
        /// </summary>
        public void SaveSetting(DataTable tblColumnSetting)
        {
            // GetChanges returns null when no row was added, edited or deleted, so unchanged
            // tables skip the database entirely.
            DataTable tbl = tblColumnSetting.GetChanges();
            if (tbl == null) return;
            if (tbl.Rows.Count > 0)
            {
                BeginTran();
                try
                {
                    UpdateDataTableNoDataAdpater(tblColumnSetting, "FW_GRIDCOLUMNSETTING");
                    CommitTran();
                    // Row states are reset only after a successful commit; on failure the rollback
                    // and rethrow leave them pending, so the caller can retry the save.
                    tblColumnSetting.AcceptChanges();
                }
                catch
                {
                    RollbackTran();
                    throw;
                }
            }
        }
    }
}
