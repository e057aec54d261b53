// Stand-in (written from the project's callers) for the DevExpress grid: footer and group
// summaries. A column's SummaryItem is its footer total; a view's GroupSummary lists the totals
// shown in each group's footer row. The values are computed by the view over its data rows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// Footer summary of a column. SummaryType None shows nothing; Custom shows DisplayFormat as
    /// a caption (e.g. "合计:").
    /// </summary>
    public class GridColumnSummaryItem
    {
        private string m_fieldName = string.Empty;
        private SummaryItemType m_summaryType = SummaryItemType.None;
        private string m_displayFormat = string.Empty;

        internal event EventHandler Changed;

        /// <summary>
        /// Field whose values are summed (the column's field when empty).
        /// </summary>
        public string FieldName
        {
            get { return m_fieldName; }
            set { m_fieldName = value ?? string.Empty; OnChanged(); }
        }

        public SummaryItemType SummaryType
        {
            get { return m_summaryType; }
            set { m_summaryType = value; OnChanged(); }
        }

        /// <summary>
        /// Composite format of the value, e.g. "{0:#,##0.00}"; empty uses the column's format.
        /// </summary>
        public string DisplayFormat
        {
            get { return m_displayFormat; }
            set { m_displayFormat = value ?? string.Empty; OnChanged(); }
        }

        private void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// A summary shown in the group footer row, under ShowInGroupColumnFooter.
    /// </summary>
    public class GridGroupSummaryItem
    {
        public GridGroupSummaryItem(SummaryItemType summaryType, string fieldName, GridColumn showInGroupColumnFooter, string displayFormat)
        {
            SummaryType = summaryType;
            FieldName = fieldName ?? string.Empty;
            ShowInGroupColumnFooter = showInGroupColumnFooter;
            DisplayFormat = displayFormat ?? string.Empty;
        }

        public SummaryItemType SummaryType { get; set; }

        public string FieldName { get; set; }

        public GridColumn ShowInGroupColumnFooter { get; set; }

        public string DisplayFormat { get; set; }
    }

    public class GridGroupSummaryItemCollection : IEnumerable<GridGroupSummaryItem>
    {
        private readonly List<GridGroupSummaryItem> m_list = new List<GridGroupSummaryItem>();
        private readonly GridView m_view;

        public GridGroupSummaryItemCollection(GridView view)
        {
            m_view = view;
        }

        public int Count
        {
            get { return m_list.Count; }
        }

        public GridGroupSummaryItem Add(SummaryItemType summaryType, string fieldName, GridColumn showInGroupColumnFooter, string displayFormat)
        {
            GridGroupSummaryItem item = new GridGroupSummaryItem(summaryType, fieldName, showInGroupColumnFooter, displayFormat);
            m_list.Add(item);
            OnChanged();
            return item;
        }

        /// <summary>
        /// Makes this collection a copy of another (assigning a collection to itself keeps it).
        /// </summary>
        public void Assign(GridGroupSummaryItemCollection source)
        {
            if (source == null || source == this)
            {
                OnChanged();
                return;
            }
            List<GridGroupSummaryItem> items = new List<GridGroupSummaryItem>(source.m_list);
            m_list.Clear();
            foreach (GridGroupSummaryItem i in items)
            {
                m_list.Add(new GridGroupSummaryItem(i.SummaryType, i.FieldName, i.ShowInGroupColumnFooter, i.DisplayFormat));
            }
            OnChanged();
        }

        public void Clear()
        {
            m_list.Clear();
            OnChanged();
        }

        private void OnChanged()
        {
            if (m_view != null && m_view.GroupSummary == this) m_view.OnSummaryChanged();
        }

        public IEnumerator<GridGroupSummaryItem> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_list.GetEnumerator();
        }
    }

    /// <summary>
    /// Computes summary values (shared by the grid's footer, group footers and exports).
    /// </summary>
    internal static class SummaryCalculator
    {
        /// <summary>
        /// Sum, Min, Max and Average skip empty values and values that are not numbers or dates;
        /// Count counts the rows. Custom and None give null.
        /// </summary>
        public static object Calculate(SummaryItemType type, IEnumerable<object> values)
        {
            switch (type)
            {
                case SummaryItemType.Count:
                    {
                        int n = 0;
                        foreach (object v in values) n++;
                        return n;
                    }
                case SummaryItemType.Sum:
                case SummaryItemType.Average:
                    {
                        decimal sum = 0m;
                        int n = 0;
                        foreach (object v in values)
                        {
                            decimal d;
                            if (TryNumber(v, out d))
                            {
                                sum += d;
                                n++;
                            }
                        }
                        if (type == SummaryItemType.Sum) return sum;
                        return n == 0 ? (object)null : sum / n;
                    }
                case SummaryItemType.Min:
                case SummaryItemType.Max:
                    {
                        IComparable best = null;
                        foreach (object v in values)
                        {
                            if (v == null || v is DBNull) continue;
                            decimal d;
                            IComparable c = v is DateTime ? (IComparable)v : (TryNumber(v, out d) ? (IComparable)d : v as IComparable);
                            if (c == null) continue;
                            if (best == null) best = c;
                            else
                            {
                                int cmp;
                                try
                                {
                                    cmp = c.CompareTo(best);
                                }
                                catch (ArgumentException)
                                {
                                    continue;
                                }
                                if (type == SummaryItemType.Min ? cmp < 0 : cmp > 0) best = c;
                            }
                        }
                        return best;
                    }
                default:
                    return null;
            }
        }

        private static bool TryNumber(object v, out decimal d)
        {
            d = 0m;
            if (v == null || v is DBNull || v is DateTime || v is bool) return false;
            if (v is string) return decimal.TryParse((string)v, NumberStyles.Any, CultureInfo.CurrentCulture, out d);
            try
            {
                d = Convert.ToDecimal(v, CultureInfo.CurrentCulture);
                return true;
            }
            catch (Exception ex) when (ex is InvalidCastException || ex is FormatException || ex is OverflowException)
            {
                return false;
            }
        }

        /// <summary>
        /// Text of a summary value: the composite DisplayFormat when given ("{0:N2}", "合计:"), else
        /// the column's display text of the value.
        /// </summary>
        public static string Format(SummaryItemType type, object value, string displayFormat, GridColumn column)
        {
            if (type == SummaryItemType.None) return string.Empty;
            if (displayFormat.Length > 0)
            {
                try
                {
                    return string.Format(CultureInfo.CurrentCulture, displayFormat, value);
                }
                catch (FormatException)
                {
                    return displayFormat;
                }
            }
            if (value == null) return string.Empty;
            if (type == SummaryItemType.Count || column == null) return Convert.ToString(value, CultureInfo.CurrentCulture);
            return column.DisplayFormat.GetDisplayText(value);
        }
    }
}
