// Stand-in (written from the project's callers) for the DevExpress grid: a column of a grid view.
// It names the field it shows (FieldName), its caption, place and width, display format, fixed
// side, sort order, footer summary and in-place editor (ColumnEdit). Changes are passed to the
// view, which lays the grid out again.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>
    /// Side a column is pinned to while the others scroll.
    /// </summary>
    public enum FixedStyle
    {
        None = 0,
        Left = 1,
        Right = 2
    }

    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class GridColumn : Component
    {
        private readonly AppearanceObjectEx m_appearanceCell = new AppearanceObjectEx();
        private readonly AppearanceObjectEx m_appearanceHeader = new AppearanceObjectEx();
        private readonly FormatInfo m_displayFormat = new FormatInfo();
        private readonly FormatInfo m_groupFormat = new FormatInfo();
        private readonly OptionsColumn m_options = new OptionsColumn();
        private readonly GridColumnSummaryItem m_summaryItem = new GridColumnSummaryItem();
        private string m_caption = string.Empty;
        private string m_fieldName = string.Empty;
        private string m_name = string.Empty;
        private RepositoryItem m_columnEdit;
        private FixedStyle m_fixed = FixedStyle.None;
        private bool m_visible;
        private int m_visibleIndex = -1;
        private int m_width = 75;
        internal const int MinWidth = 20;
        internal GridView m_view;

        public GridColumn()
        {
            EventHandler changed = delegate { OnChanged(false); };
            m_appearanceCell.Changed += changed;
            m_appearanceHeader.Changed += changed;
            m_displayFormat.Changed += changed;
            m_summaryItem.Changed += changed;
            m_options.Changed += changed;
        }

        /// <summary>
        /// The view the column belongs to (null until added to a view's columns).
        /// </summary>
        internal GridView View
        {
            get { return m_view; }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value ?? string.Empty; }
        }

        /// <summary>
        /// Header text; the field name when none is set.
        /// </summary>
        public string Caption
        {
            get { return m_caption; }
            set { m_caption = value ?? string.Empty; OnChanged(true); }
        }

        /// <summary>
        /// Caption as shown: the caption, or the field name when the caption is empty.
        /// </summary>
        internal string DisplayCaption
        {
            get { return m_caption.Length > 0 ? m_caption : m_fieldName; }
        }

        public string FieldName
        {
            get { return m_fieldName; }
            set { m_fieldName = value ?? string.Empty; OnChanged(true); }
        }

        /// <summary>
        /// Type of the bound field (typeof(object) when the field is not in the data source).
        /// </summary>
        [Browsable(false)]
        public Type ColumnType
        {
            get
            {
                Type t = m_view == null ? null : m_view.GetFieldType(m_fieldName);
                return t ?? typeof(object);
            }
        }

        public RepositoryItem ColumnEdit
        {
            get { return m_columnEdit; }
            set { m_columnEdit = value; OnChanged(false); }
        }

        public AppearanceObjectEx AppearanceCell
        {
            get { return m_appearanceCell; }
        }

        public AppearanceObjectEx AppearanceHeader
        {
            get { return m_appearanceHeader; }
        }

        public FormatInfo DisplayFormat
        {
            get { return m_displayFormat; }
        }

        /// <summary>
        /// Format of the value shown in a group row of this column.
        /// </summary>
        public FormatInfo GroupFormat
        {
            get { return m_groupFormat; }
        }

        public OptionsColumn OptionsColumn
        {
            get { return m_options; }
        }

        public FixedStyle Fixed
        {
            get { return m_fixed; }
            set { m_fixed = value; OnChanged(true); }
        }

        /// <summary>
        /// Whether the column is shown. Showing a column puts it after the visible ones.
        /// </summary>
        public bool Visible
        {
            get { return m_view == null ? m_visible : m_view.IsColumnVisible(this); }
            set
            {
                if (m_view == null)
                {
                    m_visible = value;
                    if (!value) m_visibleIndex = -1;
                }
                else
                {
                    m_view.SetColumnVisibleIndex(this, value ? (m_view.IsColumnVisible(this) ? VisibleIndex : int.MaxValue) : -1);
                }
            }
        }

        /// <summary>
        /// Place among the visible columns: setting it moves the column there and shifts the
        /// others; a negative value hides the column.
        /// </summary>
        public int VisibleIndex
        {
            get { return m_view == null ? m_visibleIndex : m_view.GetColumnVisibleIndex(this); }
            set
            {
                if (m_view == null)
                {
                    m_visibleIndex = value;
                    m_visible = value >= 0;
                }
                else
                {
                    m_view.SetColumnVisibleIndex(this, value);
                }
            }
        }

        /// <summary>
        /// Place asked for before the column joined a view (-1: at the end, when visible).
        /// </summary>
        internal int PendingVisibleIndex
        {
            get { return m_visible ? m_visibleIndex : int.MinValue; }
        }

        /// <summary>
        /// Keeps the column's visibility when it leaves its view.
        /// </summary>
        internal void DetachFromView()
        {
            if (m_view != null)
            {
                m_visibleIndex = m_view.GetColumnVisibleIndex(this);
                m_visible = m_visibleIndex >= 0;
            }
            m_view = null;
        }

        public int Width
        {
            get { return m_width; }
            set { m_width = Math.Max(value, 1); OnChanged(true); }
        }

        /// <summary>
        /// Takes the width the user dragged the column to (no new layout).
        /// </summary>
        internal void SetWidthQuietly(int width)
        {
            m_width = Math.Max(width, 1);
        }

        /// <summary>
        /// Width on screen: the width for a visible column, 0 for a hidden one.
        /// </summary>
        [Browsable(false)]
        public int VisibleWidth
        {
            get { return Visible ? (m_view == null ? m_width : m_view.GetShownWidth(this)) : 0; }
        }

        /// <summary>
        /// Sort direction; setting it adds the column to (or removes it from) the view's sorting.
        /// </summary>
        public ColumnSortOrder SortOrder
        {
            get { return m_view == null ? m_pendingSort : m_view.SortInfo.GetOrder(this); }
            set
            {
                if (m_view == null) m_pendingSort = value;
                else m_view.SortInfo.SetOrder(this, value);
            }
        }

        internal ColumnSortOrder m_pendingSort = ColumnSortOrder.None;

        /// <summary>
        /// The footer summary of the column.
        /// </summary>
        public GridColumnSummaryItem SummaryItem
        {
            get { return m_summaryItem; }
        }

        /// <summary>
        /// The footer summary text as shown (computed over the view's data rows).
        /// </summary>
        [Browsable(false)]
        public string SummaryText
        {
            get { return m_view == null ? string.Empty : m_view.GetSummaryText(m_summaryItem, this, null); }
        }

        public object Tag { get; set; }

        /// <summary>
        /// Text of a value in this column: the column's display format when one is set, else the
        /// editor's, else the plain value.
        /// </summary>
        internal string GetDisplayText(object value)
        {
            if (value == null || value is DBNull) return m_columnEdit == null ? string.Empty : m_columnEdit.GetDisplayText(value);
            if (m_displayFormat.FormatType != FormatType.None && m_displayFormat.FormatString.Length > 0) return m_displayFormat.GetDisplayText(value);
            if (m_columnEdit != null) return m_columnEdit.GetDisplayText(value);
            return m_displayFormat.GetDisplayText(value);
        }

        private void OnChanged(bool layout)
        {
            if (m_view != null) m_view.OnColumnChanged(this, layout);
        }

        public override string ToString()
        {
            return DisplayCaption;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_view != null) m_view.Columns.Remove(this);
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Editing and grouping switches of a column.
    /// </summary>
    public class OptionsColumn
    {
        private bool m_allowEdit = true;
        private DefaultBoolean m_allowGroup = DefaultBoolean.Default;
        private DefaultBoolean m_allowMerge = DefaultBoolean.Default;
        private bool m_tabStop = true;

        internal event EventHandler Changed;

        public bool AllowEdit
        {
            get { return m_allowEdit; }
            set { m_allowEdit = value; OnChanged(); }
        }

        /// <summary>
        /// Whether the user may group by the column (Default follows the view's setting).
        /// </summary>
        public DefaultBoolean AllowGroup
        {
            get { return m_allowGroup; }
            set { m_allowGroup = value; OnChanged(); }
        }

        /// <summary>
        /// Whether equal neighbouring cells are merged (read by the printing code).
        /// </summary>
        public DefaultBoolean AllowMerge
        {
            get { return m_allowMerge; }
            set { m_allowMerge = value; OnChanged(); }
        }

        /// <summary>
        /// False: Tab and the arrow keys pass the column by.
        /// </summary>
        public bool TabStop
        {
            get { return m_tabStop; }
            set { m_tabStop = value; OnChanged(); }
        }

        private void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The columns of a view, reached by position or by field name.
    /// </summary>
    public class GridColumnCollection : IEnumerable<GridColumn>
    {
        private readonly List<GridColumn> m_list = new List<GridColumn>();
        private readonly GridView m_view;

        internal GridColumnCollection(GridView view)
        {
            m_view = view;
        }

        public int Count
        {
            get { return m_list.Count; }
        }

        public GridColumn this[int index]
        {
            get { return m_list[index]; }
        }

        /// <summary>
        /// The column bound to a field (case-insensitive), or null.
        /// </summary>
        public GridColumn this[string fieldName]
        {
            get
            {
                if (fieldName == null) return null;
                foreach (GridColumn c in m_list)
                {
                    if (string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase)) return c;
                }
                return null;
            }
        }

        public void Add(GridColumn column)
        {
            Insert(m_list.Count, column);
        }

        public void AddRange(GridColumn[] columns)
        {
            m_view.BeginUpdate();
            try
            {
                // Visible columns are added in the order of the places asked for, so that each
                // lands where its VisibleIndex says whatever the order of the array; the
                // collection itself keeps the array's order.
                List<GridColumn> byPlace = new List<GridColumn>(columns);
                byPlace.Sort((a, b) =>
                {
                    int ia = a.PendingVisibleIndex < 0 ? int.MaxValue : a.PendingVisibleIndex;
                    int ib = b.PendingVisibleIndex < 0 ? int.MaxValue : b.PendingVisibleIndex;
                    return ia != ib ? ia.CompareTo(ib) : Array.IndexOf(columns, a).CompareTo(Array.IndexOf(columns, b));
                });
                int start = m_list.Count;
                foreach (GridColumn c in byPlace) Add(c);
                m_list.RemoveRange(start, m_list.Count - start);
                foreach (GridColumn c in columns)
                {
                    if (!m_list.Contains(c)) m_list.Add(c);
                }
            }
            finally
            {
                m_view.EndUpdate();
            }
        }

        public void Insert(int index, GridColumn column)
        {
            if (column == null || m_list.Contains(column)) return;
            if (column.m_view != null) column.m_view.Columns.Remove(column);
            int visibleIndex = column.PendingVisibleIndex;
            m_list.Insert(Math.Max(0, Math.Min(index, m_list.Count)), column);
            column.m_view = m_view;
            if (visibleIndex != int.MinValue) m_view.SetColumnVisibleIndex(column, visibleIndex < 0 ? int.MaxValue : visibleIndex);
            if (column.m_pendingSort != DevExpress.Data.ColumnSortOrder.None)
            {
                m_view.SortInfo.SetOrder(column, column.m_pendingSort);
                column.m_pendingSort = DevExpress.Data.ColumnSortOrder.None;
            }
            m_view.OnColumnsChanged();
        }

        internal void Remove(GridColumn column)
        {
            if (!m_list.Contains(column)) return;
            m_view.SortInfo.SetOrder(column, DevExpress.Data.ColumnSortOrder.None);
            column.DetachFromView();
            m_list.Remove(column);
            m_view.RemoveVisibleColumn(column);
            m_view.OnColumnsChanged();
        }

        public void Clear()
        {
            if (m_list.Count == 0) return;
            m_view.SortInfo.ClearInternal();
            foreach (GridColumn c in m_list)
            {
                c.DetachFromView();
                m_view.RemoveVisibleColumn(c);
            }
            m_list.Clear();
            m_view.OnColumnsChanged();
        }

        internal int IndexOf(GridColumn column)
        {
            return m_list.IndexOf(column);
        }

        /// <summary>
        /// Adds a visible column for a field (used when a view fills its columns from the data).
        /// </summary>
        internal GridColumn AddField(string fieldName, GridColumn column)
        {
            column.FieldName = fieldName;
            column.Caption = fieldName;
            column.VisibleIndex = m_list.Count;
            Add(column);
            return column;
        }

        public IEnumerator<GridColumn> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_list.GetEnumerator();
        }
    }
}
