/*
 * Reads and edits message template data: role assignments in ShopTemplateRole, menu rows, and
 * voucher metadata in CC_VOUCHER. SQL text is built with quote-doubled values and run by inherited
 * helpers. A template's roles can be rewritten by calling ClearTemplateRoles and then
 * InsertTemplateRole once per role. Voucher lookups first map a table name to its display name,
 * then query by that name.
 */
using System;
using System.Data;
using TALVITOR.DAL.BaseItem;
using TALVITOR.Utility;

namespace TALVITOR.DAL.Msg
{
	public class ShopMessageTemplate : CommonBaseItem
	{
		/// <summary>
		/// 门店消息模版(TB_SYSTEM_CLMsgTemplate)
		/// </summary>
		public ShopMessageTemplate()
			: base(TALVITOR.DBUtility.PubConstant.Tb_SYSTEM_CLMSGTEMPLATE)
		{
			_Init();
		}

		private void _Init()
		{
		}

		/// <summary>
		/// Same quote doubling as in Warehouse; null is returned unchanged.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		public DataTable LoadRoles()
		{
			// Delegates to ShopUser.LoadRole, creating a new ShopUser on every call.
			return new BaseItemChain.ShopUser().LoadRole();
		}

		public DataTable LoadTemplateRoles(string itemCode)
		{
			return ExecuteTable("select * from shopTemplateRole where c_code = '" + EscapeSql(itemCode) + "'");
		}

		public void ClearTemplateRoles(string itemCode)
		{
			ExecuteNonQuery(string.Format("delete from ShopTemplateRole where c_code = '{0}'", EscapeSql(itemCode)));
		}

		public void InsertTemplateRole(string itemCode, string roleCode, string condition, string conditionText)
		{
			ExecuteNonQuery(string.Format("insert into ShopTemplateRole(c_code, c_role_code, c_condition, c_condition" +
			                              "_text) values('{0}', '{1}', '{2}', '{3}')", 
				new object[]
				{
					EscapeSql(itemCode),
					EscapeSql(roleCode),
					EscapeSql(condition),
					EscapeSql(conditionText)
				}));
		}

		public DataTable LoadMenud(string subId)
		{
			return ExecuteTable("SELECT * FROM ShopMenu ORDER BY N_SEQ");
		}

		public DataTable LoadVoucherTypes()
		{
			return ExecuteTable("SELECT * FROM CC_VOUCHER WHERE N_STATE = 1 ORDER BY N_SEQ");
		}

		/// <summary>
		/// Finds the C_NAME of the voucher whose C_TABLE_NAME matches; TypeConvert.ToString turns
		/// the scalar into a string.
		/// </summary>
		private string GetVoucherShowName(string voucherName)
		{
			return TypeConvert.ToString(ExecuteScalar("SELECT C_NAME FROM CC_VOUCHER WHERE C_TABLE_NAME = '" + EscapeSql(voucherName)
			                                          + "'"));
		}

		/// <summary>
		/// Runs two queries: the table name goes to its display name through GetVoucherShowName,
		/// then C_PRIMARY_FIELD is read from the row with that name.
		/// </summary>
		public string GetVoucherPrimaryField(string voucherName)
		{
			return TypeConvert.ToString(ExecuteScalar("SELECT C_PRIMARY_FIELD FROM CC_VOUCHER WHERE C_NAME = '" +
				EscapeSql(GetVoucherShowName(voucherName)) + "'"));
		}

		/// <summary>
		/// Uses the same two-step lookup as GetVoucherPrimaryField, but returns C_TABLE_NAME from
		/// the row found by display name.
		/// </summary>
		public string GetVoucherTableName(string voucherName)
		{
			return TypeConvert.ToString(ExecuteScalar("SELECT C_TABLE_NAME FROM CC_VOUCHER WHERE C_NAME = '" +
				EscapeSql(GetVoucherShowName(voucherName)) + "'"));
		}
	}
}
