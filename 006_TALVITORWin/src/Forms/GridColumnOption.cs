using TALVITOR.Report;

namespace TALVITOR.Win.Forms
{
    /// <summary>
    /// 表格列的打印、合计选项，保存在列的Tag中
    /// </summary>
    public struct GridColumnOption
    {
        /// <summary>
        /// 是否打印该列
        /// </summary>
        public bool AllowPrint;

        /// <summary>
        /// 是否合计
        /// </summary>
        public bool AllowSum;

        /// <summary>
        /// 是否小计
        /// </summary>
        public bool AllowSubSum;

        /// <summary>
        /// 是否合并相同的单元格
        /// </summary>
        public bool AllowMerge;

        /// <summary>
        /// 打印时的合计方式
        /// </summary>
        public SumTypeEnum SummaryType;
    }
}
