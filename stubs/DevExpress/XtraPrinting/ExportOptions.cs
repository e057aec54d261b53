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

    public class XlsExportOptions
    {
        public XlsExportOptions()
            : this(TextExportMode.Value, true, true)
        {
        }

        public XlsExportOptions(TextExportMode textExportMode, bool showGridLines, bool exportHyperlinks)
        {
            TextExportMode = textExportMode;
            ShowGridLines = showGridLines;
            ExportHyperlinks = exportHyperlinks;
        }

        public TextExportMode TextExportMode { get; set; }

        public bool ShowGridLines { get; set; }

        public bool ExportHyperlinks { get; set; }
    }
}
