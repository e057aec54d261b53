// Stand-in (written from the project's callers) for the DevExpress grid: the base of the views a
// GridControl shows its data through, and the events of a column view.
using System;
using System.ComponentModel;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public abstract class BaseView : Component, ISupportInitialize
    {
        private GridControl m_gridControl;
        private int m_initCount;

        public string Name { get; set; }

        /// <summary>
        /// The grid the view belongs to. Setting it adds the view to the grid's views (and makes it
        /// the grid's main view when the grid has none).
        /// </summary>
        [Browsable(false)]
        public GridControl GridControl
        {
            get { return m_gridControl; }
            set
            {
                if (m_gridControl == value) return;
                GridControl old = m_gridControl;
                m_gridControl = value;
                if (old != null && old.MainView == this) old.MainView = null;
                if (value != null)
                {
                    value.ViewCollection.AddInternal(this);
                    if (value.MainView == null) value.MainView = this;
                }
            }
        }

        /// <summary>
        /// Number of rows the view shows.
        /// </summary>
        [Browsable(false)]
        public abstract int RowCount { get; }

        /// <summary>
        /// Gives the input focus to the grid showing the view.
        /// </summary>
        public void Focus()
        {
            if (m_gridControl != null) m_gridControl.Focus();
        }

        /// <summary>
        /// True between BeginInit and EndInit (layout changes wait for EndInit).
        /// </summary>
        protected internal bool IsInitializing
        {
            get { return m_initCount > 0; }
        }

        public virtual void BeginInit()
        {
            m_initCount++;
        }

        public virtual void EndInit()
        {
            if (m_initCount > 0) m_initCount--;
            if (m_initCount == 0) OnEndInit();
        }

        protected virtual void OnEndInit()
        {
        }

        /// <summary>
        /// Called by the grid when the view becomes (or stops being) the one shown, and when the
        /// grid's data source changes.
        /// </summary>
        internal abstract void Attach(GridControl grid);

        internal abstract void Detach();

        internal abstract void OnDataSourceChanged();

        /// <summary>
        /// What the view shows, for an export.
        /// </summary>
        internal abstract DevExpress.XtraPrinting.ExportTable GetExportTable();

        public override string ToString()
        {
            return Name ?? GetType().Name;
        }
    }

    /// <summary>
    /// A view made of columns (the grid views derive from it).
    /// </summary>
    public abstract class ColumnView : BaseView
    {
    }

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value)
        {
            RowHandle = rowHandle;
            Column = column;
            Value = value;
        }

        public int RowHandle { get; private set; }

        public GridColumn Column { get; private set; }

        public object Value { get; private set; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
        {
            PrevFocusedRowHandle = prevFocusedRowHandle;
            FocusedRowHandle = focusedRowHandle;
        }

        internal int PrevFocusedRowHandle { get; private set; }

        public int FocusedRowHandle { get; private set; }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class FocusedColumnChangedEventArgs : EventArgs
    {
        public FocusedColumnChangedEventArgs(GridColumn prevFocusedColumn, GridColumn focusedColumn)
        {
            PrevFocusedColumn = prevFocusedColumn;
            FocusedColumn = focusedColumn;
        }

        internal GridColumn PrevFocusedColumn { get; private set; }

        public GridColumn FocusedColumn { get; private set; }
    }

    public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);
}
