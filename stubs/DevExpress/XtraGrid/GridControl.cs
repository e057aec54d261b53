// Stand-in (written from the project's callers) for the DevExpress grid: the grid control. It
// holds the data source, the repository items its columns edit with and its views, and shows the
// main view (a GridView or BandedGridView). The rows are drawn by a DataGridView inside the
// control; in-place editors are children of the grid control itself. Mouse and key events of the
// inner parts are raised as the grid control's own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraGrid
{
    public class GridControl : Control, ISupportInitialize
    {
        /// <summary>
        /// Row handle of no row (hit tests outside the rows).
        /// </summary>
        internal const int InvalidRowHandle = int.MinValue;

        /// <summary>
        /// Row handle of the new-item row (a row being added and not yet in the data source).
        /// </summary>
        internal const int NewItemRowHandle = int.MinValue + 1;

        private readonly RepositoryItemCollection m_repositoryItems = new RepositoryItemCollection();
        private readonly ViewRepositoryCollection m_views;
        private object m_dataSource;
        private BaseView m_mainView;
        private int m_initCount;
        private int m_updateCount;

        public GridControl()
        {
            m_views = new ViewRepositoryCollection(this);
            SetStyle(ControlStyles.ContainerControl, true);
            BackColor = SystemColors.Window;
        }

        #region data and views

        /// <summary>
        /// A DataTable, DataView, BindingSource or other list.
        /// </summary>
        [DefaultValue(null)]
        [AttributeProvider(typeof(IListSource))]
        public object DataSource
        {
            get { return m_dataSource; }
            set
            {
                if (m_dataSource == value) return;
                m_dataSource = value;
                if (m_mainView != null) m_mainView.OnDataSourceChanged();
            }
        }

        /// <summary>
        /// The view shown. Setting it adds it to the views when it is not one of them yet.
        /// </summary>
        public BaseView MainView
        {
            get { return m_mainView; }
            set
            {
                if (m_mainView == value) return;
                if (m_mainView != null) m_mainView.Detach();
                m_mainView = value;
                if (value != null)
                {
                    m_views.AddInternal(value);
                    if (value.GridControl != this) value.GridControl = this;
                    value.Attach(this);
                }
            }
        }

        /// <summary>
        /// The view shown (the main view).
        /// </summary>
        [Browsable(false)]
        public BaseView DefaultView
        {
            get { return m_mainView; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ViewRepositoryCollection ViewCollection
        {
            get { return m_views; }
        }

        /// <summary>
        /// Editors the columns of the views may use (owned by the grid).
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemCollection RepositoryItems
        {
            get { return m_repositoryItems; }
        }

        /// <summary>
        /// The menu manager whose menus the grid's editors may show; kept for the callers.
        /// </summary>
        public IDXMenuManager MenuManager { get; set; }

        #endregion

        #region updates

        /// <summary>
        /// Holds back redrawing until the matching EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
            m_updateCount++;
            if (m_updateCount == 1) SuspendLayout();
        }

        public void EndUpdate()
        {
            if (m_updateCount == 0) return;
            m_updateCount--;
            if (m_updateCount == 0)
            {
                ResumeLayout();
                if (m_mainView != null) m_mainView.OnDataSourceChanged();
                Invalidate(true);
            }
        }

        internal bool IsUpdateLocked
        {
            get { return m_updateCount > 0 || m_initCount > 0; }
        }

        public void BeginInit()
        {
            m_initCount++;
        }

        public void EndInit()
        {
            if (m_initCount > 0) m_initCount--;
            if (m_initCount == 0 && m_mainView != null) m_mainView.OnDataSourceChanged();
        }

        #endregion

        #region export

        public void ExportToText(string filePath)
        {
            Export(ExportFormat.Text, filePath, null);
        }

        public void ExportToHtml(string filePath)
        {
            Export(ExportFormat.Html, filePath, null);
        }

        public void ExportToXls(string filePath)
        {
            Export(ExportFormat.Xls, filePath, null);
        }

        public void ExportToXls(string filePath, XlsExportOptions options)
        {
            Export(ExportFormat.Xls, filePath, options);
        }

        public void ExportToPdf(string filePath)
        {
            Export(ExportFormat.Pdf, filePath, null);
        }

        private void Export(ExportFormat format, string filePath, XlsExportOptions options)
        {
            if (m_mainView == null) throw new InvalidOperationException("The grid has no view to export.");
            TableExporter.Write(m_mainView.GetExportTable(), format, filePath, options);
        }

        #endregion

        #region events of the inner parts

        /// <summary>
        /// Passes the input focus on to the part that shows the rows.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            foreach (Control c in Controls)
            {
                if (c.Visible && c.CanFocus && c is DataGridView)
                {
                    c.Focus();
                    break;
                }
            }
        }

        /// <summary>
        /// Routes the mouse and key events of an inner part to the grid's own events, with the
        /// mouse position in the grid's coordinates.
        /// </summary>
        internal void ForwardEvents(Control part)
        {
            part.MouseDown += (s, e) => OnMouseDown(Translate(part, e));
            part.MouseUp += (s, e) => OnMouseUp(Translate(part, e));
            part.MouseMove += (s, e) => OnMouseMove(Translate(part, e));
            part.MouseClick += (s, e) => OnMouseClick(Translate(part, e));
            part.MouseDoubleClick += (s, e) => OnMouseDoubleClick(Translate(part, e));
            part.MouseWheel += (s, e) => OnMouseWheel(Translate(part, e));
            part.Click += (s, e) => OnClick(e);
            part.DoubleClick += (s, e) => OnDoubleClick(e);
            part.KeyDown += (s, e) => OnKeyDown(e);
            part.KeyUp += (s, e) => OnKeyUp(e);
            part.KeyPress += (s, e) => OnKeyPress(e);
        }

        /// <summary>
        /// Keys pressed in an in-place editor (a child of the grid) that close it or move on.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            DevExpress.XtraGrid.Views.Grid.GridView view = m_mainView as DevExpress.XtraGrid.Views.Grid.GridView;
            if (view != null && view.ProcessEditorKey(keyData)) return true;
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private MouseEventArgs Translate(Control part, MouseEventArgs e)
        {
            Point p = PointToClient(part.PointToScreen(e.Location));
            return new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                MainView = null;
                foreach (BaseView v in m_views.ToArray()) v.Dispose();
                foreach (RepositoryItem item in new List<RepositoryItem>(m_repositoryItems)) item.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// The views of a grid.
    /// </summary>
    public class ViewRepositoryCollection
    {
        private readonly List<BaseView> m_list = new List<BaseView>();
        private readonly GridControl m_grid;

        internal ViewRepositoryCollection(GridControl grid)
        {
            m_grid = grid;
        }

        public void AddRange(BaseView[] views)
        {
            foreach (BaseView v in views)
            {
                AddInternal(v);
                if (v.GridControl != m_grid) v.GridControl = m_grid;
            }
        }

        internal void AddInternal(BaseView view)
        {
            if (view != null && !m_list.Contains(view)) m_list.Add(view);
        }

        internal BaseView[] ToArray()
        {
            return m_list.ToArray();
        }
    }
}
