// Stand-in (written from the project's callers) for the DevExpress printing library: writes what
// a grid or tree list shows (headers, rows, group rows, footer) to a text, HTML, Excel (XML
// spreadsheet) or PDF file. The PDF pages are drawn with GDI+ and stored as JPEG images, so any
// script the system fonts cover comes out right.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using DevExpress.Utils;

namespace DevExpress.XtraPrinting
{
    internal enum ExportFormat
    {
        Text,
        Html,
        Xls,
        Pdf
    }

    /// <summary>
    /// The shown content of a grid or tree list, as exported.
    /// </summary>
    internal class ExportTable
    {
        public readonly List<string> Headers = new List<string>();
        public readonly List<int> Widths = new List<int>();
        public readonly List<HorzAlignment> Alignments = new List<HorzAlignment>();
        public readonly List<ExportRow> Rows = new List<ExportRow>();

        /// <summary>
        /// Footer texts by column (null: no footer).
        /// </summary>
        public string[] Footer;

        public int AddColumn(string header, int width, HorzAlignment alignment)
        {
            Headers.Add(header ?? string.Empty);
            Widths.Add(Math.Max(width, 10));
            Alignments.Add(alignment);
            return Headers.Count - 1;
        }
    }

    internal class ExportRow
    {
        /// <summary>
        /// Text of each cell; a group row has one text spanning the row.
        /// </summary>
        public string[] Texts;

        /// <summary>
        /// Values of the cells (written as numbers/dates to Excel in Value mode).
        /// </summary>
        public object[] Values;

        public bool IsGroupRow;

        public bool IsFooterRow;

        /// <summary>
        /// Indent (tree level or group level) of the first cell.
        /// </summary>
        public int Level;
    }

    internal static class TableExporter
    {
        public static void Write(ExportTable table, ExportFormat format, string filePath, XlsExportOptions options)
        {
            switch (format)
            {
                case ExportFormat.Text:
                    WriteText(table, filePath);
                    break;
                case ExportFormat.Html:
                    WriteHtml(table, filePath);
                    break;
                case ExportFormat.Xls:
                    WriteXls(table, filePath, options ?? new XlsExportOptions(TextExportMode.Value, true, true));
                    break;
                case ExportFormat.Pdf:
                    WritePdf(table, filePath);
                    break;
            }
        }

        #region text

        private static void WriteText(ExportTable table, string filePath)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(string.Join("\t", table.Headers.ToArray())).Append("\r\n");
            foreach (ExportRow row in table.Rows)
            {
                if (row.IsGroupRow)
                {
                    sb.Append(new string(' ', row.Level * 2)).Append(row.Texts[0]).Append("\r\n");
                    continue;
                }
                string[] cells = (string[])row.Texts.Clone();
                if (row.Level > 0 && cells.Length > 0) cells[0] = new string(' ', row.Level * 2) + cells[0];
                sb.Append(string.Join("\t", cells)).Append("\r\n");
            }
            if (table.Footer != null) sb.Append(string.Join("\t", table.Footer)).Append("\r\n");
            File.WriteAllText(filePath, sb.ToString(), new UTF8Encoding(true));
        }

        #endregion

        #region html

        private static string HtmlAlign(HorzAlignment a)
        {
            return a == HorzAlignment.Center ? "center" : (a == HorzAlignment.Far ? "right" : "left");
        }

