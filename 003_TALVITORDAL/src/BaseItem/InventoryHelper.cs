/*
 * Reads and applies the item free-item definitions kept in AA_FreeItemDefine, through the
 * ExecuteScalar and ExecuteTable queries inherited from BaseData. It lists the definitions, reads
 * one column's reference type, copies captions onto a caller's DataTable, queries distinct values
 * of a free-item column and builds SQL filter fragments. Text values are concatenated into SQL
 * after EscapeSqlText, and column names after QuoteIdentifier. The comma-joined column list is
 * cached in the shared PubConstant.AppSettingCache, so the definition table is read only on the
 * first call for that key.
 */
using System;
using System.Text;
using TALVITOR.DBUtility;
using TALVITOR.Entity;

using System.Data;

namespace TALVITOR.DAL.BaseItem
{
	/// <summary>
	/// 帮助类
	/// </summary>
	public partial class InventoryHelper:BaseData
	{
		private static int existsFN_getWHLocation = -1;
		private static int existsPresentObj = -1;
		private string _defaultMultiCode;
		private static int _existsSizeColor = -1;

		/// <summary>
		/// 自由项列表在参数缓存中的键
		/// </summary>
		private const string InvFreeItemsKey = "InvFreeValue";
		private const string PurchaseFreeItemsKey = "InvFreeValue_Price1";
		private const string LastPriceFreeItemsKey = "InvFreeValue_Price3";
		/// <summary>
		/// 自由项列表的分隔符，CreateInvFreeSql按此拆分
		/// </summary>
		private const string FreeItemSeparator = ",";

