using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using TALVITOR.Utility;

namespace TALVITOR.Report
{
    /// <summary>
    /// 页眉或页脚：其中的表格印在每一页的顶部或底部
    /// </summary>
    public class PrintSection
    {
        private List<RenderTable> _tables = new List<RenderTable>();

        internal List<RenderTable> Tables
        {
            get { return _tables; }
        }

        public void RenderTable(RenderTable table)
        {
            _tables.Add(table);
        }
    }

    /// <summary>
    /// 打印系统：标题和表格按顺序排到页面上（表格跨页时重复固定行、加本页合计），
    /// 页眉页脚印在每页，可预览、导出，打印到系统打印机
    /// </summary>
    public class CLPrintingSystem
    {
        /// <summary>
        /// 纸张名称与尺寸（1/100 英寸）
        /// </summary>
        internal static readonly string[] PaperNames = { "A4", "A3", "A5", "B5", "Letter" };
        private static readonly Size[] PaperSizes = { new Size(827, 1169), new Size(1169, 1654), new Size(583, 827), new Size(717, 1012), new Size(850, 1100) };
        private static readonly PaperKind[] PaperKinds = { PaperKind.A4, PaperKind.A3, PaperKind.A5, PaperKind.B5, PaperKind.Letter };
        private const string SettingFile = "PrintPageSetting.ini";
        private const float ItemSpace = 5;

        private PrintSection _header = new PrintSection();
        private PrintSection _footer = new PrintSection();
        // Body items in print order: a RenderTable or a title.
        private List<object> _items = new List<object>();
        private List<ReportPage> _pages = new List<ReportPage>();
        private string _paperName = "A4";
        private int _margin = 50;

        private Font _bodyFont = new Font("宋体", 9F);
        private Font _boldFont = new Font("宋体", 9F, FontStyle.Bold);
        private Font _titleFont = new Font("宋体", 16F, FontStyle.Bold);

        private class TitleItem
        {
            public string Text;
            public int Width;
        }

        public CLPrintingSystem()
        {
            AllowExport = true;
        }

        /// <summary>
        /// 每次取得一个新的打印文档
        /// </summary>
        public static CLPrintingSystem DefaultPrintingSystem
        {
            get { return new CLPrintingSystem(); }
        }

        public string DocumentName { get; set; }

        /// <summary>
        /// 预览窗口中是否可以导出
        /// </summary>
        public bool AllowExport { get; set; }

        public PrintSection Header
        {
            get { return _header; }
        }

        public PrintSection Footer
        {
            get { return _footer; }
        }

        public string PaperName
        {
            get { return _paperName; }
            set { _paperName = Array.IndexOf(PaperNames, value) >= 0 ? value : "A4"; }
        }

        public bool Landscape { get; set; }

        /// <summary>
        /// 页边距（1/100 英寸）
        /// </summary>
        public int Margin
        {
            get { return _margin; }
            set { _margin = Math.Max(0, value); }
        }

        /// <summary>
        /// 最近一次排版的页
        /// </summary>
        public List<ReportPage> Pages
        {
            get { return _pages; }
        }

        /// <summary>
        /// 纸张大小（1/100 英寸），已按横向调换
        /// </summary>
        public Size PageSize
        {
            get
            {
                Size size = PaperSizes[Array.IndexOf(PaperNames, _paperName)];
                return Landscape ? new Size(size.Height, size.Width) : size;
            }
        }

        private string SettingSection
        {
            get { return string.IsNullOrEmpty(DocumentName) ? "Default" : DocumentName; }
        }

        /// <summary>
        /// 读取本文档保存的纸张、方向和页边距
        /// </summary>
        public void LoadPageSettings()
        {
            string path = FileHelper.GetFullFileName(SettingFile);
            if (!File.Exists(path))
                return;
            INIFile ini = new INIFile(path);
            string paper = ini.IniReadValue(SettingSection, "Paper");
            if (paper.Length > 0)
                PaperName = paper;
            Landscape = ini.IniReadValue(SettingSection, "Landscape") == "1";
            string margin = ini.IniReadValue(SettingSection, "Margin");
            if (margin.Length > 0)
                Margin = TypeConvert.ToInt(margin);
        }

        public void SavePageSettings()
        {
            INIFile ini = new INIFile(FileHelper.GetFullFileName(SettingFile));
            ini.IniWriteValue(SettingSection, "Paper", PaperName);
            ini.IniWriteValue(SettingSection, "Landscape", Landscape ? "1" : "0");
            ini.IniWriteValue(SettingSection, "Margin", Margin.ToString());
        }

