// Stand-in (written from the project's callers) for the DevExpress controls: the menu manager an
// editor or grid may be given (the bar manager implements it).
namespace DevExpress.Utils.Menu
{
    public interface IDXMenuManager
    {
    }
}
