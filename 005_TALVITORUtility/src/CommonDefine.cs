namespace TALVITOR.Utility
{
    /// <summary>
    /// 公用常量
    /// </summary>
    public class CommonDefine
    {
        public const string c_strSlashChar = "[";
        public const string c_strBackSlashChar = "]";
        public const string c_strCommaChar = ",";
        public const string c_strSingleQuote = "'";
        public const string c_strTwoSingleQuote = "''";
        /// <summary>
        /// 校验公式时表达式列的列名
        /// </summary>
        public const string c_strTableSheetFieldName = "SheetFieldFormula";
        public const string c_strSheetFiledError = "公式中的项目没有设置值: '";
    }
}
