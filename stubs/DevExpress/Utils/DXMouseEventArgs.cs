// Stand-in (written from the project's callers) for the DevExpress controls: mouse event data a
// handler can mark as handled, so the control skips its own reaction to the click.
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class DXMouseEventArgs : MouseEventArgs
    {
        public DXMouseEventArgs(MouseButtons buttons, int clicks, int x, int y, int delta)
            : base(buttons, clicks, x, y, delta)
        {
        }

        public bool Handled { get; set; }

        /// <summary>
        /// The same arguments as a DXMouseEventArgs: the object itself when it is one (so Handled
        /// reaches the control that raised it), otherwise a copy.
        /// </summary>
        public static DXMouseEventArgs GetMouseArgs(MouseEventArgs e)
        {
            DXMouseEventArgs dx = e as DXMouseEventArgs;
            if (dx != null) return dx;
            return new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
        }
    }
}