        private static void WriteHtml(ExportTable table, string filePath)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<!DOCTYPE html>\r\n<html><head><meta charset=\"utf-8\"><title></title>\r\n");
            sb.Append("<style>table{border-collapse:collapse;font-family:sans-serif;font-size:9pt}td,th{border:1px solid #a0a0a0;padding:2px 4px}th{background:#e8e8e8}.g{background:#f0f0f0;font-weight:bold}.f{background:#f4f4f4;font-weight:bold}</style>\r\n");
            sb.Append("</head><body><table>\r\n<tr>");
            for (int i = 0; i < table.Headers.Count; i++)
            {
                sb.AppendFormat("<th style=\"width:{0}px\">{1}</th>", table.Widths[i], WebUtility.HtmlEncode(table.Headers[i]));
            }
            sb.Append("</tr>\r\n");
            foreach (ExportRow row in table.Rows)
            {
                if (row.IsGroupRow)
                {
                    sb.AppendFormat("<tr><td class=\"g\" colspan=\"{0}\" style=\"padding-left:{1}px\">{2}</td></tr>\r\n", Math.Max(1, table.Headers.Count), 4 + row.Level * 16, WebUtility.HtmlEncode(row.Texts[0]));
                    continue;
                }
                sb.Append(row.IsFooterRow ? "<tr class=\"f\">" : "<tr>");
                for (int i = 0; i < row.Texts.Length; i++)
                {
                    string pad = i == 0 && row.Level > 0 ? " padding-left:" + (4 + row.Level * 16) + "px;" : string.Empty;
                    sb.AppendFormat("<td style=\"text-align:{0};{1}\">{2}</td>", HtmlAlign(table.Alignments[i]), pad, Cell(row.Texts[i]));
                }
                sb.Append("</tr>\r\n");
            }
            if (table.Footer != null)
            {
                sb.Append("<tr class=\"f\">");
                for (int i = 0; i < table.Footer.Length; i++)
                {
                    sb.AppendFormat("<td style=\"text-align:{0}\">{1}</td>", HtmlAlign(table.Alignments[i]), Cell(table.Footer[i]));
                }
                sb.Append("</tr>\r\n");
            }
            sb.Append("</table></body></html>\r\n");
            File.WriteAllText(filePath, sb.ToString(), new UTF8Encoding(true));
        }

        private static string Cell(string text)
        {
            return string.IsNullOrEmpty(text) ? "&nbsp;" : WebUtility.HtmlEncode(text);
        }

        #endregion

        #region xls (XML spreadsheet)

        private static string Xml(string s)
        {
            return System.Security.SecurityElement.Escape(s ?? string.Empty);
        }

        private static void WriteXls(ExportTable table, string filePath, XlsExportOptions options)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<?mso-application progid=\"Excel.Sheet\"?>\r\n");
            sb.Append("<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:o=\"urn:schemas-microsoft-com:office:office\" xmlns:x=\"urn:schemas-microsoft-com:office:excel\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">\r\n");
            sb.Append("<Styles><Style ss:ID=\"h\"><Font ss:Bold=\"1\"/><Interior ss:Color=\"#E8E8E8\" ss:Pattern=\"Solid\"/><Alignment ss:Horizontal=\"Center\"/></Style>");
            sb.Append("<Style ss:ID=\"g\"><Font ss:Bold=\"1\"/></Style><Style ss:ID=\"d\"><NumberFormat ss:Format=\"yyyy\\-mm\\-dd\\ hh:mm:ss\"/></Style></Styles>\r\n");
            sb.Append("<Worksheet ss:Name=\"Sheet1\"><Table>\r\n");
            foreach (int w in table.Widths) sb.AppendFormat(CultureInfo.InvariantCulture, "<Column ss:Width=\"{0}\"/>", w * 0.75);
            sb.Append("\r\n<Row>");
            foreach (string h in table.Headers) sb.AppendFormat("<Cell ss:StyleID=\"h\"><Data ss:Type=\"String\">{0}</Data></Cell>", Xml(h));
            sb.Append("</Row>\r\n");
            foreach (ExportRow row in table.Rows)
            {
                sb.Append("<Row>");
                if (row.IsGroupRow)
                {
                    sb.AppendFormat("<Cell ss:StyleID=\"g\" ss:MergeAcross=\"{0}\"><Data ss:Type=\"String\">{1}</Data></Cell>", Math.Max(0, table.Headers.Count - 1), Xml(row.Texts[0]));
                }
                else
                {
                    for (int i = 0; i < row.Texts.Length; i++)
                    {
                        object v = row.Values == null ? null : row.Values[i];
                        sb.Append(XlsCell(row.Texts[i], v, options.TextExportMode, row.IsFooterRow));
                    }
                }
                sb.Append("</Row>\r\n");
            }
            if (table.Footer != null)
            {
                sb.Append("<Row>");
                foreach (string f in table.Footer) sb.AppendFormat("<Cell ss:StyleID=\"g\"><Data ss:Type=\"String\">{0}</Data></Cell>", Xml(f));
                sb.Append("</Row>\r\n");
            }
            sb.Append("</Table><WorksheetOptions xmlns=\"urn:schemas-microsoft-com:office:excel\">");
            if (!options.ShowGridLines) sb.Append("<DoNotDisplayGridlines/>");
            sb.Append("</WorksheetOptions></Worksheet></Workbook>\r\n");
            File.WriteAllText(filePath, sb.ToString(), new UTF8Encoding(false));
        }

        private static string XlsCell(string text, object value, TextExportMode mode, bool bold)
        {
            string style = bold ? " ss:StyleID=\"g\"" : string.Empty;
            if (mode == TextExportMode.Value && value != null && !(value is DBNull))
            {
                if (value is DateTime)
                {
                    return string.Format("<Cell ss:StyleID=\"d\"><Data ss:Type=\"DateTime\">{0}</Data></Cell>", ((DateTime)value).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture));
                }
                if (value is decimal || value is double || value is float || value is int || value is long || value is short || value is byte)
                {
                    return string.Format("<Cell{0}><Data ss:Type=\"Number\">{1}</Data></Cell>", style, Convert.ToString(value, CultureInfo.InvariantCulture));
                }
                if (value is bool)
                {
                    return string.Format("<Cell{0}><Data ss:Type=\"Boolean\">{1}</Data></Cell>", style, (bool)value ? 1 : 0);
                }
            }
            return string.Format("<Cell{0}><Data ss:Type=\"String\">{1}</Data></Cell>", style, Xml(text));
        }

        #endregion

        #region pdf

        private const int PageWidth = 1240;   // A4 at 150 dpi
        private const int PageHeight = 1754;
        private const int Margin = 70;

        /// <summary>
        /// Draws the table on A4 pages (columns scaled down to the page width when wider) and
        /// writes them as a PDF of JPEG page images.
        /// </summary>
        private static void WritePdf(ExportTable table, string filePath)
        {
            List<byte[]> pages = new List<byte[]>();
            int total = 0;
            foreach (int w in table.Widths) total += w;
            float scale = Math.Min(1.6f, (PageWidth - 2f * Margin) / Math.Max(1, total));
            int rowHeight = (int)Math.Max(22, 22 * Math.Min(scale, 1.4f));
            using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(6f, 8.5f * Math.Min(scale, 1.4f)) * 150f / 96f, GraphicsUnit.Pixel))
            using (Font bold = new Font(font, FontStyle.Bold))
            {
                List<ExportRow> rows = new List<ExportRow>(table.Rows);
                if (table.Footer != null) rows.Add(new ExportRow { Texts = table.Footer, IsFooterRow = true });
                int index = 0;
                do
                {
                    using (Bitmap bmp = new Bitmap(PageWidth, PageHeight))
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.Clear(Color.White);
                        g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                        int y = Margin;
                        DrawPdfRow(g, table, table.Headers.ToArray(), false, 0, y, rowHeight, scale, bold, Color.FromArgb(232, 232, 232));
                        y += rowHeight;
                        while (index < rows.Count && y + rowHeight <= PageHeight - Margin)
                        {
                            ExportRow r = rows[index++];
                            DrawPdfRow(g, table, r.Texts, r.IsGroupRow, r.Level, y, rowHeight, scale, r.IsGroupRow || r.IsFooterRow ? bold : font, r.IsGroupRow || r.IsFooterRow ? Color.FromArgb(244, 244, 244) : Color.White);
                            y += rowHeight;
                        }
                        pages.Add(ToJpeg(bmp));
                    }
                }
                while (index < rows.Count);
            }
            WritePdfFile(filePath, pages);
        }

        private static void DrawPdfRow(Graphics g, ExportTable table, string[] texts, bool span, int level, int y, int h, float scale, Font font, Color back)
        {
            int x = Margin;
            using (StringFormat sf = new StringFormat(StringFormatFlags.NoWrap))
            using (SolidBrush bb = new SolidBrush(back))
            {
                sf.LineAlignment = StringAlignment.Center;
                sf.Trimming = StringTrimming.EllipsisCharacter;
                if (span)
                {
                    int w = 0;
                    foreach (int cw in table.Widths) w += (int)(cw * scale);
                    Rectangle r = new Rectangle(x, y, w, h);
                    g.FillRectangle(bb, r);
                    g.DrawRectangle(Pens.Gray, r);
                    r.Inflate(-4, 0);
                    r.X += level * 16;
                    g.DrawString(texts.Length > 0 ? texts[0] : string.Empty, font, Brushes.Black, r, sf);
                    return;
                }
                for (int i = 0; i < table.Widths.Count; i++)
                {
                    int w = (int)(table.Widths[i] * scale);
                    Rectangle r = new Rectangle(x, y, w, h);
                    g.FillRectangle(bb, r);
                    g.DrawRectangle(Pens.Gray, r);
                    r.Inflate(-4, 0);
                    if (i == 0 && level > 0)
                    {
                        r.X += level * 16;
                        r.Width -= level * 16;
                    }
                    HorzAlignment a = table.Alignments[i];
                    sf.Alignment = a == HorzAlignment.Center ? StringAlignment.Center : (a == HorzAlignment.Far ? StringAlignment.Far : StringAlignment.Near);
                    if (i < texts.Length && r.Width > 0) g.DrawString(texts[i] ?? string.Empty, font, Brushes.Black, r, sf);
                    x += w;
                }
            }
        }

        private static byte[] ToJpeg(Bitmap bmp)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                ImageCodecInfo codec = null;
                foreach (ImageCodecInfo c in ImageCodecInfo.GetImageEncoders())
                {
                    if (c.FormatID == ImageFormat.Jpeg.Guid) codec = c;
                }
                using (EncoderParameters p = new EncoderParameters(1))
                {
                    p.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 90L);
                    bmp.Save(ms, codec, p);
                }
                return ms.ToArray();
            }
        }

        private static void WritePdfFile(string filePath, List<byte[]> pages)
        {
            using (FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                List<long> offsets = new List<long>();
                Action<string> raw = s =>
                {
                    byte[] b = Encoding.ASCII.GetBytes(s);
                    fs.Write(b, 0, b.Length);
                };
                Action<int> begin = n =>
                {
                    while (offsets.Count < n) offsets.Add(0);
                    offsets[n - 1] = fs.Position;
                    raw(n + " 0 obj\n");
                };
                raw("%PDF-1.4\n");
                byte[] binaryMark = { 0x25, 0xE2, 0xE3, 0xCF, 0xD3, 0x0A };
                fs.Write(binaryMark, 0, binaryMark.Length);
                // 1: catalog, 2: pages, then per page: page, contents, image.
                int count = pages.Count;
                begin(1);
                raw("<< /Type /Catalog /Pages 2 0 R >>\nendobj\n");
                StringBuilder kids = new StringBuilder();
                for (int i = 0; i < count; i++) kids.Append(3 + i * 3).Append(" 0 R ");
                begin(2);
                raw("<< /Type /Pages /Kids [" + kids + "] /Count " + count + " >>\nendobj\n");
                // A4 in points.
                const string w = "595.28", h = "841.89";
                for (int i = 0; i < count; i++)
                {
                    int page = 3 + i * 3;
                    begin(page);
                    raw("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + w + " " + h + "] /Resources << /XObject << /Im0 " + (page + 2) + " 0 R >> >> /Contents " + (page + 1) + " 0 R >>\nendobj\n");
                    string content = "q " + w + " 0 0 " + h + " 0 0 cm /Im0 Do Q\n";
                    begin(page + 1);
                    raw("<< /Length " + content.Length + " >>\nstream\n" + content + "endstream\nendobj\n");
                    begin(page + 2);
                    raw("<< /Type /XObject /Subtype /Image /Width " + PageWidth + " /Height " + PageHeight + " /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode /Length " + pages[i].Length + " >>\nstream\n");
                    fs.Write(pages[i], 0, pages[i].Length);
                    raw("\nendstream\nendobj\n");
                }
                long xref = fs.Position;
                StringBuilder sb = new StringBuilder();
                sb.Append("xref\n0 ").Append(offsets.Count + 1).Append("\n0000000000 65535 f \n");
                foreach (long o in offsets) sb.Append(o.ToString("D10")).Append(" 00000 n \n");
                sb.Append("trailer\n<< /Size ").Append(offsets.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
                raw(sb.ToString());
            }
        }

        #endregion
    }
}
