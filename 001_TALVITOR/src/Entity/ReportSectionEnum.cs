namespace TALVITOR.Entity
{
    /// <summary>
    /// Print sections of a report, from the page header down to the page footer. The number is
    /// stored in iPrintPart and in the AppName key of the row/column items; 0 is not printed.
    /// </summary>
    public enum ReportSectionEnum
    {
        Header = 1,
        Top = 2,
        Body = 3,
        Footer = 4,
        Bottom = 5
    }
}
