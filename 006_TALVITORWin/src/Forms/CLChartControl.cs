/*
 * Builds a DevExpress chart from a flat table of (series, item, value) rows.
 * CreateSeriesPointDataTable supplies the three-column shape that BuildChart reads. BuildChart
 * makes one Series for each name in the list and picks its label and view from a chart-type code.
 * It fills each series with the table rows whose cseries equals that name, then sets up the X and
 * Y axes of an XYDiagram. The control, the diagram and every new series, label and view are held
 * in BeginInit until the diagram and the series array are assigned, and then each gets its
 * EndInit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Wizard;

namespace TALVITOR.Win.Forms
{
    /// <summary>
    /// 报表控件
    /// </summary>
    public class CLChartControl : ChartControl
    {
        #region 自定义

        /// <summary>
        ///  取得统计表的数据表格式
        /// </summary>
        /// <returns></returns>
        public DataTable CreateSeriesPointDataTable()
        {
            // All three columns are strings. BuildChart selects rows by cseries and turns each one
            // into a point, with citem as the argument and cvalue as its single value, so callers
            // add one row per point.
            DataTable tblSeriesPoint = new DataTable();
            tblSeriesPoint.Columns.Add("cseries", typeof(string));
            tblSeriesPoint.Columns.Add("citem", typeof(string));
            tblSeriesPoint.Columns.Add("cvalue", typeof(string));
            return tblSeriesPoint;
        }

        /// <summary>
        /// 生产统计图表
        /// </summary>
        /// <param name="chartType">折线图：0，柱状图：1，饼图：2</param>
        /// <param name="xcolCaption">X坐标说明</param>
        /// <param name="ycolCaption">Y坐标说明</param>
        /// <param name="xcolType">x坐标类型：datetime,string</param>
        /// <param name="lstSeriesValue">序列</param>
        /// <param name="tblSeriesPoint">数据点</param>
        public void BuildChart(int chartType, string xcolCaption, string ycolCaption,
            Type xcolType, List<string> lstSeriesValue, DataTable tblSeriesPoint)
        {
            // An existing Diagram that is not an XYDiagram is replaced by a new XYDiagram.
            XYDiagram diagram = null;
            if (this.Diagram == null)
            {
                diagram = new XYDiagram();
            }
            else
            {
                // The as-cast gives null for a diagram of another type, so ?? builds a fresh
                // XYDiagram. A reused diagram keeps its earlier settings except the axis
                // properties set below.
                diagram = (this.Diagram as XYDiagram) ?? new XYDiagram();
            }
            
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(diagram)).BeginInit();
            // Labels and views are kept in their own lists so that their EndInit calls can run
            // after all series exist and have been assigned to the control. A view is added only
            // when it is non-null, because chartType 1 creates no view.
            List<Series> lstSeries = new List<Series>();
            List<SeriesLabelBase> lstSeriesLabelBase = new List<SeriesLabelBase>();
            List<SeriesViewBase> lstSeriesViewBase = new List<SeriesViewBase>();
            foreach (string strSeriesValue in lstSeriesValue)
            {
                Series series1 = new Series();
                SeriesLabelBase seriesLabel = null;
                SeriesViewBase seriesView = null;
                PointOptions pntOption = null;
                // Code 0 gives point labels on a line view, 1 gives bar labels with the series'
                // default view, and 2 gives a pie with two-column labels and point options.
                if (chartType == 0)
                {
                    //设置标签
                    seriesLabel = new PointSeriesLabel();
                    seriesLabel.BackColor = System.Drawing.Color.Transparent;
                    seriesLabel.Border.Visible = false;
                    seriesLabel.LineLength = 5;
                    seriesLabel.LineVisible = false;
                    seriesLabel.ResolveOverlappingMode = ResolveOverlappingMode.JustifyAllAroundPoint;
                    // Line labels are hidden once there are more than 10 series. For example, 11
                    // names in lstSeriesValue leave every line without point labels.
                    if (lstSeriesValue.Count > 10)
                    {
                        seriesLabel.Visible = false;
                    }

                    //设置序列
                    seriesView = new LineSeriesView();
                    ((LineSeriesView)seriesView).LineMarkerOptions.Size = 8;
                }
                else if (chartType == 1)
                {
                    //设置标签
                    seriesLabel = new SideBySideBarSeriesLabel();
                    seriesLabel.BackColor = System.Drawing.Color.Transparent;
                    seriesLabel.Border.Visible = false;
                    seriesLabel.LineLength = 5;
                    seriesLabel.LineVisible = false;
                }
                else if (chartType == 2)
                {
                    PieSeriesLabel tempseriesLabel = new PieSeriesLabel();
                    tempseriesLabel.BackColor = System.Drawing.Color.Transparent;
                    tempseriesLabel.Border.Visible = false;
                    tempseriesLabel.ColumnIndent = 20;
                    tempseriesLabel.LineLength = 30;
                    tempseriesLabel.LineVisible = true;
                    tempseriesLabel.Position = PieSeriesLabelPosition.TwoColumns;
                    PieSeriesView tempseriesView = new PieSeriesView();
                    tempseriesView.Rotation = 90;
                    tempseriesView.RuntimeExploding = true;
                    seriesLabel = tempseriesLabel;
                    seriesView = tempseriesView;

                    PiePointOptions tempPntOption = new PiePointOptions();
                    tempPntOption.PointView = PointView.ArgumentAndValues;
                    pntOption = tempPntOption;
                    // Point selection mode is set on the whole control and nothing here resets it,
                    // so it stays in effect when a later call builds a line or bar chart.
                    this.RuntimeSeriesSelectionMode = SeriesSelectionMode.Point;
                }

                ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(seriesLabel)).BeginInit();
                if (seriesView != null)
                {
                    ((System.ComponentModel.ISupportInitialize)(seriesView)).BeginInit();
                }
                lstSeries.Add(series1);
                lstSeriesLabelBase.Add(seriesLabel);
                if (seriesView != null)
                {
                    lstSeriesViewBase.Add(seriesView);
                }
                if (pntOption != null)
                {
                    series1.PointOptions = pntOption;
                }
                series1.Label = seriesLabel;
                series1.Name = strSeriesValue;
                // The argument scale follows xcolType: string is qualitative, DateTime is
                // date-time, and any other type is numerical.
                if (xcolType == typeof(string))
                {
                    series1.ArgumentScaleType = ScaleType.Qualitative;
                }
                else if (xcolType == typeof(DateTime))
                {
                    series1.ArgumentScaleType = ScaleType.DateTime;
                }
                else
                {
                    series1.ArgumentScaleType = ScaleType.Numerical;
                }
                if (chartType == 2)
                {
                    // Pie values are shown in percent format with no decimal places. This runs
                    // after PointOptions is replaced by the PiePointOptions above, so it formats
                    // those options.
                    series1.PointOptions.ValueNumericOptions.Format = DevExpress.XtraCharts.NumericFormat.Percent;
                    series1.PointOptions.ValueNumericOptions.Precision = 0;
                }
                //获取该序列对应的数据点
                DataRow[] dr2 = tblSeriesPoint.Select("cseries='" + (strSeriesValue == null ? null : strSeriesValue.Replace("'", "''")) + "'");
                foreach (DataRow drPoint in dr2)
                {
                    object argument = drPoint["citem"];
                    object[] valueObjs = new object[1];
                    valueObjs[0] = drPoint["cvalue"];
                    SeriesPoint p = new SeriesPoint(argument, valueObjs);
                    series1.Points.Add(p);
                }
                if (seriesView != null)
                {
                    series1.View = seriesView;
                }
            }
            diagram.AxisX.GridLines.Visible = true;
            diagram.AxisX.Interlaced = true;
            diagram.AxisX.Range.ScrollingRange.SideMarginsEnabled = true;
            diagram.AxisX.Range.SideMarginsEnabled = true;
            diagram.AxisX.VisibleInPanesSerializable = "-1";
            diagram.AxisX.Title.Visible = true;
            diagram.AxisX.Title.Text = xcolCaption;

            // With the zero level off, the Y range fits the data. For example, values from 90 to
            // 110 are not stretched down to 0.
            diagram.AxisY.Range.AlwaysShowZeroLevel = false;
            diagram.AxisY.Range.ScrollingRange.SideMarginsEnabled = true;
            diagram.AxisY.Range.SideMarginsEnabled = true;
            diagram.AxisY.Title.Visible = true;
            diagram.AxisY.VisibleInPanesSerializable = "-1";
            diagram.AxisY.Title.Text = ycolCaption;

            // The diagram is assigned only when it is new, so a reused XYDiagram is not set again.
            if (this.Diagram != diagram)
            {
                this.Diagram = diagram;
            }
            // The whole series array is assigned at once, while the series, labels and views are
            // still in BeginInit.
            base.SeriesSerializable = lstSeries.ToArray();
            // EndInit runs in this order: labels, then views, then series, then the diagram, and
            // last the control itself. This reverses the nesting of the BeginInit calls.
            foreach (SeriesLabelBase sl in lstSeriesLabelBase)
            {
                ((System.ComponentModel.ISupportInitialize)(sl)).EndInit();
            }
            foreach (SeriesViewBase sv in lstSeriesViewBase)
            {
                ((System.ComponentModel.ISupportInitialize)(sv)).EndInit();
            }
            foreach (Series s in lstSeries)
            {
                ((System.ComponentModel.ISupportInitialize)(s)).EndInit();
            }
            ((System.ComponentModel.ISupportInitialize)(diagram)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
        #endregion
    }
}
