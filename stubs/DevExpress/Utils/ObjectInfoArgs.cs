// Stand-in (written from the project's callers) for the DevExpress controls: base of the
// information objects handed to custom-draw events.
namespace DevExpress.Utils.Drawing
{
    public class ObjectInfoArgs
    {
    }
}
