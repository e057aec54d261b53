// Stand-in (written from the project's callers) for the DevExpress controls: editor enums.
namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// Border of an editor or label.
    /// </summary>
    public enum BorderStyles
    {
        Default = 0,
        NoBorder = 1,
        Simple = 2,
        UltraFlat = 3
    }

    /// <summary>
    /// What an editor button shows: an ellipsis, a drop-down arrow, a right arrow, or only its
    /// caption/image (Glyph).
    /// </summary>
    public enum ButtonPredefines
    {
        Ellipsis = 0,
        Combo = 1,
        Glyph = 2,
        Right = 3
    }

    /// <summary>
    /// Whether the text box of a button editor can be typed in (Standard), is read-only
    /// (DisableTextEditor), or is not shown at all (HideTextEditor: the editor is a button).
    /// </summary>
    public enum TextEditStyles
    {
        Standard = 0,
        DisableTextEditor = 1,
        HideTextEditor = 2
    }

    /// <summary>
    /// How a picture editor fits its image.
    /// </summary>
    public enum PictureSizeMode
    {
        Clip = 0,
        Stretch = 1,
        Zoom = 2
    }
}
