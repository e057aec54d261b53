using System.Collections.Generic;
using System.Drawing;

namespace TALVITOR.Report
{
    /// <summary>
    /// 排好版的一个单元格（位置以 1/100 英寸计，未缩放）
    /// </summary>
    public class ReportCell
    {
        public RectangleF Bounds;
        public string Text;
        public Font Font;
        public TextAlignEnum TextAlign;
        public bool HasBorder;
        public Image Image;

        public void Draw(Graphics g)
        {
            RectangleF r = Bounds;
            if (Image != null)
            {
                // The image keeps its aspect ratio inside the cell and follows the text alignment.
                float scale = System.Math.Min((r.Width - 2) / Image.Width, (r.Height - 2) / Image.Height);
                if (scale > 1) scale = 1;
                float w = Image.Width * scale, h = Image.Height * scale;
                float x = TextAlign == TextAlignEnum.Left ? r.X + 1 : TextAlign == TextAlignEnum.Right ? r.Right - w - 1 : r.X + (r.Width - w) / 2;
                g.DrawImage(Image, x, r.Y + (r.Height - h) / 2, w, h);
            }
            if (!string.IsNullOrEmpty(Text))
            {
                using (StringFormat sf = new StringFormat())
                {
                    sf.Alignment = TextAlign == TextAlignEnum.Left ? StringAlignment.Near : TextAlign == TextAlignEnum.Right ? StringAlignment.Far : StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Trimming = StringTrimming.EllipsisCharacter;
                    g.DrawString(Text, Font, Brushes.Black, new RectangleF(r.X + 2, r.Y + 1, r.Width - 4, r.Height - 2), sf);
                }
            }
            if (HasBorder)
            {
                g.DrawRectangle(Pens.Black, r.X, r.Y, r.Width, r.Height);
            }
        }
    }

    /// <summary>
    /// 排好版的一页
    /// </summary>
    public class ReportPage
    {
        private List<ReportCell> _cells = new List<ReportCell>();

        public List<ReportCell> Cells
        {
            get { return _cells; }
        }

        /// <summary>
        /// 页边距处的原点
        /// </summary>
        public PointF Origin { get; set; }

        /// <summary>
        /// 内容宽于纸张时按此比例缩小
        /// </summary>
        public float Scale { get; set; }

        public void Draw(Graphics g)
        {
            System.Drawing.Drawing2D.GraphicsState state = g.Save();
            g.TranslateTransform(Origin.X, Origin.Y);
            g.ScaleTransform(Scale, Scale);
            foreach (ReportCell cell in _cells)
            {
                cell.Draw(g);
            }
            g.Restore(state);
        }
    }
}
