/*
 * Loads and saves rows of bi_shop_inventory, which links shops and inventory items. The
 * constructor creates a one-placeholder adapter, fills it with an empty code, and adds a
 * DataExchangeTask on the shared connection only if an upload item exists. The load methods set
 * the placeholder to a code and refill. Updates take only the changed rows and, inside one
 * transaction, record the exchange before writing through the base class.
 */
using System;
using System.Data;

using TALVITOR.Entity.BaseItemChain;
using TALVITOR.DBUtility;

namespace TALVITOR.DAL.BaseItemChain
{
    public class ShopInventory : TableData
    {
        private string _SelectCommandFilterField="where Shop_InvCode=?";
        /// <summary>
        /// Null means no exchange recording; it is set only in _Init.
        /// </summary>
        private DataExchangeTask _dalChange=null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ShopInventory()
        {
            _Init();
        }

        private void _Init()
        {
            this._tableName = "bi_shop_inventory";
            dataAdapter = CreateDataAdapter(_tableName, _SelectCommandFilterField, true);

            // Binding an empty string first makes the initial fill give the table structure.
            dataAdapter.SelectCommand.Parameters[0].Value = string.Empty;
            dataSet = new DataSet();
            FillDataSet(); //预先填充一个空的表

            //用于记录交换数据的
            if (DataExchangeTask.CheckHadUploadItem())
            {
                _dalChange = new DataExchangeTask(_conn, _tableName);
            }
        }

        /// <summary>
        /// 加载商品对应的仓房列表
        /// </summary>
        /// <param name="invCode"></param>
        public void LoadInventoryShopList(string invCode)
        {
            // The check protects the assumption that parameter 0 is the clause's only placeholder;
            // any other filter throws rather than filling.
            if (!this._SelectCommandFilterField.Equals("where BI_Inventory.Inv_Code=? order by BI_Shop.Shop_Code", StringComparison.OrdinalIgnoreCase))
            {
                throw new Exception("SQl 语句发生变化，请同步修改参数的设置");
            }
            dataAdapter.SelectCommand.Parameters[0].Value = invCode;
            this.FillDataSet();
        }

        /// <summary>
        /// 加载针对仓房的商品列表
        /// </summary>
        /// <param name="shopCode"></param>
        public void LoadShopInventoryList(string shopCode)
        {
            if (!this._SelectCommandFilterField.Equals("where BI_Shop.Shop_Code=? order by BI_Inventory.Inv_Code", StringComparison.OrdinalIgnoreCase))
            {
                throw new Exception("SQl 语句发生变化，请同步修改参数的设置");
            }
            dataAdapter.SelectCommand.Parameters[0].Value = shopCode;
            this.FillDataSet();
        }

    
        public override void UpdateDataSet(DataTable dataTable)
        {
            // A null result means nothing changed, so the method returns without touching the
            // database.
            DataTable tblupdate = dataTable.GetChanges();

            //有没有变化
            if (tblupdate != null)
            {
                BeginTran();

                try
                {
                    // Recording first, under the same transaction as the write, lets a rollback
                    // discard both together.
                    CreateNewExchangeTask(tblupdate);

                    base.UpdateDataSet(tblupdate);

                    CommitTran();
                }
                catch
                {
                    // Undoes both the exchange record and the row writes, then passes the
                    // exception on.
                    RollbackTran();

                    throw;
                }
            }

            return;
        }


        protected void CreateNewExchangeTask(DataTable tblchange)
        {
            // Both checks must pass: a recorder exists and it reports that an exchange is needed.
            if (_dalChange != null)
            {
                if (_dalChange.NeedExchange)
                {
                    _dalChange.CreateNewExchangeTask(tblchange);
                }
            }

            return;
        }
    }
}
