/*
 * Loads a two-key shop table into a DataSet and writes client edits back to it, with lookup
 * loaders and shop copy helpers alongside. The constructor runs _Init, which builds the adapter
 * from the base class, takes the two key column names from the select command's parameters, gives
 * those parameters default values, fills the DataSet and may attach a DataExchangeTask.
 * UpdateDataSet records an exchange task and saves the changes inside one transaction.
 * CopyShopParameters builds one SQL batch from the chosen sections and runs it in a transaction.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using TALVITOR.DBUtility;

namespace TALVITOR.DAL.BaseItemChain
{
    /// <summary>
    /// 针对门店表的数据访问类, 表名:tbshop
    /// </summary>
    public class ShopBaseItem : TableData
    {
        /// <summary>
        /// Set only when DataExchangeTask.CheckHadUploadItem() is true during _Init, otherwise left
        /// null; CreateNewExchangeTask checks for null before using it.
        /// </summary>
        DataExchangeTask _dalChange;
        /// <summary>
        /// Source column of the select command's first parameter; together with baseItemPrimary2 it
        /// holds the table's two key column names.
        /// </summary>
        private string baseItemPrimary1;
        private string baseItemPrimary2;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="tableName">门店资料表名(双主键，如tbshopinv)</param>
        public ShopBaseItem(string tableName)
        {
            _tableName = tableName;
            // _tableName must be set before _Init, because CreateDataAdapter is built from it.
            _Init();
        }

        /// <summary>
        /// 将门店资料装载到DATASET中
        /// </summary>
        private void _Init()
        {
            dataAdapter = CreateDataAdapter(_tableName, string.Empty, true);

            baseItemPrimary1 = (string)dataAdapter.SelectCommand.Parameters[0].SourceColumn;

            // A table whose select command has fewer than two parameters is rejected, so only
            // tables with two key columns can be used.
            if (dataAdapter.SelectCommand.Parameters.Count <= 1)
            {
                throw new Exception("不能获取此表的定义信息");
            }

            baseItemPrimary2 = (string)dataAdapter.SelectCommand.Parameters[1].SourceColumn;

            // Gives every select parameter a value before FillDataSet runs: 0 for Int32 and Int64
            // parameters, an empty string for all other types.
            foreach (DbParameter param in dataAdapter.SelectCommand.Parameters)
            {
                DbType dbType = param.DbType;

                if (dbType == DbType.Int32 || dbType == DbType.Int64)
                {
                    param.Value = 0;
                }
                else
                {
                    param.Value = string.Empty;
                }
            }

            dataSet = new DataSet();

            FillDataSet();

            // The exchange task shares the base connection _conn, so its writes can take part in
            // the transactions opened here.
            if (DataExchangeTask.CheckHadUploadItem())
            {
                _dalChange = new DataExchangeTask(_conn, _tableName);
            }
        }

        /// <summary>
        /// 用客户端的DataTable的数据,更新表
        /// </summary>
        public override void UpdateDataSet(DataTable dataTable)
        {
            DataTable dtChange;
            // GetChanges returns null when no rows were added, changed or deleted; in that case no
            // transaction is opened and nothing is written.
            dtChange = dataTable.GetChanges();
            if (dtChange != null)
            {
                BeginTran();

                try
                {
                    // The exchange task is recorded inside the same transaction as the row update,
                    // so a failure in either step rolls both back.
                    CreateNewExchangeTask(dtChange);

                    // The full table is passed on, not just dtChange; the base update works out
                    // which rows have changed.
                    base.UpdateDataSet(dataTable);

                    CommitTran();
                }
                catch
                {
                    RollbackTran();
                    // A bare throw re-raises the original exception with its stack trace after the
                    // rollback.
                    throw;
                }
            }
        }

        /// <summary>
        /// 增加一个数据交换任务
        /// </summary>
        protected void CreateNewExchangeTask(DataTable tblchange)
        {
            // Both conditions must hold; with no task, or a task whose NeedExchange is false, the
            // changes are saved without an exchange record.
            if (_dalChange != null && _dalChange.NeedExchange)
            {
                _dalChange.CreateNewExchangeTask(tblchange);
            }
        }

        /// <summary>
        /// 获取库存等级
        /// </summary>
        public DataTable LoadInventoryClass()
        {
            return ExecuteTable("select * from tbinventoryclass");
        }

        /// <summary>
        /// 获取客户的等级
        /// </summary>
        public DataTable LoadCustomerClass()
        {
            return ExecuteTable("select * from tbcustomerclass");
        }

        /// <summary>
        /// 获取大类代码
        /// </summary>
        public DataTable LoadDepartment()
        {
            return ExecuteTable("select * from tbdepartment");
        }

        /// <summary>
        /// 获取门店资料
        /// </summary>
        public DataTable LoadShop()
        {
            // PubConstant.FactoryName is placed in front of shopcode in the select list.
            return ExecuteTable("select " + PubConstant.FactoryName + "shopcode, shopname from tbshop");
        }

        /// <summary>
        /// 获取门店的等级
        /// </summary>
        public DataTable LoadShopClass()
        {
            return ExecuteTable("select * from tbshopclass");
        }

        /// <summary>
        /// 获取仓库资料
        /// </summary>
        public DataTable LoadWarehouse()
        {
            return ExecuteTable("select " + PubConstant.FactoryName + "shopcode, shopname from tbwarehouse");
        }

        /// <summary>
        /// 删除门店库存配置
        /// </summary>
        public void DeleteShopInv(string shopcode, string invcode)
        {
            // Quotes in the codes are doubled, so an invcode of A'1 is sent as 'A''1'.
            ExecuteNonQuery("delete from tbshopinv where shopcode='" + EscapeSqlValue(shopcode) + "' and invcode='" + EscapeSqlValue(invcode) + "'");
        }

        /// <summary>
        /// 门店资料复制
        /// </summary>
        public void CopyShopParameters(string shopcode_source, string shopcode_target, bool copyconfig, bool copyinventory, bool copycustomer, bool copysupplier)
        {
            // Both codes are escaped once here, and every statement below uses these escaped
            // values.
            shopcode_source = EscapeSqlValue(shopcode_source);
            shopcode_target = EscapeSqlValue(shopcode_target);

            // The server time is read once, so every row copied in this call gets the same ts
            // value.
            string current = this.ServerTime;
            StringBuilder strSql = new StringBuilder();

            // 复制门店配置
            if (copyconfig)
            {
                // Config is copied only when neither shop is locked. This condition filters the
                // source row, and the next delete also drops it when the target shop is missing or
                // locked.
                string condition = "isnull(lock,0)=0";

                strSql.Append(" select * into #tbshop from tbshop where shopcode='" + shopcode_source + "' and " + condition);
                strSql.Append(" update #tbshop set shopcode='" + shopcode_target + "'");
                strSql.Append(" delete from #tbshop where not exists(select 1 from tbshop a where a.shopcode='" + shopcode_target + "' and " + condition);
                // The leading ")" closes the not-exists subquery begun above. Only the listed
                // columns are overwritten on the target; all other tbshop columns keep their
                // values.
                strSql.Append(") update tbshop set mintypecode=b.mintypecode,checkcode1=b.checkcode1,checkcode2=b.checkcode2,"
                              + "checkcode3=b.checkcode3,checkcode4=b.checkcode4,checkcode5=b.checkcode5,"
                              + "checkcode6=b.checkcode6,checkcode7=b.checkcode7,checkcode8=b.checkcode8,"
                              + "checkcode9=b.checkcode9,checkcode10=b.checkcode10,autorackincom=b.autorackincom,"
                              + "autoapprove_ck=b.autoapprove_ck,"
                              + "autodispatch_pr=b.autodispatch_pr,autodispatch_se=b.autodispatch_se,autorackinpur=b.autorackinpur,"
                              + "dbname=b.dbname,dbip=b.dbip,dbrule=b.dbrule,autorackoutpos=b.autorackoutpos,"
                              + "shopreqprice=b.shopreqprice,shopreqdiscount=b.shopreqdiscount "
                              + "from #tbshop b where tbshop.shopcode=b.shopcode");
                strSql.Append(" drop table #tbshop");
            }

            // 复制门店下商品库信息
            if (copyinventory)
            {
                // Sections are joined with semicolons so they all run as one batch.
                if (strSql.Length > 0)
                {
                    strSql.Append(";");
                }

                strSql.Append(" select * into #tbshopinv from tbshopinv where shopcode='" + shopcode_source + "'");
                strSql.Append(" update #tbshopinv set shopcode='" + shopcode_target + "',ts='" + current + "'");
                // Items the target shop already has are left as they are; only missing invcodes
                // are inserted. The insert uses select *, which relies on the temp table having
                // the same column order as tbshopinv.
                strSql.Append(" delete from #tbshopinv where exists(select 1 from tbshopinv a where a.invcode=#tbshopinv.invcode and a.shopcode='" + shopcode_target + "'");
                strSql.Append(") insert into tbshopinv select * from #tbshopinv");
                strSql.Append(" drop table #tbshopinv");
            }

            // 复制门店客户信息
            if (copycustomer)
            {
                if (strSql.Length > 0)
                {
                    strSql.Append(";");
                }

                // Rows with a null or empty customercode are never copied.
                strSql.Append(" select * into #tbcustomer from tbcustomer where shopcode='" + shopcode_source + "' and isnull(customercode,'')<>''");
                strSql.Append(" update #tbcustomer set shopcode='" + shopcode_target + "',ts='" + current + "'");
                strSql.Append(" where shopcode<>'" + shopcode_target + "' and isnull(customercode,'')<>''");
                // A row is skipped when the target already has the same shopcode and customercode.
                // For example, if source equals target, nothing is updated and every row is
                // skipped.
                strSql.Append(" insert into tbcustomer select * from #tbcustomer a where not exists(select 1 from tbcustomer b where b.shopcode=a.shopcode and b.customercode=a.customercode)");
                strSql.Append(" drop table #tbcustomer");
            }

            // 门店供应商
            if (copysupplier)
            {
                if (strSql.Length > 0)
                {
                    strSql.Append(";");
                }

                // Copies suppliers the same way as customers: rows with a blank suppliercode are
                // excluded, and existing shopcode/suppliercode pairs are skipped.
                strSql.Append(" select * into #tbsupplier from tbsupplier where shopcode='" + shopcode_source + "' and isnull(suppliercode,'')<>''");
                strSql.Append(" update #tbsupplier set shopcode='" + shopcode_target + "',ts='" + current + "'");
                strSql.Append(" where shopcode<>'" + shopcode_target + "' and isnull(suppliercode,'')<>''");
                strSql.Append(" insert into tbsupplier select * from #tbsupplier a where not exists(select 1 from tbsupplier b where b.shopcode=a.shopcode and b.suppliercode=a.suppliercode)");
                strSql.Append(" drop table #tbsupplier");
            }

            // The transaction is opened even when every flag is false; then it is committed with
            // no statement run.
            BeginTran();

            try
            {
                if (strSql.Length > 0)
                {
                    // The whole batch goes out as a single command, so all selected sections
                    // commit or roll back together.
                    strSql.Append(";");
                    ExecuteNonQuery(strSql.ToString());
                }

                CommitTran();
            }
            catch
            {
                RollbackTran();
                throw;
            }
        }

        /// <summary>
        /// Doubles single quotes for use inside quoted SQL literals. A null comes back unchanged
        /// and concatenates as an empty string, so it produces ''.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
