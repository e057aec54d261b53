// Stand-in (written from the project's callers) for the DevExpress controls: data enums.
namespace DevExpress.Data
{
    /// <summary>
    /// Kind of a column summary. CLGrid stores the value plus one in the database and casts
    /// back, so the numbering is fixed.
    /// </summary>
    public enum SummaryItemType
    {
        Sum = 0,
        Min = 1,
        Max = 2,
        Count = 3,
        Average = 4,
        Custom = 5,
        None = 6
    }

    /// <summary>
    /// Sort direction of a column.
    /// </summary>
    public enum ColumnSortOrder
    {
        None = 0,
        Ascending = 1,
        Descending = 2
    }
}
