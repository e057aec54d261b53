// Stand-in (written from the project's callers) for the DevExpress grid: the option groups,
// appearances, sort list and event arguments of a grid view. Every option change is passed to the
// view, which redraws or lays itself out again.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GroupFooterShowMode
    {
        Hidden = 0,
        VisibleIfExpanded = 1,
        VisibleAlways = 2
    }

    /// <summary>
    /// Where the row for entering a new record is shown.
    /// </summary>
    public enum NewItemRowPosition
    {
        None = 0,
        Bottom = 2
    }

    public enum GridMultiSelectMode
    {
        RowSelect = 0,
        CellSelect = 1
    }

    /// <summary>
    /// Base of the option groups: a change tells the owning view.
    /// </summary>
    public abstract class ViewOptionsBase
    {
        internal Action Changed;

        protected void Set<T>(ref T field, T value)
        {
            field = value;
            if (Changed != null) Changed();
        }
    }

    public class GridOptionsBehavior : ViewOptionsBase
    {
        private DefaultBoolean m_allowAddRows = DefaultBoolean.Default;
        private DefaultBoolean m_allowDeleteRows = DefaultBoolean.Default;
        private bool m_editable = true;

        /// <summary>
        /// Whether the user may add rows through the new-item row (AddNewRow works regardless).
        /// </summary>
        public DefaultBoolean AllowAddRows
        {
            get { return m_allowAddRows; }
            set { Set(ref m_allowAddRows, value); }
        }

        /// <summary>
        /// Whether the user may delete the focused row with Ctrl+Delete.
        /// </summary>
        public DefaultBoolean AllowDeleteRows
        {
            get { return m_allowDeleteRows; }
            set { Set(ref m_allowDeleteRows, value); }
        }

        /// <summary>
        /// False makes every cell read-only.
        /// </summary>
        public bool Editable
        {
            get { return m_editable; }
            set { Set(ref m_editable, value); }
        }
    }

    public class GridOptionsCustomization : ViewOptionsBase
    {
        private bool m_allowColumnMoving = true;
        private bool m_allowFilter = true;
        private bool m_allowGroup = true;
        private bool m_allowQuickHideColumns = true;
        private bool m_allowSort = true;

        public bool AllowColumnMoving
        {
            get { return m_allowColumnMoving; }
            set { Set(ref m_allowColumnMoving, value); }
        }

        public bool AllowFilter
        {
            get { return m_allowFilter; }
            set { Set(ref m_allowFilter, value); }
        }

        /// <summary>
        /// Whether the user may group rows by a column (drag to the group panel, column menu).
        /// </summary>
        public bool AllowGroup
        {
            get { return m_allowGroup; }
            set { Set(ref m_allowGroup, value); }
        }

        public bool AllowQuickHideColumns
        {
            get { return m_allowQuickHideColumns; }
            set { Set(ref m_allowQuickHideColumns, value); }
        }

        /// <summary>
        /// Whether clicking a column header sorts by it.
        /// </summary>
        public bool AllowSort
        {
            get { return m_allowSort; }
            set { Set(ref m_allowSort, value); }
        }
    }

    public class GridOptionsMenu : ViewOptionsBase
    {
        private bool m_enableColumnMenu = true;
        private bool m_enableFooterMenu = true;
        private bool m_enableGroupPanelMenu = true;
        private bool m_showDateTimeGroupIntervalItems = true;
        private bool m_showGroupSortSummaryItems = true;

        public bool EnableColumnMenu
        {
            get { return m_enableColumnMenu; }
            set { Set(ref m_enableColumnMenu, value); }
        }

        public bool EnableFooterMenu
        {
            get { return m_enableFooterMenu; }
            set { Set(ref m_enableFooterMenu, value); }
        }

        public bool EnableGroupPanelMenu
        {
            get { return m_enableGroupPanelMenu; }
            set { Set(ref m_enableGroupPanelMenu, value); }
        }

        public bool ShowDateTimeGroupIntervalItems
        {
            get { return m_showDateTimeGroupIntervalItems; }
            set { Set(ref m_showDateTimeGroupIntervalItems, value); }
        }

        public bool ShowGroupSortSummaryItems
        {
            get { return m_showGroupSortSummaryItems; }
            set { Set(ref m_showGroupSortSummaryItems, value); }
        }
    }

    public class GridOptionsSelection : ViewOptionsBase
    {
        private bool m_enableAppearanceFocusedRow = true;
        private bool m_invertSelection;
        private bool m_multiSelect;
        private GridMultiSelectMode m_multiSelectMode = GridMultiSelectMode.RowSelect;

        /// <summary>
        /// Whether the focused row is highlighted as a whole (else only the focused cell).
        /// </summary>
        public bool EnableAppearanceFocusedRow
        {
            get { return m_enableAppearanceFocusedRow; }
            set { Set(ref m_enableAppearanceFocusedRow, value); }
        }

        /// <summary>
        /// Whether the focused cell is drawn like the rest of its row.
        /// </summary>
        public bool InvertSelection
        {
            get { return m_invertSelection; }
            set { Set(ref m_invertSelection, value); }
        }

        /// <summary>
        /// Whether several rows can be selected (Ctrl/Shift + click, SelectRow).
        /// </summary>
        public bool MultiSelect
        {
            get { return m_multiSelect; }
            set { Set(ref m_multiSelect, value); }
        }

        public GridMultiSelectMode MultiSelectMode
        {
            get { return m_multiSelectMode; }
            set { Set(ref m_multiSelectMode, value); }
        }
    }

    public class GridOptionsView : ViewOptionsBase
    {
        private bool m_columnAutoWidth = true;
        private bool m_enableAppearanceEvenRow;
        private NewItemRowPosition m_newItemRowPosition = NewItemRowPosition.None;
        private bool m_showFooter;
        private bool m_showGroupPanel = true;
        private bool m_showIndicator = true;

        /// <summary>
        /// True: the columns are stretched to fill the width (no horizontal scrolling).
        /// </summary>
        public bool ColumnAutoWidth
        {
            get { return m_columnAutoWidth; }
            set { Set(ref m_columnAutoWidth, value); }
        }

        /// <summary>
        /// Whether even rows are drawn in the EvenRow appearance.
        /// </summary>
        public bool EnableAppearanceEvenRow
        {
            get { return m_enableAppearanceEvenRow; }
            set { Set(ref m_enableAppearanceEvenRow, value); }
        }

        public NewItemRowPosition NewItemRowPosition
        {
            get { return m_newItemRowPosition; }
            set { Set(ref m_newItemRowPosition, value); }
        }

        /// <summary>
        /// Whether the footer with the column summaries is shown.
        /// </summary>
        public bool ShowFooter
        {
            get { return m_showFooter; }
            set { Set(ref m_showFooter, value); }
        }

        /// <summary>
        /// Whether the panel that columns are dragged to for grouping is shown.
        /// </summary>
        public bool ShowGroupPanel
        {
            get { return m_showGroupPanel; }
            set { Set(ref m_showGroupPanel, value); }
        }

        /// <summary>
        /// Whether the row indicator (the column left of the rows) is shown.
        /// </summary>
        internal bool ShowIndicator
        {
            get { return m_showIndicator; }
            set { Set(ref m_showIndicator, value); }
        }
    }

    /// <summary>
    /// Appearances of the parts of a grid view (the ones the grid draws with are Row, EvenRow,
    /// FocusedRow, SelectedRow, HeaderPanel, FooterPanel, GroupRow, GroupFooter, GroupPanel and
    /// Empty).
    /// </summary>
    public class GridViewAppearances
    {
        private readonly Dictionary<string, AppearanceObject> m_items = new Dictionary<string, AppearanceObject>();
        internal Action Changed;

        private AppearanceObject Get(string name)
        {
            AppearanceObject a;
            if (!m_items.TryGetValue(name, out a))
            {
                a = new AppearanceObject();
                a.Changed += delegate { if (Changed != null) Changed(); };
                m_items.Add(name, a);
            }
            return a;
        }

        public AppearanceObject ColumnFilterButton { get { return Get("ColumnFilterButton"); } }
        public AppearanceObject ColumnFilterButtonActive { get { return Get("ColumnFilterButtonActive"); } }
        public AppearanceObject Empty { get { return Get("Empty"); } }
        public AppearanceObject EvenRow { get { return Get("EvenRow"); } }
        public AppearanceObject FilterCloseButton { get { return Get("FilterCloseButton"); } }
        public AppearanceObject FilterPanel { get { return Get("FilterPanel"); } }
        public AppearanceObject FixedLine { get { return Get("FixedLine"); } }
        public AppearanceObject FocusedRow { get { return Get("FocusedRow"); } }
        public AppearanceObject FooterPanel { get { return Get("FooterPanel"); } }
        public AppearanceObject GroupButton { get { return Get("GroupButton"); } }
        public AppearanceObject GroupFooter { get { return Get("GroupFooter"); } }
        public AppearanceObject GroupPanel { get { return Get("GroupPanel"); } }
        public AppearanceObject GroupRow { get { return Get("GroupRow"); } }
        public AppearanceObject HeaderPanel { get { return Get("HeaderPanel"); } }
        public AppearanceObject HideSelectionRow { get { return Get("HideSelectionRow"); } }
        public AppearanceObject HorzLine { get { return Get("HorzLine"); } }
        public AppearanceObject OddRow { get { return Get("OddRow"); } }
        public AppearanceObject Preview { get { return Get("Preview"); } }
        public AppearanceObject Row { get { return Get("Row"); } }
        public AppearanceObject RowSeparator { get { return Get("RowSeparator"); } }
        public AppearanceObject SelectedRow { get { return Get("SelectedRow"); } }
        public AppearanceObject VertLine { get { return Get("VertLine"); } }
    }

    /// <summary>
    /// The sort columns of a view, in order; the first GroupCount of them group the rows.
    /// </summary>
    public class GridColumnSortInfoCollection
    {
        private readonly List<KeyValuePair<GridColumn, ColumnSortOrder>> m_list = new List<KeyValuePair<GridColumn, ColumnSortOrder>>();
        private readonly GridView m_view;

        internal GridColumnSortInfoCollection(GridView view)
        {
            m_view = view;
        }

        internal int Count
        {
            get { return m_list.Count; }
        }

        /// <summary>
        /// Sorts by a column (after the columns sorted already); a column already in the list
        /// keeps its place and takes the new order.
        /// </summary>
        public void Add(GridColumn column, ColumnSortOrder sortOrder)
        {
            if (column == null) return;
            if (sortOrder == ColumnSortOrder.None) sortOrder = ColumnSortOrder.Ascending;
            SetOrder(column, sortOrder);
        }

        internal void ClearInternal()
        {
            m_list.Clear();
        }

        internal int IndexOf(GridColumn column)
        {
            for (int i = 0; i < m_list.Count; i++)
            {
                if (m_list[i].Key == column) return i;
            }
            return -1;
        }

        internal GridColumn ColumnAt(int index)
        {
            return m_list[index].Key;
        }

        internal ColumnSortOrder OrderAt(int index)
        {
            return m_list[index].Value;
        }

        internal ColumnSortOrder GetOrder(GridColumn column)
        {
            int i = IndexOf(column);
            return i < 0 ? ColumnSortOrder.None : m_list[i].Value;
        }

        internal void SetOrder(GridColumn column, ColumnSortOrder order)
        {
            int i = IndexOf(column);
            if (order == ColumnSortOrder.None)
            {
                if (i < 0) return;
                m_list.RemoveAt(i);
                if (i < m_view.GroupCount) m_view.GroupCountInternal--;
            }
            else if (i >= 0)
            {
                m_list[i] = new KeyValuePair<GridColumn, ColumnSortOrder>(column, order);
            }
            else
            {
                m_list.Add(new KeyValuePair<GridColumn, ColumnSortOrder>(column, order));
            }
            m_view.OnSortChanged();
        }

        internal void Insert(int index, GridColumn column, ColumnSortOrder order)
        {
            int i = IndexOf(column);
            if (i >= 0) m_list.RemoveAt(i);
            m_list.Insert(Math.Min(index, m_list.Count), new KeyValuePair<GridColumn, ColumnSortOrder>(column, order));
            m_view.OnSortChanged();
        }

    }

    public class RowCellStyleEventArgs : EventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column, AppearanceObject appearance)
        {
            RowHandle = rowHandle;
            Column = column;
            Appearance = appearance;
        }

        public int RowHandle { get; private set; }

        public GridColumn Column { get; private set; }

        /// <summary>
        /// The cell's appearance for this drawing; colours set here are used.
        /// </summary>
        public AppearanceObject Appearance { get; private set; }
    }

    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

    public class RowIndicatorCustomDrawEventArgs : EventArgs
    {
        public RowIndicatorCustomDrawEventArgs(int rowHandle, DevExpress.XtraGrid.Drawing.IndicatorObjectInfoArgs info)
        {
            RowHandle = rowHandle;
            Info = info;
        }

        public int RowHandle { get; private set; }

        public DevExpress.XtraGrid.Drawing.IndicatorObjectInfoArgs Info { get; private set; }
    }

    public delegate void RowIndicatorCustomDrawEventHandler(object sender, RowIndicatorCustomDrawEventArgs e);

    /// <summary>
    /// Raised before a cell's in-place editor is made; RepositoryItem may be replaced.
    /// </summary>
    public class CustomRowCellEditEventArgs : EventArgs
    {
        public CustomRowCellEditEventArgs(int rowHandle, GridColumn column, RepositoryItem repositoryItem)
        {
            RowHandle = rowHandle;
            Column = column;
            RepositoryItem = repositoryItem;
        }

        internal int RowHandle { get; private set; }

        internal GridColumn Column { get; private set; }

        internal RepositoryItem RepositoryItem { get; set; }
    }

    public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    /// <summary>
    /// What lies under a point of the grid: the row (InvalidRowHandle when none) and the column.
    /// </summary>
    public class GridHitInfo
    {
        internal GridHitInfo(int rowHandle, DevExpress.XtraGrid.Columns.GridColumn column)
        {
            RowHandle = rowHandle;
            Column = column;
        }

        public int RowHandle { get; private set; }

        public DevExpress.XtraGrid.Columns.GridColumn Column { get; private set; }
    }
}

namespace DevExpress.XtraGrid.Drawing
{
    /// <summary>
    /// The drawing information of a row indicator cell; DisplayText is drawn in it.
    /// </summary>
    public class IndicatorObjectInfoArgs : DevExpress.Utils.Drawing.ObjectInfoArgs
    {
        public string DisplayText { get; set; }
    }
}
