/*
 * Wraps a DevExpress label so that callers can read and set text alignment as a single
 * System.Drawing.ContentAlignment value. The TextAlign property converts between that one value
 * and the appearance settings' separate vertical and horizontal alignments. Reading multiplies a
 * row factor by a column factor. Writing splits the value back into the two alignments.
 */
namespace TALVITOR.Win.Forms
{
    using System.ComponentModel;
    using DevExpress.Utils;

    /// <summary>
    /// 标签控件
    /// </summary>
    public class CLLabel : DevExpress.XtraEditors.LabelControl
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public CLLabel()
            : base()
        { }

        /// <summary>
        /// 控件上文本的对齐方式
        /// </summary>
        [Browsable(false)]
        public System.Drawing.ContentAlignment TextAlign
        {
            get
            {
                // The vertical code becomes a row factor: 1 or less gives 1, 2 gives 16, and
                // anything higher gives 256.
                int n = (int)Appearance.TextOptions.VAlignment;
                if (n <= 1) { n = 1; }
                else if (n == 2) { n = 16; }
                else { n = 256; }
                // The horizontal code becomes a column factor of 1, 2 or 4, and their product is
                // the result. For example, vertical 2 and horizontal 3 give 16 * 4 = 64.
                int s = (int)Appearance.TextOptions.HAlignment;
                if (s < 1) { s = 1; }
                else if (s == 2) { s = 2; }
                else if (s == 3) { s = 4; }
                return (System.Drawing.ContentAlignment)(n * s);
            }
            set
            {
                int n = (int)value;
                int s = 0;
                // Below 16 is the top row, below 256 the middle row, and everything else the
                // bottom row. Dividing by the row's base leaves the column part, which is 1, 2 or
                // 4.
                if (n < 16)
                {
                    Appearance.TextOptions.VAlignment = VertAlignment.Top;
                    s = n;
                }
                else if (n < 256)
                {
                    Appearance.TextOptions.VAlignment = VertAlignment.Center;
                    s = (n / 16);
                }
                else
                {
                    Appearance.TextOptions.VAlignment = VertAlignment.Bottom;
                    s = (n / 256);
                }
                // A column part of 4 becomes horizontal code 3, so 64 gives Center with s = 4 → 3.
                if (s >= 4) { s = 3; }
                Appearance.TextOptions.HAlignment = (HorzAlignment)s;
            }
        }
    }
}
