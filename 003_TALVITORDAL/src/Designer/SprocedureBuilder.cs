/*
 * Builds text for calling a stored procedure by reading its parameter metadata from the SQL Server
 * catalog views and turning each row into lines of generated code. BuildSprocCode drives the work:
 * it loads the parameter rows, maps each type ID through GetDbTypeString, and sends any ID with no
 * mapping to BuildDataTableCodeOfUserType. Table-type parameters produce a separate column block,
 * which comes before the parameter list in the result. The metadata queries go through the
 * inherited ExecuteTable and ExecuteScalar helpers, and nothing is kept between calls.
 */
using System;
using System.Text;
using System.Data;
using TALVITOR.DBUtility;
using TALVITOR.Utility;

namespace TALVITOR.DAL.Designer
{
	/// <summary>
	/// 用于生成调用存储过程的代码
	/// </summary>
	public class SprocedureBuilder : BaseData
	{
		#region LoadStoreProcParameters
		/// <summary>
		/// 从系统表中读取存储过程的参数信息
		/// </summary>
		/// <param name="procName">存储过程名</param>
		/// <returns></returns>
		public DataTable LoadStoreProcParameters(string procName)
		{
            // The name is concatenated into the SQL, so each single quote is doubled to keep it
            // inside the literal; a null name becomes an empty string.
            DataTable dt = ExecuteTable(
                @"select c.name as parameter_name, 
                c.system_type_id as type_name,
                c.max_length as max_length,
                c.is_output,c.name,c.precision,c.user_type_id
				from sys.objects pr 
				join sys.parameters c on pr.object_id=c.object_id
				where pr.name= '" + (procName ?? string.Empty).Replace("'", "''") + "'");
			// Keying on parameter_name makes the DataTable reject rows that share a name, so
			// setting the key fails if the query returns the same parameter name twice.
			dt.PrimaryKey = new DataColumn[] { dt.Columns[0] };
			return dt;
		}
		#endregion

		#region BuildDataTableCodeOfUserType
		/// <summary>
		/// 创建用户定义类型的类型声明参数
		/// </summary>
		/// <param name="userType">用户类型ID</param>
        /// <param name="userTypeName">用户类型名称</param>
		/// <returns></returns>
		public string BuildDataTableCodeOfUserType(int userType, ref string userTypeName)
		{
            StringBuilder sb = new StringBuilder();
            // The ID is an int from the caller and goes into the SQL as digits. The name goes back
            // through the ref argument even when the method returns early.
            userTypeName = TypeConvert.ToString(ExecuteScalar("select name from sys.table_types where user_type_id=" + userType.ToString()));
            // An empty name is treated as not being a table type, and BuildSprocCode reads the
            // empty return as "skip this parameter".
            if (userTypeName.Length == 0)
            {
                return string.Empty;
            }
            DataTable dt = ExecuteTable(
                @"select name, system_type_id, max_length, column_id from sys.columns
							where object_id = (select type_table_object_id from sys.table_types where user_type_id = " + userType.ToString() + ") order by column_id");
            // The first block lists each column with its C# type text from GetSystemTypeString;
            // columns are in column_id order.
            sb.AppendLine("    TYPE_SCHEMA = '',");
            foreach (DataRow dr in dt.Rows)
            {
                sb.AppendLine("    PARAM_NAME = '" + dr["name"].ToString() + "', DATA_TYPE = '"
                    + GetSystemTypeString(TypeConvert.ToInt(dr["system_type_id"])) + "'");
            }
            sb.AppendLine("EXECUTE(@p14, @p19, @p20, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13)");
            sb.AppendLine();
            sb.AppendLine("    PRECISION = 0,");
            // The second pass goes over the same rows and picks a keyword by type ID. 167 and 231
            // give NVARCHAR, 106 and 108 give DECIMAL, 56 gives INT, and anything else gives
            // VARIANT ending in a semicolon.
            foreach (DataRow dr in dt.Rows)
            {
                sb.Append("    PARAM_NAME = '" + dr["name"].ToString() + "',");
                int dataType = TypeConvert.ToInt(dr["system_type_id"]);
                if (dataType == 167 || dataType == 231)
                {
                    sb.AppendLine(" NVARCHAR " + dr["name"].ToString() + ",");
                }
                else if (dataType == 106 || dataType == 108)
                {
                    sb.AppendLine(" DECIMAL " + dr["name"].ToString() + ",");
                }
                else if (dataType == 56)
                {
                    sb.AppendLine(" INT " + dr["name"].ToString() + ",");
                }
                else
                {
                    sb.AppendLine(" VARIANT " + dr["name"].ToString() + ";");
                }
            }
            sb.AppendLine("    PRECISION = 0");
            sb.AppendLine();
            return sb.ToString();
        }
        #endregion

		#region GetSystemTypeString
		/// <summary>
		/// 返回.NET系统类型
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		private string GetSystemTypeString(int type)
		{
			// An ID not in the switch returns an empty string. For example, 231 gives
			// "typeof(string)" and 127 gives "typeof(int)".
			string result = string.Empty;
			switch (type)
			{
				case 34:
				result = "typeof(byte[])";
				break;
				case 35:
				case 99:
				case 167:
				case 231:
				result = "typeof(string)";
				break;
				case 48:
				result = "typeof(byte)";
				break;
				case 52:
				result = "typeof(short)";
				break;
				case 56:
				case 127:
				result = "typeof(int)";
				break;
				case 58:
				case 61:
				result = "typeof(DateTime)";
				break;
				case 59:
				case 60:
				case 106:
				case 108:
				case 122:
				result = "typeof(decimal)";
				break;
				case 62:
				result = "typeof(double)";
				break;
				case 104:
				result = "typeof(bool)";
				break;
				case 165:
				case 173:
				result = "typeof(byte[])";
				break;
				case 175:
				case 239:
				result = "typeof(string)";
				break;
			}
			return result;
		}
		#endregion

		#region GetDbTypeString
		/// <summary>
		/// 按数据类型返回系统类型字符
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		private string GetDbTypeString(int type)
		{
			// The empty result for an unlisted ID is the signal BuildSprocCode uses to try the ID
			// as a user-defined table type.
			string result = string.Empty;
			switch (type)
			{
				case 34:
				result = "SqlDbType.Image";
				break;
				case 35:
				result = "SqlDbType.Text";
				break;
				case 48:
				result = "SqlDbType.TinyInt";
				break;
				case 52:
				result = "SqlDbType.SmallInt";
				break;
				case 56:
				result = "SqlDbType.Int";
				break;
				case 58:
				result = "SqlDbType.SmallDateTime";
				break;
				case 59:
				result = "SqlDbType.Real";
				break;
				case 60:
				result = "SqlDbType.Money";
				break;
				case 61:
				result = "SqlDbType.DateTime";
				break;
				case 62:
				result = "SqlDbType.Float";
				break;
				case 99:
				result = "SqlDbType.NText";
				break;
				case 104:
				result = "SqlDbType.Bit";
				break;
				case 106:
				case 108:
				result = "SqlDbType.Decimal";
				break;
				case 122:
				result = "SqlDbType.SmallMoney";
				break;
				case 127:
				result = "SqlDbType.BigInt";
				break;
				case 165:
				result = "SqlDbType.VarBinary";
				break;
				case 167:
				result = "SqlDbType.VarChar";
				break;
				case 173:
				result = "SqlDbType.Binary";
				break;
				case 175:
				result = "SqlDbType.Char";
				break;
				case 231:
				result = "SqlDbType.NVarChar";
				break;
				case 239:
				result = "SqlDbType.NChar";
				break;
			}
			return result;
		}
		#endregion

		#region BuildSprocCode
		/// <summary>
		/// 生成调用存储过程和方法的代码
		/// </summary>
		/// <param name="procName">存储过程名</param>
		/// <returns></returns>
		public string BuildSprocCode(string procName)
		{
			DataTable dt = this.LoadStoreProcParameters(procName);
			StringBuilder sb = new StringBuilder();
			StringBuilder sbDataTable = new StringBuilder();
			// The first emitted line carries the parameter count; for a procedure with three
			// parameters it is " cast(3 as numeric) AS TotalRecord,".
			sb.AppendLine(" cast(" + dt.Rows.Count.ToString() + " as numeric) AS TotalRecord,");
			sb.AppendLine("    @suidx_temp    uniqueidentifier OUTPUT");
			foreach (DataRow dr in dt.Rows)
			{
				string paramName = dr["name"].ToString();
				int dataType = TypeConvert.ToInt(dr["type_name"]);
				int length = TypeConvert.ToInt(dr["max_length"]);
				int precision = TypeConvert.ToInt(dr["precision"]);
				bool isOutput = TypeConvert.ToBool(dr["is_output"]);
				// The type ID comes from the column aliased type_name, which actually holds
				// system_type_id.
				string dbType = GetDbTypeString(dataType);
				if (dbType.Length == 0)
				{
					string userTypeName = string.Empty;
					// A parameter with an unmapped type that is also not a table type is dropped
					// from the output entirely by the continue.
					string dataTableCode = BuildDataTableCodeOfUserType(TypeConvert.ToInt(dr["user_type_id"]), ref userTypeName);
					if (dataTableCode.Length > 0)
					{
						sbDataTable.AppendLine(dataTableCode);
						sb.Append("    " + paramName + " READONLY,");
					}
					continue;
				}
				sb.Append("    " + paramName + "    " + dbType);
				// A length is appended only for decimal and character types, and it is max_length
				// from the catalog, so an nvarchar(50) parameter shows 100.
				if (dataType == 106 || dataType == 108 || dataType == 167 || dataType == 175 || dataType == 231 || dataType == 239)
				{
					sb.Append(", " + length.ToString());
				}
				sb.AppendLine(",");
				// Output parameters get an OUTPUT line, plus a PRECISION line for decimals,
				// instead of a keyword-and-name line.
				if (isOutput)
				{
					if (dataType == 106 || dataType == 108)
					{
						sb.AppendLine("    PRECISION = " + precision.ToString() + ",");
					}
					sb.AppendLine("    OUTPUT,");
				}
				else if (dataType == 167 || dataType == 231)
				{
					// Catalog parameter names start with '@', so Substring(1) strips that
					// character before '@' is written again; an empty name would make Substring
					// throw.
					sb.AppendLine("    NVARCHAR @" + paramName.Substring(1) + ",");
				}
				else if (dataType == 106 || dataType == 108)
				{
					sb.AppendLine("    DECIMAL @" + paramName.Substring(1) + ",");
				}
				else if (dataType == 56)
				{
					sb.AppendLine("    INT @" + paramName.Substring(1) + ",");
				}
				else
				{
					sb.AppendLine("    VARIANT @" + paramName.Substring(1) + ";");
				}
			}
			// When table types are present, their blocks come first, followed by a blank line and
			// then the parameter list.
			if (sbDataTable.Length > 0)
			{
				return sbDataTable.ToString() + "\r\n" + sb.ToString();
			}
			return sb.ToString();
		}
		#endregion
	}
}
