// Stand-in (written from the project's callers) for the DevExpress grid: the grid view. It reads
// the grid's data source (DataTable, DataView, BindingSource or another list), orders its rows by
// the sort and group columns and answers for them by row handle: a data row's handle is its place
// in that order (0, 1, ...), group rows have negative handles, -1 is "no row" and the row being
// added (AddNewRow, or typing in the new-item row) has its own handle until UpdateCurrentRow puts
// it into the data source. It keeps the focused row and column and the selection, opens the
// in-place editors of the columns' repository items, computes footer and group summaries and
// raises the view events. GridViewPanel draws it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridView : ColumnView
    {
        /// <summary>
        /// Focused row handle when there is no row to focus.
        /// </summary>
        internal const int NoRowHandle = -1;

        private readonly GridColumnCollection m_columns;
        private readonly List<GridColumn> m_visibleColumns = new List<GridColumn>();
        private readonly GridColumnSortInfoCollection m_sortInfo;
        private readonly GridGroupSummaryItemCollection m_groupSummary;
        private readonly GridOptionsBehavior m_optionsBehavior = new GridOptionsBehavior();
        private readonly GridOptionsCustomization m_optionsCustomization = new GridOptionsCustomization();
        private readonly GridOptionsMenu m_optionsMenu = new GridOptionsMenu();
        private readonly GridOptionsSelection m_optionsSelection = new GridOptionsSelection();
        private readonly GridOptionsView m_optionsView;
        private readonly GridViewAppearances m_appearance = new GridViewAppearances();
        private int m_groupCount;
        private GroupFooterShowMode m_groupFooterShowMode = GroupFooterShowMode.VisibleIfExpanded;
        private string m_groupPanelText = string.Empty;
        private int m_rowHeight = -1;
        private int m_columnPanelRowHeight = -1;
        private int m_indicatorWidth = -1;
        private int m_updateCount;

        // data
        private GridControl m_grid;
        private GridViewPanel m_panel;
        private IList m_list;
        private object m_listSource;
        private PropertyDescriptorCollection m_props;
        private IBindingList m_bindingList;
        private readonly List<int> m_order = new List<int>();
        private readonly List<object> m_rowKeys = new List<object>();
        private readonly List<GroupRow> m_rootGroups = new List<GroupRow>();
        private readonly List<GroupRow> m_allGroups = new List<GroupRow>();
        private readonly List<DisplayRow> m_display = new List<DisplayRow>();
        private readonly Dictionary<string, bool> m_expandState = new Dictionary<string, bool>();
        private bool m_dirty = true;
        private bool m_displayDirty = true;
        private bool m_resortPending;
        private bool m_groupingChanged;
        private bool m_rebuilding;

        // focus, selection, row editing
        private int m_focusedRowHandle = NoRowHandle;
        private GridColumn m_focusedColumn;
        private readonly HashSet<int> m_selected = new HashSet<int>();
        private int m_selectionAnchor = NoRowHandle;
        private DataRow m_newRow;
        private bool m_rowModified;
        private object[] m_rowBackup;
        private DataRow m_backupRow;

        // in-place editing
        private readonly Dictionary<RepositoryItem, BaseEdit> m_editors = new Dictionary<RepositoryItem, BaseEdit>();
        private readonly Dictionary<Type, RepositoryItem> m_defaultItems = new Dictionary<Type, RepositoryItem>();
        private BaseEdit m_editor;
        private int m_editorRow;
        private GridColumn m_editorColumn;
        private bool m_editorModified;
        private bool m_loadingEditor;
        private bool m_postingEditor;

        public GridView()
        {
            m_columns = CreateColumnCollection();
            m_sortInfo = new GridColumnSortInfoCollection(this);
            m_groupSummary = new GridGroupSummaryItemCollection(this);
            m_optionsView = CreateOptionsView();
            Action layout = delegate { OnLayoutChanged(); };
            m_optionsView.Changed = layout;
            m_optionsBehavior.Changed = delegate
            {
                if (!m_optionsBehavior.Editable) HideEditor();
                OnDisplayChanged();
            };
            m_optionsSelection.Changed = delegate
            {
                if (!m_optionsSelection.MultiSelect) ResetSelectionToFocus();
                Invalidate();
            };
            m_optionsCustomization.Changed = Invalidate;
            m_appearance.Changed = Invalidate;
        }

        internal virtual GridColumnCollection CreateColumnCollection()
        {
            return new GridColumnCollection(this);
        }

        protected virtual GridOptionsView CreateOptionsView()
        {
            return new GridOptionsView();
        }

        #region columns and layout

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GridColumnCollection Columns
        {
            get { return m_columns; }
        }

        public GridOptionsBehavior OptionsBehavior
        {
            get { return m_optionsBehavior; }
        }

        public GridOptionsCustomization OptionsCustomization
        {
            get { return m_optionsCustomization; }
        }

        public GridOptionsMenu OptionsMenu
        {
            get { return m_optionsMenu; }
        }

        public GridOptionsSelection OptionsSelection
        {
            get { return m_optionsSelection; }
        }

        public GridOptionsView OptionsView
        {
            get { return m_optionsView; }
        }

        public GridViewAppearances Appearance
        {
            get { return m_appearance; }
        }

        /// <summary>
        /// Height of a data row in pixels (-1: from the font).
        /// </summary>
        public int RowHeight
        {
            get { return m_rowHeight; }
            set { m_rowHeight = value; OnLayoutChanged(); }
        }

        /// <summary>
        /// Height of the column header row in pixels (-1: from the font).
        /// </summary>
        public int ColumnPanelRowHeight
        {
            get { return m_columnPanelRowHeight; }
            set { m_columnPanelRowHeight = value; OnLayoutChanged(); }
        }

        /// <summary>
        /// Width of the row indicator column in pixels (-1: the default width).
        /// </summary>
        public int IndicatorWidth
        {
            get { return m_indicatorWidth; }
            set { m_indicatorWidth = value; OnLayoutChanged(); }
        }

        /// <summary>
        /// Text of the group panel while no column groups the rows.
        /// </summary>
        public string GroupPanelText
        {
            get { return m_groupPanelText; }
            set { m_groupPanelText = value ?? string.Empty; Invalidate(); }
        }

        public GroupFooterShowMode GroupFooterShowMode
        {
            get { return m_groupFooterShowMode; }
            set { m_groupFooterShowMode = value; OnDisplayChanged(); }
        }

        /// <summary>
        /// The summaries shown in each group's footer row.
        /// </summary>
        public GridGroupSummaryItemCollection GroupSummary
        {
            get { return m_groupSummary; }
        }

        public GridColumnSortInfoCollection SortInfo
        {
            get { return m_sortInfo; }
        }

        /// <summary>
        /// Number of leading SortInfo columns that group the rows.
        /// </summary>
        public int GroupCount
        {
            get { return m_groupCount; }
            set
            {
                value = Math.Max(0, value);
                if (m_groupCount == value) return;
                m_groupCount = value;
                m_groupingChanged = true;
                OnSortChanged();
            }
        }

        internal int GroupCountInternal
        {
            get { return m_groupCount; }
            set
            {
                m_groupCount = Math.Max(0, value);
                m_groupingChanged = true;
            }
        }

        /// <summary>
        /// The columns grouping the rows (the first GroupCount sort columns).
        /// </summary>
        internal List<GridColumn> GroupColumns
        {
            get
            {
                List<GridColumn> list = new List<GridColumn>();
                for (int i = 0; i < Math.Min(m_groupCount, m_sortInfo.Count); i++) list.Add(m_sortInfo.ColumnAt(i));
                return list;
            }
        }

        internal bool IsColumnVisible(GridColumn column)
        {
            return m_visibleColumns.Contains(column);
        }

        internal int GetColumnVisibleIndex(GridColumn column)
        {
            return m_visibleColumns.IndexOf(column);
        }

        /// <summary>
        /// Moves a column to a place among the visible ones (int.MaxValue: the end); a negative
        /// place hides it.
        /// </summary>
        internal void SetColumnVisibleIndex(GridColumn column, int index)
        {
            m_visibleColumns.Remove(column);
            if (index >= 0) m_visibleColumns.Insert(Math.Min(index, m_visibleColumns.Count), column);
            OnLayoutChanged();
        }

        internal void RemoveVisibleColumn(GridColumn column)
        {
            m_visibleColumns.Remove(column);
        }

        /// <summary>
        /// The columns shown, left to right: fixed-left ones, the others, fixed-right ones.
        /// </summary>
        internal virtual List<GridColumn> GetDisplayColumns()
        {
            List<GridColumn> result = new List<GridColumn>();
            foreach (GridColumn c in m_visibleColumns) if (c.Fixed == FixedStyle.Left) result.Add(c);
            foreach (GridColumn c in m_visibleColumns) if (c.Fixed == FixedStyle.None) result.Add(c);
            foreach (GridColumn c in m_visibleColumns) if (c.Fixed == FixedStyle.Right) result.Add(c);
            return result;
        }

        /// <summary>
        /// Number of the leading display columns that stay in place while the rest scroll.
        /// </summary>
        internal virtual int GetFrozenColumnCount(List<GridColumn> displayColumns)
        {
            int n = 0;
            while (n < displayColumns.Count && displayColumns[n].Fixed == FixedStyle.Left) n++;
            return n;
        }

        /// <summary>
        /// Header cells spanning columns above the column headers (none for a plain grid view).
        /// </summary>
        internal virtual List<HeaderBandCell> GetHeaderBands(List<GridColumn> displayColumns)
        {
            return new List<HeaderBandCell>();
        }

        internal int GetShownWidth(GridColumn column)
        {
            return m_panel == null ? column.Width : m_panel.GetColumnWidth(column);
        }

        internal void OnColumnChanged(GridColumn column, bool layout)
        {
            if (layout) OnLayoutChanged();
            else Invalidate();
        }

        internal void OnColumnsChanged()
        {
            if (m_focusedColumn != null && m_focusedColumn.View != this) m_focusedColumn = null;
            if (m_editorColumn != null && m_editorColumn.View != this) HideEditor();
            OnLayoutChanged();
        }

        internal void OnSortChanged()
        {
            m_dirty = true;
            OnLayoutChanged();
        }

        internal void OnSummaryChanged()
        {
            OnDisplayChanged();
        }

        /// <summary>
        /// Type of a field of the data source (null when there is no such field).
        /// </summary>
        internal Type GetFieldType(string fieldName)
        {
            EnsureData();
            PropertyDescriptor pd = FindProperty(fieldName);
            if (pd == null) return null;
            Type t = pd.PropertyType;
            return Nullable.GetUnderlyingType(t) ?? t;
        }

        #endregion

        #region updates

        /// <summary>
        /// Holds back redrawing and re-reading the rows until the matching EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
            m_updateCount++;
        }

        public void EndUpdate()
        {
            if (m_updateCount == 0) return;
            m_updateCount--;
            if (m_updateCount == 0)
            {
                if (m_resortPending) m_dirty = true;
                OnLayoutChanged();
            }
        }

        private bool IsLocked
        {
            get { return m_updateCount > 0 || IsInitializing || (m_grid != null && m_grid.IsUpdateLocked); }
        }

        protected override void OnEndInit()
        {
            OnLayoutChanged();
        }

        /// <summary>
        /// Columns, sizes or grouping changed: the drawing part lays out again.
        /// </summary>
        internal void OnLayoutChanged()
        {
            m_displayDirty = true;
            if (m_panel != null && !IsLocked) m_panel.RequestLayout();
        }

        /// <summary>
        /// Rows shown changed (data, groups, summaries).
        /// </summary>
        internal void OnDisplayChanged()
        {
            m_displayDirty = true;
            if (m_panel != null && !IsLocked) m_panel.RequestRows();
        }

        internal void Invalidate()
        {
            if (m_panel != null && !IsLocked) m_panel.InvalidateAll();
        }

        #endregion

        #region attaching to the grid

        internal GridViewPanel Panel
        {
            get { return m_panel; }
        }

        internal override void Attach(GridControl grid)
        {
            m_grid = grid;
            m_panel = new GridViewPanel(this, grid);
            OnDataSourceChanged();
        }

        internal override void Detach()
        {
            HideEditor();
            foreach (BaseEdit e in m_editors.Values)
            {
                if (e.Parent != null) e.Parent.Controls.Remove(e);
                e.Dispose();
            }
            m_editors.Clear();
            if (m_panel != null)
            {
                m_panel.Remove();
                m_panel = null;
            }
            SetList(null);
            m_grid = null;
        }

        internal override void OnDataSourceChanged()
        {
            object source = m_grid == null ? null : m_grid.DataSource;
            if (source != m_listSource || m_list == null)
            {
                HideEditor();
                m_newRow = null;
                m_rowModified = false;
                m_rowBackup = null;
                SetList(source);
                m_listSource = source;
                PopulateColumnsWhenEmpty();
            }
            m_dirty = true;
            OnLayoutChanged();
            if (!IsLocked) EnsureData();
        }

        private void SetList(object source)
        {
            if (m_bindingList != null) m_bindingList.ListChanged -= List_ListChanged;
            m_bindingList = null;
            m_list = null;
            m_props = null;
            if (source == null) return;
            m_list = ListBindingHelper.GetList(source) as IList;
            m_bindingList = m_list as IBindingList;
            if (m_bindingList != null) m_bindingList.ListChanged += List_ListChanged;
        }

        /// <summary>
        /// A view without columns shows every field of its data source.
        /// </summary>
        private void PopulateColumnsWhenEmpty()
        {
            if (m_columns.Count > 0 || m_list == null) return;
            PropertyDescriptorCollection props = ListBindingHelper.GetListItemProperties(m_list);
            if (props == null || props.Count == 0) return;
            BeginUpdate();
            try
            {
                foreach (PropertyDescriptor pd in props)
                {
                    if (typeof(IList).IsAssignableFrom(pd.PropertyType) && pd.PropertyType != typeof(byte[])) continue;
                    m_columns.AddField(pd.Name, CreateColumn());
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        protected virtual GridColumn CreateColumn()
        {
            return new GridColumn();
        }

        private void List_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (m_rebuilding) return;
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                // A changed value re-sorts the rows only when the row's editing is over, so that
                // row handles stay put while code walks the rows.
                if (m_sortInfo.Count > 0) m_resortPending = true;
                Invalidate();
                if (m_panel != null && !IsLocked) m_panel.InvalidateFooter();
                return;
            }
            m_dirty = true;
            OnDisplayChanged();
        }

        #endregion

        #region building the rows

        private PropertyDescriptor FindProperty(string fieldName)
        {
            if (m_props == null || string.IsNullOrEmpty(fieldName)) return null;
            return m_props.Find(fieldName, true);
        }

        /// <summary>
        /// Re-reads the rows when the data or the sorting changed since the last time.
        /// </summary>
        internal void EnsureData()
        {
            if (m_dirty && !m_rebuilding) RebuildData();
            if (m_displayDirty && !m_rebuilding) RebuildDisplay();
        }

        /// <summary>
        /// The record behind a row handle as read at the last rebuild (the DataRow for DataView
        /// rows), so rows are recognised again after the list changed.
        /// </summary>
        private object RowKey(int handle)
        {
            return handle >= 0 && handle < m_rowKeys.Count ? m_rowKeys[handle] : null;
        }

        private void RebuildData()
        {
            m_rebuilding = true;
            object focusedKey;
            object editorKey = m_editor != null ? RowKey(m_editorRow) : null;
            int oldFocus = m_focusedRowHandle;
            HashSet<object> selectedKeys = new HashSet<object>();
            try
            {
                focusedKey = RowKey(m_focusedRowHandle);
                foreach (int h in m_selected) selectedKeys.Add(RowKey(h));
                m_dirty = false;
                m_resortPending = false;
                m_props = m_list == null ? null : ListBindingHelper.GetListItemProperties(m_list);
                m_order.Clear();
                int count = m_list == null ? 0 : m_list.Count;
                for (int i = 0; i < count; i++) m_order.Add(i);
                SortRows();
                m_rowKeys.Clear();
                foreach (int i in m_order)
                {
                    object item = m_list[i];
                    DataRowView drv = item as DataRowView;
                    m_rowKeys.Add(drv != null ? drv.Row : item);
                }
                BuildGroups();
            }
            finally
            {
                m_rebuilding = false;
            }
            m_displayDirty = true;
            RebuildDisplay();

            // The focused row follows its record; when the record is gone the focus stays at the
            // same place (or the last row).
            int newFocus = NoRowHandle;
            if (m_focusedRowHandle == GridControl.NewItemRowHandle && m_newRow != null) newFocus = GridControl.NewItemRowHandle;
            else
            {
                if (focusedKey != null) newFocus = m_rowKeys.IndexOf(focusedKey);
                if (newFocus < 0 && m_order.Count > 0) newFocus = Math.Max(0, Math.Min(oldFocus, m_order.Count - 1));
                if (oldFocus < NoRowHandle && oldFocus != GridControl.NewItemRowHandle && FindGroup(oldFocus) != null) newFocus = oldFocus;
            }
            m_selected.Clear();
            if (selectedKeys.Count > 0)
            {
                for (int h = 0; h < m_order.Count; h++)
                {
                    if (selectedKeys.Contains(RowKey(h))) m_selected.Add(h);
                }
            }
            if (editorKey != null)
            {
                // The open editor follows its record; it closes when the record is gone.
                int h = m_rowKeys.IndexOf(editorKey);
                if (h < 0) HideEditor();
                else m_editorRow = h;
            }
            object newKey = RowKey(newFocus);
            m_focusedRowHandle = newFocus;
            if (!m_optionsSelection.MultiSelect || m_selected.Count == 0) ResetSelectionToFocus();
            if (m_focusedColumn == null) m_focusedColumn = FirstDisplayColumn();
            if (m_panel != null) m_panel.RequestRows();
            if (oldFocus != newFocus || (focusedKey != newKey && newKey != null))
            {
                if (m_rowModified && focusedKey != newKey && m_newRow == null)
                {
                    m_rowModified = false;
                    m_rowBackup = null;
                }
                RaiseFocusedRowChanged(oldFocus, newFocus);
            }
            if (m_groupingChanged)
            {
                m_groupingChanged = false;
                if (EndGrouping != null) EndGrouping(this, EventArgs.Empty);
            }
        }

        private object GetListValue(int listIndex, PropertyDescriptor pd)
        {
            if (pd == null) return null;
            object item = m_list[listIndex];
            DataRowView drv = item as DataRowView;
            if (drv != null)
            {
                DataRow row = drv.Row;
                int ci = row.Table.Columns.IndexOf(pd.Name);
                if (ci >= 0) return row.RowState == DataRowState.Deleted ? null : row[ci];
            }
            return pd.GetValue(item);
        }

        private void SortRows()
        {
            if (m_sortInfo.Count == 0 || m_list == null) return;
            int n = m_sortInfo.Count;
            PropertyDescriptor[] pds = new PropertyDescriptor[n];
            bool[] desc = new bool[n];
            for (int i = 0; i < n; i++)
            {
                pds[i] = FindProperty(m_sortInfo.ColumnAt(i).FieldName);
                desc[i] = m_sortInfo.OrderAt(i) == ColumnSortOrder.Descending;
            }
            // The keys are read once; the sort is stable (ties keep the data source order).
            object[][] keys = new object[m_order.Count][];
            for (int r = 0; r < m_order.Count; r++)
            {
                keys[r] = new object[n];
                for (int i = 0; i < n; i++) keys[r][i] = GetListValue(m_order[r], pds[i]);
            }
            int[] idx = new int[m_order.Count];
            for (int r = 0; r < idx.Length; r++) idx[r] = r;
            Comparison<int> cmp = (a, b) =>
            {
                for (int i = 0; i < n; i++)
                {
                    int c = CompareValues(keys[a][i], keys[b][i]);
                    if (c != 0) return desc[i] ? -c : c;
                }
                return a.CompareTo(b);
            };
            Array.Sort(idx, Comparer<int>.Create(cmp));
            List<int> sorted = new List<int>(idx.Length);
            foreach (int r in idx) sorted.Add(m_order[r]);
            m_order.Clear();
            m_order.AddRange(sorted);
        }

        internal static int CompareValues(object a, object b)
        {
            bool na = a == null || a is DBNull, nb = b == null || b is DBNull;
            if (na || nb) return na == nb ? 0 : (na ? -1 : 1);
            if (a is string && b is string) return string.Compare((string)a, (string)b, StringComparison.CurrentCulture);
            if (a.GetType() == b.GetType() && a is IComparable) return ((IComparable)a).CompareTo(b);
            try
            {
                if (a is IConvertible && b is IConvertible && !(a is string) && !(b is string) && !(a is DateTime) && !(b is DateTime))
                {
                    return Convert.ToDecimal(a, CultureInfo.InvariantCulture).CompareTo(Convert.ToDecimal(b, CultureInfo.InvariantCulture));
                }
            }
            catch (Exception ex) when (ex is InvalidCastException || ex is OverflowException || ex is FormatException)
            {
            }
            return string.Compare(Convert.ToString(a, CultureInfo.CurrentCulture), Convert.ToString(b, CultureInfo.CurrentCulture), StringComparison.CurrentCulture);
        }

        private void BuildGroups()
        {
            m_rootGroups.Clear();
            m_allGroups.Clear();
            List<GridColumn> groupColumns = GroupColumns;
            if (groupColumns.Count == 0 || m_order.Count == 0) return;
            PropertyDescriptor[] pds = new PropertyDescriptor[groupColumns.Count];
            for (int i = 0; i < pds.Length; i++) pds[i] = FindProperty(groupColumns[i].FieldName);
            BuildGroupLevel(null, m_rootGroups, groupColumns, pds, 0, 0, m_order.Count - 1, string.Empty);
        }

        private void BuildGroupLevel(GroupRow parent, List<GroupRow> target, List<GridColumn> columns, PropertyDescriptor[] pds, int level, int first, int last, string parentKey)
        {
            int start = first;
            while (start <= last)
            {
                object value = GetListValue(m_order[start], pds[level]);
                int end = start;
                while (end + 1 <= last && CompareValues(GetListValue(m_order[end + 1], pds[level]), value) == 0) end++;
                GroupRow g = new GroupRow();
                g.Parent = parent;
                g.Level = level;
                g.Column = columns[level];
                g.Value = value;
                g.FirstHandle = start;
                g.LastHandle = end;
                g.Key = parentKey + "\u0001" + Convert.ToString(value, CultureInfo.InvariantCulture);
                bool expanded;
                g.Expanded = m_expandState.TryGetValue(g.Key, out expanded) && expanded;
                g.Handle = -2 - m_allGroups.Count;
                m_allGroups.Add(g);
                target.Add(g);
                if (level + 1 < columns.Count) BuildGroupLevel(g, g.Children, columns, pds, level + 1, start, end, g.Key);
                start = end + 1;
            }
        }

        private void RebuildDisplay()
        {
            m_displayDirty = false;
            m_display.Clear();
            if (m_rootGroups.Count == 0)
            {
                for (int h = 0; h < m_order.Count; h++) m_display.Add(new DisplayRow(DisplayRowKind.Data, h, null));
            }
            else
            {
                foreach (GroupRow g in m_rootGroups) AddGroupDisplay(g);
            }
            if (m_newRow != null || NewItemRowShown) m_display.Add(new DisplayRow(DisplayRowKind.NewItem, GridControl.NewItemRowHandle, null));
        }

        private void AddGroupDisplay(GroupRow g)
        {
            g.DisplayIndex = m_display.Count;
            m_display.Add(new DisplayRow(DisplayRowKind.Group, g.Handle, g));
            if (g.Expanded)
            {
                if (g.Children.Count > 0)
                {
                    foreach (GroupRow c in g.Children) AddGroupDisplay(c);
                }
                else
                {
                    for (int h = g.FirstHandle; h <= g.LastHandle; h++) m_display.Add(new DisplayRow(DisplayRowKind.Data, h, null));
                }
            }
            if (m_groupSummary.Count > 0 && (m_groupFooterShowMode == GroupFooterShowMode.VisibleAlways || (m_groupFooterShowMode == GroupFooterShowMode.VisibleIfExpanded && g.Expanded)))
            {
                m_display.Add(new DisplayRow(DisplayRowKind.GroupFooter, g.Handle, g));
            }
        }

        /// <summary>
        /// Whether the empty row for entering a new record is shown below the rows.
        /// </summary>
        internal bool NewItemRowShown
        {
            get
            {
                return m_optionsView.NewItemRowPosition != NewItemRowPosition.None && m_optionsBehavior.AllowAddRows != DefaultBoolean.False
                    && m_optionsBehavior.Editable && GetTable() != null;
            }
        }

        internal int DisplayCount
        {
            get
            {
                EnsureData();
                return m_display.Count;
            }
        }

        internal DisplayRow GetDisplayRow(int index)
        {
            EnsureData();
            return index >= 0 && index < m_display.Count ? m_display[index] : new DisplayRow(DisplayRowKind.None, GridControl.InvalidRowHandle, null);
        }

        /// <summary>
        /// Place of a row handle among the rows shown (-1 when it is not shown).
        /// </summary>
        internal int GetDisplayIndex(int rowHandle)
        {
            EnsureData();
            for (int i = 0; i < m_display.Count; i++)
            {
                DisplayRow d = m_display[i];
                if (d.Handle == rowHandle && d.Kind != DisplayRowKind.GroupFooter) return i;
            }
            return -1;
        }

        internal GroupRow FindGroup(int handle)
        {
            int i = -2 - handle;
            return i >= 0 && i < m_allGroups.Count ? m_allGroups[i] : null;
        }

        internal void SetGroupExpanded(GroupRow g, bool expanded)
        {
            g.Expanded = expanded;
            m_expandState[g.Key] = expanded;
            OnDisplayChanged();
        }

        /// <summary>
        /// Opens every group row.
        /// </summary>
        public void ExpandAllGroups()
        {
            EnsureData();
            foreach (GroupRow g in m_allGroups)
            {
                g.Expanded = true;
                m_expandState[g.Key] = true;
            }
            OnDisplayChanged();
        }

        /// <summary>
        /// Groups the rows by a column (after the columns grouping already), or stops grouping by
        /// it.
        /// </summary>
        internal void GroupBy(GridColumn column, bool group)
        {
            int i = m_sortInfo.IndexOf(column);
            bool grouped = i >= 0 && i < m_groupCount;
            if (group == grouped) return;
            if (group)
            {
                ColumnSortOrder order = i >= 0 ? m_sortInfo.OrderAt(i) : ColumnSortOrder.Ascending;
                m_groupCount++;
                m_sortInfo.Insert(m_groupCount - 1, column, order);
            }
            else
            {
                m_groupCount--;
                m_sortInfo.SetOrder(column, ColumnSortOrder.None);
            }
            m_groupingChanged = true;
            OnSortChanged();
            EnsureData();
        }

        /// <summary>
        /// Sorts by one column only (keeping the grouping), as a click on its header does.
        /// </summary>
        internal void SortBy(GridColumn column, ColumnSortOrder order)
        {
            if (!PostEditorAndRow()) return;
            for (int i = m_sortInfo.Count - 1; i >= m_groupCount; i--)
            {
                GridColumn c = m_sortInfo.ColumnAt(i);
                if (c != column) m_sortInfo.SetOrder(c, ColumnSortOrder.None);
            }
            m_sortInfo.SetOrder(column, order);
            EnsureData();
        }

        #endregion

        #region row access

        public override int RowCount
        {
            get
            {
                EnsureData();
                return m_order.Count + (m_newRow != null || NewItemRowShown ? 1 : 0);
            }
        }

        /// <summary>
        /// Number of data rows (records) the view shows.
        /// </summary>
        public int DataRowCount
        {
            get
            {
                EnsureData();
                return m_order.Count;
            }
        }

        /// <summary>
        /// The handle one past the last data row names the new-item row.
        /// </summary>
        private int Normalize(int rowHandle)
        {
            if (rowHandle == m_order.Count && (m_newRow != null || NewItemRowShown)) return GridControl.NewItemRowHandle;
            return rowHandle;
        }

        internal bool IsDataRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < m_order.Count;
        }

        public bool IsNewItemRow(int rowHandle)
        {
            EnsureData();
            return Normalize(rowHandle) == GridControl.NewItemRowHandle;
        }

        internal DataTable GetTable()
        {
            DataView dv = m_list as DataView;
            if (dv != null) return dv.Table;
            BindingSource bs = m_list as BindingSource;
            if (bs != null && bs.List is DataView) return ((DataView)bs.List).Table;
            return null;
        }

        /// <summary>
        /// The DataRow of a row (the new row while it is being added; null for group rows and
        /// for lists that are not DataTables).
        /// </summary>
        public DataRow GetDataRow(int rowHandle)
        {
            EnsureData();
            rowHandle = Normalize(rowHandle);
            if (rowHandle == GridControl.NewItemRowHandle) return m_newRow;
            if (!IsDataRow(rowHandle)) return null;
            DataRowView drv = m_list[m_order[rowHandle]] as DataRowView;
            return drv == null ? null : drv.Row;
        }

        /// <summary>
        /// Handle of the row at a place of the data source list.
        /// </summary>
        public int GetRowHandle(int dataSourceIndex)
        {
            EnsureData();
            int h = m_order.IndexOf(dataSourceIndex);
            return h >= 0 ? h : GridControl.InvalidRowHandle;
        }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            return column == null ? null : GetRowCellValue(rowHandle, column.FieldName);
        }

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            EnsureData();
            rowHandle = Normalize(rowHandle);
            if (rowHandle == GridControl.NewItemRowHandle)
            {
                if (m_newRow == null || !m_newRow.Table.Columns.Contains(fieldName)) return null;
                return m_newRow[fieldName];
            }
            if (IsDataRow(rowHandle)) return GetListValue(m_order[rowHandle], FindProperty(fieldName));
            GroupRow g = FindGroup(rowHandle);
            if (g != null && string.Equals(g.Column.FieldName, fieldName, StringComparison.OrdinalIgnoreCase)) return g.Value;
            return null;
        }

        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            if (column == null) return string.Empty;
            return column.GetDisplayText(GetRowCellValue(rowHandle, column.FieldName));
        }

        public string GetRowCellDisplayText(int rowHandle, string fieldName)
        {
            GridColumn column = m_columns[fieldName];
            if (column != null) return GetRowCellDisplayText(rowHandle, column);
            object v = GetRowCellValue(rowHandle, fieldName);
            return v == null || v is DBNull ? string.Empty : Convert.ToString(v, CultureInfo.CurrentCulture);
        }

        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            if (column == null) return;
            SetRowCellValueCore(rowHandle, column.FieldName, column, value);
        }

        public void SetRowCellValue(int rowHandle, string fieldName, object value)
        {
            SetRowCellValueCore(rowHandle, fieldName, m_columns[fieldName], value);
        }

        /// <summary>
        /// Writes a value into the data source (converted to the field's type: empty text is
        /// DBNull for fields that are not text) and raises CellValueChanged.
        /// </summary>
        private void SetRowCellValueCore(int rowHandle, string fieldName, GridColumn column, object value)
        {
            EnsureData();
            rowHandle = Normalize(rowHandle);
            bool focused = rowHandle == m_focusedRowHandle;
            if (rowHandle == GridControl.NewItemRowHandle)
            {
                if (m_newRow == null) AddNewRowCore(false);
                if (m_newRow == null || !m_newRow.Table.Columns.Contains(fieldName)) return;
                m_newRow[fieldName] = ConvertValue(value, m_newRow.Table.Columns[fieldName].DataType);
                m_rowModified = true;
            }
            else if (IsDataRow(rowHandle))
            {
                object item = m_list[m_order[rowHandle]];
                DataRowView drv = item as DataRowView;
                PropertyDescriptor pd = FindProperty(fieldName);
                if (drv != null && drv.Row.Table.Columns.Contains(fieldName))
                {
                    DataRow row = drv.Row;
                    if (focused && !m_rowModified)
                    {
                        m_rowBackup = row.ItemArray;
                        m_backupRow = row;
                    }
                    row[fieldName] = ConvertValue(value, row.Table.Columns[fieldName].DataType);
                }
                else if (pd != null && !pd.IsReadOnly)
                {
                    pd.SetValue(item, ConvertValue(value, Nullable.GetUnderlyingType(pd.PropertyType) ?? pd.PropertyType));
                }
                else
                {
                    return;
                }
                if (focused) m_rowModified = true;
            }
            else
            {
                return;
            }
            if (m_editor != null && m_editorRow == rowHandle && m_editorColumn != null
                && string.Equals(m_editorColumn.FieldName, fieldName, StringComparison.OrdinalIgnoreCase) && !m_editorModified)
            {
                LoadEditorValue(GetRowCellValue(rowHandle, fieldName));
            }
            Invalidate();
            if (m_panel != null) m_panel.InvalidateFooter();
            if (CellValueChanged != null) CellValueChanged(this, new CellValueChangedEventArgs(rowHandle, column, value));
        }

        internal static object ConvertValue(object value, Type type)
        {
            if (value == null || value is DBNull) return DBNull.Value;
            if (type == null || type == typeof(object) || type.IsInstanceOfType(value)) return value;
            string s = value as string;
            if (s != null && s.Trim().Length == 0 && type != typeof(string)) return DBNull.Value;
            if (type == typeof(string)) return Convert.ToString(value, CultureInfo.CurrentCulture);
            if (type == typeof(bool) && s != null)
            {
                string t = s.Trim();
                if (t == "1") return true;
                if (t == "0") return false;
            }
            if (type == typeof(TimeSpan))
            {
                if (value is DateTime) return ((DateTime)value).TimeOfDay;
                return TimeSpan.Parse(s ?? value.ToString(), CultureInfo.CurrentCulture);
            }
            if (type == typeof(Guid)) return new Guid(s ?? value.ToString());
            if (type.IsEnum) return Enum.ToObject(type, Convert.ToInt32(value, CultureInfo.CurrentCulture));
            if (s != null && (type == typeof(decimal) || type == typeof(double) || type == typeof(float)))
            {
                return Convert.ChangeType(decimal.Parse(s, NumberStyles.Any, CultureInfo.CurrentCulture), type, CultureInfo.CurrentCulture);
            }
            return Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Values of a field over a range of data rows (for summaries).
        /// </summary>
        private IEnumerable<object> FieldValues(string fieldName, int first, int last)
        {
            PropertyDescriptor pd = FindProperty(fieldName);
            for (int h = first; h <= last; h++) yield return pd == null ? null : GetListValue(m_order[h], pd);
        }

        /// <summary>
        /// Text of a footer summary (group: that group's rows; null: all rows).
        /// </summary>
        internal string GetSummaryText(GridColumnSummaryItem item, GridColumn column, GroupRow group)
        {
            EnsureData();
            if (item.SummaryType == SummaryItemType.None) return string.Empty;
            string field = item.FieldName.Length > 0 ? item.FieldName : column.FieldName;
            object value = SummaryCalculator.Calculate(item.SummaryType, group == null ? FieldValues(field, 0, m_order.Count - 1) : FieldValues(field, group.FirstHandle, group.LastHandle));
            return SummaryCalculator.Format(item.SummaryType, value, item.DisplayFormat, column);
        }

        /// <summary>
        /// Text of a group footer cell: the group summaries shown under the column.
        /// </summary>
        internal string GetGroupFooterText(GroupRow group, GridColumn column)
        {
            List<string> parts = new List<string>();
            foreach (GridGroupSummaryItem item in m_groupSummary)
            {
                if (item.ShowInGroupColumnFooter != column) continue;
                object value = SummaryCalculator.Calculate(item.SummaryType, FieldValues(item.FieldName, group.FirstHandle, group.LastHandle));
                parts.Add(SummaryCalculator.Format(item.SummaryType, value, item.DisplayFormat, m_columns[item.FieldName] ?? column));
            }
            return string.Join(" ", parts.ToArray());
        }

        /// <summary>
        /// Text of a group row: "caption: value (count)".
        /// </summary>
        internal string GetGroupRowText(GroupRow group)
        {
            GridColumn c = group.Column;
            string value = c.GroupFormat.FormatType != FormatType.None && c.GroupFormat.FormatString.Length > 0 ? c.GroupFormat.GetDisplayText(group.Value) : c.GetDisplayText(group.Value);
            return c.DisplayCaption + ": " + value + " (" + (group.LastHandle - group.FirstHandle + 1).ToString(CultureInfo.CurrentCulture) + ")";
        }

        #endregion

        #region focus and selection

        public int FocusedRowHandle
        {
            get
            {
                EnsureData();
                return m_focusedRowHandle;
            }
            set
            {
                EnsureData();
                value = Normalize(value);
                if (value >= m_order.Count && value != GridControl.NewItemRowHandle) value = m_order.Count - 1;
                if (value < NoRowHandle && value != GridControl.NewItemRowHandle && FindGroup(value) == null) value = NoRowHandle;
                SetFocusedRow(value, true);
            }
        }

        /// <summary>
        /// Whether values of the focused row changed since it was focused (or it is being added).
        /// </summary>
        public bool FocusedRowModified
        {
            get { return m_rowModified; }
        }

        public GridColumn FocusedColumn
        {
            get { return m_focusedColumn; }
            set
            {
                if (m_focusedColumn == value) return;
                if (IsEditing && !CloseEditor()) return;
                GridColumn prev = m_focusedColumn;
                m_focusedColumn = value;
                if (m_panel != null) m_panel.SyncCurrentCell();
                Invalidate();
                if (FocusedColumnChanged != null) FocusedColumnChanged(this, new FocusedColumnChangedEventArgs(prev, value));
            }
        }

        internal GridColumn FirstDisplayColumn()
        {
            List<GridColumn> cols = GetDisplayColumns();
            return cols.Count > 0 ? cols[0] : null;
        }

        /// <summary>
        /// Moves the focus to a row: the editor is posted and the row left is finished first
        /// (a new row goes into the data source). Returns false when that fails.
        /// </summary>
        internal bool SetFocusedRow(int handle, bool raise)
        {
            if (handle == m_focusedRowHandle) return true;
            if (IsEditing && !CloseEditor()) return false;
            int prev = m_focusedRowHandle;
            if (prev != handle)
            {
                object target = RowKey(handle);
                if (!FinishRow()) return false;
                // Finishing the row may have re-sorted or added rows: the target is found again.
                if (target != null)
                {
                    EnsureData();
                    for (int h = 0; h < m_order.Count; h++)
                    {
                        if (RowKey(h) == target)
                        {
                            handle = h;
                            break;
                        }
                    }
                }
                prev = m_focusedRowHandle;
            }
            if (handle == m_focusedRowHandle) return true;
            m_focusedRowHandle = handle;
            // The focused row becomes the selection, unless Ctrl/Shift extend it (mouse, keys).
            if (!m_optionsSelection.MultiSelect || (Control.ModifierKeys & (Keys.Control | Keys.Shift)) == Keys.None) ResetSelectionToFocus();
            if (m_panel != null)
            {
                m_panel.SyncCurrentCell();
                m_panel.InvalidateAll();
            }
            if (raise) RaiseFocusedRowChanged(prev, handle);
            return true;
        }

        /// <summary>
        /// Ends the changes of the focused row: a new row is added to the data source (an
        /// untouched one is dropped), and the rows are re-sorted if a sort value changed.
        /// </summary>
        private bool FinishRow()
        {
            if (m_newRow != null)
            {
                if (m_rowModified)
                {
                    if (!CommitNewRow(true)) return false;
                }
                else
                {
                    DropNewRow();
                }
            }
            m_rowModified = false;
            m_rowBackup = null;
            m_backupRow = null;
            if (m_resortPending)
            {
                m_dirty = true;
                EnsureData();
            }
            return true;
        }

        private void RaiseFocusedRowChanged(int prev, int handle)
        {
            if (FocusedRowChanged != null) FocusedRowChanged(this, new FocusedRowChangedEventArgs(prev, handle));
        }

        private void ResetSelectionToFocus()
        {
            m_selected.Clear();
            if (m_focusedRowHandle != NoRowHandle) m_selected.Add(m_focusedRowHandle);
            m_selectionAnchor = m_focusedRowHandle;
        }

        /// <summary>
        /// Handles of the selected rows (the focused row when several cannot be selected).
        /// </summary>
        public int[] GetSelectedRows()
        {
            EnsureData();
            if (!m_optionsSelection.MultiSelect)
            {
                return m_focusedRowHandle == NoRowHandle ? new int[0] : new int[] { m_focusedRowHandle };
            }
            List<int> list = new List<int>(m_selected);
            list.Sort((a, b) => (a < 0 && b >= 0) ? 1 : (b < 0 && a >= 0 ? -1 : a.CompareTo(b)));
            return list.ToArray();
        }

        public bool IsRowSelected(int rowHandle)
        {
            EnsureData();
            if (!m_optionsSelection.MultiSelect) return rowHandle == m_focusedRowHandle && rowHandle != NoRowHandle;
            return m_selected.Contains(Normalize(rowHandle));
        }

        public void SelectRow(int rowHandle)
        {
            EnsureData();
            rowHandle = Normalize(rowHandle);
            if (!m_optionsSelection.MultiSelect) return;
            if (IsDataRow(rowHandle) || FindGroup(rowHandle) != null || rowHandle == GridControl.NewItemRowHandle) m_selected.Add(rowHandle);
            Invalidate();
        }

        public void SelectRows(int startRowHandle, int endRowHandle)
        {
            EnsureData();
            if (!m_optionsSelection.MultiSelect) return;
            int a = Math.Max(0, Math.Min(startRowHandle, endRowHandle));
            int b = Math.Min(m_order.Count - 1, Math.Max(startRowHandle, endRowHandle));
            for (int h = a; h <= b; h++) m_selected.Add(h);
            Invalidate();
        }

        /// <summary>
        /// Selects the cell's row (the focus is not moved).
        /// </summary>
        public void SelectCell(int rowHandle, GridColumn column)
        {
            SelectRow(rowHandle);
        }

        /// <summary>
        /// Selection change made with the mouse: plain click selects the row alone, Ctrl toggles
        /// it, Shift selects the range from the last clicked row.
        /// </summary>
        internal void SelectByUser(int rowHandle, Keys modifiers)
        {
            if (!m_optionsSelection.MultiSelect) return;
            if ((modifiers & Keys.Shift) == Keys.Shift && m_selectionAnchor >= 0 && rowHandle >= 0)
            {
                if ((modifiers & Keys.Control) != Keys.Control) m_selected.Clear();
                SelectRows(m_selectionAnchor, rowHandle);
                return;
            }
            if ((modifiers & Keys.Control) == Keys.Control)
            {
                if (!m_selected.Remove(rowHandle)) m_selected.Add(rowHandle);
            }
            else
            {
                m_selected.Clear();
                m_selected.Add(rowHandle);
            }
            m_selectionAnchor = rowHandle;
            Invalidate();
        }

        internal void SelectAll()
        {
            if (!m_optionsSelection.MultiSelect) return;
            EnsureData();
            for (int h = 0; h < m_order.Count; h++) m_selected.Add(h);
            Invalidate();
        }

        public object GetFocusedValue()
        {
            return GetRowCellValue(m_focusedRowHandle, m_focusedColumn);
        }

        public string GetFocusedDisplayText()
        {
            return GetRowCellDisplayText(m_focusedRowHandle, m_focusedColumn);
        }

        public object GetFocusedRowCellValue(string fieldName)
        {
            return GetRowCellValue(m_focusedRowHandle, fieldName);
        }

        public string GetFocusedRowCellDisplayText(string fieldName)
        {
            return GetRowCellDisplayText(m_focusedRowHandle, fieldName);
        }

        public void SetFocusedValue(object value)
        {
            SetRowCellValue(m_focusedRowHandle, m_focusedColumn, value);
        }

        #endregion

        #region adding, committing and deleting rows

        /// <summary>
        /// Starts a new row (shown below the rows, focused, handle of the new-item row). Its values
        /// go into the data source when UpdateCurrentRow is called or the focus leaves it.
        /// </summary>
        public void AddNewRow()
        {
            AddNewRowCore(true);
        }

        private void AddNewRowCore(bool modified)
        {
            EnsureData();
            if (IsEditing && !CloseEditor()) return;
            DataTable table = GetTable();
            if (table == null) return;
            if (!FinishRow()) return;
            m_newRow = table.NewRow();
            m_rowModified = modified;
            OnDisplayChanged();
            EnsureData();
            int prev = m_focusedRowHandle;
            m_focusedRowHandle = GridControl.NewItemRowHandle;
            if (!m_optionsSelection.MultiSelect) ResetSelectionToFocus();
            if (m_focusedColumn == null) m_focusedColumn = FirstDisplayColumn();
            if (m_panel != null)
            {
                m_panel.RequestRows();
                m_panel.SyncCurrentCell();
            }
            RaiseFocusedRowChanged(prev, m_focusedRowHandle);
        }

        private bool CommitNewRow(bool showError)
        {
            DataRow row = m_newRow;
            if (row == null) return true;
            try
            {
                row.Table.Rows.Add(row);
            }
            catch (Exception ex) when (ex is ConstraintException || ex is NoNullAllowedException || ex is ArgumentException || ex is InvalidConstraintException)
            {
                if (showError) ShowError(ex.Message);
                return false;
            }
            m_rowModified = false;
            m_dirty = true;
            // The rows are read again while the new row is still there, so the focus goes from it
            // straight to the row it became (not through another row).
            EnsureData();
            m_newRow = null;
            m_displayDirty = true;
            int prev = m_focusedRowHandle;
            int handle = NoRowHandle;
            for (int h = 0; h < m_order.Count; h++)
            {
                if (RowKey(h) == row)
                {
                    handle = h;
                    break;
                }
            }
            if (handle == NoRowHandle && m_order.Count > 0) handle = m_order.Count - 1;
            m_focusedRowHandle = handle;
            // An editor open in the new row now edits the data row it became.
            if (m_editor != null && m_editorRow == GridControl.NewItemRowHandle) m_editorRow = handle;
            ResetSelectionToFocus();
            if (m_panel != null)
            {
                m_panel.RequestRows();
                m_panel.SyncCurrentCell();
            }
            if (prev != handle) RaiseFocusedRowChanged(prev, handle);
            return true;
        }

        private void DropNewRow()
        {
            if (m_newRow == null) return;
            m_newRow = null;
            m_rowModified = false;
            OnDisplayChanged();
            EnsureData();
            if (m_focusedRowHandle == GridControl.NewItemRowHandle)
            {
                int prev = m_focusedRowHandle;
                m_focusedRowHandle = m_order.Count > 0 ? m_order.Count - 1 : NoRowHandle;
                if (!m_optionsSelection.MultiSelect) ResetSelectionToFocus();
                if (m_panel != null) m_panel.SyncCurrentCell();
                RaiseFocusedRowChanged(prev, m_focusedRowHandle);
            }
        }

        /// <summary>
        /// Posts the editor and ends the focused row's changes (a new row is added to the data
        /// source and becomes a data row). False when a value or the row is refused.
        /// </summary>
        public bool UpdateCurrentRow()
        {
            EnsureData();
            if (IsEditing && !PostEditor()) return false;
            if (m_newRow != null)
            {
                if (!CommitNewRow(true)) return false;
            }
            m_rowModified = false;
            m_rowBackup = null;
            m_backupRow = null;
            if (m_resortPending)
            {
                m_dirty = true;
                EnsureData();
            }
            return true;
        }

        /// <summary>
        /// Drops the focused row's changes: the editor is closed, a new row is dropped and an
        /// edited row gets its values from before back.
        /// </summary>
        public void CancelUpdateCurrentRow()
        {
            HideEditor();
            if (m_newRow != null)
            {
                DropNewRow();
                return;
            }
            if (m_rowModified && m_rowBackup != null && m_backupRow != null && m_backupRow.RowState != DataRowState.Deleted && m_backupRow.RowState != DataRowState.Detached)
            {
                m_backupRow.ItemArray = m_rowBackup;
            }
            m_rowModified = false;
            m_rowBackup = null;
            m_backupRow = null;
            Invalidate();
        }

        /// <summary>
        /// Deletes a row from the data source (the row being added is dropped).
        /// </summary>
        public void DeleteRow(int rowHandle)
        {
            EnsureData();
            rowHandle = Normalize(rowHandle);
            if (rowHandle == GridControl.NewItemRowHandle)
            {
                HideEditor();
                DropNewRow();
                return;
            }
            if (!IsDataRow(rowHandle)) return;
            if (rowHandle == m_editorRow) HideEditor();
            int listIndex = m_order[rowHandle];
            object item = m_list[listIndex];
            if (rowHandle == m_focusedRowHandle)
            {
                m_rowModified = false;
                m_rowBackup = null;
                m_backupRow = null;
            }
            DataRowView drv = item as DataRowView;
            if (drv != null) drv.Row.Delete();
            else if (!m_list.IsFixedSize && !m_list.IsReadOnly) m_list.RemoveAt(listIndex);
            else return;
            m_dirty = true;
            EnsureData();
        }

        #endregion

        #region in-place editing

        /// <summary>
        /// True while an in-place editor is open.
        /// </summary>
        public bool IsEditing
        {
            get { return m_editor != null; }
        }

        /// <summary>
        /// Whether the open editor's value was changed.
        /// </summary>
        public bool EditingValueModified
        {
            get { return m_editor != null && m_editorModified; }
        }

        /// <summary>
        /// Value of the open editor.
        /// </summary>
        [Browsable(false)]
        public object EditingValue
        {
            get { return m_editor == null ? null : m_editor.EditValue; }
            set
            {
                if (m_editor == null) return;
                LoadEditorValue(value);
                m_editorModified = true;
            }
        }

        internal BaseEdit ActiveEditor
        {
            get { return m_editor; }
        }

        /// <summary>
        /// The repository item a cell is edited with: the column's, else one for the field type.
        /// </summary>
        internal RepositoryItem GetColumnItem(GridColumn column)
        {
            if (column.ColumnEdit != null) return column.ColumnEdit;
            Type t = column.ColumnType;
            if (t == typeof(bool))
            {
                return GetDefaultItem(typeof(RepositoryItemCheckEdit));
            }
            if (t == typeof(DateTime)) return GetDefaultItem(typeof(RepositoryItemDateEdit));
            return GetDefaultItem(typeof(RepositoryItemTextEdit));
        }

        private RepositoryItem GetDefaultItem(Type itemType)
        {
            RepositoryItem item;
            if (!m_defaultItems.TryGetValue(itemType, out item))
            {
                item = (RepositoryItem)Activator.CreateInstance(itemType);
                m_defaultItems.Add(itemType, item);
            }
            return item;
        }

        internal bool IsCheckColumn(GridColumn column)
        {
            return column != null && GetColumnItem(column) is RepositoryItemCheckEdit;
        }

        /// <summary>
        /// Whether a cell may be edited (view editable, column's AllowEdit, item not read-only).
        /// </summary>
        internal bool CanEditCell(int rowHandle, GridColumn column)
        {
            if (column == null || !m_optionsBehavior.Editable || !column.OptionsColumn.AllowEdit) return false;
            if (!IsDataRow(rowHandle) && rowHandle != GridControl.NewItemRowHandle) return false;
            RepositoryItem item = GetColumnItem(column);
            return item == null || !item.ReadOnly;
        }

        /// <summary>
        /// Turns a check cell over, as a click on it does (CellValueChanging, then the value).
        /// </summary>
        internal void ToggleCheck(int rowHandle, GridColumn column)
        {
            if (!CanEditCell(rowHandle, column)) return;
            if (rowHandle == GridControl.NewItemRowHandle && m_newRow == null)
            {
                AddNewRowCore(false);
                rowHandle = m_focusedRowHandle;
            }
            object current = GetRowCellValue(rowHandle, column);
            bool value = !(current is bool && (bool)current);
            if (current != null && !(current is bool) && !(current is DBNull))
            {
                try
                {
                    value = !Convert.ToBoolean(current, CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                }
            }
            if (CellValueChanging != null) CellValueChanging(this, new CellValueChangedEventArgs(rowHandle, column, value));
            SetRowCellValue(rowHandle, column, value);
        }

        /// <summary>
        /// Opens the focused cell's in-place editor (optionally starting with a typed character).
        /// </summary>
        internal void ShowEditor(char startChar)
        {
            EnsureData();
            if (m_editor != null || m_panel == null || m_grid == null) return;
            int handle = m_focusedRowHandle;
            GridColumn column = m_focusedColumn;
            if (!CanEditCell(handle, column)) return;
            RepositoryItem item = GetColumnItem(column);
            if (item is RepositoryItemCheckEdit) return;
            if (CustomRowCellEdit != null)
            {
                CustomRowCellEditEventArgs ce = new CustomRowCellEditEventArgs(handle, column, item);
                CustomRowCellEdit(this, ce);
                if (ce.RepositoryItem != null) item = ce.RepositoryItem;
            }
            if (handle == GridControl.NewItemRowHandle && m_newRow == null)
            {
                AddNewRowCore(false);
                handle = m_focusedRowHandle;
                if (handle != GridControl.NewItemRowHandle) return;
            }
            Rectangle bounds = m_panel.GetEditorBounds(handle, column);
            if (bounds.IsEmpty) return;
            BaseEdit editor;
            if (!m_editors.TryGetValue(item, out editor) || editor.IsDisposed)
            {
                editor = item.CreateEditor() ?? GetDefaultItem(typeof(RepositoryItemTextEdit)).CreateEditor();
                editor.Visible = false;
                editor.EditValueChanged += Editor_EditValueChanged;
                editor.Leave += Editor_Leave;
                m_grid.Controls.Add(editor);
                m_editors[item] = editor;
            }
            m_editor = editor;
            m_editorRow = handle;
            m_editorColumn = column;
            m_editorModified = false;
            editor.Bounds = bounds;
            LoadEditorValue(GetRowCellValue(handle, column));
            editor.BringToFront();
            editor.Visible = true;
            editor.Focus();
            if (startChar != '\0')
            {
                editor.Text = startChar.ToString();
                m_panel.PlaceCaretAtEnd(editor);
            }
        }

        private void LoadEditorValue(object value)
        {
            m_loadingEditor = true;
            try
            {
                m_editor.EditValue = value is DBNull ? null : value;
            }
            finally
            {
                m_loadingEditor = false;
            }
        }

        private void Editor_EditValueChanged(object sender, EventArgs e)
        {
            if (m_loadingEditor || sender != m_editor) return;
            m_editorModified = true;
            if (CellValueChanging != null) CellValueChanging(this, new CellValueChangedEventArgs(m_editorRow, m_editorColumn, m_editor.EditValue));
        }

        private void Editor_Leave(object sender, EventArgs e)
        {
            if (sender == m_editor) CloseEditor();
        }

        /// <summary>
        /// Writes the editor's value into the cell after ValidatingEditor allows it. False (the
        /// editor stays open, showing the error) when the value is refused.
        /// </summary>
        public bool PostEditor()
        {
            // An editor whose value is being posted is not validated again (by UpdateCurrentRow
            // from a ValidatingEditor handler).
            if (m_editor == null || !m_editorModified || m_postingEditor) return true;
            BaseEdit editor = m_editor;
            object value = editor.EditValue;
            BaseContainerValidateEditorEventArgs ve = new BaseContainerValidateEditorEventArgs(value);
            m_postingEditor = true;
            try
            {
                if (ValidatingEditor != null) ValidatingEditor(this, ve);
            }
            finally
            {
                m_postingEditor = false;
            }
            // A validation handler may have filled the row and closed the editor itself.
            if (m_editor != editor) return true;
            if (!ve.Valid)
            {
                ShowEditorError(ve.ErrorText);
                return false;
            }
            try
            {
                m_editorModified = false;
                SetRowCellValue(m_editorRow, m_editorColumn, ve.Value);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException || ex is ArgumentException)
            {
                m_editorModified = true;
                ShowEditorError(ex.Message);
                return false;
            }
            if (m_editor != null) m_editor.ErrorText = string.Empty;
            return true;
        }

        /// <summary>
        /// Posts and closes the editor; false when the value is refused.
        /// </summary>
        internal bool CloseEditor()
        {
            if (m_editor == null) return true;
            if (!PostEditor()) return false;
            HideEditor();
            return true;
        }

        /// <summary>
        /// Closes the editor without posting its value.
        /// </summary>
        public void HideEditor()
        {
            BaseEdit editor = m_editor;
            if (editor == null) return;
            m_editor = null;
            m_editorColumn = null;
            m_editorModified = false;
            editor.ErrorText = string.Empty;
            bool hadFocus = editor.ContainsFocus;
            editor.Visible = false;
            if (hadFocus && m_panel != null) m_panel.FocusGrid();
            Invalidate();
        }

        private void ShowEditorError(string text)
        {
            if (m_editor == null) return;
            m_editor.ErrorText = string.IsNullOrEmpty(text) ? "无效的值" : text;
            // The editor keeps the focus (back from a message box a handler showed).
            if (m_panel != null) m_panel.RefocusEditor(m_editor);
        }

        private void ShowError(string text)
        {
            MessageBox.Show(m_grid == null ? null : m_grid.FindForm(), text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Moves the editor with its cell (scrolling, resizing); closes it when the cell is gone.
        /// </summary>
        internal void PlaceEditor()
        {
            if (m_editor == null || m_panel == null) return;
            Rectangle r = m_panel.GetEditorBounds(m_editorRow, m_editorColumn);
            if (r.IsEmpty)
            {
                if (!CloseEditor()) return;
                return;
            }
            m_editor.Bounds = r;
        }

        /// <summary>
        /// Keys while the editor is open: Enter posts it, Escape drops it, Tab and the Up/Down
        /// arrows post it and move to the next cell.
        /// </summary>
        internal bool ProcessEditorKey(Keys keyData)
        {
            if (m_editor == null || !m_editor.ContainsFocus) return false;
            Keys key = keyData & Keys.KeyCode;
            bool multiLine = GetColumnItemFor(m_editorColumn) is RepositoryItemMemoEdit;
            bool list = GetColumnItemFor(m_editorColumn) is RepositoryItemComboBox;
            switch (key)
            {
                case Keys.Escape:
                    bool newRow = m_editorRow == GridControl.NewItemRowHandle && !m_rowModified;
                    HideEditor();
                    if (newRow) CancelUpdateCurrentRow();
                    return true;
                case Keys.Enter:
                    if (multiLine && (keyData & Keys.Control) != Keys.Control) return false;
                    CloseEditor();
                    return true;
                case Keys.Tab:
                    if (CloseEditor() && m_panel != null) m_panel.MoveFocusColumn((keyData & Keys.Shift) == Keys.Shift ? -1 : 1);
                    return true;
                case Keys.Up:
                case Keys.Down:
                    if (multiLine || list) return false;
                    if (CloseEditor() && m_panel != null) m_panel.MoveFocusRow(key == Keys.Up ? -1 : 1);
                    return true;
            }
            return false;
        }

        private RepositoryItem GetColumnItemFor(GridColumn column)
        {
            return column == null ? null : GetColumnItem(column);
        }

        /// <summary>
        /// Posts the editor and ends the focused row (before re-sorting or re-grouping).
        /// </summary>
        private bool PostEditorAndRow()
        {
            if (IsEditing && !CloseEditor()) return false;
            return true;
        }

        #endregion

        #region drawing helpers used by the panel

        /// <summary>
        /// Appearance of a cell after RowCellStyle (null when nobody handles the event).
        /// </summary>
        internal AppearanceObject GetCellStyle(int rowHandle, GridColumn column)
        {
            if (RowCellStyle == null) return null;
            AppearanceObject a = new AppearanceObject();
            RowCellStyle(this, new RowCellStyleEventArgs(rowHandle, column, a));
            return a;
        }

        /// <summary>
        /// Text of a row indicator after CustomDrawRowIndicator.
        /// </summary>
        internal string GetIndicatorText(int rowHandle)
        {
            if (CustomDrawRowIndicator == null) return string.Empty;
            IndicatorObjectInfoArgs info = new IndicatorObjectInfoArgs();
            info.DisplayText = string.Empty;
            CustomDrawRowIndicator(this, new RowIndicatorCustomDrawEventArgs(rowHandle, info));
            return info.DisplayText ?? string.Empty;
        }

        internal bool IsFocusedRowModifiedOrNew
        {
            get { return m_rowModified || m_focusedRowHandle == GridControl.NewItemRowHandle; }
        }

        /// <summary>
        /// Row and column under a point of the grid control.
        /// </summary>
        public GridHitInfo CalcHitInfo(Point pt)
        {
            EnsureData();
            if (m_panel == null) return new GridHitInfo(GridControl.InvalidRowHandle, null);
            return m_panel.CalcHitInfo(pt);
        }

        /// <summary>
        /// Widens (or narrows) the visible columns to fit their header and cell texts.
        /// </summary>
        public void BestFitColumns()
        {
            EnsureData();
            Font font = m_grid != null ? m_grid.Font : Control.DefaultFont;
            BeginUpdate();
            try
            {
                foreach (GridColumn c in GetDisplayColumns())
                {
                    int w = TextRenderer.MeasureText(c.DisplayCaption, font).Width + 24;
                    if (IsCheckColumn(c)) w = Math.Max(w, 40);
                    else
                    {
                        int n = Math.Min(m_order.Count, 2000);
                        for (int h = 0; h < n; h++)
                        {
                            w = Math.Max(w, TextRenderer.MeasureText(GetRowCellDisplayText(h, c), font).Width + 12);
                        }
                    }
                    if (c.SummaryItem.SummaryType != SummaryItemType.None && m_optionsView.ShowFooter)
                    {
                        w = Math.Max(w, TextRenderer.MeasureText(c.SummaryText, font).Width + 12);
                    }
                    c.Width = Math.Max(GridColumn.MinWidth, w);
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// What the view shows (all groups open) for an export.
        /// </summary>
        internal override ExportTable GetExportTable()
        {
            EnsureData();
            ExportTable table = new ExportTable();
            List<GridColumn> cols = GetDisplayColumns();
            foreach (GridColumn c in cols)
            {
                table.AddColumn(c.DisplayCaption, GetShownWidth(c), c.AppearanceCell.GetHAlignment(DefaultAlignment(c)));
            }
            if (m_rootGroups.Count == 0)
            {
                for (int h = 0; h < m_order.Count; h++) table.Rows.Add(ExportDataRow(h, cols, 0));
            }
            else
            {
                foreach (GroupRow g in m_rootGroups) ExportGroup(table, g, cols);
            }
            if (m_optionsView.ShowFooter)
            {
                table.Footer = new string[cols.Count];
                for (int i = 0; i < cols.Count; i++) table.Footer[i] = GetSummaryText(cols[i].SummaryItem, cols[i], null);
            }
            return table;
        }

        private ExportRow ExportDataRow(int handle, List<GridColumn> cols, int level)
        {
            ExportRow r = new ExportRow { Texts = new string[cols.Count], Values = new object[cols.Count], Level = level };
            for (int i = 0; i < cols.Count; i++)
            {
                r.Values[i] = GetRowCellValue(handle, cols[i]);
                r.Texts[i] = r.Values[i] is bool ? ((bool)r.Values[i] ? "√" : string.Empty) : GetRowCellDisplayText(handle, cols[i]);
            }
            return r;
        }

        private void ExportGroup(ExportTable table, GroupRow g, List<GridColumn> cols)
        {
            table.Rows.Add(new ExportRow { Texts = new[] { GetGroupRowText(g) }, IsGroupRow = true, Level = g.Level });
            if (g.Children.Count > 0)
            {
                foreach (GroupRow c in g.Children) ExportGroup(table, c, cols);
            }
            else
            {
                for (int h = g.FirstHandle; h <= g.LastHandle; h++) table.Rows.Add(ExportDataRow(h, cols, g.Level + 1));
            }
            if (m_groupSummary.Count > 0 && m_groupFooterShowMode != GroupFooterShowMode.Hidden)
            {
                ExportRow f = new ExportRow { Texts = new string[cols.Count], IsFooterRow = true };
                for (int i = 0; i < cols.Count; i++) f.Texts[i] = GetGroupFooterText(g, cols[i]);
                table.Rows.Add(f);
            }
        }

        /// <summary>
        /// Numbers are right-aligned, everything else left-aligned, unless the column says
        /// otherwise.
        /// </summary>
        internal static HorzAlignment DefaultAlignment(GridColumn c)
        {
            Type t = c.ColumnType;
            bool number = t == typeof(decimal) || t == typeof(double) || t == typeof(float) || t == typeof(int) || t == typeof(long) || t == typeof(short);
            return number ? HorzAlignment.Far : HorzAlignment.Near;
        }

        #endregion

        #region events

        public event CellValueChangedEventHandler CellValueChanged;

        /// <summary>
        /// Raised while a cell's editor value changes (before it is posted).
        /// </summary>
        public event CellValueChangedEventHandler CellValueChanging;

        public event RowIndicatorCustomDrawEventHandler CustomDrawRowIndicator;

        public event CustomRowCellEditEventHandler CustomRowCellEdit;

        /// <summary>
        /// Raised after the rows were grouped anew.
        /// </summary>
        public event EventHandler EndGrouping;

        public event FocusedColumnChangedEventHandler FocusedColumnChanged;

        public event FocusedRowChangedEventHandler FocusedRowChanged;

        public event RowCellStyleEventHandler RowCellStyle;

        /// <summary>
        /// Raised before an editor's value is posted; set Valid false to refuse it.
        /// </summary>
        public event BaseContainerValidateEditorEventHandler ValidatingEditor;

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (GridControl != null && GridControl.MainView == this) GridControl.MainView = null;
                foreach (RepositoryItem item in m_defaultItems.Values) item.Dispose();
                m_defaultItems.Clear();
            }
            base.Dispose(disposing);
        }
    }

    internal enum DisplayRowKind
    {
        None,
        Data,
        Group,
        GroupFooter,
        NewItem
    }

    /// <summary>
    /// A row as shown: a data row, a group row or footer, or the new-item row.
    /// </summary>
    internal struct DisplayRow
    {
        public readonly DisplayRowKind Kind;
        public readonly int Handle;
        public readonly GroupRow Group;

        public DisplayRow(DisplayRowKind kind, int handle, GroupRow group)
        {
            Kind = kind;
            Handle = handle;
            Group = group;
        }
    }

    /// <summary>
    /// A group of rows with equal values in a grouping column (data handles First..Last).
    /// </summary>
    internal class GroupRow
    {
        public GroupRow Parent;
        public int Level;
        public GridColumn Column;
        public object Value;
        public int FirstHandle;
        public int LastHandle;
        public int Handle;
        public bool Expanded;
        public string Key;
        public int DisplayIndex;
        public readonly List<GroupRow> Children = new List<GroupRow>();
    }
}
