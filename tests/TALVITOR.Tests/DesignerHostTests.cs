using System.ComponentModel.Design;
using System.Drawing;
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
    }
}
