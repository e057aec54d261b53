// Stand-in (written from the project's callers) for the DevExpress tree list: a node and a node
// list. A node holds a value per column (or, in a bound tree list, reads and writes its data
// row), its tag, check state, expanded state and image indexes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        private readonly TreeListNodes m_nodes;
        private readonly List<object> m_values = new List<object>();
        private bool m_checked;
        private bool m_expanded;
        private int m_imageIndex = -1;
        private int m_selectImageIndex = -1;
        private int m_stateImageIndex = -1;
        internal TreeList m_treeList;
        internal TreeListNodes m_owner;

        internal TreeListNode(TreeList treeList, int id)
        {
            m_treeList = treeList;
            Id = id;
            m_nodes = new TreeListNodes(treeList, this);
        }

        /// <summary>
        /// Number of the node in its tree list (given in the order the nodes were made).
        /// </summary>
        internal int Id { get; private set; }

        internal TreeList TreeList
        {
            get { return m_treeList; }
        }

        public TreeListNodes Nodes
        {
            get { return m_nodes; }
        }

        public TreeListNode ParentNode
        {
            get { return m_owner == null ? null : m_owner.ParentNode; }
        }

        /// <summary>
        /// Depth of the node (0 for a root node).
        /// </summary>
        public int Level
        {
            get
            {
                int level = 0;
                for (TreeListNode p = ParentNode; p != null; p = p.ParentNode) level++;
                return level;
            }
        }

        internal bool HasChildren
        {
            get { return m_nodes.Count > 0; }
        }

        public object Tag { get; set; }

        /// <summary>
        /// Check state (shown as a check box when the tree list's ShowCheckBoxes is on).
        /// </summary>
        public bool Checked
        {
            get { return m_checked; }
            set
            {
                m_checked = value;
                if (m_treeList != null) m_treeList.InvalidateNodes();
            }
        }

        /// <summary>
        /// Whether the child nodes are shown (AfterExpand/AfterCollapse are raised on a change).
        /// </summary>
        public bool Expanded
        {
            get { return m_expanded; }
            set
            {
                if (m_expanded == value) return;
                if (m_treeList != null) m_treeList.SetNodeExpanded(this, value);
                else m_expanded = value;
            }
        }

        internal void SetExpandedCore(bool value)
        {
            m_expanded = value;
        }

        public bool Focused
        {
            get { return m_treeList != null && m_treeList.FocusedNode == this; }
        }

        public int ImageIndex
        {
            get { return m_imageIndex; }
            set { m_imageIndex = value; Changed(); }
        }

        /// <summary>
        /// Image shown while the node is focused.
        /// </summary>
        public int SelectImageIndex
        {
            get { return m_selectImageIndex; }
            set { m_selectImageIndex = value; Changed(); }
        }

        public int StateImageIndex
        {
            get { return m_stateImageIndex; }
            set { m_stateImageIndex = value; Changed(); }
        }

        private void Changed()
        {
            if (m_treeList != null) m_treeList.InvalidateNodes();
        }

        /// <summary>
        /// Value of a column named by its index, field name or the column itself.
        /// </summary>
        public object GetValue(object columnID)
        {
            int index = ColumnIndex(columnID);
            return index >= 0 && index < m_values.Count ? m_values[index] : null;
        }

        public void SetValue(object columnID, object val)
        {
            int index = ColumnIndex(columnID);
            if (index < 0) return;
            while (m_values.Count <= index) m_values.Add(null);
            m_values[index] = val;
            Changed();
        }

        /// <summary>
        /// Text of a column's value as the tree list shows it.
        /// </summary>
        public string GetDisplayText(object columnID)
        {
            object value = GetValue(columnID);
            TreeListColumn column = columnID as TreeListColumn;
            int index = ColumnIndex(columnID);
            if (column == null && m_treeList != null && index >= 0 && index < m_treeList.Columns.Count) column = m_treeList.Columns[index];
            if (column != null) return column.GetDisplayText(value);
            return value == null || value is DBNull ? string.Empty : Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        internal void SetValues(object[] values)
        {
            m_values.Clear();
            if (values != null) m_values.AddRange(values);
        }

        private int ColumnIndex(object columnID)
        {
            if (columnID is int) return (int)columnID;
            TreeListColumn c = columnID as TreeListColumn;
            if (c != null) return c.AbsoluteIndex;
            string field = columnID as string;
            if (field != null && m_treeList != null)
            {
                TreeListColumn byField = m_treeList.Columns[field];
                return byField == null ? -1 : byField.AbsoluteIndex;
            }
            return -1;
        }

        /// <summary>
        /// Whether this node is the given node or lies below it.
        /// </summary>
        internal bool IsSelfOrDescendantOf(TreeListNode node)
        {
            for (TreeListNode n = this; n != null; n = n.ParentNode)
            {
                if (n == node) return true;
            }
            return false;
        }

        public override string ToString()
        {
            return GetDisplayText(0);
        }
    }

    /// <summary>
    /// The root nodes of a tree list or the child nodes of a node.
    /// </summary>
    public class TreeListNodes : IEnumerable
    {
        private readonly List<TreeListNode> m_list = new List<TreeListNode>();
        private readonly TreeList m_treeList;
        private readonly TreeListNode m_parentNode;

        internal TreeListNodes(TreeList treeList, TreeListNode parentNode)
        {
            m_treeList = treeList;
            m_parentNode = parentNode;
        }

        internal TreeListNode ParentNode
        {
            get { return m_parentNode; }
        }

        public int Count
        {
            get { return m_list.Count; }
        }

        public TreeListNode this[int index]
        {
            get { return m_list[index]; }
        }

        public TreeListNode FirstNode
        {
            get { return m_list.Count > 0 ? m_list[0] : null; }
        }

        internal void AddInternal(TreeListNode node)
        {
            m_list.Add(node);
            node.m_owner = this;
        }

        internal void RemoveInternal(TreeListNode node)
        {
            if (m_list.Remove(node)) node.m_owner = null;
        }

        /// <summary>
        /// Removes a node (and its child nodes) from the tree list.
        /// </summary>
        public void Remove(TreeListNode node)
        {
            if (node == null || !m_list.Contains(node)) return;
            if (m_treeList != null) m_treeList.OnRemovingNodes(node);
            RemoveInternal(node);
            if (m_treeList != null) m_treeList.OnNodesChanged();
        }

        public void Clear()
        {
            if (m_list.Count == 0) return;
            if (m_treeList != null)
            {
                foreach (TreeListNode n in m_list) m_treeList.OnRemovingNodes(n);
            }
            foreach (TreeListNode n in m_list) n.m_owner = null;
            m_list.Clear();
            if (m_treeList != null) m_treeList.OnNodesChanged();
        }

        public IEnumerator GetEnumerator()
        {
            return m_list.GetEnumerator();
        }
    }
}
