// Stand-in (written from the project's callers) for the DevExpress charts: the diagram of a chart
// and its axes. The chart reads these settings each time it draws.
using System.ComponentModel;

namespace DevExpress.XtraCharts
{
    public class Diagram
    {
    }

    /// <summary>
    /// A diagram with an argument axis (X) and a value axis (Y): bars, lines and points are drawn
    /// in it.
    /// </summary>
    public class XYDiagram : Diagram, ISupportInitialize
    {
        private readonly AxisX m_axisX = new AxisX();
        private readonly AxisY m_axisY = new AxisY();

        public AxisX AxisX
        {
            get { return m_axisX; }
        }

        public AxisY AxisY
        {
            get { return m_axisY; }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    public class AxisBase
    {
        private readonly GridLines m_gridLines;
        private readonly AxisRange m_range = new AxisRange();
        private readonly AxisTitle m_title = new AxisTitle();

        internal AxisBase(bool gridLines)
        {
            m_gridLines = new GridLines(gridLines);
        }

        /// <summary>
        /// Lines across the diagram at the axis' marks.
        /// </summary>
        public GridLines GridLines
        {
            get { return m_gridLines; }
        }

        /// <summary>
        /// Every other band between the axis' marks is shaded.
        /// </summary>
        public bool Interlaced { get; set; }

        public AxisRange Range
        {
            get { return m_range; }
        }

        public AxisTitle Title
        {
            get { return m_title; }
        }

        /// <summary>
        /// Held only (the chart has one pane).
        /// </summary>
        public string VisibleInPanesSerializable { get; set; }
    }

    /// <summary>
    /// The argument axis; its grid lines are off until set.
    /// </summary>
    public class AxisX : AxisBase
    {
        public AxisX()
            : base(false)
        {
        }
    }

    /// <summary>
    /// The value axis; its grid lines are on until set.
    /// </summary>
    public class AxisY : AxisBase
    {
        public AxisY()
            : base(true)
        {
        }
    }

    public class AxisRange
    {
        private readonly ScrollingRange m_scrollingRange = new ScrollingRange();

        public AxisRange()
        {
            AlwaysShowZeroLevel = true;
        }

        /// <summary>
        /// True: the value axis reaches down (or up) to zero; false: it spans the values only.
        /// </summary>
        public bool AlwaysShowZeroLevel { get; set; }

        /// <summary>
        /// Held only (the chart does not scroll).
        /// </summary>
        public ScrollingRange ScrollingRange
        {
            get { return m_scrollingRange; }
        }

        /// <summary>
        /// True: half a step of room at both ends of the axis.
        /// </summary>
        public bool SideMarginsEnabled { get; set; }
    }

    public class ScrollingRange
    {
        public bool SideMarginsEnabled { get; set; }
    }

    public class AxisTitle
    {
        public string Text { get; set; }

        public bool Visible { get; set; }
    }

    public class GridLines
    {
        internal GridLines(bool visible)
        {
            Visible = visible;
        }

        public bool Visible { get; set; }
    }
}
