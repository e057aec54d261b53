// Stand-in (written from the project's callers) for the DevExpress charts: the enums of series,
// labels and axes.
namespace DevExpress.XtraCharts
{
    /// <summary>
    /// How a series' arguments are read: Qualitative keeps them as categories in the order first
    /// met; Numerical and DateTime sort them by their number or date.
    /// </summary>
    public enum ScaleType
    {
        Qualitative = 0,
        Numerical = 1,
        DateTime = 2
    }

    /// <summary>
    /// Value format of point labels; Percent shows a pie slice's share of its pie, other series'
    /// values times 100, with a % sign.
    /// </summary>
    public enum NumericFormat
    {
        General = 0,
        Percent = 1
    }

    /// <summary>
    /// What a point label shows.
    /// </summary>
    public enum PointView
    {
        Values = 0,
        ArgumentAndValues = 1
    }

    /// <summary>
    /// Outside: each pie label next to its slice; TwoColumns: the labels in a column left and right
    /// of the pie.
    /// </summary>
    public enum PieSeriesLabelPosition
    {
        Outside = 0,
        TwoColumns = 1
    }

    /// <summary>
    /// Held only.
    /// </summary>
    public enum ResolveOverlappingMode
    {
        None = 0,
        JustifyAllAroundPoint = 1
    }

    /// <summary>
    /// What a click selects at run time: a whole series or one point.
    /// </summary>
    public enum SeriesSelectionMode
    {
        Series = 0,
        Point = 1
    }
}
