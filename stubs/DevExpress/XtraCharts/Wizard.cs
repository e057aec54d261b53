// Stand-in (written from the project's callers) for the DevExpress charts: a namespace that a
// project file imports without naming a type from it; one internal marker type makes it exist.
namespace DevExpress.XtraCharts.Wizard
{
    internal static class NamespaceMarker { }
}
