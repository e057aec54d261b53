// Stand-in (written from the project's callers) for the DevExpress tree list: a tree of nodes shown
// in columns. Nodes are made by AppendNode. It keeps the focused node (BeforeFocusNode
// may refuse a change; FocusedNodeChanged and AfterFocusNode follow), node checks, expanding and
// collapsing, and edits cells in place (check cells turn over on a click). TreeListRows draws it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class TreeList : Control, ISupportInitialize
    {
        private readonly TreeListColumnCollection m_columns;
        private readonly List<TreeListColumn> m_visibleColumns = new List<TreeListColumn>();
        private readonly TreeListNodes m_nodes;
        private readonly RepositoryItemCollection m_repositoryItems = new RepositoryItemCollection();
        private readonly TreeListOptionsBehavior m_optionsBehavior = new TreeListOptionsBehavior();
        private readonly TreeListOptionsView m_optionsView = new TreeListOptionsView();
        private readonly TreeListOptionsSelection m_optionsSelection = new TreeListOptionsSelection();
        private readonly OptionsLayoutTreeList m_optionsLayout = new OptionsLayoutTreeList();
        private readonly Dictionary<int, TreeListNode> m_byId = new Dictionary<int, TreeListNode>();
        private readonly TreeListRows m_rows;
        private TreeListNode m_focusedNode;
        private int m_nextId;
        private int m_loadCount;
        private int m_initCount;

        // in-place editing
        private readonly Dictionary<RepositoryItem, BaseEdit> m_editors = new Dictionary<RepositoryItem, BaseEdit>();
        private RepositoryItemTextEdit m_defaultItem;
        private BaseEdit m_editor;
        private TreeListNode m_editorNode;
        private TreeListColumn m_editorColumn;
        private bool m_editorModified;
        private bool m_loadingEditor;

        public TreeList()
        {
            m_columns = new TreeListColumnCollection(this);
            m_nodes = new TreeListNodes(this, null);
            SetStyle(ControlStyles.ContainerControl, true);
            BackColor = SystemColors.Window;
            m_optionsBehavior.Changed = delegate
            {
                if (!m_optionsBehavior.Editable) HideEditor();
                InvalidateNodes();
            };
            m_optionsView.Changed = OnLayoutChanged;
            m_optionsSelection.Changed = InvalidateNodes;
            m_rows = new TreeListRows(this);
            Controls.Add(m_rows);
            ForwardEvents(m_rows);
        }

        #region columns, options and images

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TreeListColumnCollection Columns
        {
            get { return m_columns; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemCollection RepositoryItems
        {
            get { return m_repositoryItems; }
        }

        public TreeListOptionsBehavior OptionsBehavior
        {
            get { return m_optionsBehavior; }
        }

        public TreeListOptionsView OptionsView
        {
            get { return m_optionsView; }
        }

        public TreeListOptionsSelection OptionsSelection
        {
            get { return m_optionsSelection; }
        }

        public OptionsLayoutTreeList OptionsLayout
        {
            get { return m_optionsLayout; }
        }

        /// <summary>
        /// ImageList of the column header images (kept for the callers).
        /// </summary>
        [DefaultValue(null)]
        public object ColumnsImageList { get; set; }

        private object m_selectImageList;

        /// <summary>
        /// ImageList of the node images: a node shows ImageIndex, or SelectImageIndex while it is
        /// focused.
        /// </summary>
        [DefaultValue(null)]
        public object SelectImageList
        {
            get { return m_selectImageList; }
            set { m_selectImageList = value; OnLayoutChanged(); }
        }

        internal bool IsColumnVisible(TreeListColumn column)
        {
            return m_visibleColumns.Contains(column);
        }

        internal int GetColumnVisibleIndex(TreeListColumn column)
        {
            return m_visibleColumns.IndexOf(column);
        }

        internal void SetColumnVisibleIndex(TreeListColumn column, int index)
        {
            m_visibleColumns.Remove(column);
            if (index >= 0) m_visibleColumns.Insert(Math.Min(index, m_visibleColumns.Count), column);
            OnLayoutChanged();
        }

        internal void RemoveVisibleColumn(TreeListColumn column)
        {
            m_visibleColumns.Remove(column);
        }

        /// <summary>
        /// The columns shown, left to right.
        /// </summary>
        internal List<TreeListColumn> VisibleColumns
        {
            get { return new List<TreeListColumn>(m_visibleColumns); }
        }

        #endregion

        #region loading

        /// <summary>
        /// True while nodes are being loaded (between BeginUnboundLoad and EndUnboundLoad, or
        /// while the tree list is initialized).
        /// </summary>
        [Browsable(false)]
        public bool IsLoading
        {
            get { return m_loadCount > 0 || m_initCount > 0; }
        }

        public void BeginUnboundLoad()
        {
            m_loadCount++;
        }

        public void EndUnboundLoad()
        {
            if (m_loadCount > 0) m_loadCount--;
            if (m_loadCount == 0) OnNodesChanged();
        }

        public void BeginInit()
        {
            m_initCount++;
        }

        public void EndInit()
        {
            if (m_initCount > 0) m_initCount--;
            if (m_initCount == 0)
            {
                OnLayoutChanged();
                OnNodesChanged();
            }
        }

        internal void OnLayoutChanged()
        {
            if (m_rows != null) m_rows.RequestLayout();
        }

        /// <summary>
        /// Nodes were added, removed or moved: the rows are laid out again and, when no node has
        /// the focus, the first one takes it (without focus events).
        /// </summary>
        internal void OnNodesChanged()
        {
            if (IsLoading) return;
            if (m_focusedNode == null && m_nodes.Count > 0) m_focusedNode = m_nodes[0];
            if (m_rows != null) m_rows.RequestLayout();
        }

        internal void InvalidateNodes()
        {
            if (m_rows != null && !IsLoading) m_rows.Invalidate();
        }

        #endregion

        #region nodes

        [Browsable(false)]
        public TreeListNodes Nodes
        {
            get { return m_nodes; }
        }

        /// <summary>
        /// Adds a node with a value per column (object[] in column order) under a parent (null:
        /// a root node).
        /// </summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            TreeListNode node = new TreeListNode(this, m_nextId++);
            object[] values = nodeData as object[];
            if (values == null && nodeData != null && !(nodeData is DBNull)) values = new object[] { nodeData };
            node.SetValues(values);
            m_byId[node.Id] = node;
            (parentNode == null ? m_nodes : parentNode.Nodes).AddInternal(node);
            OnNodesChanged();
            return node;
        }

        /// <summary>
        /// Adds a node under the node with the given Id (-1 or an unknown Id: a root node).
        /// </summary>
        public TreeListNode AppendNode(object nodeData, int parentNodeId)
        {
            TreeListNode parent;
            m_byId.TryGetValue(parentNodeId, out parent);
            if (parent != null && parent.TreeList != this) parent = null;
            return AppendNode(nodeData, parent);
        }

        /// <summary>
        /// Moves a node (with its children) to the end of another node's children (null: to the
        /// roots). False when the target lies inside the node moved.
        /// </summary>
        public bool MoveNode(TreeListNode sourceNode, TreeListNode destinationNode)
        {
            if (sourceNode == null || sourceNode.TreeList != this) return false;
            if (destinationNode != null && destinationNode.IsSelfOrDescendantOf(sourceNode)) return false;
            if (sourceNode.m_owner != null) sourceNode.m_owner.RemoveInternal(sourceNode);
            (destinationNode == null ? m_nodes : destinationNode.Nodes).AddInternal(sourceNode);
            OnNodesChanged();
            return true;
        }

        /// <summary>
        /// A node and its children leave the tree: the focus (without events) and an open editor
        /// leave them too.
        /// </summary>
        internal void OnRemovingNodes(TreeListNode node)
        {
            if (m_editorNode != null && m_editorNode.IsSelfOrDescendantOf(node)) HideEditor();
            if (m_focusedNode != null && m_focusedNode.IsSelfOrDescendantOf(node))
            {
                TreeListNode parent = node.ParentNode;
                m_focusedNode = null;
                if (parent != null) m_focusedNode = parent;
            }
            RemoveIds(node);
        }

        private void RemoveIds(TreeListNode node)
        {
            m_byId.Remove(node.Id);
            foreach (TreeListNode c in node.Nodes) RemoveIds(c);
        }

        /// <summary>
        /// The nodes shown, top to bottom (children of expanded nodes only).
        /// </summary>
        internal List<TreeListNode> GetVisibleNodes()
        {
            List<TreeListNode> result = new List<TreeListNode>();
            AddVisible(m_nodes, result);
            return result;
        }

        private static void AddVisible(TreeListNodes nodes, List<TreeListNode> result)
        {
            foreach (TreeListNode n in nodes)
            {
                result.Add(n);
                if (n.Expanded) AddVisible(n.Nodes, result);
            }
        }

        internal void SetNodeExpanded(TreeListNode node, bool expanded)
        {
            node.SetExpandedCore(expanded);
            // A collapsed node takes the focus from a node hidden under it.
            if (!expanded && m_focusedNode != null && m_focusedNode != node && m_focusedNode.IsSelfOrDescendantOf(node))
            {
                SetFocusedNode(node);
            }
            if (!IsLoading && m_rows != null) m_rows.RequestLayout();
            NodeEventHandler handler = expanded ? AfterExpand : AfterCollapse;
            if (handler != null) handler(this, new NodeEventArgs(node));
        }

        public void ExpandAll()
        {
            ExpandAll(m_nodes);
        }

        private void ExpandAll(TreeListNodes nodes)
        {
            foreach (TreeListNode n in nodes)
            {
                if (n.HasChildren)
                {
                    n.Expanded = true;
                    ExpandAll(n.Nodes);
                }
            }
        }

        internal List<TreeListNode> AllNodes()
        {
            List<TreeListNode> result = new List<TreeListNode>();
            AddAll(m_nodes, result);
            return result;
        }

        private static void AddAll(TreeListNodes nodes, List<TreeListNode> result)
        {
            foreach (TreeListNode n in nodes)
            {
                result.Add(n);
                AddAll(n.Nodes, result);
            }
        }

        #endregion

        #region focus and checks

        [Browsable(false)]
        public TreeListNode FocusedNode
        {
            get { return m_focusedNode; }
            set { SetFocusedNode(value); }
        }

        /// <summary>
        /// Moves the focus: BeforeFocusNode may refuse it; then the parents of the node are
        /// expanded and FocusedNodeChanged and AfterFocusNode are raised. False when refused.
        /// </summary>
        internal bool SetFocusedNode(TreeListNode node)
        {
            if (node == m_focusedNode) return true;
            if (node != null && node.TreeList != this) return false;
            if (m_editor != null && !CloseEditor()) return false;
            TreeListNode old = m_focusedNode;
            if (node != null && BeforeFocusNode != null)
            {
                BeforeFocusNodeEventArgs be = new BeforeFocusNodeEventArgs(old, node);
                BeforeFocusNode(this, be);
                if (!be.CanFocus) return false;
            }
            m_focusedNode = node;
            if (node != null)
            {
                for (TreeListNode p = node.ParentNode; p != null; p = p.ParentNode)
                {
                    if (!p.Expanded) p.Expanded = true;
                }
            }
            if (m_rows != null) m_rows.SyncCurrentRow();
            InvalidateNodes();
            if (node != null)
            {
                if (FocusedNodeChanged != null) FocusedNodeChanged(this, new FocusedNodeChangedEventArgs(old, node));
                if (AfterFocusNode != null) AfterFocusNode(this, new NodeEventArgs(node));
            }
            return true;
        }

        /// <summary>
        /// Check box click: the node's check turns over and AfterCheckNode is raised.
        /// </summary>
        internal void ToggleNodeCheck(TreeListNode node)
        {
            node.Checked = !node.Checked;
            if (AfterCheckNode != null) AfterCheckNode(this, new NodeEventArgs(node));
        }

        /// <summary>
        /// The node (if any) under a point of the tree list.
        /// </summary>
        public TreeListHitInfo CalcHitInfo(Point pt)
        {
            return new TreeListHitInfo(m_rows.NodeAt(m_rows.PointToClient(PointToScreen(pt))));
        }

        #endregion

        #region in-place editing

        internal RepositoryItem GetColumnItem(TreeListColumn column)
        {
            if (column.ColumnEdit != null) return column.ColumnEdit;
            if (m_defaultItem == null) m_defaultItem = new RepositoryItemTextEdit();
            return m_defaultItem;
        }

        internal bool IsCheckColumn(TreeListColumn column)
        {
            return column != null && column.ColumnEdit is RepositoryItemCheckEdit;
        }

        internal bool CanEditCell(TreeListNode node, TreeListColumn column)
        {
            if (node == null || column == null || !m_optionsBehavior.Editable || !column.OptionsColumn.AllowEdit) return false;
            RepositoryItem item = GetColumnItem(column);
            return !item.ReadOnly;
        }

        /// <summary>
        /// A click on a check cell: CellValueChanging with the new value, then the value is set.
        /// </summary>
        internal void ToggleCheckCell(TreeListNode node, TreeListColumn column)
        {
            if (!CanEditCell(node, column)) return;
            object current = node.GetValue(column);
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
            if (CellValueChanging != null) CellValueChanging(this, new CellValueChangedEventArgs(node, column, value));
            node.SetValue(column, value);
        }

        internal void ShowEditor(TreeListNode node, TreeListColumn column, char startChar)
        {
            if (m_editor != null || !CanEditCell(node, column) || IsCheckColumn(column)) return;
            Rectangle bounds = m_rows.GetCellBounds(node, column);
            if (bounds.IsEmpty) return;
            RepositoryItem item = GetColumnItem(column);
            BaseEdit editor;
            if (!m_editors.TryGetValue(item, out editor) || editor.IsDisposed)
            {
                editor = item.CreateEditor() ?? new RepositoryItemTextEdit().CreateEditor();
                editor.Visible = false;
                editor.EditValueChanged += Editor_EditValueChanged;
                editor.Leave += delegate
                {
                    if (editor == m_editor && !CloseEditor() && m_editor != null) BeginInvoke((MethodInvoker)delegate { if (m_editor != null) m_editor.Focus(); });
                };
                Controls.Add(editor);
                m_editors[item] = editor;
            }
            m_editor = editor;
            m_editorNode = node;
            m_editorColumn = column;
            m_editorModified = false;
            editor.Bounds = bounds;
            m_loadingEditor = true;
            try
            {
                object v = node.GetValue(column);
                editor.EditValue = v is DBNull ? null : v;
            }
            finally
            {
                m_loadingEditor = false;
            }
            editor.BringToFront();
            editor.Visible = true;
            editor.Focus();
            if (startChar != '\0') editor.Text = startChar.ToString();
        }

        private void Editor_EditValueChanged(object sender, EventArgs e)
        {
            if (m_loadingEditor || sender != m_editor) return;
            m_editorModified = true;
            if (CellValueChanging != null) CellValueChanging(this, new CellValueChangedEventArgs(m_editorNode, m_editorColumn, m_editor.EditValue));
        }

        /// <summary>
        /// Posts the editor's value into the node and closes it.
        /// </summary>
        internal bool CloseEditor()
        {
            if (m_editor == null) return true;
            if (m_editorModified)
            {
                TreeListNode node = m_editorNode;
                TreeListColumn column = m_editorColumn;
                object value = m_editor.EditValue;
                m_editorModified = false;
                try
                {
                    node.SetValue(column, value);
                }
                catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is ArgumentException)
                {
                    m_editorModified = true;
                    m_editor.ErrorText = ex.Message;
                    return false;
                }
            }
            HideEditor();
            return true;
        }

        internal void HideEditor()
        {
            BaseEdit editor = m_editor;
            if (editor == null) return;
            m_editor = null;
            m_editorNode = null;
            m_editorColumn = null;
            m_editorModified = false;
            editor.ErrorText = string.Empty;
            bool hadFocus = editor.ContainsFocus;
            editor.Visible = false;
            if (hadFocus) m_rows.Focus();
        }

        internal void PlaceEditor()
        {
            if (m_editor == null) return;
            Rectangle r = m_rows.GetCellBounds(m_editorNode, m_editorColumn);
            if (r.IsEmpty) CloseEditor();
            else m_editor.Bounds = r;
        }

        /// <summary>
        /// Enter posts the editor, Escape drops it.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (m_editor != null && m_editor.ContainsFocus)
            {
                Keys key = keyData & Keys.KeyCode;
                if (key == Keys.Escape)
                {
                    HideEditor();
                    return true;
                }
                if (key == Keys.Enter && !(m_editorColumn != null && GetColumnItem(m_editorColumn) is RepositoryItemMemoEdit))
                {
                    CloseEditor();
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        #region sizes and export

        /// <summary>
        /// Widens (or narrows) the visible columns to fit their captions and node texts.
        /// </summary>
        public void BestFitColumns()
        {
            List<TreeListNode> nodes = AllNodes();
            List<TreeListColumn> cols = VisibleColumns;
            for (int i = 0; i < cols.Count; i++)
            {
                TreeListColumn c = cols[i];
                int w = TextRenderer.MeasureText(c.DisplayCaption, Font).Width + 20;
                int n = 0;
                foreach (TreeListNode node in nodes)
                {
                    if (++n > 2000) break;
                    int extra = i == 0 ? m_rows.TreeIndent(node) : 0;
                    w = Math.Max(w, TextRenderer.MeasureText(node.GetDisplayText(c), Font).Width + 12 + extra);
                }
                c.SetWidthQuietly(Math.Max(c.MinWidth, w));
            }
            OnLayoutChanged();
        }

        public void ExportToText(string filePath)
        {
            TableExporter.Write(GetExportTable(), ExportFormat.Text, filePath, null);
        }

        public void ExportToHtml(string filePath)
        {
            TableExporter.Write(GetExportTable(), ExportFormat.Html, filePath, null);
        }

        public void ExportToXls(string filePath)
        {
            TableExporter.Write(GetExportTable(), ExportFormat.Xls, filePath, null);
        }

        public void ExportToPdf(string filePath)
        {
            TableExporter.Write(GetExportTable(), ExportFormat.Pdf, filePath, null);
        }

        /// <summary>
        /// Every node (open or not) with its level, in the visible columns.
        /// </summary>
        private ExportTable GetExportTable()
        {
            ExportTable table = new ExportTable();
            List<TreeListColumn> cols = VisibleColumns;
            foreach (TreeListColumn c in cols) table.AddColumn(c.DisplayCaption, c.Width, DevExpress.Utils.HorzAlignment.Near);
            foreach (TreeListNode node in AllNodes())
            {
                ExportRow r = new ExportRow { Texts = new string[cols.Count], Values = new object[cols.Count], Level = node.Level };
                for (int i = 0; i < cols.Count; i++)
                {
                    r.Values[i] = node.GetValue(cols[i]);
                    r.Texts[i] = r.Values[i] is bool ? ((bool)r.Values[i] ? "√" : string.Empty) : node.GetDisplayText(cols[i]);
                }
                table.Rows.Add(r);
            }
            return table;
        }

        #endregion

        #region events

        public event NodeEventHandler AfterCheckNode;

        public event NodeEventHandler AfterCollapse;

        public event NodeEventHandler AfterExpand;

        public event NodeEventHandler AfterFocusNode;

        /// <summary>
        /// Raised before the focus moves to a node; CanFocus false keeps it where it is.
        /// </summary>
        public event BeforeFocusNodeEventHandler BeforeFocusNode;

        /// <summary>
        /// Raised while a cell's value is being changed (check click, editor typing).
        /// </summary>
        public event CellValueChangedEventHandler CellValueChanging;

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;

        /// <summary>
        /// Routes the mouse and key events of the inner rows to the tree list's own events.
        /// </summary>
        private void ForwardEvents(Control part)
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
            part.DragEnter += (s, e) => OnDragEnter(e);
            part.DragOver += (s, e) => OnDragOver(e);
            part.DragDrop += (s, e) => OnDragDrop(e);
            part.DragLeave += (s, e) => OnDragLeave(e);
        }

        private MouseEventArgs Translate(Control part, MouseEventArgs e)
        {
            Point p = PointToClient(part.PointToScreen(e.Location));
            return new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta);
        }

        public override bool AllowDrop
        {
            get { return base.AllowDrop; }
            set
            {
                base.AllowDrop = value;
                if (m_rows != null) m_rows.AllowDrop = value;
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (m_rows.CanFocus) m_rows.Focus();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            if (m_rows != null)
            {
                m_rows.Font = Font;
                OnLayoutChanged();
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (RepositoryItem item in new List<RepositoryItem>(m_repositoryItems)) item.Dispose();
                if (m_defaultItem != null) m_defaultItem.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public class TreeListHitInfo
    {
        internal TreeListHitInfo(TreeListNode node)
        {
            Node = node;
        }

        /// <summary>
        /// The node under the point (null when none).
        /// </summary>
        public TreeListNode Node { get; private set; }
    }

    public abstract class TreeListOptionsBase
    {
        internal Action Changed;

        protected void Set<T>(ref T field, T value)
        {
            field = value;
            if (Changed != null) Changed();
        }
    }

    public class TreeListOptionsBehavior : TreeListOptionsBase
    {
        private bool m_editable = true;
        private bool m_immediateEditor = true;
        private bool m_moveOnEdit = true;

        /// <summary>
        /// False makes every cell read-only.
        /// </summary>
        public bool Editable
        {
            get { return m_editable; }
            set { Set(ref m_editable, value); }
        }

        /// <summary>
        /// True: a click on a cell opens its editor at once (false: on a second click).
        /// </summary>
        public bool ImmediateEditor
        {
            get { return m_immediateEditor; }
            set { Set(ref m_immediateEditor, value); }
        }

        public bool MoveOnEdit
        {
            get { return m_moveOnEdit; }
            set { Set(ref m_moveOnEdit, value); }
        }
    }

    public class TreeListOptionsView : TreeListOptionsBase
    {
        private bool m_autoWidth = true;
        private bool m_enableAppearanceEvenRow;
        private bool m_showCheckBoxes;
        private bool m_showColumns = true;
        private bool m_showRoot = true;
        private bool m_showVertLines = true;
        private bool m_showIndicator = true;

        /// <summary>
        /// True: the columns are stretched to fill the width.
        /// </summary>
        public bool AutoWidth
        {
            get { return m_autoWidth; }
            set { Set(ref m_autoWidth, value); }
        }

        public bool EnableAppearanceEvenRow
        {
            get { return m_enableAppearanceEvenRow; }
            set { Set(ref m_enableAppearanceEvenRow, value); }
        }

        /// <summary>
        /// Whether each node shows a check box (Checked, AfterCheckNode).
        /// </summary>
        public bool ShowCheckBoxes
        {
            get { return m_showCheckBoxes; }
            set { Set(ref m_showCheckBoxes, value); }
        }

        /// <summary>
        /// Whether the column headers are shown.
        /// </summary>
        public bool ShowColumns
        {
            get { return m_showColumns; }
            set { Set(ref m_showColumns, value); }
        }

        /// <summary>
        /// Whether root nodes get expand buttons and an indent.
        /// </summary>
        public bool ShowRoot
        {
            get { return m_showRoot; }
            set { Set(ref m_showRoot, value); }
        }

        public bool ShowVertLines
        {
            get { return m_showVertLines; }
            set { Set(ref m_showVertLines, value); }
        }

        internal bool ShowIndicator
        {
            get { return m_showIndicator; }
            set { Set(ref m_showIndicator, value); }
        }
    }

    public class TreeListOptionsSelection : TreeListOptionsBase
    {
        private bool m_invertSelection;

        /// <summary>
        /// True: the focused cell is drawn like the rest of the focused row.
        /// </summary>
        public bool InvertSelection
        {
            get { return m_invertSelection; }
            set { Set(ref m_invertSelection, value); }
        }
    }

    /// <summary>
    /// How a saved layout is restored (kept for the callers).
    /// </summary>
    public class OptionsLayoutTreeList
    {
        public bool AddNewColumns { get; set; }
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node)
        {
            Node = node;
        }

        public TreeListNode Node { get; private set; }
    }

    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    public class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node)
            : base(node)
        {
            OldNode = oldNode;
        }

        internal TreeListNode OldNode { get; private set; }
    }

    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class BeforeFocusNodeEventArgs : NodeEventArgs
    {
        public BeforeFocusNodeEventArgs(TreeListNode oldNode, TreeListNode node)
            : base(node)
        {
            OldNode = oldNode;
            CanFocus = true;
        }

        internal TreeListNode OldNode { get; private set; }

        /// <summary>
        /// False keeps the focus on the old node.
        /// </summary>
        public bool CanFocus { get; set; }
    }

    public delegate void BeforeFocusNodeEventHandler(object sender, BeforeFocusNodeEventArgs e);

    public class CellValueChangedEventArgs : NodeEventArgs
    {
        public CellValueChangedEventArgs(TreeListNode node, TreeListColumn column, object value)
            : base(node)
        {
            Column = column;
            Value = value;
        }

        public TreeListColumn Column { get; private set; }

        public object Value { get; private set; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
}

namespace DevExpress.XtraTreeList.ViewInfo
{
    internal static class NamespaceMarker { }
}
