// Stand-in (written from the project's callers) for the DevExpress grid: the banded grid view.
// Its columns sit in bands (header cells spanning several columns, possibly nested); a column
// shows when it is visible and placed in a band. Otherwise it is a grid view.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class BandedGridColumn : GridColumn
    {
        internal GridBand m_ownerBand;

        /// <summary>
        /// The band the column is placed in (null: not shown).
        /// </summary>
        internal GridBand OwnerBand
        {
            get { return m_ownerBand; }
        }
    }

    public class BandedGridColumnCollection : GridColumnCollection
    {
        internal BandedGridColumnCollection(BandedGridView view)
            : base(view)
        {
        }
    }

    public class BandedGridOptionsView : GridOptionsView
    {
    }

    public class BandedGridView : GridView
    {
        private readonly GridBandCollection m_bands;

        public BandedGridView()
        {
            m_bands = new GridBandCollection(this, null);
        }

        protected override GridOptionsView CreateOptionsView()
        {
            return new BandedGridOptionsView();
        }

        internal override GridColumnCollection CreateColumnCollection()
        {
            return new BandedGridColumnCollection(this);
        }

        protected override GridColumn CreateColumn()
        {
            return new BandedGridColumn();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new BandedGridColumnCollection Columns
        {
            get { return (BandedGridColumnCollection)base.Columns; }
        }

        public new BandedGridOptionsView OptionsView
        {
            get { return (BandedGridOptionsView)base.OptionsView; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GridBandCollection Bands
        {
            get { return m_bands; }
        }

        /// <summary>
        /// Columns in band order: fixed-left bands first, then the others, then fixed-right ones.
        /// Without bands the view shows its visible columns like a grid view.
        /// </summary>
        internal override List<GridColumn> GetDisplayColumns()
        {
            if (m_bands.Count == 0) return base.GetDisplayColumns();
            List<GridColumn> result = new List<GridColumn>();
            foreach (FixedStyle side in new[] { FixedStyle.Left, FixedStyle.None, FixedStyle.Right })
            {
                foreach (GridBand b in m_bands)
                {
                    if (b.Fixed == side) AddBandColumns(b, result);
                }
            }
            return result;
        }

        private void AddBandColumns(GridBand band, List<GridColumn> result)
        {
            if (!band.Visible) return;
            if (band.Children.Count > 0)
            {
                foreach (GridBand c in band.Children) AddBandColumns(c, result);
                return;
            }
            foreach (BandedGridColumn c in band.Columns)
            {
                if (c.View == this && c.Visible) result.Add(c);
            }
        }

        internal override int GetFrozenColumnCount(List<GridColumn> displayColumns)
        {
            if (m_bands.Count == 0) return base.GetFrozenColumnCount(displayColumns);
            int n = 0;
            foreach (GridBand b in m_bands)
            {
                if (b.Fixed != FixedStyle.Left) continue;
                List<GridColumn> cols = new List<GridColumn>();
                AddBandColumns(b, cols);
                n += cols.Count;
            }
            return n;
        }

        /// <summary>
        /// One header cell per band over its columns; bands without children reach down to the
        /// column headers.
        /// </summary>
        internal override List<HeaderBandCell> GetHeaderBands(List<GridColumn> displayColumns)
        {
            List<HeaderBandCell> cells = new List<HeaderBandCell>();
            if (m_bands.Count == 0) return cells;
            int depth = 0;
            foreach (GridBand b in m_bands) depth = Math.Max(depth, Depth(b));
            foreach (GridBand b in m_bands) AddBandCells(b, 0, depth, displayColumns, cells);
            return cells;
        }

        private static int Depth(GridBand band)
        {
            int d = 0;
            foreach (GridBand c in band.Children) d = Math.Max(d, Depth(c));
            return d + 1;
        }

        private void AddBandCells(GridBand band, int level, int depth, List<GridColumn> displayColumns, List<HeaderBandCell> cells)
        {
            if (!band.Visible) return;
            List<GridColumn> cols = new List<GridColumn>();
            AddBandColumns(band, cols);
            if (cols.Count == 0) return;
            HeaderBandCell cell = new HeaderBandCell();
            cell.Caption = band.Caption;
            cell.Level = level;
            cell.RowSpan = band.Children.Count > 0 ? 1 : depth - level;
            cell.First = displayColumns.IndexOf(cols[0]);
            cell.Last = displayColumns.IndexOf(cols[cols.Count - 1]);
            cell.Appearance = band.AppearanceHeader;
            cells.Add(cell);
            foreach (GridBand c in band.Children) AddBandCells(c, level + 1, depth, displayColumns, cells);
        }
    }

    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class GridBand : Component
    {
        private readonly AppearanceObjectEx m_appearanceHeader = new AppearanceObjectEx();
        private readonly GridBandCollection m_children;
        private readonly GridBandColumnCollection m_columns;
        private string m_caption = string.Empty;
        private FixedStyle m_fixed = FixedStyle.None;
        private bool m_visible = true;
        internal GridBandCollection m_collection;

        public GridBand()
        {
            m_children = new GridBandCollection(null, this);
            m_columns = new GridBandColumnCollection(this);
            m_appearanceHeader.Changed += delegate { OnChanged(); };
        }

        public string Name { get; set; }

        public string Caption
        {
            get { return m_caption; }
            set { m_caption = value ?? string.Empty; OnChanged(); }
        }

        public AppearanceObjectEx AppearanceHeader
        {
            get { return m_appearanceHeader; }
        }

        /// <summary>
        /// Child bands (a band with children shows theirs columns under its caption).
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GridBandCollection Children
        {
            get { return m_children; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GridBandColumnCollection Columns
        {
            get { return m_columns; }
        }

        /// <summary>
        /// Side the band (with all its columns) is pinned to.
        /// </summary>
        public FixedStyle Fixed
        {
            get { return m_fixed; }
            set { m_fixed = value; OnChanged(); }
        }

        internal bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; OnChanged(); }
        }

        /// <summary>
        /// Number of header rows the band's caption takes.
        /// </summary>
        public int RowCount
        {
            get { return 1; }
        }

        internal GridBand ParentBand
        {
            get { return m_collection == null ? null : m_collection.OwnerBand; }
        }

        internal BandedGridView View
        {
            get
            {
                GridBand b = this;
                while (b.ParentBand != null) b = b.ParentBand;
                return b.m_collection == null ? null : b.m_collection.View;
            }
        }

        internal void OnChanged()
        {
            BandedGridView v = View;
            if (v != null) v.OnLayoutChanged();
        }

        public override string ToString()
        {
            return m_caption;
        }
    }

    /// <summary>
    /// The bands of a view (top level) or the child bands of a band.
    /// </summary>
    public class GridBandCollection : IEnumerable<GridBand>
    {
        private readonly List<GridBand> m_list = new List<GridBand>();
        private readonly BandedGridView m_view;
        private readonly GridBand m_ownerBand;

        internal GridBandCollection(BandedGridView view, GridBand ownerBand)
        {
            m_view = view;
            m_ownerBand = ownerBand;
        }

        internal BandedGridView View
        {
            get { return m_view; }
        }

        internal GridBand OwnerBand
        {
            get { return m_ownerBand; }
        }

        public int Count
        {
            get { return m_list.Count; }
        }

        public GridBand this[int index]
        {
            get { return m_list[index]; }
        }

        /// <summary>
        /// The first band shown (null when none is).
        /// </summary>
        public GridBand FirstVisibleBand
        {
            get
            {
                foreach (GridBand b in m_list) if (b.Visible) return b;
                return null;
            }
        }

        public GridBand Add(GridBand band)
        {
            if (band == null || m_list.Contains(band)) return band;
            if (band.m_collection != null) band.m_collection.Remove(band);
            m_list.Add(band);
            band.m_collection = this;
            band.OnChanged();
            return band;
        }

        public void AddRange(GridBand[] bands)
        {
            foreach (GridBand b in bands) Add(b);
        }

        internal void Remove(GridBand band)
        {
            if (!m_list.Remove(band)) return;
            BandedGridView v = band.View;
            band.m_collection = null;
            Changed(v);
        }

        public void Clear()
        {
            BandedGridView v = m_ownerBand == null ? m_view : m_ownerBand.View;
            foreach (GridBand b in m_list) b.m_collection = null;
            m_list.Clear();
            Changed(v);
        }

        private void Changed(BandedGridView v)
        {
            if (v == null) v = m_ownerBand == null ? m_view : m_ownerBand.View;
            if (v != null) v.OnLayoutChanged();
        }

        public IEnumerator<GridBand> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_list.GetEnumerator();
        }
    }

    /// <summary>
    /// The columns placed in a band, left to right.
    /// </summary>
    public class GridBandColumnCollection : IEnumerable<BandedGridColumn>
    {
        private readonly List<BandedGridColumn> m_list = new List<BandedGridColumn>();
        private readonly GridBand m_band;

        internal GridBandColumnCollection(GridBand band)
        {
            m_band = band;
        }

        public int Count
        {
            get { return m_list.Count; }
        }

        public BandedGridColumn this[int index]
        {
            get { return m_list[index]; }
        }

        public void Add(BandedGridColumn column)
        {
            if (column == null || m_list.Contains(column)) return;
            if (column.m_ownerBand != null) column.m_ownerBand.Columns.Remove(column);
            m_list.Add(column);
            column.m_ownerBand = m_band;
            m_band.OnChanged();
        }

        internal void Remove(BandedGridColumn column)
        {
            if (!m_list.Remove(column)) return;
            column.m_ownerBand = null;
            m_band.OnChanged();
        }

        public IEnumerator<BandedGridColumn> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_list.GetEnumerator();
        }
    }
}
