/*
 * Reads and updates warehouse data by building SQL text and running it through the inherited
 * ExecuteScalar and ExecuteNonQuery. Each string value passes through EscapeSql before it is
 * placed between quotes. The check methods return true when their query yields any non-null value.
 */
using System;
using TALVITOR.Utility;

namespace TALVITOR.DAL.BaseItem
{
	public class Warehouse : CommonBaseItem
	{
		/// <summary>
		/// 构造函数(仓库档案表shopWarehouse)
		/// </summary>
		public Warehouse()
			: base("shopWarehouse")
		{
			_Init();
		}

		private void _Init()
		{
		}

		/// <summary>
		/// Doubles each single quote so the value stays inside its SQL string literal, e.g. O'Hare
		/// becomes O''Hare; null is returned unchanged.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		public int GetIAWhStyle()
		{
			// Reads the ia_wh_style setting from pubVariable and converts the scalar with
			// TypeConvert.ToInt.
			return TypeConvert.ToInt(ExecuteScalar("select n_value from pubVariable where c_var_name = 'ia_wh_style'"));
		}

		/// <summary>
		/// True when some warehouse other than curWhCode already has type whType.
		/// </summary>
		public bool CheckHasSameWhType(string curWhCode, string whType)
		{
			string[] sqlParts = new string[5];
			sqlParts[0] = "select c_code from shopWarehouse where c_type = '";
			sqlParts[1] = EscapeSql(whType);
			sqlParts[2] = "' and c_code <> '";
			sqlParts[3] = EscapeSql(curWhCode);
			sqlParts[4] = "'";
			return ExecuteScalar(string.Concat(sqlParts)) != null;
		}

		public bool WarehouseUsedInIA(string whCode)
		{
			return ExecuteScalar("select c_wh_code from iaMain where c_wh_code = '" + EscapeSql(whCode) + "'") != null;
		}

		public bool DepartmentUsedInIA(string depCode)
		{
			return ExecuteScalar("select c_dep_code from iaMain where c_dep_code = '" + EscapeSql(depCode) + "'") != null;
		}

		/// <summary>
		/// Repoints tiMain rows from the old code to the new one. The from and to columns are
		/// changed by two separate statements, so a row holding the old code in both columns gets
		/// both replaced.
		/// </summary>
		public void UpdateRelationTableWhenChangeCode(string newShopCode, string oldShopCode)
		{
			string[] fromParts = new string[5];
			fromParts[0] = "UPDATE tiMain SET c_from_wh = '";
			fromParts[1] = EscapeSql(newShopCode);
			fromParts[2] = "' WHERE c_from_wh = '";
			fromParts[3] = EscapeSql(oldShopCode);
			fromParts[4] = "'";
			ExecuteNonQuery(string.Concat(fromParts));

			string[] toParts = new string[5];
			toParts[0] = "UPDATE tiMain SET c_to_wh = '";
			toParts[1] = EscapeSql(newShopCode);
			toParts[2] = "' WHERE c_to_wh = '";
			toParts[3] = EscapeSql(oldShopCode);
			toParts[4] = "'";
			ExecuteNonQuery(string.Concat(toParts));
		}
	}
}
