namespace TALVITOR.Win.BaseItem
{
    /// <summary>
    /// 档案列表(树形列表)的列对象
    /// </summary>
    public struct BaseItemGridColumn
    {
        /// <summary>
        /// 列名，也是查询结果的字段名
        /// </summary>
        public string ColName;

        /// <summary>
        /// 列标题
        /// </summary>
        public string ColCaption;

        /// <summary>
        /// 列宽，0表示使用默认宽度
        /// </summary>
        public int ColWidth;

        /// <summary>
        /// 取值的SQL表达式，查询时写成 select ColFieldName ColName；为空时直接取ColName
        /// </summary>
        public string ColFieldName;

        /// <summary>
        /// 数值或日期列的显示格式，为空时不格式化
        /// </summary>
        public string ColFormat;

        public BaseItemGridColumn(string colName, string caption, int width)
            : this(colName, caption, width, string.Empty)
        {
        }

        public BaseItemGridColumn(string colName, string caption, int width, string colFieldName)
        {
            ColName = colName;
            ColCaption = caption;
            ColWidth = width;
            ColFieldName = colFieldName;
            ColFormat = string.Empty;
        }
    }
}
