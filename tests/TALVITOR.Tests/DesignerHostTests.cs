using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TALVITOR.Win.DesignerHost;
using TALVITOR.Win.Forms;
using Xunit;

namespace TALVITOR.Tests
{
    public class DesignerHostTests
    {
        [Fact]
        public void PanelAddsAndDeletesAnItem()
        {
            DesignerPanel panel = new DesignerPanel();
            bool asked = false;
            panel.BeforeDeleteComponent += delegate { asked = true; };
            CLLabelSimple label = panel.CreateLabel("lbl1", "text", new Point(10, 10), new Size(60, 20), "", 0, Color.Black);
            Assert.Same(label, panel.GetControl("lbl1"));

            panel.SelectControl(label);
            panel.RemoveSelectedItem();
            Assert.True(asked);
            Assert.Null(panel.GetControl("lbl1"));
            Assert.True(label.IsDisposed);
        }

        [Fact]
        public void KeysMoveAndCommandsAlignTheSelection()
        {
            DesignerPanel panel = new DesignerPanel();
            int moves = 0;
            panel.AfterComponentLocationChange += delegate { moves++; };
            CLLabelSimple a = panel.CreateLabel("a", "a", new Point(10, 10), new Size(60, 20), "", 0, Color.Black);
            CLLabelSimple b = panel.CreateLabel("b", "b", new Point(100, 50), new Size(60, 20), "", 0, Color.Black);

            panel.SelectControl(a);
            panel.DoKeyUp(new KeyEventArgs(Keys.Control | Keys.Right));
            Assert.Equal(20, a.Left);

            panel.SelectAll();
            Assert.True(panel.GlobalInvoke(StandardCommands.AlignTop));
            Assert.Equal(10, b.Top);
            Assert.Equal(2, moves);
        }

        // Under Mono a dialog disables every other open form, the designer's root form among them;
        // in a designer shown as a dialog, as frmDesignerWorkFlow is, a mouse click still selects
        // the control under it.
        [Fact]
        public void ClickInADialogSelectsThePlacedControl()
        {
            DesignerPanel panel = new DesignerPanel { Dock = DockStyle.Fill };
            CLLabelSimple a = panel.CreateLabel("a", "a", new Point(10, 10), new Size(60, 20), "", 0, Color.Black);
            panel.SelectControl(panel.CreateLabel("b", "b", new Point(100, 50), new Size(60, 20), "", 0, Color.Black));
            object[] selected = null;
            using (Form form = new Form())
            using (Timer t = new Timer { Interval = 500 })
            {
                form.Controls.Add(panel);
                form.Shown += delegate { Click(a, new Point(5, 5)); t.Start(); };
                t.Tick += delegate { t.Stop(); selected = panel.Selection(); form.Close(); };
                form.ShowDialog();
            }
            Assert.Equal(new object[] { a }, selected);
        }

        [StructLayout(LayoutKind.Sequential, Size = 192)]
        private struct XButtonEvent
        {
            public int type; public IntPtr serial; public int send_event; public IntPtr display, window, root, subwindow, time;
            public int x, y, x_root, y_root; public uint state, button; public int same_screen;
        }

        [DllImport("libX11")] private static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11")] private static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, ref XButtonEvent e);
        [DllImport("libX11")] private static extern int XCloseDisplay(IntPtr display);

        /// <summary>
        /// Puts the pointer on p in c and sends a press and release of the left button there through the
        /// X server, the way in which Mono hands a click on a disabled window to its enabled parent.
        /// </summary>
        private static void Click(Control c, Point p)
        {
            Point screen = c.PointToScreen(p);
            Cursor.Position = screen;
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            foreach (int type in new[] { 4, 5 }) // ButtonPress, ButtonRelease
            {
                XButtonEvent e = new XButtonEvent { type = type, window = c.Handle, x = p.X, y = p.Y, x_root = screen.X, y_root = screen.Y, button = 1, same_screen = 1 };
                XSendEvent(display, c.Handle, false, IntPtr.Zero, ref e);
            }
            XCloseDisplay(display);
        }
    }
}
