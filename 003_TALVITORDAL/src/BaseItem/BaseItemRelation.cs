/*
 * Loads the relation table named at construction into a DataSet and saves edits inside a
 * transaction, optionally recording each change set for data exchange. _Init builds the adapter,
 * primes the select parameters and fills once. UpdateDataSet passes the changed rows to the
 * exchange helper before saving them, then commits both or rolls back.
 */
using System;
using System.Data;
using System.Data.Common;
using TALVITOR.DBUtility;
using TALVITOR.Entity;

namespace TALVITOR.DAL.BaseItem
{
	public class BaseItemRelation : TableData
	{
		/// <summary>
		/// Null when CheckHadUploadItem was false at construction; CreateNewExchangeTask then does
		/// nothing.
		/// </summary>
		private DataExchangeTask _dalChange;

		/// <summary>
		/// Before the first fill, each select parameter is set to 0 for Int32 and Int64 and to an
		/// empty string otherwise.
		/// </summary>
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="tableName">基础资料对照表名</param>
		public BaseItemRelation(string tableName)
		{
			// Must be set before _Init, which uses it for both the adapter and the exchange
			// helper.
			_tableName = tableName;
			_Init();
		}

		private void _Init()
		{
			base.dataAdapter = this.CreateDataAdapter(this._tableName, string.Empty, true);
			foreach (DbParameter dbParameter in this.dataAdapter.SelectCommand.Parameters)
			{
				DbType dbType = dbParameter.DbType;
				if (dbType == DbType.Int64 || dbType == DbType.Int32)
				{
					dbParameter.Value = 0;
				}
				else
				{
					dbParameter.Value = string.Empty;
				}
			}
			this.dataSet = new DataSet();
			this.FillDataSet();
			if (DataExchangeTask.CheckHadUploadItem())
			{
				this._dalChange = new DataExchangeTask(this._conn, this._tableName);
			}
		}

		public override void UpdateDataSet(DataTable dataTable)
		{
			DataTable changes = dataTable.GetChanges();
			// GetChanges returns null when no row was added, edited or deleted, so no transaction
			// is opened.
			if (changes == null)
			{
				return;
			}
			base.BeginTran();
			try
			{
				this.CreateNewExchangeTask(changes);
				base.UpdateDataSet(changes);
				base.CommitTran();
			}
			catch
			{
				base.RollbackTran();
				throw;
			}
		}

		protected void CreateNewExchangeTask(DataTable tblchange)
		{
			if (this._dalChange != null && this._dalChange.NeedExchange)
			{
				this._dalChange.CreateNewExchangeTask(tblchange);
			}
		}
	}
}
