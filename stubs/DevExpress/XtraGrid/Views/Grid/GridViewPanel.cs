// Stand-in (written from the project's callers) for the DevExpress grid: the drawing part of a
// grid view inside its GridControl. A DataGridView in virtual mode lays out the columns, scrolls,
// resizes and hit-tests; every cell, header, indicator and group row is drawn here from the view.
// Above it sits the group panel (drag a header there to group by the column), below it the footer
// with the column summaries. Clicks and keys move the view's focus and selection, turn check
// cells over and open the in-place editors.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>
    /// A header cell spanning columns (a band of a banded view): columns First..Last of the
    /// shown columns, header rows Level..Level+RowSpan-1.
    /// </summary>
    internal class HeaderBandCell
    {
        public string Caption;
        public int Level;
        public int RowSpan = 1;
        public int First;
        public int Last;
        public AppearanceObject Appearance;
    }

    internal class GridViewPanel
    {
        private static readonly Color LineColor = Color.FromArgb(208, 215, 229);
        private static readonly Color HeaderColor = Color.FromArgb(235, 238, 245);
        private static readonly Color HeaderColor2 = Color.FromArgb(214, 220, 232);
        private static readonly Color EvenRowColor = Color.FromArgb(244, 247, 252);
        private static readonly Color FocusedCellColor = Color.FromArgb(226, 236, 252);
        private static readonly Color GroupRowColor = Color.FromArgb(232, 236, 243);
        private static readonly Color FooterColor = Color.FromArgb(241, 243, 247);

        private readonly GridView m_view;
        private readonly GridControl m_grid;
        private readonly RowsGrid m_rows;
        private readonly GroupPanel m_groupPanel;
        private readonly FooterPanel m_footer;
        private List<GridColumn> m_columns = new List<GridColumn>();
        private List<HeaderBandCell> m_bands = new List<HeaderBandCell>();
        private int m_bandLevels;
        private bool m_layoutPending = true;
        private bool m_layoutPosted;
        private bool m_syncing;
        private bool m_applying;
        private int m_rowHeight;

        public GridViewPanel(GridView view, GridControl grid)
        {
            m_view = view;
            m_grid = grid;
            m_rows = new RowsGrid(this);
            m_groupPanel = new GroupPanel(this);
            m_footer = new FooterPanel(this);
            grid.SuspendLayout();
            grid.Controls.Add(m_footer);
            grid.Controls.Add(m_groupPanel);
            grid.Controls.Add(m_rows);
            m_rows.BringToFront();
            grid.ResumeLayout();
            grid.ForwardEvents(m_rows);
            grid.ForwardEvents(m_groupPanel);
            grid.ForwardEvents(m_footer);
            m_rows.HandleCreated += delegate { RequestLayout(); };
            grid.FontChanged += Grid_FontChanged;
            RequestLayout();
        }

        public void Remove()
        {
            m_grid.FontChanged -= Grid_FontChanged;
            m_grid.Controls.Remove(m_rows);
            m_grid.Controls.Remove(m_groupPanel);
            m_grid.Controls.Remove(m_footer);
            m_rows.Dispose();
            m_groupPanel.Dispose();
            m_footer.Dispose();
        }

        private void Grid_FontChanged(object sender, EventArgs e)
        {
            m_rows.Font = m_grid.Font;
            RequestLayout();
        }

        private Font Font
        {
            get { return m_grid.Font; }
        }

        #region layout

        /// <summary>
        /// The column layout is applied on the next message loop turn (or at once when a caller
        /// needs the geometry), so a run of column changes lays out once.
        /// </summary>
        public void RequestLayout()
        {
            m_layoutPending = true;
            if (m_rows.IsHandleCreated && !m_layoutPosted)
            {
                m_layoutPosted = true;
                m_rows.BeginInvoke((MethodInvoker)delegate
                {
                    m_layoutPosted = false;
                    EnsureLayout();
                });
            }
        }

        public void RequestRows()
        {
            RequestLayout();
        }

        public void EnsureLayout()
        {
            if (!m_layoutPending || m_applying || m_rows.IsDisposed) return;
            m_applying = true;
            try
            {
                m_layoutPending = false;
                m_view.EnsureData();
                ApplyColumns();
                ApplyRows();
            }
            finally
            {
                m_applying = false;
            }
            SyncCurrentCell();
            m_view.PlaceEditor();
            InvalidateAll();
        }

        private int HeaderRowHeight
        {
            get { return m_view.ColumnPanelRowHeight > 0 ? m_view.ColumnPanelRowHeight : Font.Height + 10; }
        }

        private int DataRowHeight
        {
            get { return m_view.RowHeight > 0 ? m_view.RowHeight : Font.Height + 8; }
        }

        private void ApplyColumns()
        {
            List<GridColumn> cols = m_view.GetDisplayColumns();
            m_bands = m_view.GetHeaderBands(cols);
            m_bandLevels = 0;
            foreach (HeaderBandCell b in m_bands) m_bandLevels = Math.Max(m_bandLevels, b.Level + b.RowSpan);
            int frozen = m_view.GetFrozenColumnCount(cols);
            bool same = cols.Count == m_rows.Columns.Count;
            for (int i = 0; same && i < cols.Count; i++) same = m_rows.Columns[i].Tag == cols[i];
            if (!same)
            {
                m_rows.Rows.Clear();
                m_rows.Columns.Clear();
                foreach (GridColumn c in cols)
                {
                    DataGridViewTextBoxColumn dc = new DataGridViewTextBoxColumn();
                    dc.Tag = c;
                    dc.SortMode = DataGridViewColumnSortMode.Programmatic;
                    dc.ReadOnly = true;
                    m_rows.Columns.Add(dc);
                }
            }
            m_columns = cols;
            bool fill = m_view.OptionsView.ColumnAutoWidth;
            m_rows.AutoSizeColumnsMode = fill ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            // Fill weights follow the widths (their sum must stay below 65535).
            long total = 0;
            foreach (GridColumn c in cols) total += c.Width;
            float scale = total > 60000 ? 60000f / total : 1f;
            for (int i = 0; i < cols.Count; i++)
            {
                DataGridViewColumn dc = m_rows.Columns[i];
                GridColumn c = cols[i];
                dc.HeaderText = c.DisplayCaption;
                dc.MinimumWidth = Math.Max(2, Math.Min(GridColumn.MinWidth, c.Width));
                if (fill) dc.FillWeight = Math.Max(1f, c.Width * scale);
                else dc.Width = Math.Max(dc.MinimumWidth, c.Width);
                dc.Frozen = i < frozen;
            }
            m_rows.RowHeadersVisible = m_view.OptionsView.ShowIndicator;
            m_rows.RowHeadersWidth = Math.Max(4, m_view.IndicatorWidth > 0 ? m_view.IndicatorWidth : 20);
            m_rows.ColumnHeadersHeight = Math.Max(4, HeaderRowHeight * (m_bandLevels + 1));
            m_rows.RowTemplate.Height = DataRowHeight;
            m_groupPanel.Visible = m_view.OptionsView.ShowGroupPanel;
            m_groupPanel.Height = Font.Height + 20;
            m_footer.Visible = m_view.OptionsView.ShowFooter;
            m_footer.Height = DataRowHeight + 6;
        }

        private void ApplyRows()
        {
            int n = m_columns.Count == 0 ? 0 : m_view.DisplayCount;
            if (m_rowHeight != DataRowHeight && m_rows.RowCount > 0)
            {
                m_rows.Rows.Clear();
            }
            m_rowHeight = DataRowHeight;
            if (m_rows.RowCount != n)
            {
                if (n == 0) m_rows.Rows.Clear();
                else m_rows.RowCount = n;
            }
        }

        public int GetColumnWidth(GridColumn column)
        {
            EnsureLayout();
            int i = m_columns.IndexOf(column);
            return i < 0 || i >= m_rows.Columns.Count ? column.Width : m_rows.Columns[i].Width;
        }

        /// <summary>
        /// Left edge of each shown column in the rows' client coordinates (frozen columns stay,
        /// the others move with the horizontal scrolling), and the right edge of the frozen part.
        /// </summary>
        internal int[] GetColumnLefts(out int frozenRight)
        {
            int n = m_rows.Columns.Count;
            int[] left = new int[n + 1];
            int x = m_rows.RowHeadersVisible ? m_rows.RowHeadersWidth : 0;
            frozenRight = x;
            int i = 0;
            for (; i < n && m_rows.Columns[i].Frozen; i++)
            {
                left[i] = x;
                x += m_rows.Columns[i].Width;
            }
            frozenRight = x;
            x -= m_rows.HorizontalScrollingOffset;
            for (; i < n; i++)
            {
                left[i] = x;
                x += m_rows.Columns[i].Width;
            }
            left[n] = x;
            return left;
        }

        #endregion

        #region focus and editor placement

        /// <summary>
        /// Puts the DataGridView's current cell on the view's focused cell (scrolling to it).
        /// </summary>
        public void SyncCurrentCell()
        {
            if (m_layoutPending || m_syncing || m_rows.IsDisposed) return;
            int row = m_view.GetDisplayIndex(m_view.FocusedRowHandle);
            int col = m_view.FocusedColumn == null ? -1 : m_columns.IndexOf(m_view.FocusedColumn);
            if (col < 0 && m_columns.Count > 0) col = 0;
            if (row < 0 || col < 0 || row >= m_rows.RowCount)
            {
                return;
            }
            DataGridViewCell cur = m_rows.CurrentCell;
            if (cur != null && cur.RowIndex == row && cur.ColumnIndex == col) return;
            m_syncing = true;
            try
            {
                m_rows.CurrentCell = m_rows.Rows[row].Cells[col];
            }
            catch (InvalidOperationException)
            {
            }
            finally
            {
                m_syncing = false;
            }
        }

        /// <summary>
        /// Bounds of a cell in the grid control's coordinates (empty when it is not shown).
        /// </summary>
        public Rectangle GetEditorBounds(int rowHandle, GridColumn column)
        {
            EnsureLayout();
            int row = m_view.GetDisplayIndex(rowHandle);
            int col = m_columns.IndexOf(column);
            if (row < 0 || col < 0 || row >= m_rows.RowCount) return Rectangle.Empty;
            if (m_rows.CurrentCell == null || m_rows.CurrentCell.RowIndex != row || m_rows.CurrentCell.ColumnIndex != col) SyncCurrentCell();
            Rectangle r = m_rows.GetCellDisplayRectangle(col, row, false);
            if (r.Width <= 4 || r.Height <= 4) return Rectangle.Empty;
            r.Offset(m_rows.Location);
            r.Width -= 1;
            r.Height -= 1;
            return r;
        }

        public void PlaceCaretAtEnd(Control editor)
        {
            TextBoxBase box = FindTextBox(editor);
            if (box != null)
            {
                box.SelectionStart = box.TextLength;
                box.SelectionLength = 0;
            }
        }

        private static TextBoxBase FindTextBox(Control c)
        {
            if (c is TextBoxBase) return (TextBoxBase)c;
            foreach (Control child in c.Controls)
            {
                TextBoxBase t = FindTextBox(child);
                if (t != null) return t;
            }
            return null;
        }

        public void RefocusEditor(Control editor)
        {
            if (m_rows.IsHandleCreated) m_rows.BeginInvoke((MethodInvoker)delegate { if (!editor.IsDisposed && editor.Visible) editor.Focus(); });
        }

        public void FocusGrid()
        {
            if (m_rows.CanFocus) m_rows.Focus();
        }

        public void MoveFocusColumn(int delta)
        {
            EnsureLayout();
            int i = m_columns.IndexOf(m_view.FocusedColumn) + delta;
            if (i >= m_columns.Count)
            {
                if (!MoveFocusRowCore(1)) return;
                i = 0;
            }
            else if (i < 0)
            {
                if (!MoveFocusRowCore(-1)) return;
                i = m_columns.Count - 1;
            }
            if (i >= 0 && i < m_columns.Count) m_view.FocusedColumn = m_columns[i];
        }

        public void MoveFocusRow(int delta)
        {
            MoveFocusRowCore(delta);
        }

        private bool MoveFocusRowCore(int delta)
        {
            EnsureLayout();
            int i = m_view.GetDisplayIndex(m_view.FocusedRowHandle) + delta;
            while (i >= 0 && i < m_view.DisplayCount && m_view.GetDisplayRow(i).Kind == DisplayRowKind.GroupFooter) i += delta;
            if (i < 0 || i >= m_view.DisplayCount) return false;
            return m_view.SetFocusedRow(m_view.GetDisplayRow(i).Handle, true);
        }

        public GridHitInfo CalcHitInfo(Point pt)
        {
            EnsureLayout();
            Point p = m_rows.PointToClient(m_grid.PointToScreen(pt));
            if (!m_rows.ClientRectangle.Contains(p)) return new GridHitInfo(GridControl.InvalidRowHandle, null);
            DataGridView.HitTestInfo ht = m_rows.HitTest(p.X, p.Y);
            GridColumn column = ht.ColumnIndex >= 0 && ht.ColumnIndex < m_columns.Count ? m_columns[ht.ColumnIndex] : null;
            int handle = GridControl.InvalidRowHandle;
            if (ht.RowIndex >= 0 && (ht.Type == DataGridViewHitTestType.Cell || ht.Type == DataGridViewHitTestType.RowHeader))
            {
                DisplayRow d = m_view.GetDisplayRow(ht.RowIndex);
                if (d.Kind != DisplayRowKind.GroupFooter && d.Kind != DisplayRowKind.None) handle = d.Handle;
            }
            if (ht.Type == DataGridViewHitTestType.RowHeader) column = null;
            return new GridHitInfo(handle, column);
        }

        #endregion

        #region invalidation

        public void InvalidateAll()
        {
            if (m_rows.IsDisposed) return;
            m_rows.Invalidate();
            m_footer.Invalidate();
            m_groupPanel.Invalidate();
        }

        public void InvalidateFooter()
        {
            if (!m_footer.IsDisposed) m_footer.Invalidate();
        }

        #endregion

        #region mouse and keys

        private void OnCurrentCellChanged()
        {
            if (m_syncing || m_applying) return;
            DataGridViewCell cell = m_rows.CurrentCell;
            if (cell == null) return;
            DisplayRow d = m_view.GetDisplayRow(cell.RowIndex);
            if (d.Kind == DisplayRowKind.None) return;
            GridColumn column = cell.ColumnIndex >= 0 && cell.ColumnIndex < m_columns.Count ? m_columns[cell.ColumnIndex] : null;
            bool moved = m_view.SetFocusedRow(d.Handle, true);
            if (moved && column != m_view.FocusedColumn)
            {
                m_view.FocusedColumn = column;
                moved = m_view.FocusedColumn == column;
            }
            if (!moved)
            {
                // The row could not be left (a refused value): the current cell goes back.
                m_rows.BeginInvoke((MethodInvoker)SyncCurrentCell);
                return;
            }
            if (Control.MouseButtons == MouseButtons.None && m_view.OptionsSelection.MultiSelect && d.Kind != DisplayRowKind.GroupFooter)
            {
                if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift) m_view.SelectByUser(d.Handle, Keys.Shift);
                else if ((Control.ModifierKeys & Keys.Control) != Keys.Control) m_view.SelectByUser(d.Handle, Keys.None);
            }
            m_rows.Invalidate();
        }

        private void OnCellMouseDown(DataGridViewCellMouseEventArgs e, Action callBase)
        {
            if (e.RowIndex < 0)
            {
                callBase();
                return;
            }
            DisplayRow d = m_view.GetDisplayRow(e.RowIndex);
            GridColumn column = e.ColumnIndex >= 0 && e.ColumnIndex < m_columns.Count ? m_columns[e.ColumnIndex] : null;
            int before = m_view.FocusedRowHandle;
            if (m_view.IsEditing && !m_view.CloseEditor()) return;
            callBase();
            if (e.Button != MouseButtons.Left) return;
            // Without a focused row (an empty grid) the clicked cell may already be the current one.
            if (m_view.FocusedRowHandle == GridView.NoRowHandle) OnCurrentCellChanged();
            if (d.Kind == DisplayRowKind.Group)
            {
                // A click on the plus/minus box opens or closes the group.
                int glyphX = (m_rows.RowHeadersVisible ? m_rows.RowHeadersWidth : 0) + d.Group.Level * 16;
                Point p = m_rows.PointToClient(Control.MousePosition);
                if (p.X >= glyphX && p.X < glyphX + 18) m_view.SetGroupExpanded(d.Group, !d.Group.Expanded);
                return;
            }
            if (m_view.FocusedRowHandle != d.Handle && !(d.Kind == DisplayRowKind.NewItem && m_view.FocusedRowHandle == GridControl.NewItemRowHandle)) return;
            Keys mods = Control.ModifierKeys;
            if (d.Kind != DisplayRowKind.GroupFooter) m_view.SelectByUser(m_view.FocusedRowHandle, mods);
            if (column == null || (mods & (Keys.Control | Keys.Shift)) != Keys.None || d.Kind == DisplayRowKind.GroupFooter) return;
            if (m_view.IsCheckColumn(column))
            {
                m_view.ToggleCheck(m_view.FocusedRowHandle, column);
                return;
            }
            RepositoryItemButtonEdit buttons = m_view.GetColumnItem(column) as RepositoryItemButtonEdit;
            bool buttonOnly = buttons != null && buttons.TextEditStyle == TextEditStyles.HideTextEditor;
            if ((before == m_view.FocusedRowHandle || buttonOnly) && m_view.CanEditCell(m_view.FocusedRowHandle, column))
            {
                m_rows.BeginInvoke((MethodInvoker)delegate
                {
                    m_view.ShowEditor('\0');
                    // A button-only cell is a button: the click goes on to it.
                    if (buttonOnly && m_view.ActiveEditor is ButtonEdit) ClickFirstButton((ButtonEdit)m_view.ActiveEditor);
                });
            }
        }

        private static void ClickFirstButton(ButtonEdit edit)
        {
            RepositoryItemButtonEdit item = edit.Properties as RepositoryItemButtonEdit;
            if (item == null) return;
            foreach (EditorButton b in item.Buttons)
            {
                if (b.Visible && b.Enabled)
                {
                    edit.PerformClick(b);
                    return;
                }
            }
        }

        private void OnCellMouseDoubleClick(DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0) return;
            DisplayRow d = m_view.GetDisplayRow(e.RowIndex);
            if (d.Kind == DisplayRowKind.Group) m_view.SetGroupExpanded(d.Group, !d.Group.Expanded);
        }

        private Point m_headerDown;
        private GridColumn m_headerDownColumn;
        private bool m_headerResize;

        private void OnHeaderMouseDown(MouseEventArgs e)
        {
            m_headerDownColumn = null;
            DataGridView.HitTestInfo ht = m_rows.HitTest(e.X, e.Y);
            if (ht.Type != DataGridViewHitTestType.ColumnHeader || ht.ColumnIndex < 0 || ht.ColumnIndex >= m_columns.Count) return;
            m_headerDown = e.Location;
            m_headerDownColumn = m_columns[ht.ColumnIndex];
            Rectangle r = m_rows.GetCellDisplayRectangle(ht.ColumnIndex, -1, false);
            m_headerResize = e.X >= r.Right - 5 || e.X <= r.Left + 3 || m_rows.Cursor == Cursors.SizeWE;
        }

        private void OnHeaderMouseMove(MouseEventArgs e)
        {
            if (m_headerDownColumn == null || m_headerResize || e.Button != MouseButtons.Left) return;
            if (Math.Abs(e.X - m_headerDown.X) + Math.Abs(e.Y - m_headerDown.Y) < 8) return;
            if (!m_view.OptionsView.ShowGroupPanel || !CanGroup(m_headerDownColumn)) return;
            GridColumn column = m_headerDownColumn;
            m_headerDownColumn = null;
            m_rows.DoDragDrop(column, DragDropEffects.Move);
        }

        private void OnHeaderMouseUp(MouseEventArgs e)
        {
            GridColumn column = m_headerDownColumn;
            m_headerDownColumn = null;
            if (column == null || m_headerResize || e.Button != MouseButtons.Left) return;
            if (Math.Abs(e.X - m_headerDown.X) + Math.Abs(e.Y - m_headerDown.Y) > 4) return;
            if (!m_view.OptionsCustomization.AllowSort) return;
            // A click sorts by the column (again: the other way); Ctrl+click stops sorting by it.
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control) m_view.SortBy(column, ColumnSortOrder.None);
            else m_view.SortBy(column, column.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending);
        }

        private bool CanGroup(GridColumn column)
        {
            if (column.OptionsColumn.AllowGroup == DefaultBoolean.False) return false;
            return m_view.OptionsCustomization.AllowGroup || column.OptionsColumn.AllowGroup == DefaultBoolean.True;
        }

        /// <summary>
        /// Keys of the rows: F2/Enter open the editor, Space turns a check cell over, Left/Right
        /// close/open a group row, Ctrl+A selects all, Ctrl+Delete deletes the focused row.
        /// </summary>
        private bool OnRowsKey(Keys keyData)
        {
            Keys key = keyData & Keys.KeyCode;
            int handle = m_view.FocusedRowHandle;
            GridColumn column = m_view.FocusedColumn;
            GroupRow group = m_view.FindGroup(handle);
            switch (key)
            {
                case Keys.F2:
                case Keys.Enter:
                    if (m_view.CanEditCell(handle, column) && !m_view.IsCheckColumn(column)) m_view.ShowEditor('\0');
                    else if (key == Keys.Enter) PressAcceptButton(m_rows);
                    return true;
                case Keys.Space:
                    if (m_view.IsCheckColumn(column))
                    {
                        m_view.ToggleCheck(handle, column);
                        return true;
                    }
                    break;
                case Keys.Left:
                case Keys.Right:
                case Keys.Add:
                case Keys.Subtract:
                    if (group != null)
                    {
                        m_view.SetGroupExpanded(group, key == Keys.Right || key == Keys.Add);
                        return true;
                    }
                    break;
                case Keys.A:
                    if ((keyData & Keys.Control) == Keys.Control)
                    {
                        m_view.SelectAll();
                        return true;
                    }
                    break;
                case Keys.Delete:
                    if ((keyData & Keys.Control) == Keys.Control && m_view.OptionsBehavior.Editable
                        && m_view.OptionsBehavior.AllowDeleteRows != DefaultBoolean.False && (handle >= 0 || handle == GridControl.NewItemRowHandle))
                    {
                        if (MessageBox.Show(m_grid.FindForm(), "删除当前记录?", string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            m_view.DeleteRow(handle);
                        }
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Enter in a cell that cannot be edited goes to the form's accept button.
        /// </summary>
        internal static void PressAcceptButton(Control c)
        {
            Form f = c.FindForm();
            if (f != null && f.AcceptButton != null) f.AcceptButton.PerformClick();
        }

        private bool OnRowsChar(char c)
        {
            if (char.IsControl(c)) return false;
            GridColumn column = m_view.FocusedColumn;
            if (!m_view.CanEditCell(m_view.FocusedRowHandle, column) || m_view.IsCheckColumn(column)) return false;
            RepositoryItemButtonEdit buttons = m_view.GetColumnItem(column) as RepositoryItemButtonEdit;
            if (buttons != null && buttons.TextEditStyle != TextEditStyles.Standard) return false;
            m_view.ShowEditor(c);
            return true;
        }

        #endregion

        #region drawing

        private Color RowBackColor(int displayIndex)
        {
            Color c = m_view.Appearance.Row.GetBackColor(SystemColors.Window);
            if (m_view.OptionsView.EnableAppearanceEvenRow && displayIndex % 2 == 1) c = m_view.Appearance.EvenRow.GetBackColor(EvenRowColor);
            return c;
        }

        private void PaintCell(DataGridViewCellPaintingEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle r = e.CellBounds;
            if (e.RowIndex < 0)
            {
                PaintHeader(g, r, e.ColumnIndex);
                e.Handled = true;
                return;
            }
            DisplayRow d = m_view.GetDisplayRow(e.RowIndex);
            if (e.ColumnIndex < 0)
            {
                PaintIndicator(g, r, d);
                e.Handled = true;
                return;
            }
            GridColumn column = m_columns[e.ColumnIndex];
            if (d.Kind == DisplayRowKind.GroupFooter)
            {
                Color back = m_view.Appearance.GroupFooter.GetBackColor(FooterColor);
                using (SolidBrush b = new SolidBrush(back)) g.FillRectangle(b, r);
                DrawGridLines(g, r);
                DrawText(g, m_view.GetGroupFooterText(d.Group, column), r, m_view.Appearance.GroupFooter.GetFont(Font), m_view.Appearance.GroupFooter.GetForeColor(SystemColors.ControlText), column.AppearanceCell.GetHAlignment(GridView.DefaultAlignment(column)));
                e.Handled = true;
                return;
            }
            int handle = d.Handle;
            bool focusedRow = handle == m_view.FocusedRowHandle;
            bool focusedCell = focusedRow && column == m_view.FocusedColumn;
            bool selected = m_view.IsRowSelected(handle) && (m_view.OptionsSelection.EnableAppearanceFocusedRow || m_view.OptionsSelection.MultiSelect || focusedCell);
            Color backColor = column.AppearanceCell.GetBackColor(RowBackColor(e.RowIndex));
            Color foreColor = column.AppearanceCell.GetForeColor(m_view.Appearance.Row.GetForeColor(SystemColors.WindowText));
            Font font = column.AppearanceCell.GetFont(m_view.Appearance.Row.GetFont(Font));
            AppearanceObject style = m_view.GetCellStyle(handle, column);
            if (style != null)
            {
                backColor = style.GetBackColor(backColor);
                foreColor = style.GetForeColor(foreColor);
                font = style.GetFont(font);
            }
            bool editableFocus = focusedCell && m_view.OptionsBehavior.Editable && !m_view.OptionsSelection.InvertSelection;
            if (selected && !editableFocus)
            {
                bool active = m_rows.ContainsFocus || m_grid.ContainsFocus;
                backColor = m_view.Appearance.FocusedRow.GetBackColor(active ? SystemColors.Highlight : Color.FromArgb(200, 210, 228));
                foreColor = m_view.Appearance.FocusedRow.GetForeColor(active ? SystemColors.HighlightText : SystemColors.WindowText);
            }
            else if (editableFocus)
            {
                backColor = FocusedCellColor;
            }
            using (SolidBrush b = new SolidBrush(backColor)) g.FillRectangle(b, r);
            DrawGridLines(g, r);
            object value = m_view.GetRowCellValue(handle, column);
            RepositoryItem item = m_view.GetColumnItem(column);
            if (item is RepositoryItemCheckEdit)
            {
                bool on = value is bool && (bool)value;
                Rectangle box = new Rectangle(r.X + (r.Width - 13) / 2, r.Y + (r.Height - 13) / 2, 13, 13);
                if (d.Kind != DisplayRowKind.NewItem || value != null)
                {
                    ControlPaint.DrawCheckBox(g, box, (on ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat | (m_view.CanEditCell(handle, column) ? 0 : ButtonState.Inactive));
                }
            }
            else if (item is RepositoryItemButtonEdit && ((RepositoryItemButtonEdit)item).TextEditStyle == TextEditStyles.HideTextEditor)
            {
                DrawButtons(g, r, (RepositoryItemButtonEdit)item, font);
            }
            else
            {
                HorzAlignment align = column.AppearanceCell.GetHAlignment(GridView.DefaultAlignment(column));
                DrawText(g, m_view.GetRowCellDisplayText(handle, column), r, font, foreColor, align);
            }
            if (focusedCell && m_rows.Focused)
            {
                Rectangle fr = r;
                fr.Width -= 2;
                fr.Height -= 2;
                ControlPaint.DrawFocusRectangle(g, fr, foreColor, backColor);
            }
            e.Handled = true;
        }

        private void DrawButtons(Graphics g, Rectangle r, RepositoryItemButtonEdit item, Font font)
        {
            List<EditorButton> shown = new List<EditorButton>();
            foreach (EditorButton b in item.Buttons) if (b.Visible) shown.Add(b);
            if (shown.Count == 0) return;
            int w = (r.Width - 2) / shown.Count;
            int x = r.X + 1;
            foreach (EditorButton b in shown)
            {
                Rectangle br = new Rectangle(x, r.Y + 1, w - 1, r.Height - 3);
                ControlPaint.DrawButton(g, br, b.Enabled ? ButtonState.Normal : ButtonState.Inactive);
                TextRenderer.DrawText(g, b.GetDisplayText(), font, br, b.Enabled ? SystemColors.ControlText : SystemColors.GrayText,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
                x += w;
            }
        }

        private static void DrawGridLines(Graphics g, Rectangle r)
        {
            using (Pen p = new Pen(LineColor))
            {
                g.DrawLine(p, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
                g.DrawLine(p, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
            }
        }

        internal static void DrawText(Graphics g, string text, Rectangle r, Font font, Color color, HorzAlignment align)
        {
            if (string.IsNullOrEmpty(text)) return;
            TextFormatFlags f = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine;
            if (align == HorzAlignment.Center) f |= TextFormatFlags.HorizontalCenter;
            else if (align == HorzAlignment.Far) f |= TextFormatFlags.Right;
            Rectangle tr = new Rectangle(r.X + 3, r.Y, Math.Max(0, r.Width - 7), r.Height - 1);
            TextRenderer.DrawText(g, text, font, tr, color, f);
        }

        private void PaintHeaderBackground(Graphics g, Rectangle r)
        {
            if (r.Width <= 0 || r.Height <= 0) return;
            Color set = m_view.Appearance.HeaderPanel.GetBackColor(Color.Empty);
            if (!set.IsEmpty)
            {
                m_view.Appearance.HeaderPanel.FillBackground(g, r, set);
            }
            else
            {
                using (LinearGradientBrush b = new LinearGradientBrush(r, HeaderColor, HeaderColor2, LinearGradientMode.Vertical)) g.FillRectangle(b, r);
            }
            using (Pen p = new Pen(Color.FromArgb(170, 180, 200)))
            {
                g.DrawLine(p, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
                g.DrawLine(p, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
            }
        }

        private void PaintHeader(Graphics g, Rectangle r, int columnIndex)
        {
            PaintHeaderBackground(g, r);
            if (columnIndex < 0) return;
            GridColumn column = m_columns[columnIndex];
            Rectangle tr = new Rectangle(r.X, r.Bottom - HeaderRowHeight, r.Width, HeaderRowHeight);
            if (m_bandLevels > 0) PaintHeaderBackground(g, tr);
            AppearanceObject a = column.AppearanceHeader;
            Font font = a.GetFont(m_view.Appearance.HeaderPanel.GetFont(Font));
            Color fore = a.GetForeColor(m_view.Appearance.HeaderPanel.GetForeColor(SystemColors.ControlText));
            ColumnSortOrder order = m_view.GroupColumns.Contains(column) ? ColumnSortOrder.None : column.SortOrder;
            Rectangle textRect = tr;
            if (order != ColumnSortOrder.None) textRect.Width -= 12;
            DrawText(g, column.DisplayCaption, textRect, font, fore, a.GetHAlignment(HorzAlignment.Near));
            if (order != ColumnSortOrder.None)
            {
                int cx = tr.Right - 10, cy = tr.Top + tr.Height / 2;
                Point[] tri = order == ColumnSortOrder.Ascending
                    ? new[] { new Point(cx - 4, cy + 2), new Point(cx + 4, cy + 2), new Point(cx, cy - 3) }
                    : new[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 3) };
                g.FillPolygon(Brushes.DimGray, tri);
            }
        }

        /// <summary>
        /// Band cells over the column headers (banded views), drawn after the headers.
        /// </summary>
        private void PaintBands(Graphics g)
        {
            if (m_bands.Count == 0 || m_rows.Columns.Count == 0) return;
            int frozenRight;
            int[] left = GetColumnLefts(out frozenRight);
            int h = HeaderRowHeight;
            Region old = g.Clip;
            foreach (HeaderBandCell b in m_bands)
            {
                if (b.First < 0 || b.Last >= m_rows.Columns.Count || b.First > b.Last) continue;
                Rectangle r = new Rectangle(left[b.First], b.Level * h, left[b.Last + 1] - left[b.First], b.RowSpan * h);
                if (b.Last >= 0 && !m_rows.Columns[b.First].Frozen)
                {
                    g.SetClip(new Rectangle(frozenRight, 0, m_rows.Width - frozenRight, m_rows.ColumnHeadersHeight));
                }
                else
                {
                    g.SetClip(new Rectangle(0, 0, m_rows.Width, m_rows.ColumnHeadersHeight));
                }
                PaintHeaderBackground(g, r);
                AppearanceObject a = b.Appearance;
                DrawText(g, b.Caption, r, a.GetFont(Font), a.GetForeColor(SystemColors.ControlText), a.GetHAlignment(HorzAlignment.Center));
            }
            g.Clip = old;
        }

        private void PaintIndicator(Graphics g, Rectangle r, DisplayRow d)
        {
            using (SolidBrush b = new SolidBrush(HeaderColor)) g.FillRectangle(b, r);
            using (Pen p = new Pen(Color.FromArgb(170, 180, 200)))
            {
                g.DrawLine(p, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
                g.DrawLine(p, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
            }
            if (d.Kind == DisplayRowKind.GroupFooter || d.Kind == DisplayRowKind.None) return;
            int handle = d.Handle;
            string text = m_view.GetIndicatorText(handle);
            bool focused = handle == m_view.FocusedRowHandle;
            int glyph = 0;
            if (focused || d.Kind == DisplayRowKind.NewItem)
            {
                int cx = r.Left + 7, cy = r.Top + r.Height / 2;
                if (d.Kind == DisplayRowKind.NewItem && !focused)
                {
                    TextRenderer.DrawText(g, "*", Font, new Rectangle(r.Left + 1, r.Top, 12, r.Height), SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
                }
                else if (m_view.IsEditing || (focused && m_view.IsFocusedRowModifiedOrNew && d.Kind != DisplayRowKind.Group))
                {
                    // A row being edited: a pencil-like mark.
                    g.FillRectangle(Brushes.DimGray, cx - 3, cy - 4, 3, 8);
                    g.FillPolygon(Brushes.DimGray, new[] { new Point(cx - 3, cy + 4), new Point(cx, cy + 4), new Point(cx - 2, cy + 7) });
                }
                else
                {
                    g.FillPolygon(Brushes.Black, new[] { new Point(cx - 3, cy - 5), new Point(cx + 2, cy), new Point(cx - 3, cy + 5) });
                }
                glyph = 10;
            }
            if (text.Length > 0)
            {
                TextRenderer.DrawText(g, text, Font, new Rectangle(r.Left + glyph, r.Top, r.Width - glyph - 2, r.Height), SystemColors.ControlText,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
            }
        }

        /// <summary>
        /// A group row: plus/minus box, "caption: value (count)" across the row.
        /// </summary>
        private bool PaintGroupRow(DataGridViewRowPrePaintEventArgs e)
        {
            DisplayRow d = m_view.GetDisplayRow(e.RowIndex);
            if (d.Kind != DisplayRowKind.Group) return false;
            Graphics g = e.Graphics;
            Rectangle row = e.RowBounds;
            int x0 = m_rows.RowHeadersVisible ? m_rows.RowHeadersWidth : 0;
            if (m_rows.RowHeadersVisible) PaintIndicator(g, new Rectangle(row.Left, row.Top, x0, row.Height), d);
            Rectangle r = new Rectangle(row.Left + x0, row.Top, Math.Max(m_rows.ClientSize.Width, row.Right) - row.Left - x0, row.Height);
            bool focused = d.Handle == m_view.FocusedRowHandle;
            bool active = m_rows.ContainsFocus;
            Color back = focused ? (active ? SystemColors.Highlight : Color.FromArgb(200, 210, 228)) : m_view.Appearance.GroupRow.GetBackColor(GroupRowColor);
            Color fore = focused && active ? SystemColors.HighlightText : m_view.Appearance.GroupRow.GetForeColor(SystemColors.ControlText);
            using (SolidBrush b = new SolidBrush(back)) g.FillRectangle(b, r);
            using (Pen p = new Pen(LineColor)) g.DrawLine(p, r.Left, r.Bottom - 1, r.Right, r.Bottom - 1);
            int gx = r.Left + d.Group.Level * 16 + 4;
            Rectangle box = new Rectangle(gx, r.Top + (r.Height - 9) / 2, 9, 9);
            g.FillRectangle(Brushes.White, box);
            g.DrawRectangle(Pens.Gray, box);
            g.DrawLine(Pens.Black, box.Left + 2, box.Top + 4, box.Right - 2, box.Top + 4);
            if (!d.Group.Expanded) g.DrawLine(Pens.Black, box.Left + 4, box.Top + 2, box.Left + 4, box.Bottom - 2);
            Font font = m_view.Appearance.GroupRow.GetFont(new Font(Font, FontStyle.Bold));
            Rectangle tr = new Rectangle(gx + 14, r.Top, r.Right - gx - 14, r.Height);
            TextRenderer.DrawText(g, m_view.GetGroupRowText(d.Group), font, tr, fore, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
            return true;
        }

        private void PaintFooter(Graphics g, Rectangle client)
        {
            Color back = m_view.Appearance.FooterPanel.GetBackColor(FooterColor);
            using (SolidBrush b = new SolidBrush(back)) g.FillRectangle(b, client);
            using (Pen p = new Pen(Color.FromArgb(170, 180, 200))) g.DrawLine(p, 0, 0, client.Width, 0);
            if (m_rows.Columns.Count == 0) return;
            int frozenRight;
            int[] left = GetColumnLefts(out frozenRight);
            Font font = m_view.Appearance.FooterPanel.GetFont(Font);
            Color fore = m_view.Appearance.FooterPanel.GetForeColor(SystemColors.ControlText);
            for (int i = 0; i < m_columns.Count && i < m_rows.Columns.Count; i++)
            {
                GridColumn c = m_columns[i];
                if (c.SummaryItem.SummaryType == SummaryItemType.None) continue;
                Rectangle r = new Rectangle(left[i] + 1, 3, left[i + 1] - left[i] - 2, client.Height - 6);
                if (!m_rows.Columns[i].Frozen && r.Left < frozenRight)
                {
                    int cut = frozenRight - r.Left;
                    r.X += cut;
                    r.Width -= cut;
                }
                if (r.Width <= 2) continue;
                ControlPaint.DrawBorder(g, r, Color.FromArgb(190, 198, 214), ButtonBorderStyle.Solid);
                DrawText(g, m_view.GetSummaryText(c.SummaryItem, c, null), r, font, fore, c.AppearanceCell.GetHAlignment(GridView.DefaultAlignment(c)));
            }
        }

        private void PaintGroupPanel(Graphics g, Rectangle client)
        {
            Color back = m_view.Appearance.GroupPanel.GetBackColor(Color.FromArgb(225, 230, 240));
            using (SolidBrush b = new SolidBrush(back)) g.FillRectangle(b, client);
            List<GridColumn> groups = m_view.GroupColumns;
            Font font = m_view.Appearance.GroupPanel.GetFont(Font);
            if (groups.Count == 0)
            {
                string text = m_view.GroupPanelText.Length > 0 ? m_view.GroupPanelText : "拖动列标题到这里，按该列分组";
                TextRenderer.DrawText(g, text, font, new Rectangle(8, 0, client.Width - 8, client.Height), m_view.Appearance.GroupPanel.GetForeColor(SystemColors.GrayText),
                    TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
                return;
            }
            foreach (KeyValuePair<GridColumn, Rectangle> box in GroupBoxes(g))
            {
                Rectangle r = box.Value;
                using (LinearGradientBrush b = new LinearGradientBrush(r, HeaderColor, HeaderColor2, LinearGradientMode.Vertical)) g.FillRectangle(b, r);
                g.DrawRectangle(Pens.Gray, r);
                TextRenderer.DrawText(g, box.Key.DisplayCaption, font, r, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
            }
        }

        private List<KeyValuePair<GridColumn, Rectangle>> GroupBoxes(Graphics g)
        {
            List<KeyValuePair<GridColumn, Rectangle>> result = new List<KeyValuePair<GridColumn, Rectangle>>();
            int x = 8, y = 4;
            foreach (GridColumn c in m_view.GroupColumns)
            {
                int w = TextRenderer.MeasureText(g, c.DisplayCaption, Font).Width + 16;
                result.Add(new KeyValuePair<GridColumn, Rectangle>(c, new Rectangle(x, y, w, m_groupPanel.Height - 12)));
                x += w + 10;
                y += 3;
            }
            return result;
        }

        #endregion

        #region parts

        /// <summary>
        /// The rows: a DataGridView in virtual mode drawn entirely by the panel.
        /// </summary>
        private class RowsGrid : DataGridView
        {
            private readonly GridViewPanel m_owner;

            public RowsGrid(GridViewPanel owner)
            {
                m_owner = owner;
                DoubleBuffered = true;
                VirtualMode = true;
                ReadOnly = true;
                AllowUserToAddRows = false;
                AllowUserToDeleteRows = false;
                AllowUserToResizeRows = false;
                AllowUserToOrderColumns = false;
                MultiSelect = false;
                SelectionMode = DataGridViewSelectionMode.CellSelect;
                EditMode = DataGridViewEditMode.EditProgrammatically;
                ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
                RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
                BorderStyle = BorderStyle.None;
                BackgroundColor = SystemColors.Window;
                GridColor = LineColor;
                EnableHeadersVisualStyles = false;
                StandardTab = false;
                ShowCellToolTips = false;
                Dock = DockStyle.Fill;
                Font = owner.m_grid.Font;
            }

            protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
            {
                base.OnCellPainting(e);
                if (!e.Handled) m_owner.PaintCell(e);
            }

            protected override void OnRowPrePaint(DataGridViewRowPrePaintEventArgs e)
            {
                base.OnRowPrePaint(e);
                if (m_owner.PaintGroupRow(e)) e.Handled = true;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                m_owner.EnsureLayout();
                base.OnPaint(e);
                m_owner.PaintBands(e.Graphics);
                if (RowCount == 0 && Columns.Count > 0)
                {
                    Rectangle r = new Rectangle(0, ColumnHeadersHeight, ClientSize.Width, ClientSize.Height - ColumnHeadersHeight);
                    using (SolidBrush b = new SolidBrush(m_owner.m_view.Appearance.Empty.GetBackColor(SystemColors.Window))) e.Graphics.FillRectangle(b, r);
                }
            }

            protected override void OnCurrentCellChanged(EventArgs e)
            {
                base.OnCurrentCellChanged(e);
                m_owner.OnCurrentCellChanged();
            }

            protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
            {
                m_owner.OnCellMouseDown(e, () => base.OnCellMouseDown(e));
            }

            protected override void OnCellMouseDoubleClick(DataGridViewCellMouseEventArgs e)
            {
                base.OnCellMouseDoubleClick(e);
                m_owner.OnCellMouseDoubleClick(e);
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                m_owner.OnHeaderMouseDown(e);
                base.OnMouseDown(e);
            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);
                m_owner.OnHeaderMouseMove(e);
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);
                m_owner.OnHeaderMouseUp(e);
            }

            protected override void OnScroll(ScrollEventArgs e)
            {
                base.OnScroll(e);
                m_owner.m_view.PlaceEditor();
                m_owner.m_footer.Invalidate();
                Invalidate();
            }

            protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
            {
                base.OnColumnWidthChanged(e);
                if (!m_owner.m_applying && !m_owner.m_view.OptionsView.ColumnAutoWidth && e.Column.Tag is GridColumn)
                {
                    ((GridColumn)e.Column.Tag).SetWidthQuietly(e.Column.Width);
                }
                m_owner.m_view.PlaceEditor();
                m_owner.m_footer.Invalidate();
                Invalidate();
            }

            protected override void OnSizeChanged(EventArgs e)
            {
                base.OnSizeChanged(e);
                if (IsHandleCreated) BeginInvoke((MethodInvoker)m_owner.m_view.PlaceEditor);
                m_owner.m_footer.Invalidate();
            }

            protected override void OnEnter(EventArgs e)
            {
                base.OnEnter(e);
                Invalidate();
            }

            protected override void OnLeave(EventArgs e)
            {
                base.OnLeave(e);
                Invalidate();
            }

            protected override bool ProcessDialogKey(Keys keyData)
            {
                Keys key = keyData & Keys.KeyCode;
                if ((key == Keys.Enter || key == Keys.F2) && m_owner.OnRowsKey(keyData)) return true;
                return base.ProcessDialogKey(keyData);
            }

            protected override void OnKeyDown(KeyEventArgs e)
            {
                if (m_owner.OnRowsKey(e.KeyData))
                {
                    e.Handled = true;
                    return;
                }
                base.OnKeyDown(e);
            }

            protected override void OnKeyPress(KeyPressEventArgs e)
            {
                base.OnKeyPress(e);
                if (!e.Handled && m_owner.OnRowsChar(e.KeyChar)) e.Handled = true;
            }
        }

        private class BufferedPanel : Panel
        {
            protected readonly GridViewPanel m_owner;

            public BufferedPanel(GridViewPanel owner)
            {
                m_owner = owner;
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            }
        }

        private class FooterPanel : BufferedPanel
        {
            public FooterPanel(GridViewPanel owner)
                : base(owner)
            {
                Dock = DockStyle.Bottom;
                Visible = false;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                m_owner.PaintFooter(e.Graphics, ClientRectangle);
            }
        }

        /// <summary>
        /// The group panel: a column header dropped here groups the rows by it; clicking a
        /// grouping column's box stops grouping by it.
        /// </summary>
        private class GroupPanel : BufferedPanel
        {
            public GroupPanel(GridViewPanel owner)
                : base(owner)
            {
                Dock = DockStyle.Top;
                AllowDrop = true;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                m_owner.PaintGroupPanel(e.Graphics, ClientRectangle);
            }

            protected override void OnDragEnter(DragEventArgs e)
            {
                base.OnDragEnter(e);
                e.Effect = e.Data.GetDataPresent(typeof(GridColumn)) ? DragDropEffects.Move : DragDropEffects.None;
            }

            protected override void OnDragDrop(DragEventArgs e)
            {
                base.OnDragDrop(e);
                GridColumn column = e.Data.GetData(typeof(GridColumn)) as GridColumn;
                if (column != null && column.View == m_owner.m_view) m_owner.m_view.GroupBy(column, true);
            }

            protected override void OnMouseClick(MouseEventArgs e)
            {
                base.OnMouseClick(e);
                using (Graphics g = CreateGraphics())
                {
                    foreach (KeyValuePair<GridColumn, Rectangle> box in m_owner.GroupBoxes(g))
                    {
                        if (box.Value.Contains(e.Location))
                        {
                            m_owner.m_view.GroupBy(box.Key, false);
                            return;
                        }
                    }
                }
            }
        }

        #endregion
    }
}
