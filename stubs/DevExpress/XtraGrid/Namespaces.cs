// Stand-in (written from the project's callers) for the DevExpress grid: namespaces that the
// project's files import without naming a type from them. Each holds one internal marker type so
// the namespace exists for those using directives.
namespace DevExpress.XtraGrid.Repository
{
    internal static class NamespaceMarker { }
}

namespace DevExpress.XtraGrid.Views.Layout
{
    internal static class NamespaceMarker { }
}
