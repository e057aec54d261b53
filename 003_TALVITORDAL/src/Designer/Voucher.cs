/*
 * Loads one form design, a Card row with its CardItem and CardOtherItem rows, into a shared
 * DataSet through three adapters. It writes edits back in a single transaction, and creates,
 * copies and deletes forms with SQL built as text. The constructor opens the connection, builds
 * the adapters and fills the tables for id 0. It then attaches an exchange task only when upload
 * support and the ER_UploadTask table are both present. Copying branches by provider: one path
 * uses temp tables and @@IDENTITY, and the Access path re-inserts fetched rows under the next id
 * from 10000 up. When the exchange task exists and reports NeedExchange, updates, copies and
 * deletes record a task inside the same transaction.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text;
using TALVITOR.DBUtility;
using TALVITOR.Entity;
using TALVITOR.Utility;

namespace TALVITOR.DAL.Designer
{
	public class Voucher : TableData
	{
		/// <summary>
		/// LoadVoucher sets the first select parameter of these adapters and of the inherited
		/// dataAdapter to the form id before filling.
		/// </summary>
		private DbDataAdapter _daItem, _daOtherItem;
		/// <summary>
		/// Stays null unless _Init finds upload support and the ER_UploadTask table; every use
		/// checks for null first.
		/// </summary>
		private DataExchangeTask _dalChange;

		/// <summary>
		/// These reference tables inside dataSet, and LoadVoucher only clears their rows, so they
		/// stay valid across reloads.
		/// </summary>
		private DataTable _tblMain;
		private DataTable _tblItem;
		private DataTable _tblOtherItem;

		/// <summary>
		/// 表单表
		/// </summary>
		public DataTable TblMain
		{
			get { return _tblMain; }
		}
		/// <summary>
		/// 表单项目表
		/// </summary>
		public DataTable TblItem
		{
			get { return _tblItem; }
		}
		public DataTable TblOtherItem
		{
			get { return _tblOtherItem; }
		}

		/// <summary>
		/// 表单设计(业务数据库)
		/// </summary>
		public Voucher()
		{
			_Init();
		}

		/// <summary>
		/// 从数据库加载表单设计数据
		/// </summary>
		private void _Init()
		{
			// opened records whether this call actually opened the connection, so finally closes
			// only a connection this method opened.
			bool opened = _conn.Open();
			try
			{
				dataAdapter = CreateDataAdapter("Card", string.Empty, false);
				_daItem = CreateDataAdapter("CardItem", "CardID", false);
				_daOtherItem = CreateDataAdapter("CardOtherItem", "CardID", false);

				dataSet = new DataSet();
				// Filling for id 0 creates the three named tables in dataSet, so the lookups below
				// find them even before a real form is loaded.
				LoadVoucher(0);

				if (DataExchangeTask.CheckHadUploadItem() && this.ExistTable("ER_UploadTask"))
					_dalChange = new DataExchangeTask(_conn, "Card");
			}
			catch
			{
				throw;
			}
			finally
			{
				if (opened)
					_conn.Close();
			}

			// Assigned after the finally block, so these fields are set only when loading
			// succeeded.
			_tblMain = dataSet.Tables["Card"];
			_tblItem = dataSet.Tables["CardItem"];
			_tblOtherItem = dataSet.Tables["CardOtherItem"];

			// The keys let FindItemRow and FindOtherItemRow use Rows.Find; without them Find
			// throws.
			_tblItem.PrimaryKey = new DataColumn[] { _tblItem.Columns["ItemCode"] };
			_tblOtherItem.PrimaryKey = new DataColumn[] { _tblOtherItem.Columns["ItemID"] };
		}

		/// <summary>
		/// 按照项目代号查询表格项目
		/// </summary>
		/// <param name="itemCode"></param>
		/// <returns></returns>
		public DataRow FindItemRow(string itemCode)
		{
			// Returns null when no row has that ItemCode.
			return _tblItem.Rows.Find(itemCode);
		}

		/// <summary>
		/// 按照项目ID查询表格项目
		/// </summary>
		/// <param name="itemID"></param>
		/// <returns></returns>
		public DataRow FindOtherItemRow(int itemID)
		{
			return _tblOtherItem.Rows.Find(itemID);
		}

		/// <summary>
		/// 从数据库加载指定的表单
		/// </summary>
		/// <param name="cardId">表单类别编号</param>
		public void LoadVoucher(int cardId)
		{
			// Clear empties the rows of every table but keeps the table objects, so TblMain,
			// TblItem and TblOtherItem still point at the refilled tables.
			dataSet.Clear();
			this.dataAdapter.SelectCommand.Parameters[0].Value = cardId;
			this._daItem.SelectCommand.Parameters[0].Value = cardId;
			this._daOtherItem.SelectCommand.Parameters[0].Value = cardId;
			this.dataAdapter.Fill(dataSet, "Card");
			this._daItem.Fill(this.dataSet, "CardItem");
			this._daOtherItem.Fill(this.dataSet, "CardOtherItem");
			// Only CardItem's key is checked, because both keys are always set together here and
			// in _Init.
			if (this.dataSet.Tables["CardItem"].PrimaryKey.Length != 0)
				return;

			this.dataSet.Tables["CardItem"].PrimaryKey =
					new DataColumn[] { this.dataSet.Tables["CardItem"].Columns["ItemCode"] };
			this.dataSet.Tables["CardOtherItem"].PrimaryKey =
				new DataColumn[] { this.dataSet.Tables["CardOtherItem"].Columns["ItemID"] };
		}
		/// <summary>
		/// 将Voucher中的表向数据库更新
		/// </summary>
		public void UpdateData()
		{
			// All three tables commit or roll back together; an SqlException is first converted by
			// ExceptionHelper and then rethrown.
			BeginTran();
			try
			{
				UpdateDataTable(this.dataAdapter, _tblMain, "Card");
				UpdateDataTable(_daItem, _tblItem, "CardItem");
				UpdateDataTable(_daOtherItem, _tblOtherItem, "CardOtherItem");

				//如果表单没有变化（如修改样式），则将表头自动设为修改，用以更新DataExChange表
				if (_tblMain.Rows[0].RowState == DataRowState.Unchanged)
					_tblMain.Rows[0].SetModified();

				// This runs after the header row has been forced to Modified, so the exchange task
				// sees a changed header even when only items changed. With an empty Card table,
				// Rows[0] throws and everything rolls back.
				if (_dalChange != null && _dalChange.NeedExchange)
					_dalChange.CreateNewExchangeTask(_tblMain);

				CommitTran();
			}
			catch (SqlException ex)
			{
				RollbackTran();
				throw ExceptionHelper.DoSqlException(ex);
			}
			catch
			{
				RollbackTran();
				throw;
			}

		}

		/// <summary>
		/// Picks the smallest CardID below 10000 of the given type as the base form to copy. For
		/// example, with ids 3, 7 and 10002 of that type the source is 3. A result of 0 is treated
		/// as having no base form.
		/// </summary>
		public int AddNewVoucher(string cardcode, string cardcaption, bool isdefault, bool allowmulticode, bool allowmergeshow, decimal defaultnum, string fontfamily, int defaultrptid)
		{
			if (cardcode.Length == 0)
				throw new Exception("参数错误，表单代码不能为空！");
			int sourceid = TypeConvert.ToInt(this.ExecuteScalar("Select Min(CardID) From Card Where CardType='" + SqlText(cardcode) + "' And CardID<10000"));
			if (sourceid == 0)//本类型的表单还没有基准表单，无法复制
				throw new Exception("本表单类型还没有基准表单可复制！");

			return CopyAndAddNewVoucher(sourceid, cardcode, cardcaption, isdefault, allowmulticode, allowmergeshow, defaultnum, fontfamily, defaultrptid);
		}

		public int CopyAndAddNewVoucher(int sourceid, string cardcode, string cardcaption, bool isdefault, bool allowmulticode, bool allowmergeshow, decimal defaultnum, string fontfamily, int defaultrptid)
		{
			if (cardcode.Length == 0)
				throw new Exception("参数错误，表单代码不能为空！");
			if (sourceid == 0)
				throw new Exception("参数错误，源表单编号不能为0！");

			// Access databases take a separate path, because the batch below relies on temp tables
			// and @@IDENTITY.
			if (_conn.DBProvider == DBProviderEnum.Access)
				return CopyAndAddNewVoucher_Access(sourceid, cardcode, cardcaption, isdefault, allowmulticode, allowmergeshow, defaultnum, fontfamily, defaultrptid);

			StringBuilder sb = new StringBuilder();
			// CardType comes from the source row through the subquery, so cardcode is used only to
			// clear the default flag.
			sb.Append("Insert Into Card (CardType,CardCaption,Isdefault,AllowMultiCode,AllowMergeShow,DefaultNum,DefaultReportId,FontFamily)");
			sb.Append(" ");
			sb.Append("Values (");
			sb.Append("(Select CardType From Card Where CardID=" + sourceid + " ");
			sb.Append("),");
			sb.Append("'" + SqlText(cardcaption) + "'");
			sb.Append("," + (isdefault ? "1" : "0"));
			sb.Append("," + (allowmulticode ? "1" : "0"));
			sb.Append("," + (allowmergeshow ? "1" : "0"));
			// Invariant culture keeps a dot as the decimal separator, with up to ten decimals and
			// no trailing zeros: 2.5m gives "2.5" and 3m gives "3".
			sb.Append("," + defaultnum.ToString("0.##########", System.Globalization.CultureInfo.InvariantCulture));
			sb.Append("," + defaultrptid);
			sb.Append(",'" + SqlText(fontfamily) + "'");
			sb.Append(" ");
			sb.Append(")");
			sb.Append(";");
			// Run in the same batch as the insert, this returns the CardID generated for the new
			// row.
			sb.Append("Select @@IDENTITY");

			BeginTran();
			try
			{
				// Clearing IsDefault for the whole type happens before the insert, so afterwards
				// only the new form is the default.
				if (isdefault)
					ExecuteNonQuery("Update Card Set IsDefault=0 Where CardType='" + SqlText(cardcode) + "'");

				int IDtemp = TypeConvert.ToInt(this.ExecuteScalar(sb.ToString()));

				// If no positive id comes back, no items are copied, yet the transaction still
				// commits and that value is returned.
				if (IDtemp > 0)
				{
					// Copying through #Temp takes every column unchanged except CardID. The table
					// is dropped in the same batch, so the next copy can reuse the name.
					sb.Remove(0, sb.Length);
					sb.Append("Select * Into #Temp From CardItem Where CardID=");
					sb.Append(sourceid.ToString());
					sb.Append(" ");
					sb.Append("Update #Temp Set CardID=");
					sb.Append(IDtemp.ToString());
					sb.Append(" ");
					sb.Append("Insert Into CardItem Select * From #Temp Drop Table #Temp");
					this.ExecuteNonQuery(sb.ToString());

					sb.Remove(0, sb.Length);
					sb.Append("Select * Into #Temp From CardOtherItem Where CardID=");
					sb.Append(sourceid.ToString());
					sb.Append(" ");
					sb.Append("Update #Temp Set CardID=");
					sb.Append(IDtemp.ToString());
					sb.Append(" ");
					sb.Append("Insert Into CardOtherItem Select * From #Temp Drop Table #Temp");
					this.ExecuteNonQuery(sb.ToString());

					//如果表单传出更新数据方式，则更新表单项目的DataExchange
					if (_dalChange != null && _dalChange.NeedExchange)
						_dalChange.CreateNewExchangeTask(IDtemp.ToString(), DataActionEnum.Insert, true);
				}

				CommitTran();

				return IDtemp;
			}
			catch
			{
				RollbackTran();
				throw;
			}
		}
		/// <summary>
		/// 添加一个表格，将指定的表格复制到Access设计数据库中
		/// </summary>
		/// <param name="sourceid"></param>
		/// <returns></returns>
		public int CopyAndAddNewVoucher_Access(int sourceid, string cardcode, string cardcaption, bool isdefault, bool allowmulticode, bool allowmergeshow, decimal defaultnum, string fontfamily, int defaultrptid)
		{
			// Copies by reading the source rows and re-inserting them under a new id, all inside
			// one transaction.
			this.BeginTran();
			try
			{
				// Returns -1 when the source form does not exist; the transaction is rolled back in
				// that case.
				DataTable tblCard = this.ExecuteTable("Select * From [Card] Where CardID=" + sourceid);
				if (tblCard.Rows.Count == 0)
				{
					this.RollbackTran();
					return -1;
				}

				if (isdefault)
					this.ExecuteNonQuery("Update Card Set IsDefault=0 Where CardType='" + SqlText(cardcode) + "'");

				// The new id is one above the largest id at or above 10000, or 10000 when there is
				// none. For example, a maximum of 10007 gives 10008.
				int CardID = TypeConvert.ToInt(this.ExecuteScalar("Select Max(CardId)+1 From Card Where CardID>=10000"),10000);

				DataRow rowCard = tblCard.Rows[0];

				// SetAdded turns the fetched Unchanged row into an insert; columns not overwritten
				// below, such as CardType, keep the source values.
				rowCard.SetAdded();
				rowCard["CardID"] = CardID;
				rowCard["CardCaption"] = cardcaption;
				rowCard["Isdefault"] = isdefault;
				rowCard["AllowMultiCode"] = allowmulticode;
				rowCard["AllowMergeShow"] = allowmergeshow;
				rowCard["DefaultNum"] = defaultnum;
				rowCard["DefaultReportId"] = defaultrptid;
				rowCard["FontFamily"] = fontfamily;

				this.UpdateDataTableNoDataAdpater(tblCard, "Card");

				DataTable tblCardItem = this.ExecuteTable("Select CardItem.* From CardItem Where CardID=" + sourceid);
				// Every item row is marked Added and moved to the new CardID, so saving inserts
				// copies and leaves the source rows untouched.
				foreach (DataRow rowCardItem in tblCardItem.Rows)
				{
					rowCardItem.SetAdded();
					rowCardItem["CardID"] = CardID;
				}
				this.UpdateDataTableNoDataAdpater(tblCardItem, "CardItem");

				DataTable tblCardOtherItem = this.ExecuteTable("Select CardOtherItem.* From CardOtherItem Where CardID=" + sourceid);
				if (tblCardOtherItem.Rows.Count > 0)//记录集中有数据才进行，没有侧不更新CardOtherItem
				{
					foreach (DataRow rowCardOtherItem in tblCardOtherItem.Rows)
					{
						rowCardOtherItem.SetAdded();
						rowCardOtherItem["CardID"] = CardID;
					}
					this.UpdateDataTableNoDataAdpater(tblCardOtherItem, "CardOtherItem");

				}
				this.CommitTran();
				return CardID;
			}
			catch
			{
				this.RollbackTran();
				throw;
			}
		}

		/// <summary>
		/// Ids below 10000 are rejected, so base forms cannot be deleted through this method.
		/// </summary>
		public void DeleteVoucher(int cardId)
		{
			//表单的最小ID为10000
			if (cardId < 10000)
				throw new Exception("参数错误！");

			BeginTran();
			try
			{
				//如果表单传出更新数据方式，则记录表单删除的DataExchange
				if (_dalChange != null && _dalChange.NeedExchange)
					_dalChange.CreateNewExchangeTask(cardId.ToString(), DataActionEnum.Delete, true);

				ExecuteNonQuery("Delete From Card Where CardID=" + cardId);
				ExecuteNonQuery("Delete From CardItem Where CardID=" + cardId);
				ExecuteNonQuery("Delete From CardOtherItem Where CardID=" + cardId);

				CommitTran();
			}
			catch
			{
				RollbackTran();
				throw;
			}
		}

		/// <summary>
		/// 将其它同类型的表设置为非默认模板
		/// </summary>
		/// <param name="cardCode"></param>
		/// <param name="defaultCardId"></param>
		public void SetOtherVoucherUndefault(string cardCode, long defaultCardId)
		{
			// Clears IsDefault on every form of the type except defaultCardId; that form's own
			// flag is not changed.
			ExecuteNonQuery("Update Card Set IsDefault=0 Where CardType='" + SqlText(cardCode) + "' And CardId<>" + defaultCardId);
		}

		public DataTable LoadVoucherList()
		{
			// DefaultReportId is selected only when the column exists, so callers must handle a
			// list without it.
			return this.ExecuteTable("Select CardID,CardType,CardCaption,IsDefault,DefaultNum" + (this.ExistCol("Card", "DefaultReportId") ? ",DefaultReportId" : "") + " From Card Order By CardType,CardID");
		}

		/// <summary>
		/// 加载所有表的表名代号和描述
		/// </summary>
		/// <returns></returns>
		public DataTable LoadRefTableList()
		{
			return this.ExecuteTable("Select TableName,TableCaption From ReferenceTable");
		}

		/// <summary>
		/// 加载表头表的表名代号和描述
		/// </summary>
		/// <returns></returns>
		public DataTable LoadHRRefTableList()
		{
			return this.ExecuteTable("Select TableName,TableCaption From ReferenceTable Where TableType=0");
		}


		/// <summary>
		/// 加载所有客户端报表的名称
		/// </summary>
		/// <param name="cardCode"></param>
		/// <returns></returns>
		public DataTable LoadReportListOfVoucher(string cardCode)
		{
			return this.ExecuteTable("Select ReportName,ReportID From ER_Report Where CardType='" + SqlText(cardCode) + "' Order By ReportName");
		}
		/// <summary>
		/// 从图表中获取排版图片
		/// </summary>
		/// <param name="imageIndex"></param>
		/// <returns></returns>
		public byte[] GetOrderImage(int imageIndex)
		{
			// A missing row and a NULL image both give null.
			object o = this.ExecuteScalar("Select OrderImage From OrderImage Where[OrderImageId]=" + imageIndex);
			if (o == DBNull.Value)
				return null;

			if (o == null)
				return null;

			return (byte[])o;
		}

		private static string SqlText(string value)
		{
			// Doubles single quotes so the value fits inside a SQL string literal; null becomes an
			// empty string.
			return value == null ? string.Empty : value.Replace("'", "''");
		}
	}
}