		private void _Init()
		{
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a '...' SQL literal, e.g. O'Neil
		/// becomes O''Neil; Convert.ToString turns a null object into an empty string.
		/// </summary>
		private static string EscapeSqlText(object value)
		{
			return Convert.ToString(value).Replace("'", "''");
		}

		/// <summary>
		/// Wraps a name in square brackets and doubles any closing bracket inside it, e.g. a]b
		/// becomes [a]]b], so the name stays one bracketed identifier.
		/// </summary>
		private static string QuoteIdentifier(string name)
		{
			return "[" + Convert.ToString(name).Replace("]", "]]") + "]";
		}

		/// <summary>
		/// 查询结果是否有记录(ExecuteScalar没有记录时返回null)
		/// </summary>
		private static bool IsExistRows(object value)
		{
			// DBNull.Value is not null, so a found row whose scalar column is NULL still counts as
			// existing.
			return value != null;
		}

		/// <summary>
		/// 字符串有值时返回true
		/// </summary>
		private static bool BeenNullOrEmptyStr(string value)
		{
			return !string.IsNullOrEmpty(value);
		}

		/// <summary>
		/// 将查询出的数量转为decimal，没有值时为0
		/// </summary>
		private static decimal JudgeHasNum(object value)
		{
			return TALVITOR.Utility.TypeConvert.ToDecimal(value);
		}

		/// <summary>
		/// 表的存在状态：0 未指定，1 不存在，2 存在
		/// </summary>
		private int GetExistsState(string tableName)
		{
			// A null or empty name returns 0 without calling ExistTable, so no table lookup runs.
			if (string.IsNullOrEmpty(tableName))
				return 0;
			return ExistTable(tableName) ? 2 : 1;
		}

		private void DoCloseDataReader(System.Data.Common.DbDataReader reader)
		{
			// Closing only an open reader lets this run more than once on the same reader, and a
			// null reader is ignored.
			if (reader != null && !reader.IsClosed)
				reader.Close();
		}

		/// <summary>
		/// 查询商品自由项
		/// </summary>
		public DataTable GetRefrenceInventoryFreeItem(string invCode, string freeItemColName, string freeItemColCaption)
		{
			StringBuilder sb;
			if (GetExistsState("") == 2)
			{
				if (freeItemColName.Equals("Free6"))
				{
					//商品颜色，根据商品档案查询
					string freeRefrence = Convert.ToString(ExecuteScalar("select Invcolor from Inventory where invcode = '" + EscapeSqlText(invCode) + "'"));
					if (freeRefrence.Length > 0)
					{
						DataTable colorTable = new DataTable();
						colorTable.Columns.Add(freeItemColName, typeof(string));
						colorTable.Columns[0].Caption = freeItemColCaption;
						string[] refrences = freeRefrence.Split(',');
						foreach (string s in refrences)
						{
							colorTable.Rows.Add(s);
						}

						return colorTable;
					}
				}
				else if (freeItemColName.Equals("Free7"))
				{
					string sizeRefrence = Convert.ToString(ExecuteScalar("" + EscapeSqlText(invCode) + ""));
					if (sizeRefrence.Length > 0)
					{
						DataTable sizeTable = new DataTable();
						sizeTable.Columns.Add(freeItemColName, typeof(string));
						sizeTable.Columns[0].Caption = freeItemColCaption;
						string[] refrences = sizeRefrence.Split(',');
						foreach (string s in refrences)
						{
							sizeTable.Rows.Add(s);
						}

						return sizeTable;
					}
				}
			}

			// Convert.ToInt32 of a null scalar gives 0, so a column with no define row keeps
			// invCode. When the row's datasource is 4, invCode is cleared, so neither invCode
			// check below appends the InvCode join conditions and the values are not limited to
			// one item.
			if (Convert.ToInt32(ExecuteScalar("select datasource from AA_FreeItemDefine where FreeColName = '" + EscapeSqlText(freeItemColName) + "'")) == 4)
			{
				invCode = string.Empty;
			}

			sb = new StringBuilder();
			sb.Append("select distinct ");
			sb.Append(QuoteIdentifier(freeItemColName));
			sb.Append(" as Free1,");
			sb.Append(QuoteIdentifier(freeItemColCaption));
			sb.Append(" as Free1Name from ");
			sb.Append("select distinct ");
			sb.Append(QuoteIdentifier(freeItemColName));
			sb.Append("");
			if (invCode.Length > 0)
			{
				sb.Append(" and REF_Inventory_freeitem.InvCode = AA_FreeItemDefine.FreeColName and DLL_RefInvFree2.T_ResourceHeader ='" + EscapeSqlText(invCode) + "' and DLL_GeneralValue.p_no =REF_Inventory_freeitem.t_type and DLL_GeneralValue.t_Code = DLL_RefInvFree2.T_Resource and DLL_GeneralValue.t_Code = REF_Inventory_freeitem.T_Resource");
			}
			sb.Append(QuoteIdentifier(freeItemColName) + "");
			sb.Append("");
			sb.Append("select distinct ");
			sb.Append(QuoteIdentifier(freeItemColName));
			sb.Append("");
			if (invCode.Length > 0)
			{
				sb.Append(" and REF_Inventory_freeitem.InvCode = AA_FreeItemDefine.FreeColName and DLL_RefInvFree2.T_ResourceHeader ='" + EscapeSqlText(invCode) + "' and DLL_GeneralValue.p_no =REF_Inventory_freeitem.t_type and DLL_GeneralValue.t_Code = DLL_RefInvFree2.T_Resource and DLL_GeneralValue.t_Code = REF_Inventory_freeitem.T_Resource");
			}
			sb.Append(QuoteIdentifier(freeItemColName) + "");
			sb.Append("");
			sb.Append(QuoteIdentifier(freeItemColName));
			return ExecuteTable(sb.ToString());
		}

		/// <summary>
		/// 更改商品自由项的标题
		/// </summary>
		public void ChangeInventoryFreeItemCaption(DataTable targetTable)
		{
			// Reads every definition row once and matches it to the target columns by FreeColName.
			DataTable tb = ExecuteTable("select [FreeColCaption],[FreeColName],[value] from AA_FreeItemDefine");
			foreach (DataRow dr in tb.Rows)
			{
				// The DataColumnCollection name indexer returns null for a missing name, so
				// definitions with no matching column are skipped.
				DataColumn colCaption = targetTable.Columns[dr["FreeColName"].ToString()];
				if (colCaption != null)
				{
					// A non-empty value field takes precedence; otherwise the default
					// FreeColCaption is used, so an empty value never blanks a caption.
					if (dr["value"].ToString().Length != 0)
					{
						colCaption.Caption = dr["value"].ToString();
					}
					else
					{
						colCaption.Caption = dr["FreeColCaption"].ToString();
					}
				}
			}
		}

		/// <summary>
		/// 获得自由项的档案参照信息
		/// </summary>
		/// <param name="freeItemColName"></param>
		/// <param name="dataSource"></param>
		/// <param name="referenceList"></param>
		/// <returns></returns>
		public bool GetInventoryFreeItemReferenceType(string freeItemColName, ref int dataSource, ref string referenceList)
		{
			// Only the first returned row is used if FreeColName matches more than one definition.
			DataTable tb = ExecuteTable("select DataSourceBeanName,dataSource from AA_FreeItemDefine where FreeColName = '" + EscapeSqlText(freeItemColName) + "'");
			if (tb.Rows.Count > 0)
			{
				dataSource = Convert.ToInt32(tb.Rows[0]["dataSource"]);
				referenceList = tb.Rows[0]["DataSourceBeanName"].ToString();
				return true;
			}
			// When no row matches, dataSource and referenceList keep whatever the caller passed
			// in.
			return false;
		}


		/// <summary>
		/// 加载商品自定义档案列表
		/// </summary>
		public DataTable LoadInventoryFreeItems()
		{
			// Ordering by Orders fixes the sequence that CreateStockInvFreeSql joins into its
			// column list.
			return ExecuteTable("select [FreeColCaption],[FreeColName],[dataSource],[value] from [AA_FreeItemDefine] order by [Orders]");
		}
		#region 构造sql
		/// <summary>
		/// 构造查询自由项的sql
		/// </summary>
		private string CreateStockInvFreeSql()
		{
			string freeSql = string.Empty;
			// The cache lookup keeps later calls from reading the definition table again.
			if (!PubConstant.AppSettingCache.ContainsKey("REF_InvFree_STOCKSQL"))
			{

				DataTable ConvTable = LoadInventoryFreeItems();
				if (ConvTable.Rows.Count > 0)
				{
					StringBuilder sb = new StringBuilder();
					foreach (DataRow dr in ConvTable.Rows)
					{
						// A comma is added only between names, e.g. rows Free1 then Free6 give
						// Free1,Free6.
						if (sb.Length > 0)
						{
							sb.Append(",");
						}
						sb.Append(dr["FreeColName"].ToString());
					}
					freeSql = sb.ToString();
				}
				// An empty string is cached when there are no definitions, so a later call returns
				// it from the cache without querying.
				PubConstant.AppSettingCache["REF_InvFree_STOCKSQL"] = freeSql;
			}
			else
			{
				freeSql = PubConstant.AppSettingCache["REF_InvFree_STOCKSQL"].ToString();

			}

			return freeSql;
		}

		/// <summary>
		/// 构造商品自由项的插入及检索语句
		/// </summary>
		/// <param name="stInv"></param>
		/// <param name="invfrees"></param>
		/// <returns></returns>
		public string CreateInvFreeSql(InventoryInfo stInv, string invfrees)
		{
			// An empty list yields no condition, so callers can append the result to a WHERE
			// clause either way.
			if (invfrees.Length == 0)
				return string.Empty;

			StringBuilder sb = new StringBuilder();
			// Both comma and pipe separate names, e.g. Free6|Free1 gives two conditions.
			foreach (string s in invfrees.Split(',', '|'))
			{
				// Remembers where this condition starts so an unrecognised name can be removed
				// from the builder.
				int start = sb.Length;
				sb.Append(" AND ");
				sb.Append(s);
				sb.Append("='");
				// The match uses the trimmed name but the untrimmed text was appended above.
				// Column names map crosswise to properties: Free6 to Free10 read InvFree1 to
				// InvFree5, and Free1 to Free5 read InvFree6 to InvFree10. So Free6 with InvFree1
				// red yields AND Free6='red'.
				switch (s.Trim())
				{
					case "Free6":
						sb.Append(EscapeSqlText(stInv.InvFree1));
						break;
					case "Free7":
						sb.Append(EscapeSqlText(stInv.InvFree2));
						break;
					case "Free8":
						sb.Append(EscapeSqlText(stInv.InvFree3));
						break;
					case "Free9":
						sb.Append(EscapeSqlText(stInv.InvFree4));
						break;
					case "Free10":
						sb.Append(EscapeSqlText(stInv.InvFree5));
						break;
					case "Free1":
						sb.Append(EscapeSqlText(stInv.InvFree6));
						break;
					case "Free2":
						sb.Append(EscapeSqlText(stInv.InvFree7));
						break;
					case "Free3":
						sb.Append(EscapeSqlText(stInv.InvFree8));
						break;
					case "Free4":
						sb.Append(EscapeSqlText(stInv.InvFree9));
						break;
					case "Free5":
						sb.Append(EscapeSqlText(stInv.InvFree10));
						break;
					default:
						// 不是自由项列名(如标题)时不生成条件
						sb.Length = start;
						continue;
				}
				// Closes the literal opened by =' above; each recognised name adds one complete
				// AND clause.
				sb.Append("'");
			}

			return sb.ToString();
		}
		#endregion
	}
}
