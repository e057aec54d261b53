namespace TALVITOR.Entity
{
    /// <summary>
    /// Reference type of a query filter item, stored in irefertype (see the list of the query
    /// item editor: 1 item reference, 4 list, 7 query statement, 8 HR item, 11 item name,
    /// 14 statement list).
    /// </summary>
    public enum ReferTypeEnum
    {
        ReferenceFile = 1,
        ValueList = 4,
        QueryList = 7,
        PriceIndexList = 8,
        FlowList = 11,
        CacheList = 14
    }
}
