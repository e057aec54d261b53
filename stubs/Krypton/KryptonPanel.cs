// Stand-in (written from the updater's callers) for the Krypton toolkit: a panel that paints
// its StateCommon colours as a top-to-bottom gradient.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    public class KryptonPanel : Panel, ISupportInitialize
    {
        private readonly PaletteBack stateCommon;

        public KryptonPanel()
        {
            stateCommon = new PaletteBack(this);
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// Kept for the designer code; the colours come from StateCommon.
        /// </summary>
        public PaletteBackStyle PanelBackStyle { get; set; }

        public PaletteBack StateCommon
        {
            get { return stateCommon; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (stateCommon.Color1.IsEmpty || ClientRectangle.Width <= 0 || ClientRectangle.Height <= 0)
            {
                base.OnPaintBackground(e);
                return;
            }
            Color color2 = stateCommon.Color2.IsEmpty ? stateCommon.Color1 : stateCommon.Color2;
            using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, stateCommon.Color1, color2, LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
        }
    }
}
