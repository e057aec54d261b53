// Stand-in (written from the project's callers) for the DevExpress controls: enums of the
// editors namespace.
namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Place of an image on a button.
    /// </summary>
    public enum ImageLocation
    {
        Default = 0,
        MiddleCenter = 1,
        TopCenter = 4
    }

    /// <summary>
    /// Which way a label grows with its text: None keeps its size, Horizontal widens, Vertical
    /// keeps the width and grows in height (wrapping).
    /// </summary>
    public enum LabelAutoSizeMode
    {
        Default = 0,
        None = 1,
        Horizontal = 2,
        Vertical = 3
    }
}
