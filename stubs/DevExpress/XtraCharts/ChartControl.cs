// Stand-in (written from the project's callers) for the DevExpress charts: a chart control that
// draws its series itself with GDI+. Series with a PieSeriesView become pies (one per series, a
// slice per point); the others are drawn in an XY diagram as side-by-side bars (no view) or lines
// (LineSeriesView), with axis titles, grid lines, interlacing, point labels and a legend as set.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

namespace DevExpress.XtraCharts
{
    public class ChartControl : Control, ISupportInitialize
    {
        private static readonly Color[] s_palette =
        {
            Color.FromArgb(79, 129, 189), Color.FromArgb(192, 80, 77), Color.FromArgb(155, 187, 89),
            Color.FromArgb(128, 100, 162), Color.FromArgb(75, 172, 198), Color.FromArgb(247, 150, 70),
            Color.FromArgb(44, 77, 118), Color.FromArgb(119, 44, 42), Color.FromArgb(95, 117, 48),
            Color.FromArgb(77, 59, 98), Color.FromArgb(39, 106, 124), Color.FromArgb(182, 87, 8)
        };
        private const int Gap = 6;

        private Diagram m_diagram;
        private readonly XYDiagram m_defaultDiagram = new XYDiagram();
        private readonly List<Series> m_series = new List<Series>();
        private readonly SeriesBase m_seriesTemplate = new SeriesBase();
        private readonly List<Hit> m_hits = new List<Hit>();
        private readonly List<SeriesPoint> m_exploded = new List<SeriesPoint>();
        private object m_selected;
        private int m_initCount;

        /// <summary>
        /// A drawn bar, marker or slice, for clicks.
        /// </summary>
        private class Hit
        {
            public GraphicsPath Path;
            public Series Series;
            public SeriesPoint Point;
        }

        public ChartControl()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
        }

        /// <summary>
        /// The XY diagram of bar and line series; null until set (a default one is used).
        /// </summary>
        public Diagram Diagram
        {
            get { return m_diagram; }
            set { m_diagram = value; Redraw(); }
        }

        /// <summary>
        /// True: a click selects a series or a point (RuntimeSeriesSelectionMode), drawn outlined.
        /// </summary>
        public bool RuntimeSelection { get; set; }

        public SeriesSelectionMode RuntimeSeriesSelectionMode { get; set; }

        /// <summary>
        /// Replaces the chart's series.
        /// </summary>
        public Series[] SeriesSerializable
        {
            get { return m_series.ToArray(); }
            set
            {
                m_series.Clear();
                if (value != null)
                {
                    m_series.AddRange(value);
                }
                m_exploded.Clear();
                m_selected = null;
                Redraw();
            }
        }

        /// <summary>
        /// Settings for series made from data; held.
        /// </summary>
        public SeriesBase SeriesTemplate
        {
            get { return m_seriesTemplate; }
        }

        /// <summary>
        /// Forgets what the last drawing left behind (click areas, exploded slices, the selection).
        /// </summary>
        public void ClearCache()
        {
            ClearHits();
            m_exploded.Clear();
            m_selected = null;
            Redraw();
        }

        void ISupportInitialize.BeginInit()
        {
            m_initCount++;
        }

        void ISupportInitialize.EndInit()
        {
            if (m_initCount > 0)
            {
                m_initCount--;
            }
            Redraw();
        }

        private void Redraw()
        {
            if (m_initCount == 0)
            {
                Invalidate();
            }
        }

        private void ClearHits()
        {
            foreach (Hit hit in m_hits)
            {
                hit.Path.Dispose();
            }
            m_hits.Clear();
        }

        private void AddHit(GraphicsPath path, Series series, SeriesPoint point)
        {
            Hit hit = new Hit();
            hit.Path = path;
            hit.Series = series;
            hit.Point = point;
            m_hits.Add(hit);
        }

