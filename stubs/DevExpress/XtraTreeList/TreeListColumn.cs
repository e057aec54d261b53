// Stand-in (written from the project's callers) for the DevExpress tree list: a column of a tree
// list. A node keeps one value per column (by the column's place in Columns); the column names
// the field it stands for, its caption, place, width and editor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraTreeList.Columns
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class TreeListColumn : Component
    {
        private readonly OptionsColumn m_options = new OptionsColumn();
        private string m_caption = string.Empty;
        private string m_fieldName = string.Empty;
        private RepositoryItem m_columnEdit;
        private bool m_visible;
        private int m_visibleIndex = -1;
        private int m_width = 75;
        private int m_minWidth = 20;
        internal TreeList m_treeList;

        public TreeListColumn()
        {
            Name = string.Empty;
            m_options.Changed += delegate { OnChanged(); };
        }

        public string Name { get; set; }

        public string Caption
        {
            get { return m_caption; }
            set { m_caption = value ?? string.Empty; OnChanged(); }
        }

        internal string DisplayCaption
        {
            get { return m_caption.Length > 0 ? m_caption : m_fieldName; }
        }

        public string FieldName
        {
            get { return m_fieldName; }
            set { m_fieldName = value ?? string.Empty; OnChanged(); }
        }

        public RepositoryItem ColumnEdit
        {
            get { return m_columnEdit; }
            set { m_columnEdit = value; OnChanged(); }
        }

        public OptionsColumn OptionsColumn
        {
            get { return m_options; }
        }

        /// <summary>
        /// Place of the column in the tree list's Columns (the index of its values in a node).
        /// </summary>
        internal int AbsoluteIndex
        {
            get { return m_treeList == null ? -1 : m_treeList.Columns.IndexOf(this); }
        }

        /// <summary>
        /// Whether the column is shown; showing it puts it after the visible ones.
        /// </summary>
        public bool Visible
        {
            get { return m_treeList == null ? m_visible : m_treeList.IsColumnVisible(this); }
            set
            {
                if (m_treeList == null)
                {
                    m_visible = value;
                    if (!value) m_visibleIndex = -1;
                }
                else
                {
                    m_treeList.SetColumnVisibleIndex(this, value ? (m_treeList.IsColumnVisible(this) ? VisibleIndex : int.MaxValue) : -1);
                }
            }
        }

        /// <summary>
        /// Place among the visible columns; setting it moves the column there (a negative value
        /// hides it).
        /// </summary>
        public int VisibleIndex
        {
            get { return m_treeList == null ? m_visibleIndex : m_treeList.GetColumnVisibleIndex(this); }
            set
            {
                if (m_treeList == null)
                {
                    m_visibleIndex = value;
                    m_visible = value >= 0;
                }
                else
                {
                    m_treeList.SetColumnVisibleIndex(this, value);
                }
            }
        }

        internal int PendingVisibleIndex
        {
            get { return m_visible ? m_visibleIndex : int.MinValue; }
        }

        internal void Detach()
        {
            if (m_treeList != null)
            {
                m_visibleIndex = m_treeList.GetColumnVisibleIndex(this);
                m_visible = m_visibleIndex >= 0;
            }
            m_treeList = null;
        }

        public int Width
        {
            get { return m_width; }
            set { m_width = Math.Max(1, value); OnChanged(); }
        }

        internal void SetWidthQuietly(int width)
        {
            m_width = Math.Max(1, width);
        }

        public int MinWidth
        {
            get { return m_minWidth; }
            set { m_minWidth = value; OnChanged(); }
        }

        /// <summary>
        /// Text of a value in this column (the editor's display format when it has one).
        /// </summary>
        internal string GetDisplayText(object value)
        {
            if (m_columnEdit != null) return m_columnEdit.GetDisplayText(value);
            if (value == null || value is DBNull) return string.Empty;
            return Convert.ToString(value, System.Globalization.CultureInfo.CurrentCulture);
        }

        private void OnChanged()
        {
            if (m_treeList != null) m_treeList.OnLayoutChanged();
        }

        public override string ToString()
        {
            return DisplayCaption;
        }
    }

    public class OptionsColumn
    {
        private bool m_allowEdit = true;
        private bool m_allowMoveToCustomizationForm = true;

        internal event EventHandler Changed;

        public bool AllowEdit
        {
            get { return m_allowEdit; }
            set
            {
                m_allowEdit = value;
                if (Changed != null) Changed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Whether the user may hide the column by dragging it away (kept for the callers).
        /// </summary>
        public bool AllowMoveToCustomizationForm
        {
            get { return m_allowMoveToCustomizationForm; }
            set { m_allowMoveToCustomizationForm = value; }
        }
    }

    public class TreeListColumnCollection : IEnumerable<TreeListColumn>
    {
        private readonly List<TreeListColumn> m_list = new List<TreeListColumn>();
        private readonly TreeList m_treeList;

        internal TreeListColumnCollection(TreeList treeList)
        {
            m_treeList = treeList;
        }

        public int Count
        {
            get { return m_list.Count; }
        }

        public TreeListColumn this[int index]
        {
            get { return m_list[index]; }
        }

        /// <summary>
        /// The column bound to a field (case-insensitive), or null.
        /// </summary>
        internal TreeListColumn this[string fieldName]
        {
            get
            {
                foreach (TreeListColumn c in m_list)
                {
                    if (string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase)) return c;
                }
                return null;
            }
        }

        /// <summary>
        /// Adds a new (hidden) column at the end.
        /// </summary>
        public TreeListColumn Add()
        {
            TreeListColumn c = new TreeListColumn();
            Add(c);
            return c;
        }

        internal void Add(TreeListColumn column)
        {
            if (column == null || m_list.Contains(column)) return;
            if (column.m_treeList != null) column.m_treeList.Columns.Remove(column);
            int visibleIndex = column.PendingVisibleIndex;
            m_list.Add(column);
            column.m_treeList = m_treeList;
            if (visibleIndex != int.MinValue) m_treeList.SetColumnVisibleIndex(column, visibleIndex < 0 ? int.MaxValue : visibleIndex);
            m_treeList.OnLayoutChanged();
        }

        /// <summary>
        /// Adds columns; visible ones take their places in the order of their VisibleIndex.
        /// </summary>
        public void AddRange(TreeListColumn[] columns)
        {
            List<TreeListColumn> byPlace = new List<TreeListColumn>(columns);
            byPlace.Sort((a, b) =>
            {
                int ia = a.PendingVisibleIndex < 0 ? int.MaxValue : a.PendingVisibleIndex;
                int ib = b.PendingVisibleIndex < 0 ? int.MaxValue : b.PendingVisibleIndex;
                return ia != ib ? ia.CompareTo(ib) : Array.IndexOf(columns, a).CompareTo(Array.IndexOf(columns, b));
            });
            int start = m_list.Count;
            foreach (TreeListColumn c in byPlace) Add(c);
            m_list.RemoveRange(start, m_list.Count - start);
            foreach (TreeListColumn c in columns)
            {
                if (!m_list.Contains(c)) m_list.Add(c);
            }
            m_treeList.OnLayoutChanged();
        }

        internal void Remove(TreeListColumn column)
        {
            if (!m_list.Contains(column)) return;
            column.Detach();
            m_list.Remove(column);
            m_treeList.RemoveVisibleColumn(column);
            m_treeList.OnLayoutChanged();
        }

        public void Clear()
        {
            foreach (TreeListColumn c in m_list)
            {
                c.Detach();
                m_treeList.RemoveVisibleColumn(c);
            }
            m_list.Clear();
            m_treeList.OnLayoutChanged();
        }

        internal int IndexOf(TreeListColumn column)
        {
            return m_list.IndexOf(column);
        }

        public IEnumerator<TreeListColumn> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_list.GetEnumerator();
        }
    }
}
