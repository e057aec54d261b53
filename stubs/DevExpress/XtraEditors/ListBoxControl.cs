// Stand-in (written from the project's callers) for the DevExpress controls: list boxes. Each
// hosts a WinForms ListBox / CheckedListBox that shows the items of its Items collection;
// selection, clicks, keys and drag-and-drop of the inner list are raised by the control itself.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class BaseListBoxControl : BaseControl, ISupportInitialize
    {
        private ListBox m_list;
        private int m_lastIndex = -1;
        private bool m_filling;
        private readonly SelectedItemCollection m_selectedItems;

        public BaseListBoxControl()
        {
            m_selectedItems = new SelectedItemCollection(this);
            SetStyle(ControlStyles.Selectable, false);
            TabStop = false;
            ListBox list = InnerList;
            list.SelectedIndexChanged += delegate
            {
                if (m_filling) return;
                int i = list.SelectedIndex;
                if (i == m_lastIndex) return;
                m_lastIndex = i;
                OnSelectedIndexChanged(EventArgs.Empty);
            };
            list.Click += delegate(object s, EventArgs e) { OnClick(e); };
            list.DoubleClick += delegate(object s, EventArgs e) { OnDoubleClick(e); };
            list.MouseDown += delegate(object s, MouseEventArgs e) { OnMouseDown(ToOwner(e)); };
            list.MouseUp += delegate(object s, MouseEventArgs e) { OnMouseUp(ToOwner(e)); };
            list.MouseMove += delegate(object s, MouseEventArgs e) { OnMouseMove(ToOwner(e)); };
            list.MouseClick += delegate(object s, MouseEventArgs e) { OnMouseClick(ToOwner(e)); };
            list.MouseDoubleClick += delegate(object s, MouseEventArgs e) { OnMouseDoubleClick(ToOwner(e)); };
            list.KeyDown += delegate(object s, KeyEventArgs e) { OnKeyDown(e); };
            list.KeyUp += delegate(object s, KeyEventArgs e) { OnKeyUp(e); };
            list.KeyPress += delegate(object s, KeyPressEventArgs e) { OnKeyPress(e); };
            list.DragEnter += delegate(object s, DragEventArgs e) { OnDragEnter(e); };
            list.DragOver += delegate(object s, DragEventArgs e) { OnDragOver(e); };
            list.DragDrop += delegate(object s, DragEventArgs e) { OnDragDrop(e); };
            list.DragLeave += delegate(object s, EventArgs e) { OnDragLeave(e); };
        }

        /// <summary>
        /// The WinForms list that shows the items (made on first use).
        /// </summary>
        protected ListBox InnerList
        {
            get
            {
                if (m_list == null)
                {
                    m_list = CreateInnerList();
                    m_list.Dock = DockStyle.Fill;
                    m_list.IntegralHeight = false;
                    m_list.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                    Controls.Add(m_list);
                }
                return m_list;
            }
        }

        protected virtual ListBox CreateInnerList()
        {
            return new ListBox();
        }

        /// <summary>
        /// Shows the given items again, keeping the selection where it can.
        /// </summary>
        protected void FillList(IEnumerable items)
        {
            ListBox list = InnerList;
            int sel = list.SelectedIndex;
            m_filling = true;
            try
            {
                list.BeginUpdate();
                list.Items.Clear();
                foreach (object item in items) list.Items.Add(item ?? string.Empty);
                list.EndUpdate();
                list.SelectedIndex = sel < list.Items.Count ? sel : -1;
            }
            finally
            {
                m_filling = false;
            }
            if (list.SelectedIndex != m_lastIndex)
            {
                m_lastIndex = list.SelectedIndex;
                OnSelectedIndexChanged(EventArgs.Empty);
            }
        }

        [Browsable(false)]
        public int ItemCount
        {
            get { return InnerList.Items.Count; }
        }

        public int ItemHeight
        {
            get { return InnerList.ItemHeight; }
            set { InnerList.ItemHeight = value; }
        }

        [DefaultValue(false)]
        public bool MultiColumn
        {
            get { return InnerList.MultiColumn; }
            set { InnerList.MultiColumn = value; }
        }

        [Browsable(false)]
        public int SelectedIndex
        {
            get { return InnerList.SelectedIndex; }
            set { InnerList.SelectedIndex = value < InnerList.Items.Count ? value : -1; }
        }

        [Browsable(false)]
        public object SelectedItem
        {
            get { return InnerList.SelectedItem; }
            set { InnerList.SelectedItem = value; }
        }

        [Browsable(false)]
        public SelectedItemCollection SelectedItems
        {
            get { return m_selectedItems; }
        }

        /// <summary>
        /// Index of the item at a point of this control (-1 where there is none).
        /// </summary>
        public int IndexFromPoint(Point p)
        {
            ListBox list = InnerList;
            int i = list.IndexFromPoint(p.X - list.Left, p.Y - list.Top);
            return i == ListBox.NoMatches ? -1 : i;
        }

        public event EventHandler SelectedIndexChanged;

        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            if (SelectedIndexChanged != null) SelectedIndexChanged(this, e);
        }

        public override bool AllowDrop
        {
            get { return base.AllowDrop; }
            set
            {
                base.AllowDrop = value;
                InnerList.AllowDrop = value;
            }
        }

        public override bool Focused
        {
            get { return InnerList.Focused; }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (InnerList.CanFocus) InnerList.Focus();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            InnerList.Font = Font;
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            InnerList.BackColor = BackColor;
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            InnerList.ForeColor = ForeColor;
        }

        private MouseEventArgs ToOwner(MouseEventArgs e)
        {
            return new MouseEventArgs(e.Button, e.Clicks, e.X + InnerList.Left, e.Y + InnerList.Top, e.Delta);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// The selected items of a list box.
        /// </summary>
        public class SelectedItemCollection
        {
            private readonly BaseListBoxControl m_owner;

            internal SelectedItemCollection(BaseListBoxControl owner)
            {
                m_owner = owner;
            }

            public int Count
            {
                get { return m_owner.InnerList.SelectedItems.Count; }
            }
        }
    }

    public class ListBoxControl : BaseListBoxControl
    {
        private readonly ListBoxItemCollection m_items = new ListBoxItemCollection();

        public ListBoxControl()
        {
            m_items.Changed += delegate { FillList(m_items); };
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ListBoxItemCollection Items
        {
            get { return m_items; }
        }
    }

    /// <summary>
    /// A list of check boxes; the check states live in the Items (CheckedListBoxItem).
    /// </summary>
    public class CheckedListBoxControl : BaseListBoxControl
    {
        private readonly CheckedListBoxItemCollection m_items = new CheckedListBoxItemCollection();
        private bool m_syncing;

        public CheckedListBoxControl()
        {
            CheckedListBox list = (CheckedListBox)InnerList;
            list.CheckOnClick = true;
            m_items.Changed += delegate { Refill(); };
            m_items.ItemCheckStateChanged += delegate(object s, EventArgs e)
            {
                if (m_syncing) return;
                int i = m_items.IndexOf((CheckedListBoxItem)s);
                m_syncing = true;
                try
                {
                    if (i >= 0 && i < list.Items.Count) list.SetItemCheckState(i, ((CheckedListBoxItem)s).CheckState);
                }
                finally
                {
                    m_syncing = false;
                }
            };
            list.ItemCheck += delegate(object s, ItemCheckEventArgs e)
            {
                if (m_syncing || e.Index >= m_items.Count) return;
                m_syncing = true;
                try
                {
                    m_items[e.Index].CheckState = e.NewValue;
                }
                finally
                {
                    m_syncing = false;
                }
            };
        }

        protected override ListBox CreateInnerList()
        {
            return new CheckedListBox();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CheckedListBoxItemCollection Items
        {
            get { return m_items; }
        }

        private void Refill()
        {
            CheckedListBox list = (CheckedListBox)InnerList;
            m_syncing = true;
            try
            {
                FillList(m_items);
                for (int i = 0; i < m_items.Count; i++) list.SetItemCheckState(i, m_items[i].CheckState);
            }
            finally
            {
                m_syncing = false;
            }
        }
    }
}
