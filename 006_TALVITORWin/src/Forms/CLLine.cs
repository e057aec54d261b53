/*
 * Paints a label-derived control as one solid block in its foreground color, so it appears as a
 * line sized by the control.
 */
using System.Drawing;
namespace TALVITOR.Win.Forms
{
    public class CLLine : DevExpress.XtraEditors.LabelControl
    {
        string _title = string.Empty;

        public CLLine()
        {
            this.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
        }

        [System.ComponentModel.Browsable(true)]
        [System.Runtime.InteropServices.DispId(-501)]
        public Color LineColor
        {
            get { return this.ForeColor; }
            // Stores nothing itself; OnPaint reads ForeColor.
            set { this.ForeColor = value; }
        }


        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            Brush b = new SolidBrush(this.ForeColor);
            // Fills the whole control and skips base painting, so no text shows.
            g.FillRectangle(b, 0, 0, this.Width, this.Height);
        }
    }
}
