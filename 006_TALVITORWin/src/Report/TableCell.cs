using System.Drawing;

namespace TALVITOR.Report
{
    /// <summary>
    /// 打印表格的单元格
    /// </summary>
    public class TableCell
    {
        private TextAlignEnum? _textAlign;
        private bool? _hasBorder;
        private int _spanRowCount = 1;
        private int _spanColCount = 1;

        public string Text { get; set; }

        public Image Image { get; set; }

        /// <summary>
        /// 字体，为空时使用表格的默认字体
        /// </summary>
        public Font Font { get; set; }

        /// <summary>
        /// 跨越的行数，至少为 1
        /// </summary>
        public int SpanRowCount
        {
            get { return _spanRowCount; }
            set { _spanRowCount = value < 1 ? 1 : value; }
        }

        /// <summary>
        /// 跨越的列数，至少为 1
        /// </summary>
        public int SpanColCount
        {
            get { return _spanColCount; }
            set { _spanColCount = value < 1 ? 1 : value; }
        }

        /// <summary>
        /// 对齐方式。未设置时取所在列的对齐方式（固定行取列的 FixAlign）
        /// </summary>
        public TextAlignEnum TextAlign
        {
            get { return _textAlign ?? TextAlignEnum.Left; }
            set { _textAlign = value; }
        }

        /// <summary>
        /// 是否有边框。未设置时取表格的 HasBorder
        /// </summary>
        public bool HasBorder
        {
            get { return _hasBorder ?? true; }
            set { _hasBorder = value; }
        }

        internal TextAlignEnum GetTextAlign(TextAlignEnum columnAlign)
        {
            return _textAlign ?? columnAlign;
        }

        internal bool GetHasBorder(bool tableBorder)
        {
            return _hasBorder ?? tableBorder;
        }
    }
}
