// Stand-in (written from the project's callers) for the DevExpress printing library: the options
// of an export to an Excel file.
namespace DevExpress.XtraPrinting
{
    /// <summary>
    /// Text: cells are written as the text shown in the grid; Value: numbers and dates are
    /// written as values.
    /// </summary>
    public enum TextExportMode
    {
        Value = 0,
        Text = 1
    }

    /// <summary>
    /// The written file holds no hyperlinks, so exportHyperlinks has nothing to switch.
    /// </summary>
    public class XlsExportOptions
    {
        public XlsExportOptions(TextExportMode textExportMode, bool showGridLines, bool exportHyperlinks)
        {
            TextExportMode = textExportMode;
            ShowGridLines = showGridLines;
        }

        public TextExportMode TextExportMode { get; private set; }

        public bool ShowGridLines { get; private set; }
    }
}
