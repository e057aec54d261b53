// Stand-in (written from the project's callers) for the DevExpress tree list: the drawing part. A
// DataGridView in virtual mode holds one row per node shown; the first column draws the node's
// indent, expand button, check box and image before its text. Clicks and keys expand and collapse
// nodes, move the focus, turn checks over and open the in-place editors.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    internal class TreeListRows : DataGridView
    {
        private const int Indent = 16;
        private static readonly Color LineColor = Color.FromArgb(208, 215, 229);
        private static readonly Color HeaderColor = Color.FromArgb(235, 238, 245);
        private static readonly Color HeaderColor2 = Color.FromArgb(214, 220, 232);

        private readonly TreeList m_tree;
        private List<TreeListNode> m_nodes = new List<TreeListNode>();
        private List<TreeListColumn> m_columns = new List<TreeListColumn>();
        private bool m_layoutPending = true;
        private bool m_layoutPosted;
        private bool m_applying;
        private bool m_syncing;

        public TreeListRows(TreeList tree)
        {
            m_tree = tree;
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
            EnableHeadersVisualStyles = false;
            StandardTab = true;
            ShowCellToolTips = false;
            Dock = DockStyle.Fill;
            HandleCreated += delegate { RequestLayout(); };
        }

        #region layout

        public void RequestLayout()
        {
            m_layoutPending = true;
            if (IsHandleCreated && !m_layoutPosted)
            {
                m_layoutPosted = true;
                BeginInvoke((MethodInvoker)delegate
                {
                    m_layoutPosted = false;
                    EnsureLayout();
                });
            }
            Invalidate();
        }

        public void EnsureLayout()
        {
            if (!m_layoutPending || m_applying || IsDisposed || m_tree.IsLoading) return;
            m_applying = true;
            try
            {
                m_layoutPending = false;
                List<TreeListColumn> cols = m_tree.VisibleColumns;
                bool same = cols.Count == Columns.Count;
                for (int i = 0; same && i < cols.Count; i++) same = Columns[i].Tag == cols[i];
                if (!same)
                {
                    Rows.Clear();
                    Columns.Clear();
                    foreach (TreeListColumn c in cols)
                    {
                        DataGridViewTextBoxColumn dc = new DataGridViewTextBoxColumn();
                        dc.Tag = c;
                        dc.SortMode = DataGridViewColumnSortMode.NotSortable;
                        dc.ReadOnly = true;
                        Columns.Add(dc);
                    }
                }
                m_columns = cols;
                bool fill = m_tree.OptionsView.AutoWidth;
                AutoSizeColumnsMode = fill ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
                for (int i = 0; i < cols.Count; i++)
                {
                    Columns[i].HeaderText = cols[i].DisplayCaption;
                    Columns[i].MinimumWidth = Math.Max(2, Math.Min(cols[i].MinWidth, cols[i].Width));
                    if (fill) Columns[i].FillWeight = Math.Max(1, cols[i].Width);
                    else Columns[i].Width = cols[i].Width;
                }
                ColumnHeadersVisible = m_tree.OptionsView.ShowColumns;
                ColumnHeadersHeight = Font.Height + 10;
                RowHeadersVisible = m_tree.OptionsView.ShowIndicator;
                RowHeadersWidth = 14;
                int rowHeight = Math.Max(Font.Height + 6, ImageSize.Height + 2);
                if (RowTemplate.Height != rowHeight)
                {
                    Rows.Clear();
                    RowTemplate.Height = rowHeight;
                }
                m_nodes = m_tree.GetVisibleNodes();
                int n = cols.Count == 0 ? 0 : m_nodes.Count;
                if (RowCount != n)
                {
                    if (n == 0) Rows.Clear();
                    else RowCount = n;
                }
            }
            finally
            {
                m_applying = false;
            }
            SyncCurrentRow();
            m_tree.PlaceEditor();
            Invalidate();
        }

        private ImageList Images
        {
            get { return m_tree.SelectImageList as ImageList; }
        }

        private Size ImageSize
        {
            get { return Images == null ? Size.Empty : Images.ImageSize; }
        }

        /// <summary>
        /// Width taken before a node's text in the first column (indent, button, check, image).
        /// </summary>
        public int TreeIndent(TreeListNode node)
        {
            int x = (node.Level + (m_tree.OptionsView.ShowRoot ? 1 : 0)) * Indent;
            if (m_tree.OptionsView.ShowCheckBoxes) x += Indent;
            if (Images != null) x += ImageSize.Width + 3;
            return x + 2;
        }

        #endregion

        #region focus and hit testing

        public void SyncCurrentRow()
        {
            if (m_layoutPending || m_syncing || IsDisposed) return;
            int row = m_tree.FocusedNode == null ? -1 : m_nodes.IndexOf(m_tree.FocusedNode);
            if (row < 0 || row >= RowCount || Columns.Count == 0) return;
            int col = CurrentCell == null ? 0 : CurrentCell.ColumnIndex;
            if (CurrentCell != null && CurrentCell.RowIndex == row) return;
            m_syncing = true;
            try
            {
                CurrentCell = Rows[row].Cells[Math.Max(0, Math.Min(col, Columns.Count - 1))];
            }
            catch (InvalidOperationException)
            {
            }
            finally
            {
                m_syncing = false;
            }
        }

        public TreeListNode NodeAt(Point p)
        {
            EnsureLayout();
            if (!ClientRectangle.Contains(p)) return null;
            HitTestInfo ht = HitTest(p.X, p.Y);
            if (ht.RowIndex < 0 || ht.RowIndex >= m_nodes.Count) return null;
            if (ht.Type != DataGridViewHitTestType.Cell && ht.Type != DataGridViewHitTestType.RowHeader) return null;
            return m_nodes[ht.RowIndex];
        }

        /// <summary>
        /// A cell's bounds (the first column without the tree part) in the tree list's
        /// coordinates; empty when it is not shown.
        /// </summary>
        public Rectangle GetCellBounds(TreeListNode node, TreeListColumn column)
        {
            EnsureLayout();
            int row = m_nodes.IndexOf(node);
            int col = m_columns.IndexOf(column);
            if (row < 0 || col < 0) return Rectangle.Empty;
            Rectangle r = GetCellDisplayRectangle(col, row, false);
            if (col == 0)
            {
                int indent = TreeIndent(node);
                r.X += indent;
                r.Width -= indent;
            }
            if (r.Width <= 4 || r.Height <= 4) return Rectangle.Empty;
            r.Offset(Location);
            r.Width -= 1;
            r.Height -= 1;
            return r;
        }

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            if (m_syncing || m_applying || CurrentCell == null) return;
            int row = CurrentCell.RowIndex;
            if (row < 0 || row >= m_nodes.Count) return;
            if (!m_tree.SetFocusedNode(m_nodes[row]))
            {
                BeginInvoke((MethodInvoker)SyncCurrentRow);
            }
            Invalidate();
        }

        #endregion

        #region mouse and keys

        private TreeListColumn ColumnOf(int index)
        {
            return index >= 0 && index < m_columns.Count ? m_columns[index] : null;
        }

        protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= m_nodes.Count)
            {
                base.OnCellMouseDown(e);
                return;
            }
            TreeListNode node = m_nodes[e.RowIndex];
            TreeListColumn column = ColumnOf(e.ColumnIndex);
            if (e.Button == MouseButtons.Left && e.ColumnIndex == 0)
            {
                Rectangle cell = GetCellDisplayRectangle(0, e.RowIndex, false);
                int x = e.X + (cell.IsEmpty ? 0 : 0);
                int buttonLeft = (node.Level + (m_tree.OptionsView.ShowRoot ? 0 : -1)) * Indent;
                if (node.HasChildren && buttonLeft >= 0 && x >= buttonLeft && x < buttonLeft + Indent)
                {
                    node.Expanded = !node.Expanded;
                    return;
                }
                int checkLeft = (node.Level + (m_tree.OptionsView.ShowRoot ? 1 : 0)) * Indent;
                if (m_tree.OptionsView.ShowCheckBoxes && x >= checkLeft && x < checkLeft + Indent)
                {
                    base.OnCellMouseDown(e);
                    if (m_tree.FocusedNode == node) m_tree.ToggleNodeCheck(node);
                    return;
                }
            }
            bool wasFocused = m_tree.FocusedNode == node;
            if (!m_tree.CloseEditor()) return;
            base.OnCellMouseDown(e);
            if (e.Button != MouseButtons.Left || m_tree.FocusedNode != node || column == null) return;
            if (m_tree.IsCheckColumn(column))
            {
                m_tree.ToggleCheckCell(node, column);
            }
            else if ((wasFocused || m_tree.OptionsBehavior.ImmediateEditor) && m_tree.CanEditCell(node, column))
            {
                BeginInvoke((MethodInvoker)delegate { m_tree.ShowEditor(node, column, '\0'); });
            }
        }

        protected override void OnCellMouseDoubleClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseDoubleClick(e);
            if (e.RowIndex < 0 || e.RowIndex >= m_nodes.Count || e.Button != MouseButtons.Left) return;
            TreeListNode node = m_nodes[e.RowIndex];
            TreeListColumn column = ColumnOf(e.ColumnIndex);
            if (node.HasChildren && !m_tree.CanEditCell(node, column)) node.Expanded = !node.Expanded;
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            Keys key = keyData & Keys.KeyCode;
            if ((key == Keys.Enter || key == Keys.F2) && HandleKey(keyData)) return true;
            return base.ProcessDialogKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (HandleKey(e.KeyData))
            {
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Left/Right (and -/+) close/open a node or go to its parent/first child, Space turns
        /// the check over, Enter/F2 open the editor.
        /// </summary>
        private bool HandleKey(Keys keyData)
        {
            TreeListNode node = m_tree.FocusedNode;
            if (node == null || (keyData & (Keys.Control | Keys.Alt)) != Keys.None) return false;
            TreeListColumn column = CurrentCell == null ? null : ColumnOf(CurrentCell.ColumnIndex);
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Subtract:
                    if (node.Expanded && node.HasChildren) node.Expanded = false;
                    else if (node.ParentNode != null && (keyData & Keys.KeyCode) == Keys.Left) m_tree.SetFocusedNode(node.ParentNode);
                    return true;
                case Keys.Right:
                case Keys.Add:
                    if (node.HasChildren && !node.Expanded) node.Expanded = true;
                    else if (node.HasChildren && (keyData & Keys.KeyCode) == Keys.Right) m_tree.SetFocusedNode(node.Nodes[0]);
                    return true;
                case Keys.Space:
                    if (m_tree.IsCheckColumn(column)) m_tree.ToggleCheckCell(node, column);
                    else if (m_tree.OptionsView.ShowCheckBoxes) m_tree.ToggleNodeCheck(node);
                    else return false;
                    return true;
                case Keys.Enter:
                case Keys.F2:
                    if (m_tree.CanEditCell(node, column) && !m_tree.IsCheckColumn(column)) m_tree.ShowEditor(node, column, '\0');
                    else if ((keyData & Keys.KeyCode) == Keys.Enter) GridViewPanel.PressAcceptButton(this);
                    return true;
            }
            return false;
        }

        protected override void OnScroll(ScrollEventArgs e)
        {
            base.OnScroll(e);
            m_tree.PlaceEditor();
        }

        protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            if (!m_applying && !m_tree.OptionsView.AutoWidth && e.Column.Tag is TreeListColumn) ((TreeListColumn)e.Column.Tag).SetWidthQuietly(e.Column.Width);
            m_tree.PlaceEditor();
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

        #endregion

        #region drawing

        protected override void OnPaint(PaintEventArgs e)
        {
            EnsureLayout();
            base.OnPaint(e);
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnCellPainting(e);
            if (e.Handled) return;
            Graphics g = e.Graphics;
            Rectangle r = e.CellBounds;
            e.Handled = true;
            if (e.RowIndex < 0)
            {
                PaintHeader(g, r, ColumnOf(e.ColumnIndex));
                return;
            }
            if (e.RowIndex >= m_nodes.Count) return;
            TreeListNode node = m_nodes[e.RowIndex];
            bool focused = node == m_tree.FocusedNode;
            if (e.ColumnIndex < 0)
            {
                using (SolidBrush b = new SolidBrush(HeaderColor)) g.FillRectangle(b, r);
                using (Pen p = new Pen(LineColor)) g.DrawLine(p, r.Right - 1, r.Top, r.Right - 1, r.Bottom);
                if (focused)
                {
                    int cx = r.Left + 5, cy = r.Top + r.Height / 2;
                    g.FillPolygon(Brushes.Black, new[] { new Point(cx - 2, cy - 4), new Point(cx + 2, cy), new Point(cx - 2, cy + 4) });
                }
                return;
            }
            TreeListColumn column = m_columns[e.ColumnIndex];
            bool active = ContainsFocus;
            bool focusedCell = focused && CurrentCell != null && CurrentCell.ColumnIndex == e.ColumnIndex;
            Color back = SystemColors.Window;
            if (m_tree.OptionsView.EnableAppearanceEvenRow && e.RowIndex % 2 == 1) back = Color.FromArgb(244, 247, 252);
            Color fore = SystemColors.WindowText;
            if (focused && (!focusedCell || m_tree.OptionsSelection.InvertSelection || !m_tree.OptionsBehavior.Editable))
            {
                back = active ? SystemColors.Highlight : Color.FromArgb(200, 210, 228);
                fore = active ? SystemColors.HighlightText : SystemColors.WindowText;
            }
            else if (focusedCell)
            {
                back = Color.FromArgb(226, 236, 252);
            }
            using (SolidBrush b = new SolidBrush(back)) g.FillRectangle(b, r);
            using (Pen p = new Pen(LineColor))
            {
                g.DrawLine(p, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
                if (m_tree.OptionsView.ShowVertLines) g.DrawLine(p, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
            }
            Rectangle text = r;
            if (e.ColumnIndex == 0)
            {
                // The tree part is drawn on a window-coloured background, the text highlighted.
                int indent = TreeIndent(node);
                using (SolidBrush b = new SolidBrush(SystemColors.Window)) g.FillRectangle(b, r.X, r.Y, Math.Min(indent, r.Width), r.Height - 1);
                PaintTreePart(g, r, node, focused);
                text.X += indent;
                text.Width -= indent;
            }
            if (m_tree.IsCheckColumn(column))
            {
                object v = node.GetValue(column);
                bool on = v is bool && (bool)v;
                Rectangle box = new Rectangle(text.X + (text.Width - 13) / 2, text.Y + (text.Height - 13) / 2, 13, 13);
                ControlPaint.DrawCheckBox(g, box, (on ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat | (m_tree.CanEditCell(node, column) ? 0 : ButtonState.Inactive));
            }
            else if (text.Width > 0)
            {
                GridViewPanel.DrawText(g, node.GetDisplayText(column), text, Font, fore, HorzAlignment.Near);
            }
        }

        private void PaintTreePart(Graphics g, Rectangle r, TreeListNode node, bool focused)
        {
            int slot = m_tree.OptionsView.ShowRoot ? 1 : 0;
            int cy = r.Top + r.Height / 2;
            int x = r.Left + (node.Level + slot) * Indent;
            if (node.HasChildren && node.Level + slot > 0)
            {
                Rectangle box = new Rectangle(x - Indent + 3, cy - 4, 9, 9);
                g.FillRectangle(Brushes.White, box);
                g.DrawRectangle(Pens.Gray, box);
                g.DrawLine(Pens.Black, box.Left + 2, box.Top + 4, box.Right - 2, box.Top + 4);
                if (!node.Expanded) g.DrawLine(Pens.Black, box.Left + 4, box.Top + 2, box.Left + 4, box.Bottom - 2);
            }
            if (m_tree.OptionsView.ShowCheckBoxes)
            {
                ControlPaint.DrawCheckBox(g, new Rectangle(x + 1, cy - 6, 13, 13), (node.Checked ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat);
                x += Indent;
            }
            ImageList images = Images;
            if (images != null)
            {
                int index = focused && node.SelectImageIndex >= 0 ? node.SelectImageIndex : node.ImageIndex;
                if (index >= 0 && index < images.Images.Count)
                {
                    images.Draw(g, x + 1, r.Top + (r.Height - images.ImageSize.Height) / 2, index);
                }
            }
        }

        private void PaintHeader(Graphics g, Rectangle r, TreeListColumn column)
        {
            if (r.Width <= 0 || r.Height <= 0) return;
            using (LinearGradientBrush b = new LinearGradientBrush(r, HeaderColor, HeaderColor2, LinearGradientMode.Vertical)) g.FillRectangle(b, r);
            using (Pen p = new Pen(Color.FromArgb(170, 180, 200)))
            {
                g.DrawLine(p, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
                g.DrawLine(p, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
            }
            if (column != null) GridViewPanel.DrawText(g, column.DisplayCaption, r, Font, SystemColors.ControlText, HorzAlignment.Near);
        }

        #endregion
    }
}
