// Stand-in (written from the project's callers) for the DevExpress controls: shared enums.
namespace DevExpress.Utils
{
    /// <summary>
    /// Horizontal text placement. CLLabel casts it to and from int (Near 1, Center 2, Far 3).
    /// </summary>
    public enum HorzAlignment
    {
        Default = 0,
        Near = 1,
        Center = 2,
        Far = 3
    }

    /// <summary>
    /// Vertical text placement. CLLabel casts it to int (Top 1, Center 2, Bottom 3).
    /// </summary>
    public enum VertAlignment
    {
        Default = 0,
        Top = 1,
        Center = 2,
        Bottom = 3
    }

    public enum WordWrap
    {
        Default = 0,
        Wrap = 1,
        NoWrap = 2
    }

    /// <summary>
    /// Three-state switch: Default leaves the choice to the owner.
    /// </summary>
    public enum DefaultBoolean
    {
        True = 0,
        False = 1,
        Default = 2
    }

    public enum FormatType
    {
        None = 0,
        Numeric = 1,
        DateTime = 2
    }

    /// <summary>
    /// Side of a control that holds its caption.
    /// </summary>
    public enum Locations
    {
        Default = 0,
        Top = 1
    }

    /// <summary>
    /// Place of a caption image relative to the caption text.
    /// </summary>
    public enum GroupElementLocation
    {
        Default = 0,
        AfterText = 2
    }
}
