// Stand-in (written from the project's callers) for the DevExpress charts: series, their points,
// views (how a series is drawn) and labels (the text drawn at each point).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace DevExpress.XtraCharts
{
    /// <summary>
    /// Settings shared by series (the chart's SeriesTemplate holds them for series made from data).
    /// </summary>
    public class SeriesBase
    {
        private PointOptions m_pointOptions = new PointOptions();

        /// <summary>
        /// The labels of the series' points; null draws none.
        /// </summary>
        public SeriesLabelBase Label { get; set; }

        public PointOptions PointOptions
        {
            get { return m_pointOptions; }
            set { m_pointOptions = value ?? new PointOptions(); }
        }

        /// <summary>
        /// How the series is drawn; null draws side-by-side bars.
        /// </summary>
        public SeriesViewBase View { get; set; }

        public ScaleType ArgumentScaleType { get; set; }
    }

    public class Series : SeriesBase, ISupportInitialize
    {
        private readonly SeriesPointCollection m_points = new SeriesPointCollection();

        /// <summary>
        /// The series' name, shown in the legend.
        /// </summary>
        public string Name { get; set; }

        public SeriesPointCollection Points
        {
            get { return m_points; }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    public class SeriesPoint
    {
        private readonly object m_argument;
        private readonly object[] m_values;

        public SeriesPoint(object argument, params object[] values)
        {
            m_argument = argument;
            m_values = values ?? new object[0];
        }

        internal object Argument
        {
            get { return m_argument; }
        }

        /// <summary>
        /// The first value as a number (text is read in the current culture, then the invariant
        /// one); NaN when it is missing or no number.
        /// </summary>
        internal double Value
        {
            get
            {
                if (m_values.Length == 0 || m_values[0] == null || m_values[0] is DBNull)
                {
                    return double.NaN;
                }
                object value = m_values[0];
                string text = value as string;
                if (text == null)
                {
                    try
                    {
                        return Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    {
                        return double.NaN;
                    }
                }
                double number;
                if (double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out number)
                    || double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out number))
                {
                    return number;
                }
                return double.NaN;
            }
        }
    }

    public class SeriesPointCollection : IEnumerable<SeriesPoint>
    {
        private readonly List<SeriesPoint> m_points = new List<SeriesPoint>();

        public int Add(SeriesPoint point)
        {
            m_points.Add(point);
            return m_points.Count - 1;
        }

        internal int Count
        {
            get { return m_points.Count; }
        }

        public IEnumerator<SeriesPoint> GetEnumerator()
        {
            return m_points.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// What the point labels of a series show.
    /// </summary>
    public class PointOptions
    {
        private readonly NumericOptions m_valueNumericOptions = new NumericOptions();

        public NumericOptions ValueNumericOptions
        {
            get { return m_valueNumericOptions; }
        }

        internal virtual PointView GetPointView()
        {
            return PointView.Values;
        }
    }

    public class PiePointOptions : PointOptions
    {
        public PointView PointView { get; set; }

        internal override PointView GetPointView()
        {
            return PointView;
        }
    }

    public class NumericOptions
    {
        public NumericOptions()
        {
            Precision = 2;
        }

        public NumericFormat Format { get; set; }

        /// <summary>
        /// Decimals shown by Percent (General shows the value as it is).
        /// </summary>
        public int Precision { get; set; }
    }

    #region views

    public class SeriesViewBase : ISupportInitialize
    {
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>
    /// A line through the points, a marker at each.
    /// </summary>
    public class LineSeriesView : SeriesViewBase
    {
        private readonly LineMarkerOptions m_lineMarkerOptions = new LineMarkerOptions();

        public LineMarkerOptions LineMarkerOptions
        {
            get { return m_lineMarkerOptions; }
        }
    }

    public class LineMarkerOptions
    {
        public LineMarkerOptions()
        {
            Size = 8;
        }

        /// <summary>
        /// Marker diameter in pixels.
        /// </summary>
        public int Size { get; set; }
    }

    /// <summary>
    /// A pie per series, a slice per point.
    /// </summary>
    public class PieSeriesView : SeriesViewBase
    {
        /// <summary>
        /// Where the first slice starts, in degrees counter-clockwise from three o'clock.
        /// </summary>
        public int Rotation { get; set; }

        /// <summary>
        /// A click on a slice moves it out of its pie (and back).
        /// </summary>
        public bool RuntimeExploding { get; set; }
    }

    #endregion

    #region labels

    public class SeriesLabelBase : ISupportInitialize
    {
        private readonly CustomBorder m_border = new CustomBorder();

        public SeriesLabelBase()
        {
            BackColor = Color.White;
            LineLength = 10;
            Visible = true;
        }

        /// <summary>
        /// Fill behind the text (Transparent: none).
        /// </summary>
        public Color BackColor { get; set; }

        public CustomBorder Border
        {
            get { return m_border; }
        }

        /// <summary>
        /// Length of the line from the point to its label, in pixels.
        /// </summary>
        public int LineLength { get; set; }

        public bool LineVisible { get; set; }

        /// <summary>
        /// Held only.
        /// </summary>
        public ResolveOverlappingMode ResolveOverlappingMode { get; set; }

        public bool Visible { get; set; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    public class PointSeriesLabel : SeriesLabelBase
    {
    }

    public class SideBySideBarSeriesLabel : SeriesLabelBase
    {
    }

    public class PieSeriesLabel : SeriesLabelBase
    {
        /// <summary>
        /// Gap between the pie and a label column (TwoColumns), in pixels.
        /// </summary>
        public int ColumnIndent { get; set; }

        public PieSeriesLabelPosition Position { get; set; }
    }

    public class CustomBorder
    {
        public CustomBorder()
        {
            Visible = true;
        }

        public bool Visible { get; set; }
    }

    #endregion
}
