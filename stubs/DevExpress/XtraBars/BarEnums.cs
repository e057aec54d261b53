// Stand-in (written from the project's callers) for the DevExpress bars: the enums of bars, items
// and links.
using System;

namespace DevExpress.XtraBars
{
    /// <summary>
    /// Check buttons flip Down on each click before ItemClick is raised.
    /// </summary>
    public enum BarButtonStyle
    {
        Default = 0,
        Check = 1
    }

    /// <summary>
    /// Edges a bar may be docked to (held only).
    /// </summary>
    [Flags]
    public enum BarCanDockStyle
    {
        Bottom = 16
    }

    /// <summary>
    /// The edge of the form a bar stands on; it picks the dock control that hosts the bar.
    /// </summary>
    public enum BarDockStyle
    {
        None = 0,
        Left = 1,
        Top = 2,
        Right = 3,
        Bottom = 4
    }

    /// <summary>
    /// Right puts the link at the far end of its bar.
    /// </summary>
    public enum BarItemLinkAlignment
    {
        Default = 0,
        Left = 1,
        Right = 2
    }

    /// <summary>
    /// Standard shows a tool button's image only (its caption when it has none); CaptionGlyph shows both.
    /// </summary>
    public enum BarItemPaintStyle
    {
        Standard = 0,
        Caption = 1,
        CaptionGlyph = 2
    }

    /// <summary>
    /// Only Always shows an item; there is no customizing mode, so OnlyInCustomizing hides it.
    /// </summary>
    public enum BarItemVisibility
    {
        Always = 0,
        Never = 1,
        OnlyInCustomizing = 2
    }

    /// <summary>
    /// Which of a link's own settings override its item's (Width: the link's width).
    /// </summary>
    [Flags]
    public enum BarLinkUserDefines
    {
        None = 0,
        Width = 1
    }
}