        /// <summary>
        /// 标题，居中于给定宽度（0 为内容宽度）
        /// </summary>
        public void RenderTitle(string title, int width)
        {
            _items.Add(new TitleItem { Text = title, Width = width });
        }

        public void RenderTable(RenderTable table)
        {
            _items.Add(table);
        }

        /// <summary>
        /// 预览
        /// </summary>
        public void PrintDialog()
        {
            using (frmPrintPreview f = new frmPrintPreview(this))
            {
                f.ShowDialog();
            }
        }

        /// <summary>
        /// 打印到系统默认打印机
        /// </summary>
        public void Print()
        {
            Print(null);
        }

        internal void Print(PrinterSettings settings)
        {
            if (PrinterSettings.InstalledPrinters.Count == 0)
            {
                MessageBox.Show("没有安装打印机，无法打印。", DocumentName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            PrintDocument doc = new PrintDocument();
            doc.DocumentName = DocumentName;
            if (settings != null)
                doc.PrinterSettings = settings;
            doc.DefaultPageSettings.Landscape = Landscape;
            doc.DefaultPageSettings.Margins = new Margins(Margin, Margin, Margin, Margin);
            PaperKind kind = PaperKinds[Array.IndexOf(PaperNames, _paperName)];
            foreach (PaperSize size in doc.PrinterSettings.PaperSizes)
            {
                if (size.Kind == kind)
                {
                    doc.DefaultPageSettings.PaperSize = size;
                    break;
                }
            }
            List<ReportPage> pages = null;
            int index = 0;
            doc.PrintPage += delegate(object sender, PrintPageEventArgs e)
            {
                if (pages == null)
                    pages = Paginate(e.Graphics, e.MarginBounds);
                if (pages.Count > 0)
                    pages[index].Draw(e.Graphics);
                index++;
                e.HasMorePages = index < pages.Count;
            };
            try
            {
                doc.Print();
            }
            catch (InvalidPrinterException ex)
            {
                MessageBox.Show(ex.Message, DocumentName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 按当前纸张排版（不需要打印机），返回页数
        /// </summary>
        public int CreatePages()
        {
            using (Bitmap bmp = CreatePageBitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                Size size = PageSize;
                _pages = Paginate(g, new RectangleF(Margin, Margin, size.Width - 2 * Margin, size.Height - 2 * Margin));
            }
            return _pages.Count;
        }

        /// <summary>
        /// 画出一页的图像，zoom 为 1 时一个像素是 1/100 英寸
        /// </summary>
        public Bitmap RenderPageImage(int pageIndex, float zoom)
        {
            Size size = PageSize;
            Bitmap bmp = CreatePageBitmap((int)(size.Width * zoom), (int)(size.Height * zoom));
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                g.ScaleTransform(zoom, zoom);
                _pages[pageIndex].Draw(g);
            }
            return bmp;
        }

        private static Bitmap CreatePageBitmap(int width, int height)
        {
            Bitmap bmp = new Bitmap(Math.Max(1, width), Math.Max(1, height));
            bmp.SetResolution(100, 100);
            return bmp;
        }

        /// <summary>
        /// 导出：文本文件为各表格的制表符分隔文本，图片为每页一个 png 文件
        /// </summary>
        public void Export(string fileName)
        {
            if (Path.GetExtension(fileName).ToLower() == ".png")
            {
                for (int i = 0; i < _pages.Count; i++)
                {
                    string name = _pages.Count == 1 ? fileName : Path.Combine(Path.GetDirectoryName(fileName),
                        Path.GetFileNameWithoutExtension(fileName) + "_" + (i + 1) + ".png");
                    using (Bitmap bmp = RenderPageImage(i, 1))
                    {
                        bmp.Save(name, System.Drawing.Imaging.ImageFormat.Png);
                    }
                }
                return;
            }
            StringBuilder sb = new StringBuilder();
            List<object> items = new List<object>(_header.Tables.ToArray());
            items.AddRange(_items);
            items.AddRange(_footer.Tables.ToArray());
            foreach (object item in items)
            {
                RenderTable t = item as RenderTable;
                if (t == null)
                {
                    sb.AppendLine(((TitleItem)item).Text);
                    continue;
                }
                for (int r = 0; r < t.RowsCount; r++)
                {
                    List<string> texts = new List<string>();
                    for (int c = 0; c < t.ColsCount; c++)
                    {
                        if (t.GetColumnWidth(c) > 0)
                            texts.Add(t[r, c].Text ?? string.Empty);
                    }
                    sb.AppendLine(string.Join("\t", texts.ToArray()));
                }
            }
            File.WriteAllText(fileName, sb.ToString(), Encoding.UTF8);
        }

        #region 排版

        /// <summary>
        /// 一个表格的排版数据：列位置、行高和跨行跨列的所属单元格
        /// </summary>
        private class TableLayout
        {
            public RenderTable Table;
            public float[] ColX;
            public float[] Heights;
            public int[,] OwnerRow;
            public int[,] OwnerCol;

            public float Height(int from, int to)
            {
                float h = 0;
                for (int r = from; r <= to; r++) h += Heights[r];
                return h;
            }
        }

        private List<ReportPage> _layoutPages;
        private Graphics _g;
        private float _y, _top, _bottom;

        /// <summary>
        /// 把页眉、正文和页脚排到 area 大小的页面上
        /// </summary>
        internal List<ReportPage> Paginate(Graphics g, RectangleF area)
        {
            _g = g;
            _layoutPages = new List<ReportPage>();
            float contentWidth = 0;
            List<RenderTable> all = new List<RenderTable>(_header.Tables);
            all.AddRange(_footer.Tables);
            foreach (object item in _items)
            {
                if (item is RenderTable)
                    all.Add((RenderTable)item);
                else
                    contentWidth = Math.Max(contentWidth, ((TitleItem)item).Width);
            }
            foreach (RenderTable t in all)
            {
                contentWidth = Math.Max(contentWidth, t.GetTableWidth());
            }
            // Content wider than the paper is shrunk as a whole, fonts included.
            float scale = contentWidth > area.Width ? area.Width / contentWidth : 1;
            float pageHeight = area.Height / scale;
            if (contentWidth <= 0)
                contentWidth = area.Width;

            List<TableLayout> headers = new List<TableLayout>();
            List<TableLayout> footers = new List<TableLayout>();
            float headerHeight = 0, footerHeight = 0;
            foreach (RenderTable t in _header.Tables)
            {
                TableLayout tl = Prepare(t);
                headers.Add(tl);
                headerHeight += tl.Height(0, t.RowsCount - 1);
            }
            foreach (RenderTable t in _footer.Tables)
            {
                TableLayout tl = Prepare(t);
                footers.Add(tl);
                footerHeight += tl.Height(0, t.RowsCount - 1);
            }
            float pageNoHeight = _bodyFont.GetHeight(g) + 6;
            _top = headerHeight > 0 ? headerHeight + ItemSpace : 0;
            _bottom = pageHeight - footerHeight - pageNoHeight;
            NewPage();

            foreach (object item in _items)
            {
                if (_y > _top)
                    _y += ItemSpace;
                TitleItem title = item as TitleItem;
                if (title != null)
                {
                    float width = title.Width > 0 ? title.Width : contentWidth;
                    float h = g.MeasureString(title.Text ?? string.Empty, _titleFont, (int)width).Height + 10;
                    if (_y + h > _bottom && _y > _top)
                        NewPage();
                    AddCell(new RectangleF(0, _y, width, h), title.Text, _titleFont, TextAlignEnum.Center, false, null);
                    _y += h;
                }
                else
                {
                    LayoutTable(Prepare((RenderTable)item));
                }
            }

            for (int i = 0; i < _layoutPages.Count; i++)
            {
                ReportPage page = _layoutPages[i];
                page.Origin = area.Location;
                page.Scale = scale;
                float y = 0;
                foreach (TableLayout tl in headers)
                {
                    AddRows(page, tl, 0, tl.Table.RowsCount - 1, y);
                    y += tl.Height(0, tl.Table.RowsCount - 1);
                }
                y = pageHeight - pageNoHeight - footerHeight;
                foreach (TableLayout tl in footers)
                {
                    AddRows(page, tl, 0, tl.Table.RowsCount - 1, y);
                    y += tl.Height(0, tl.Table.RowsCount - 1);
                }
                page.Cells.Add(new ReportCell
                {
                    Bounds = new RectangleF(0, pageHeight - pageNoHeight, contentWidth, pageNoHeight),
                    Text = string.Format("第 {0} 页 共 {1} 页", i + 1, _layoutPages.Count),
                    Font = _bodyFont,
                    TextAlign = TextAlignEnum.Center
                });
            }
            _g = null;
            return _layoutPages;
        }

        private void NewPage()
        {
            _layoutPages.Add(new ReportPage());
            _y = _top;
        }

        private void AddCell(RectangleF bounds, string text, Font font, TextAlignEnum align, bool border, Image image)
        {
            _layoutPages[_layoutPages.Count - 1].Cells.Add(new ReportCell
            {
                Bounds = bounds, Text = text, Font = font, TextAlign = align, HasBorder = border, Image = image
            });
        }

        private TableLayout Prepare(RenderTable t)
        {
            int rows = t.RowsCount, cols = t.ColsCount;
            TableLayout tl = new TableLayout { Table = t, ColX = new float[cols + 1], Heights = new float[rows] };
            for (int c = 0; c < cols; c++)
            {
                tl.ColX[c + 1] = tl.ColX[c] + t.GetColumnWidth(c);
            }
            tl.OwnerRow = new int[rows, cols];
            tl.OwnerCol = new int[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    tl.OwnerRow[r, c] = -1;
            // A spanned cell owns the cells it covers; a cell already covered keeps its first owner.
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < cols; c++)
                {
                    if (tl.OwnerRow[r, c] >= 0)
                        continue;
                    TableCell cell = t[r, c];
                    for (int r2 = r; r2 < Math.Min(rows, r + cell.SpanRowCount); r2++)
                    {
                        for (int c2 = c; c2 < Math.Min(cols, c + cell.SpanColCount); c2++)
                        {
                            if (tl.OwnerRow[r2, c2] < 0)
                            {
                                tl.OwnerRow[r2, c2] = r;
                                tl.OwnerCol[r2, c2] = c;
                            }
                        }
                    }
                }
            }
            int fixRows = Math.Min(t.FixRowsCount, rows);
            for (int r = 0; r < rows; r++)
            {
                float h = t.Rows[r].Height > 0 ? t.Rows[r].Height : r < fixRows ? t.FixRowHeight : t.RowHeight;
                if (h <= 0)
                {
                    // The height follows the text of the cells that do not span rows.
                    Font rowFont = r < fixRows ? _boldFont : _bodyFont;
                    h = rowFont.GetHeight(_g) + 6;
                    for (int c = 0; c < cols; c++)
                    {
                        TableCell cell = t[r, c];
                        if (tl.OwnerRow[r, c] != r || tl.OwnerCol[r, c] != c || cell.SpanRowCount > 1 || string.IsNullOrEmpty(cell.Text))
                            continue;
                        float width = tl.ColX[Math.Min(cols, c + cell.SpanColCount)] - tl.ColX[c] - 4;
                        if (width > 0)
                            h = Math.Max(h, _g.MeasureString(cell.Text, cell.Font ?? rowFont, (int)width).Height + 4);
                    }
                }
                tl.Heights[r] = h;
            }
            return tl;
        }

        /// <summary>
        /// 正文表格：固定行在每页重复，每页末尾可加本页合计，最后加总合计
        /// </summary>
        private void LayoutTable(TableLayout tl)
        {
            RenderTable t = tl.Table;
            int rows = t.RowsCount;
            int fixRows = Math.Min(t.FixRowsCount, rows);
            float fixHeight = tl.Height(0, fixRows - 1);
            Font sumFont = t.PageSumFont ?? _boldFont;
            float sumHeight = t.PageSumRowHeight > 0 ? t.PageSumRowHeight : sumFont.GetHeight(_g) + 6;
            float pageSumHeight = t.NeedPageSum ? sumHeight : 0;
            int r = fixRows;
            do
            {
                float need = fixHeight + (r < rows ? tl.Heights[r] : 0) + pageSumHeight + (r >= rows - 1 && t.NeedSum ? sumHeight : 0);
                if (_y + need > _bottom && _y > _top)
                    NewPage();
                ReportPage page = _layoutPages[_layoutPages.Count - 1];
                if (fixRows > 0)
                {
                    AddRows(page, tl, 0, fixRows - 1, _y);
                    _y += fixHeight;
                }
                int first = r;
                float segmentTop = _y;
                while (r < rows)
                {
                    float reserve = pageSumHeight + (r == rows - 1 && t.NeedSum ? sumHeight : 0);
                    if (r > first && _y + tl.Heights[r] + reserve > _bottom)
                        break;
                    _y += tl.Heights[r];
                    r++;
                }
                if (r > first)
                {
                    AddRows(page, tl, first, r - 1, segmentTop);
                    if (t.NeedPageSum)
                    {
                        AddSumRow(page, tl, string.IsNullOrEmpty(t.PageSumCaption) ? "本页合计" : t.PageSumCaption, first, r - 1, false, sumFont, sumHeight);
                    }
                }
                if (r >= rows && t.NeedSum)
                {
                    if (_y + sumHeight > _bottom && _y > _top)
                    {
                        NewPage();
                        page = _layoutPages[_layoutPages.Count - 1];
                    }
                    AddSumRow(page, tl, string.IsNullOrEmpty(t.SumCaption) ? "合计" : t.SumCaption, fixRows, rows - 1, true, sumFont, sumHeight);
                }
                if (r < rows)
                    NewPage();
            }
            while (r < rows);
        }

        /// <summary>
        /// 排出表格第 first 到 last 行，跨到本段之外的单元格截在本段内，
        /// 从上一页延续下来的跨行单元格在本段第一行重新印出
        /// </summary>
        private void AddRows(ReportPage page, TableLayout tl, int first, int last, float top)
        {
            RenderTable t = tl.Table;
            int cols = t.ColsCount;
            int fixRows = Math.Min(t.FixRowsCount, t.RowsCount);
            float rowTop = top;
            for (int r = first; r <= last; r++)
            {
                for (int c = 0; c < cols; c++)
                {
                    int ownerRow = tl.OwnerRow[r, c], ownerCol = tl.OwnerCol[r, c];
                    bool origin = (ownerRow == r && ownerCol == c) || (r == first && ownerRow < first && ownerCol == c);
                    if (!origin)
                        continue;
                    TableCell cell = t[ownerRow, ownerCol];
                    int lastRow = Math.Min(ownerRow + cell.SpanRowCount - 1, last);
                    float width = tl.ColX[Math.Min(cols, ownerCol + cell.SpanColCount)] - tl.ColX[c];
                    if (width <= 0)
                        continue;
                    RenderColumn col = t.Cols[ownerCol];
                    bool isFix = ownerRow < fixRows;
                    page.Cells.Add(new ReportCell
                    {
                        Bounds = new RectangleF(tl.ColX[c], rowTop, width, tl.Height(r, lastRow)),
                        Text = cell.Text,
                        Font = cell.Font ?? (isFix ? _boldFont : _bodyFont),
                        TextAlign = cell.GetTextAlign(isFix ? col.FixAlign : col.TextAlign),
                        HasBorder = cell.GetHasBorder(t.HasBorder),
                        Image = cell.Image
                    });
                }
                rowTop += tl.Heights[r];
            }
        }

        /// <summary>
        /// 合计行：标题占合计列之前的各列，合计列印出合计值
        /// </summary>
        private void AddSumRow(ReportPage page, TableLayout tl, string caption, int first, int last, bool total, Font font, float height)
        {
            RenderTable t = tl.Table;
            int cols = t.ColsCount;
            int start = 0;
            while (start < cols && t.GetColumnWidth(start) <= 0)
                start++;
            int end = start;
            while (end < cols && (t.GetColumnWidth(end) <= 0 || t.Cols[end].SumType == SumTypeEnum.None))
                end++;
            if (end > start)
            {
                page.Cells.Add(new ReportCell
                {
                    Bounds = new RectangleF(tl.ColX[start], _y, tl.ColX[end] - tl.ColX[start], height),
                    Text = caption, Font = font, TextAlign = TextAlignEnum.Center, HasBorder = t.HasBorder
                });
            }
            for (int c = end; c < cols; c++)
            {
                float width = t.GetColumnWidth(c);
                if (width <= 0)
                    continue;
                RenderColumn col = t.Cols[c];
                string text = string.Empty;
                if (col.SumType != SumTypeEnum.None)
                {
                    text = total && !string.IsNullOrEmpty(col.SummaryText) ? col.SummaryText : t.GetSumText(c, first, last);
                }
                if (c == end && end == start)
                {
                    // No column is left for the caption, so it goes before the first sum.
                    text = caption + " " + text;
                }
                page.Cells.Add(new ReportCell
                {
                    Bounds = new RectangleF(tl.ColX[c], _y, width, height),
                    Text = text, Font = font, TextAlign = col.TextAlign, HasBorder = t.HasBorder
                });
            }
            _y += height;
        }

        #endregion
    }
}
