using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace TALVITOR.Report
{
    /// <summary>
    /// 打印表格的列。宽度以像素计（打印时 1 像素为 1/100 英寸）
    /// </summary>
    public class RenderColumn
    {
        private TextAlignEnum _fixAlign = TextAlignEnum.Center;

        /// <summary>
        /// 列宽，0 表示不打印此列
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// 表格按百分比设置宽度时（RenderTable.IsPercentWidth）的列宽百分比
        /// </summary>
        public double PercentWidth { get; set; }

        /// <summary>
        /// 固定行（列头）的对齐方式
        /// </summary>
        public TextAlignEnum FixAlign
        {
            get { return _fixAlign; }
            set { _fixAlign = value; }
        }

        /// <summary>
        /// 数据行的对齐方式
        /// </summary>
        public TextAlignEnum TextAlign { get; set; }

        /// <summary>
        /// 合计行显示的文本（表格控件脚注中的合计）。为空时由打印数据计算
        /// </summary>
        public string SummaryText { get; set; }

        public SumTypeEnum SumType { get; set; }
    }

    /// <summary>
    /// 打印表格的行
    /// </summary>
    public class RenderRow
    {
        /// <summary>
        /// 行高，0 表示按表格的行高或按内容计算
        /// </summary>
        public int Height { get; set; }
    }

    /// <summary>
    /// 打印表格：行列单元格、跨行跨列、列宽、每页重复的固定行（列头）、本页合计与总合计行
    /// </summary>
    public class RenderTable
    {
        private TableCell[,] _cells;
        private List<RenderColumn> _cols = new List<RenderColumn>();
        private List<RenderRow> _rows = new List<RenderRow>();
        private int _width;
        private bool _hasBorder = true;

        public RenderTable(int rows, int cols)
        {
            _cells = new TableCell[rows, cols];
            for (int r = 0; r < rows; r++)
            {
                _rows.Add(new RenderRow());
                for (int c = 0; c < cols; c++)
                {
                    _cells[r, c] = new TableCell();
                }
            }
            for (int c = 0; c < cols; c++)
            {
                _cols.Add(new RenderColumn());
            }
        }

        public TableCell this[int row, int col]
        {
            get { return _cells[row, col]; }
        }

        public List<RenderColumn> Cols
        {
            get { return _cols; }
        }

        public List<RenderRow> Rows
        {
            get { return _rows; }
        }

        public int ColsCount
        {
            get { return _cols.Count; }
        }

        public int RowsCount
        {
            get { return _rows.Count; }
        }

        /// <summary>
        /// 固定行数（列头），换页时在每页重复
        /// </summary>
        public int FixRowsCount { get; set; }

        public int FixRowHeight { get; set; }

        public int RowHeight { get; set; }

        /// <summary>
        /// 表格宽度。按百分比设置列宽时为设置的宽度，否则为各列宽度之和
        /// </summary>
        public int Width
        {
            get
            {
                if (IsPercentWidth && _width > 0)
                    return _width;
                int width = 0;
                foreach (RenderColumn col in _cols)
                {
                    width += col.Width;
                }
                return width;
            }
            set { _width = value; }
        }

        /// <summary>
        /// 列宽按 PercentWidth 占 Width 的百分比计算
        /// </summary>
        public bool IsPercentWidth { get; set; }

        public bool HasBorder
        {
            get { return _hasBorder; }
            set { _hasBorder = value; }
        }

        public bool NeedSum { get; set; }

        public bool NeedPageSum { get; set; }

        public string SumCaption { get; set; }

        public string PageSumCaption { get; set; }

        public int PageSumRowHeight { get; set; }

        public Font PageSumFont { get; set; }

        /// <summary>
        /// 打印时的列宽
        /// </summary>
        internal float GetColumnWidth(int col)
        {
            if (IsPercentWidth && _width > 0)
                return (float)(_width * _cols[col].PercentWidth / 100.0);
            return _cols[col].Width;
        }

        internal float GetTableWidth()
        {
            float width = 0;
            for (int c = 0; c < _cols.Count; c++)
            {
                width += GetColumnWidth(c);
            }
            return width;
        }

        /// <summary>
        /// 按列的合计方式计算数据行 fromRow 到 toRow（含）的合计文本
        /// </summary>
        internal string GetSumText(int col, int fromRow, int toRow)
        {
            SumTypeEnum sumType = _cols[col].SumType;
            decimal sum = 0, min = 0, max = 0;
            int count = 0, texts = 0, decimals = 0;
            bool grouped = false;
            for (int r = fromRow; r <= toRow; r++)
            {
                string text = _cells[r, col].Text;
                if (string.IsNullOrEmpty(text))
                    continue;
                texts++;
                decimal value;
                if (!decimal.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out value)
                    && !decimal.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out value))
                    continue;
                int dot = text.LastIndexOf('.');
                if (dot >= 0)
                    decimals = Math.Max(decimals, text.Length - dot - 1);
                grouped |= text.IndexOf(',') >= 0;
                min = count == 0 ? value : Math.Min(min, value);
                max = count == 0 ? value : Math.Max(max, value);
                sum += value;
                count++;
            }
            if (sumType == SumTypeEnum.Count)
                return texts.ToString();
            if (count == 0)
                return string.Empty;
            decimal result;
            switch (sumType)
            {
                case SumTypeEnum.Min:
                    result = min;
                    break;
                case SumTypeEnum.Max:
                    result = max;
                    break;
                case SumTypeEnum.Average:
                    result = sum / count;
                    decimals = Math.Max(decimals, 2);
                    break;
                default:
                    result = sum;
                    break;
            }
            return result.ToString((grouped ? "N" : "F") + decimals);
        }
    }
}
