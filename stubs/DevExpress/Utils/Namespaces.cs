// Stand-in (written from the project's callers) for the DevExpress controls: namespaces that the
// project's files import without naming a type from them. Each holds one internal marker type so
// the namespace exists for those using directives.
namespace DevExpress
{
    internal static class NamespaceMarker { }
}

namespace DevExpress.Skins
{
    internal static class NamespaceMarker { }
}

namespace DevExpress.XtraEditors.Filtering
{
    internal static class NamespaceMarker { }
}

namespace DevExpress.XtraEditors.Popup
{
    internal static class NamespaceMarker { }
}
