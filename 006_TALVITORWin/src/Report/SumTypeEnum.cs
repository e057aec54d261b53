namespace TALVITOR.Report
{
    /// <summary>
    /// 列的合计方式。None 之后的值比 DevExpress 的 SummaryItemType 大 1（Sum 为 1，Count 为 4）
    /// </summary>
    public enum SumTypeEnum
    {
        None,
        Sum,
        Min,
        Max,
        Count,
        Average,
        Custom
    }
}
