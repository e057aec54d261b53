/*
 * Reads the POSHotKeys table, answers whether a function name or key value already exists, and
 * looks up an inventory name by code. Text inputs are quote-escaped while numbers are written
 * straight into the SQL, and each check treats any non-null scalar as a match.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using TALVITOR.Entity;
using TALVITOR.Utility;

namespace TALVITOR.DAL.BaseItemChain
{
    public class POSHotKeys : BaseItem.CommonBaseItem
    {
        /// <summary>
        /// 构造函数(收银机热键表POSHotKeys)
        /// </summary>
        public POSHotKeys()
            : base("POSHotKeys")
        {
            _Init();
        }

        private void _Init()
        {
        }

        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 加载收银机功能热键键值
        /// </summary>
        /// <returns></returns>
        public DataTable LoadHotKeys()
        {
            return ExecuteTable("Select * from POSHotKeys");
        }

        /// <summary>
        /// 查找功能名称是否存在
        /// </summary>
        /// <param name="functionName">功能名称</param>
        /// <param name="oldKeyValue">不再比较的键值，若>0</param>
        /// <returns>是否存在</returns>
        public bool ExistedFunctionName(string functionName, int oldKeyValue)
        {
            // A positive oldKeyValue leaves that key's own row out, so a key being edited does not
            // match its own name; 0 or less checks all rows.
            return (null != ExecuteScalar("select '1' from POSHotKeys where FunctionName='" + EscapeSqlText(functionName)
                + "'" + (oldKeyValue > 0 ? " and KeyValue<>" + oldKeyValue : "")));
        }

        /// <summary>
        /// 检查键值是否为已存在
        /// </summary>
        /// <param name="newKeyValue">新的键值</param>
        /// <returns></returns>
        public bool ExistedKeyValue(int newKeyValue)
        {
            return (null != ExecuteScalar("select '1' from POSHotKeys where KeyValue=" + newKeyValue));
        }

        public string GetInvName(string invCode)
        {
            // The scalar read from InventoryInfo is passed through TypeConvert.ToString before it
            // is returned.
            return TypeConvert.ToString(ExecuteScalar("select invName from InventoryInfo where invCode='"
                + EscapeSqlText(invCode) + "'"));
        }
    }
}
