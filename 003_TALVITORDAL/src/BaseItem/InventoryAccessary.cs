using System.Data;
using TALVITOR.DBUtility;

namespace TALVITOR.DAL.BaseItem
{
	/// <summary>
	/// Summary description for InventoryAccessary.
	/// </summary>
	public class InventoryAccessary : TableData
	{
		private string _SelectCommandFilterField = "InvCode";
		private DataExchangeTask _dalChange;

		/// <summary>
		/// 构造函数
		/// </summary>
		public InventoryAccessary()
		{
			_Init();
		}

		private void _Init()
		{
			this._tableName = "po_inventory_accessary";

			// 首先读表，将表放入内存
			dataAdapter = this.CreateDataAdapter(_tableName, _SelectCommandFilterField, true);
			//对特定条件过滤
			dataAdapter.SelectCommand.Parameters[0].Value = string.Empty;
			dataSet = new DataSet();
			this.FillDataSet();

			if (DataExchangeTask.CheckHadUploadItem())
			{
				_dalChange = new DataExchangeTask(this._conn, this._tableName);
			}
		}

		
		/// <summary>
		/// 对主表进行特定条件下的读取
		/// </summary>
		/// <param name="invCode"></param>
		public void LoadInventoryAccessaryList(string invCode)
		{
			// Refilling with a new code reuses the adapter's first select parameter.
			dataAdapter.SelectCommand.Parameters[0].Value = invCode;
			this.FillDataSet();
		}

        /// <summary>
        /// 在原有的基础上更新，并存储changetask的临时表
        /// </summary>
        /// <param name="dataTable"></param>
		public override void UpdateDataSet(DataTable dataTable)
		{
			DataTable changeItem = null;

			// GetChanges returns null when no row was added, modified or deleted, so an unedited
			// table opens no transaction and writes nothing.
			changeItem = (DataTable)dataTable.GetChanges();

			if (changeItem == null)
				return;

			this.BeginTran();

	        try
	        {
				// The exchange task is recorded inside the same transaction as the row update, so
				// a failed save rolls back both and the sync record never drifts from the table.
				this.CreateNewExchangeTask(changeItem);

				base.UpdateDataSet(changeItem);

				this.CommitTran();
			}
			catch
			{
				this.RollbackTran();
				// The exception is rethrown after rollback so callers still see the failure.
				throw;
			}
		}


		/// <summary>
		/// For data upload use. Use for crate exchange task manual when merged from regional data to group database.
		/// Mainly used when data upload.
		/// </summary>
		/// <param name="tblchange"></param>
		protected void CreateNewExchangeTask(DataTable tblchange)
		{
			// Stays null unless upload items existed when _Init ran.
			if (this._dalChange != null && this._dalChange.NeedExchange)
			{
				this._dalChange.CreateNewExchangeTask(tblchange);
			}
		}
	}
}
