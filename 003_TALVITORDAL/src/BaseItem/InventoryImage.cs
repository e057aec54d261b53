/*
 * Reads the picture code table vericode, whose name is passed to the base class. ExistPicCode
 * reports whether any row carries a given picture code. LoadList and LoadClassList return only
 * pictures not yet linked (invcode and description null, relationstatus 0); LoadList also filters
 * by class name. Two private helpers turn text into SQL literals: EscapeSqlText doubles single
 * quotes, and ToSqlLiteral wraps a value in quotes.
 */
using System;
using TALVITOR.Entity.BaseItem;
using System.Data;
using System.Globalization;

namespace TALVITOR.DAL.BaseItem
{
    public class InventoryImage : CommonBaseItem
    {
        /// <summary>
        /// 构造函数(图片编码表vericode)
        /// </summary>
        public InventoryImage()
            : base("vericode")
        {
            _Init();
        }

        private void _Init()
        {
        }

        /// <summary>
        /// 判断指定图片是否已经关联
        /// </summary>
        /// <param name="code">存货编码或部门编码</param>
        public bool ExistPicCode(string code)
        {
            bool result = false;

            // Any non-null value from ExecuteScalar counts as existing, so the first matching row
            // is enough.
            result = (null == ExecuteScalar("select picturecode from vericode where picturecode='" + EscapeSqlText(code) + "'"))
                ? false
                : true;

            return result;
        }

        /// <summary>
        /// 从图片编码表中加载指定条件的图片列表
        /// </summary>
        /// <param name="classname">图片编码的名称（或内码）</param>
        /// <returns>tblData</returns>
        public DataTable LoadList(string classname)
        {
            // The class name is inserted through ToSqlLiteral rather than plain escaping, so a
            // null class name throws instead of producing a query.
            return ExecuteTable("select picturecode from vericode where (invcode is null and description is null) and relationstatus=0 and classname=" + ToSqlLiteral(classname) + " order by picturecode");
        }

        /// <summary>
        /// 加载图片编码表中的物料分类
        /// </summary>
        /// <returns>tblData</returns>
        public DataTable LoadClassList()
        {
            // There is no DISTINCT here, so a class name appears once for each unlinked picture in
            // that class.
            return ExecuteTable("select classname from vericode where (invcode is null and description is null) and relationstatus=0 order by classname");
        }

        private static string EscapeSqlText(string value)
        {
            // A null value stays null; "a'b" becomes "a''b".
            return value == null ? null : value.Replace("'", "''");
        }

        private static string ToSqlLiteral(string value)
        {
            // The exception names classname, the parameter of LoadList, which is the method that
            // supplies this value.
            if (value == null)
                throw new ArgumentNullException("classname");
            long number;
            // Whole numbers are written as quoted text exactly as given, so "-42" becomes '-42'.
            // Anything else ends up quoted as well.
            if (long.TryParse(value, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out number))
                return "'" + EscapeSqlText(value) + "'";
            // A value that is already wrapped in quotes, with every inner quote doubled, is
            // returned unchanged; for example 'ab''c' is kept as it is.
            if (value.Length >= 2 && value[0] == '\'' && value[value.Length - 1] == '\''
                && value.Substring(1, value.Length - 2).Replace("''", "").IndexOf('\'') < 0)
                return value;
            // Every other value is escaped and wrapped. For example, Tools becomes 'Tools', and
            // 'a'b' (which has a lone inner quote) becomes '''a''b'''.
            return "'" + EscapeSqlText(value) + "'";
        }
    }
}