        private bool IsSelected(Series series, SeriesPoint point)
        {
            return m_selected != null && (m_selected == (object)series || m_selected == (object)point);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            Hit found = null;
            for (int i = m_hits.Count - 1; i >= 0 && found == null; i--)
            {
                if (m_hits[i].Path.IsVisible(e.Location))
                {
                    found = m_hits[i];
                }
            }
            bool redraw = false;
            PieSeriesView pie = found == null ? null : found.Series.View as PieSeriesView;
            if (pie != null && pie.RuntimeExploding)
            {
                if (!m_exploded.Remove(found.Point))
                {
                    m_exploded.Add(found.Point);
                }
                redraw = true;
            }
            if (RuntimeSelection)
            {
                m_selected = found == null ? null
                    : RuntimeSeriesSelectionMode == SeriesSelectionMode.Point ? (object)found.Point : found.Series;
                redraw = true;
            }
            if (redraw)
            {
                Invalidate();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ClearHits();
            }
            base.Dispose(disposing);
        }

        #region drawing

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ClearHits();
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            Rectangle area = ClientRectangle;
            area.Inflate(-Gap, -Gap);
            if (m_series.Count == 0 || area.Width < 20 || area.Height < 20)
            {
                return;
            }
            List<Series> pies = new List<Series>();
            List<Series> xy = new List<Series>();
            foreach (Series series in m_series)
            {
                (series.View is PieSeriesView ? pies : xy).Add(series);
            }
            bool pieChart = pies.Count > 0 && xy.Count == 0;
            area = DrawLegend(g, area, pieChart);
            if (pieChart)
            {
                DrawPies(g, area, pies);
            }
            else
            {
                DrawXY(g, area, xy);
            }
        }

        private static Color ColorOf(int index)
        {
            return s_palette[index % s_palette.Length];
        }

        private static string ArgumentText(object argument)
        {
            if (argument is DateTime)
            {
                DateTime date = (DateTime)argument;
                return date.TimeOfDay == TimeSpan.Zero ? date.ToShortDateString() : date.ToString(CultureInfo.CurrentCulture);
            }
            return Convert.ToString(argument, CultureInfo.CurrentCulture) ?? string.Empty;
        }

        /// <summary>
        /// The arguments of the series as categories: in the order first met, or sorted by number or
        /// date when the scale type says so and every argument reads as one.
        /// </summary>
        private static List<string> Categories(List<Series> series)
        {
            List<string> texts = new List<string>();
            List<object> arguments = new List<object>();
            foreach (Series s in series)
            {
                foreach (SeriesPoint point in s.Points)
                {
                    string text = ArgumentText(point.Argument);
                    if (!texts.Contains(text))
                    {
                        texts.Add(text);
                        arguments.Add(point.Argument);
                    }
                }
            }
            ScaleType scale = series.Count > 0 ? series[0].ArgumentScaleType : ScaleType.Qualitative;
            if (scale == ScaleType.Qualitative)
            {
                return texts;
            }
            double[] keys = new double[texts.Count];
            for (int i = 0; i < keys.Length; i++)
            {
                try
                {
                    keys[i] = scale == ScaleType.DateTime
                        ? Convert.ToDateTime(arguments[i], CultureInfo.CurrentCulture).Ticks
                        : Convert.ToDouble(arguments[i], CultureInfo.CurrentCulture);
                }
                catch (Exception)
                {
                    return texts;
                }
            }
            string[] sorted = texts.ToArray();
            Array.Sort(keys, sorted);
            return new List<string>(sorted);
        }

        /// <summary>
        /// A label's value text; Percent shows a share of total when total is given (pies).
        /// </summary>
        private static string ValueText(SeriesBase series, double value, double total)
        {
            NumericOptions options = series.PointOptions.ValueNumericOptions;
            if (options.Format == NumericFormat.Percent)
            {
                double share = double.IsNaN(total) ? value : (total == 0 ? 0 : value / total);
                return share.ToString("P" + Math.Max(0, options.Precision), CultureInfo.CurrentCulture);
            }
            return value.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The legend at the right: a swatch and a name per series (per argument for pies).
        /// Returns the room left for the diagram.
        /// </summary>
        private Rectangle DrawLegend(Graphics g, Rectangle area, bool pieChart)
        {
            List<string> names = new List<string>();
            if (pieChart)
            {
                names = Categories(m_series);
            }
            else
            {
                foreach (Series series in m_series)
                {
                    names.Add(series.Name ?? string.Empty);
                }
            }
            if (names.Count == 0)
            {
                return area;
            }
            int line = Font.Height + 4;
            int swatch = Font.Height - 2;
            int width = 0;
            foreach (string name in names)
            {
                width = Math.Max(width, (int)Math.Ceiling(g.MeasureString(name, Font).Width));
            }
            width = Math.Min(width + swatch + 3 * Gap, area.Width / 3);
            int height = Math.Min(names.Count * line + Gap, area.Height);
            Rectangle box = new Rectangle(area.Right - width, area.Top + (area.Height - height) / 2, width, height);
            g.FillRectangle(Brushes.White, box);
            g.DrawRectangle(Pens.Silver, box);
            using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
            {
                format.Trimming = StringTrimming.EllipsisCharacter;
                for (int i = 0; i < names.Count; i++)
                {
                    int y = box.Top + Gap / 2 + i * line;
                    if (y + line > box.Bottom + 1)
                    {
                        break;
                    }
                    using (SolidBrush brush = new SolidBrush(ColorOf(i)))
                    {
                        g.FillRectangle(brush, box.Left + Gap, y + (line - swatch) / 2, swatch, swatch);
                    }
                    RectangleF text = new RectangleF(box.Left + 2 * Gap + swatch, y + 2, box.Width - 3 * Gap - swatch, line);
                    using (SolidBrush brush = new SolidBrush(ForeColor))
                    {
                        g.DrawString(names[i], Font, brush, text, format);
                    }
                }
            }
            return new Rectangle(area.Left, area.Top, area.Width - width - Gap, area.Height);
        }

        /// <summary>
        /// Draws a label's text in its box (fill unless transparent, border when visible).
        /// </summary>
        private void DrawLabelBox(Graphics g, SeriesLabelBase label, RectangleF box, string text)
        {
            if (label.BackColor != Color.Transparent && label.BackColor != Color.Empty)
            {
                using (SolidBrush brush = new SolidBrush(label.BackColor))
                {
                    g.FillRectangle(brush, box);
                }
            }
            if (label.Border.Visible)
            {
                g.DrawRectangle(Pens.Gray, box.X, box.Y, box.Width, box.Height);
            }
            using (SolidBrush brush = new SolidBrush(ForeColor))
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                g.DrawString(text, Font, brush, box, format);
            }
        }

        #endregion

        #region XY diagram

        private void DrawXY(Graphics g, Rectangle area, List<Series> xy)
        {
            XYDiagram diagram = m_diagram as XYDiagram ?? m_defaultDiagram;
            List<string> categories = Categories(xy);
            if (categories.Count == 0)
            {
                return;
            }
            // value range and its marks
            double min = double.MaxValue, max = double.MinValue;
            foreach (Series series in xy)
            {
                foreach (SeriesPoint point in series.Points)
                {
                    double value = point.Value;
                    if (!double.IsNaN(value))
                    {
                        min = Math.Min(min, value);
                        max = Math.Max(max, value);
                    }
                }
            }
            if (min > max)
            {
                min = 0;
                max = 1;
            }
            if (diagram.AxisY.Range.AlwaysShowZeroLevel)
            {
                min = Math.Min(min, 0);
                max = Math.Max(max, 0);
            }
            if (min == max)
            {
                double pad = min == 0 ? 1 : Math.Abs(min) / 10;
                min -= pad;
                max += pad;
            }
            double step = NiceStep((max - min) / 5);
            double low = Math.Floor(min / step) * step;
            double high = Math.Ceiling(max / step) * step;
            if (diagram.AxisY.Range.SideMarginsEnabled && !diagram.AxisY.Range.AlwaysShowZeroLevel)
            {
                if (low == min) low -= step;
                if (high == max) high += step;
            }
            int decimals = Math.Max(0, -(int)Math.Floor(Math.Log10(step)));
            List<string> marks = new List<string>();
            for (double v = low; v <= high + step / 2; v += step)
            {
                marks.Add(v.ToString("N" + decimals, CultureInfo.CurrentCulture));
            }

            // room for titles and mark texts
            int fontHeight = Font.Height;
            bool xTitle = diagram.AxisX.Title.Visible && !string.IsNullOrEmpty(diagram.AxisX.Title.Text);
            bool yTitle = diagram.AxisY.Title.Visible && !string.IsNullOrEmpty(diagram.AxisY.Title.Text);
            int markWidth = 0;
            foreach (string mark in marks)
            {
                markWidth = Math.Max(markWidth, (int)Math.Ceiling(g.MeasureString(mark, Font).Width));
            }
            int left = area.Left + (yTitle ? fontHeight + Gap : 0) + markWidth + Gap;
            int bottom = area.Bottom - (xTitle ? fontHeight + Gap : 0) - fontHeight - Gap;
            Rectangle plot = new Rectangle(left, area.Top + fontHeight / 2, area.Right - left - Gap, bottom - area.Top - fontHeight / 2);
            if (plot.Width < 10 || plot.Height < 10)
            {
                return;
            }
            Func<double, float> yOf = v => (float)(plot.Bottom - (v - low) / (high - low) * plot.Height);

            // categories: a band each (side margins or bars), else spread from edge to edge
            List<Series> bars = new List<Series>();
            foreach (Series series in xy)
            {
                if (!(series.View is LineSeriesView))
                {
                    bars.Add(series);
                }
            }
            int count = categories.Count;
            bool bands = bars.Count > 0 || diagram.AxisX.Range.SideMarginsEnabled || count == 1;
            float band = bands ? (float)plot.Width / count : (float)plot.Width / (count - 1);
            Func<int, float> xOf = i => bands ? plot.Left + (i + 0.5f) * band : plot.Left + i * band;

            g.FillRectangle(Brushes.White, plot);
            using (SolidBrush shade = new SolidBrush(Color.FromArgb(240, 243, 248)))
            {
                if (diagram.AxisX.Interlaced)
                {
                    for (int i = 1; i < count; i += 2)
                    {
                        float x = xOf(i) - band / 2;
                        g.FillRectangle(shade, Math.Max(x, plot.Left), plot.Top, Math.Min(band, plot.Right - x), plot.Height);
                    }
                }
                if (diagram.AxisY.Interlaced)
                {
                    for (int i = 1; i < marks.Count - 1; i += 2)
                    {
                        float top = yOf(low + (i + 1) * step);
                        g.FillRectangle(shade, plot.Left, top, plot.Width, yOf(low + i * step) - top);
                    }
                }
            }
            using (Pen grid = new Pen(Color.Gainsboro))
            using (SolidBrush text = new SolidBrush(ForeColor))
            using (StringFormat right = new StringFormat())
            using (StringFormat center = new StringFormat())
            {
                right.Alignment = StringAlignment.Far;
                right.LineAlignment = StringAlignment.Center;
                center.Alignment = StringAlignment.Center;
                for (int i = 0; i < marks.Count; i++)
                {
                    float y = yOf(low + i * step);
                    if (diagram.AxisY.GridLines.Visible)
                    {
                        g.DrawLine(grid, plot.Left, y, plot.Right, y);
                    }
                    g.DrawString(marks[i], Font, text, new RectangleF(plot.Left - Gap - markWidth, y - fontHeight, markWidth, 2 * fontHeight), right);
                }
                // every n-th category text, so that the texts do not overlap
                float widest = 0;
                foreach (string category in categories)
                {
                    widest = Math.Max(widest, g.MeasureString(category, Font).Width);
                }
                int every = Math.Max(1, (int)Math.Ceiling((widest + Gap) / Math.Max(band, 1)));
                for (int i = 0; i < count; i++)
                {
                    float x = xOf(i);
                    if (diagram.AxisX.GridLines.Visible)
                    {
                        g.DrawLine(grid, x, plot.Top, x, plot.Bottom);
                    }
                    if (i % every == 0)
                    {
                        g.DrawString(categories[i], Font, text, new RectangleF(x - widest / 2 - Gap, plot.Bottom + Gap / 2, widest + 2 * Gap, fontHeight + 2), center);
                    }
                }
                if (xTitle)
                {
                    g.DrawString(diagram.AxisX.Title.Text, Font, text, new RectangleF(plot.Left, area.Bottom - fontHeight - 2, plot.Width, fontHeight + 2), center);
                }
                if (yTitle)
                {
                    GraphicsState state = g.Save();
                    g.TranslateTransform(area.Left, plot.Top + plot.Height / 2f);
                    g.RotateTransform(-90);
                    g.DrawString(diagram.AxisY.Title.Text, Font, text, new RectangleF(-plot.Height / 2f, 0, plot.Height, fontHeight + 2), center);
                    g.Restore(state);
                }
            }
            g.DrawLine(Pens.Gray, plot.Left, plot.Top, plot.Left, plot.Bottom);
            g.DrawLine(Pens.Gray, plot.Left, plot.Bottom, plot.Right, plot.Bottom);

            // bars side by side in each band, then lines over them, then the labels on top
            List<KeyValuePair<PointF, string>> labels = new List<KeyValuePair<PointF, string>>();
            List<SeriesLabelBase> labelStyles = new List<SeriesLabelBase>();
            float baseline = yOf(Math.Min(Math.Max(0, low), high));
            float group = band * 0.7f;
            for (int b = 0; b < bars.Count; b++)
            {
                Series series = bars[b];
                Color color = ColorOf(xy.IndexOf(series));
                float width = group / bars.Count;
                foreach (SeriesPoint point in series.Points)
                {
                    double value = point.Value;
                    if (double.IsNaN(value))
                    {
                        continue;
                    }
                    float x = xOf(categories.IndexOf(ArgumentText(point.Argument))) - group / 2 + b * width;
                    float y = yOf(value);
                    RectangleF rect = new RectangleF(x, Math.Min(y, baseline), Math.Max(width - 1, 1), Math.Max(Math.Abs(baseline - y), 1));
                    using (SolidBrush brush = new SolidBrush(color))
                    {
                        g.FillRectangle(brush, rect);
                    }
                    using (Pen pen = IsSelected(series, point) ? new Pen(Color.Black, 2) : new Pen(Color.DimGray))
                    {
                        g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
                    }
                    GraphicsPath path = new GraphicsPath();
                    path.AddRectangle(rect);
                    AddHit(path, series, point);
                    if (series.Label != null && series.Label.Visible)
                    {
                        labels.Add(new KeyValuePair<PointF, string>(new PointF(x + width / 2, value < 0 ? rect.Bottom : rect.Top),
                            ValueText(series, value, double.NaN)));
                        labelStyles.Add(series.Label);
                    }
                }
            }
            foreach (Series series in xy)
            {
                LineSeriesView view = series.View as LineSeriesView;
                if (view == null)
                {
                    continue;
                }
                Color color = ColorOf(xy.IndexOf(series));
                List<KeyValuePair<int, SeriesPoint>> ordered = new List<KeyValuePair<int, SeriesPoint>>();
                foreach (SeriesPoint point in series.Points)
                {
                    if (!double.IsNaN(point.Value))
                    {
                        ordered.Add(new KeyValuePair<int, SeriesPoint>(categories.IndexOf(ArgumentText(point.Argument)), point));
                    }
                }
                ordered.Sort((a, c) => a.Key.CompareTo(c.Key));
                PointF[] line = new PointF[ordered.Count];
                for (int i = 0; i < ordered.Count; i++)
                {
                    line[i] = new PointF(xOf(ordered[i].Key), yOf(ordered[i].Value.Value));
                }
                bool selected = IsSelected(series, null);
                using (Pen pen = new Pen(color, selected ? 4 : 2))
                {
                    if (line.Length > 1)
                    {
                        g.DrawLines(pen, line);
                    }
                }
                int size = Math.Max(view.LineMarkerOptions.Size, 1);
                for (int i = 0; i < line.Length; i++)
                {
                    RectangleF marker = new RectangleF(line[i].X - size / 2f, line[i].Y - size / 2f, size, size);
                    using (SolidBrush brush = new SolidBrush(color))
                    {
                        g.FillEllipse(brush, marker);
                    }
                    if (IsSelected(series, ordered[i].Value))
                    {
                        g.DrawEllipse(Pens.Black, RectangleF.Inflate(marker, 2, 2));
                    }
                    GraphicsPath path = new GraphicsPath();
                    path.AddEllipse(RectangleF.Inflate(marker, 2, 2));
                    AddHit(path, series, ordered[i].Value);
                    if (series.Label != null && series.Label.Visible)
                    {
                        labels.Add(new KeyValuePair<PointF, string>(new PointF(line[i].X, line[i].Y - size / 2f),
                            ValueText(series, ordered[i].Value.Value, double.NaN)));
                        labelStyles.Add(series.Label);
                    }
                }
            }
            for (int i = 0; i < labels.Count; i++)
            {
                SeriesLabelBase label = labelStyles[i];
                PointF at = labels[i].Key;
                SizeF size = g.MeasureString(labels[i].Value, Font);
                float rise = label.LineVisible ? Math.Max(label.LineLength, 0) : 2;
                if (label.LineVisible)
                {
                    g.DrawLine(Pens.Gray, at.X, at.Y, at.X, at.Y - rise);
                }
                RectangleF box = new RectangleF(at.X - size.Width / 2 - 1, at.Y - rise - size.Height - 1, size.Width + 2, size.Height + 1);
                DrawLabelBox(g, label, box, labels[i].Value);
            }
        }

        /// <summary>
        /// A round step (1, 2 or 5 times a power of ten) near the given one.
        /// </summary>
        private static double NiceStep(double rough)
        {
            if (rough <= 0 || double.IsNaN(rough) || double.IsInfinity(rough))
            {
                return 1;
            }
            double power = Math.Pow(10, Math.Floor(Math.Log10(rough)));
            double fraction = rough / power;
            return (fraction <= 1 ? 1 : fraction <= 2 ? 2 : fraction <= 5 ? 5 : 10) * power;
        }

        #endregion

        #region pies

        private void DrawPies(Graphics g, Rectangle area, List<Series> pies)
        {
            List<string> categories = Categories(pies);
            int columns = (int)Math.Ceiling(Math.Sqrt(pies.Count));
            int rows = (pies.Count + columns - 1) / columns;
            int cellWidth = area.Width / columns;
            int cellHeight = area.Height / rows;
            for (int i = 0; i < pies.Count; i++)
            {
                Rectangle cell = new Rectangle(area.Left + (i % columns) * cellWidth, area.Top + (i / columns) * cellHeight, cellWidth, cellHeight);
                if (pies.Count > 1)
                {
                    using (SolidBrush text = new SolidBrush(ForeColor))
                    using (StringFormat center = new StringFormat())
                    {
                        center.Alignment = StringAlignment.Center;
                        g.DrawString(pies[i].Name ?? string.Empty, Font, text, new RectangleF(cell.Left, cell.Top, cell.Width, Font.Height + 2), center);
                    }
                    cell = new Rectangle(cell.Left, cell.Top + Font.Height + 2, cell.Width, cell.Height - Font.Height - 2);
                }
                DrawPie(g, cell, pies[i], categories);
            }
        }

        private void DrawPie(Graphics g, Rectangle cell, Series series, List<string> categories)
        {
            PieSeriesView view = (PieSeriesView)series.View;
            SeriesLabelBase label = series.Label != null && series.Label.Visible ? series.Label : null;
            PieSeriesLabel pieLabel = label as PieSeriesLabel;
            bool columns = pieLabel != null && pieLabel.Position == PieSeriesLabelPosition.TwoColumns;
            int lineLength = label != null && label.LineVisible ? Math.Max(label.LineLength, 0) : 4;

            double total = 0;
            List<SeriesPoint> points = new List<SeriesPoint>();
            foreach (SeriesPoint point in series.Points)
            {
                if (point.Value > 0)
                {
                    total += point.Value;
                    points.Add(point);
                }
            }
            List<string> texts = new List<string>();
            float textWidth = 0;
            foreach (SeriesPoint point in points)
            {
                string value = ValueText(series, point.Value, total);
                string text = series.PointOptions.GetPointView() == PointView.ArgumentAndValues
                    ? ArgumentText(point.Argument) + ": " + value : value;
                texts.Add(text);
                textWidth = Math.Max(textWidth, g.MeasureString(text, Font).Width);
            }
            float side = label == null ? Gap : textWidth + lineLength + (columns ? pieLabel.ColumnIndent : 0) + Gap;
            float vertical = label == null ? Gap : Font.Height + lineLength;
            float radius = Math.Min(cell.Width / 2f - side, cell.Height / 2f - vertical);
            radius = Math.Max(radius, Math.Min(cell.Width, cell.Height) / 6f);
            PointF middle = new PointF(cell.Left + cell.Width / 2f, cell.Top + cell.Height / 2f);
            if (total <= 0 || radius < 2)
            {
                return;
            }

            float angle = -view.Rotation;
            List<float> mids = new List<float>();
            for (int i = 0; i < points.Count; i++)
            {
                SeriesPoint point = points[i];
                float sweep = (float)(360 * point.Value / total);
                float mid = (angle + sweep / 2) * (float)Math.PI / 180;
                mids.Add(mid);
                PointF center = middle;
                if (m_exploded.Contains(point))
                {
                    center = new PointF(middle.X + radius * 0.12f * (float)Math.Cos(mid), middle.Y + radius * 0.12f * (float)Math.Sin(mid));
                }
                RectangleF rect = new RectangleF(center.X - radius, center.Y - radius, 2 * radius, 2 * radius);
                GraphicsPath path = new GraphicsPath();
                if (sweep >= 360)
                {
                    path.AddEllipse(rect);
                }
                else
                {
                    path.AddPie(rect.X, rect.Y, rect.Width, rect.Height, angle, sweep);
                }
                using (SolidBrush brush = new SolidBrush(ColorOf(categories.IndexOf(ArgumentText(point.Argument)))))
                {
                    g.FillPath(brush, path);
                }
                using (Pen pen = IsSelected(series, point) ? new Pen(Color.Black, 2) : new Pen(Color.White))
                {
                    g.DrawPath(pen, path);
                }
                AddHit(path, series, point);
                angle += sweep;
            }
            if (label == null)
            {
                return;
            }

            // labels: beside their slices, or in a column on either side kept from overlapping
            float height = Font.Height + 2;
            float[] lastBottom = { float.MinValue, float.MinValue };
            List<int> order = new List<int>();
            for (int i = 0; i < points.Count; i++)
            {
                order.Add(i);
            }
            order.Sort((a, b) => Math.Sin(mids[a]).CompareTo(Math.Sin(mids[b])));
            foreach (int i in order)
            {
                float cos = (float)Math.Cos(mids[i]), sin = (float)Math.Sin(mids[i]);
                bool rightSide = cos >= 0;
                PointF rim = new PointF(middle.X + radius * cos, middle.Y + radius * sin);
                PointF elbow = new PointF(middle.X + (radius + lineLength) * cos, middle.Y + (radius + lineLength) * sin);
                SizeF size = g.MeasureString(texts[i], Font);
                float x, y = elbow.Y - height / 2;
                if (columns)
                {
                    int sideIndex = rightSide ? 1 : 0;
                    y = Math.Max(y, lastBottom[sideIndex]);
                    lastBottom[sideIndex] = y + height;
                    float column = radius + lineLength + pieLabel.ColumnIndent;
                    x = rightSide ? middle.X + column : middle.X - column - size.Width;
                }
                else
                {
                    x = rightSide ? elbow.X + 2 : elbow.X - 2 - size.Width;
                }
                if (label.LineVisible)
                {
                    PointF end = new PointF(rightSide ? x : x + size.Width, y + height / 2);
                    g.DrawLines(Pens.Gray, new PointF[] { rim, elbow, end });
                }
                DrawLabelBox(g, label, new RectangleF(x, y, size.Width + 2, height), texts[i]);
            }
        }

        #endregion
    }
}
