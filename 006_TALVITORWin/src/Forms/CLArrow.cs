using System;
using System.Drawing;

namespace TALVITOR.Win.Forms
{
    /// <summary>
    /// 箭头的指向，顺序与直线属性窗口中箭头下拉框的选项一致
    /// </summary>
    public enum ArrowDirectEnum
    {
        Right,
        Left,
        Down,
        Up,
        RightDown,
        RightUp,
        LeftDown,
        LeftUp
    }

    /// <summary>
    /// 流程图上的箭头：在控件区域内按指向画一条带箭头的线
    /// </summary>
    public class CLArrow : DevExpress.XtraEditors.LabelControl
    {
        private ArrowDirectEnum _arrowDirect = ArrowDirectEnum.Right;
        private int _lineWidth = 2;

        public CLArrow()
        {
            this.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        }

        /// <summary>
        /// 箭头指向
        /// </summary>
        public ArrowDirectEnum ArrowDirect
        {
            get { return _arrowDirect; }
            set { _arrowDirect = value; this.Invalidate(); }
        }

        /// <summary>
        /// 线宽(像素)
        /// </summary>
        public int LineWidth
        {
            get { return _lineWidth; }
            set { _lineWidth = value > 0 ? value : 1; this.Invalidate(); }
        }

        /// <summary>
        /// The creators set BackColor to the arrow colour as well, so the background is taken
        /// from the parent and only the arrow is drawn in ForeColor.
        /// </summary>
        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
        {
            e.Graphics.Clear(this.Parent != null ? this.Parent.BackColor : SystemColors.Control);
        }

        /// <summary>
        /// Draws the shaft from the side (or corner) opposite the direction to the side it points
        /// at, then a filled head about three line widths long; no label text is drawn.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            int m = _lineWidth;
            int l = m, t = m, r = this.Width - 1 - m, b = this.Height - 1 - m;
            int cx = this.Width / 2, cy = this.Height / 2;
            PointF from, to;
            switch (_arrowDirect)
            {
                case ArrowDirectEnum.Left: from = new PointF(r, cy); to = new PointF(l, cy); break;
                case ArrowDirectEnum.Down: from = new PointF(cx, t); to = new PointF(cx, b); break;
                case ArrowDirectEnum.Up: from = new PointF(cx, b); to = new PointF(cx, t); break;
                case ArrowDirectEnum.RightDown: from = new PointF(l, t); to = new PointF(r, b); break;
                case ArrowDirectEnum.RightUp: from = new PointF(l, b); to = new PointF(r, t); break;
                case ArrowDirectEnum.LeftDown: from = new PointF(r, t); to = new PointF(l, b); break;
                case ArrowDirectEnum.LeftUp: from = new PointF(r, b); to = new PointF(l, t); break;
                default: from = new PointF(l, cy); to = new PointF(r, cy); break;
            }
            float dx = to.X - from.X, dy = to.Y - from.Y;
            float len = (float)Math.Sqrt(dx * dx + dy * dy);
            if (len < 1)
            {
                return;
            }
            dx /= len; dy /= len;
            float head = Math.Min(Math.Max(6, _lineWidth * 3), len);
            PointF baseOfHead = new PointF(to.X - dx * head, to.Y - dy * head);
            float half = head * 0.6f;
            using (Pen pen = new Pen(this.ForeColor, _lineWidth))
            using (Brush brush = new SolidBrush(this.ForeColor))
            {
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                e.Graphics.DrawLine(pen, from, baseOfHead);
                e.Graphics.FillPolygon(brush, new PointF[] { to,
                    new PointF(baseOfHead.X - dy * half, baseOfHead.Y + dx * half),
                    new PointF(baseOfHead.X + dy * half, baseOfHead.Y - dx * half) });
            }
        }
    }
}
