// Stand-in (written from the project's callers) for the DevExpress controls: the item lists of
// the combo, list, checked-list and radio-group editors. Each raises Changed so the editor that
// shows the list follows it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// A plain list of objects (shown by their ToString()).
    /// </summary>
    public class ComboBoxItemCollection : IEnumerable
    {
        private readonly List<object> m_list = new List<object>();

        public int Count
        {
            get { return m_list.Count; }
        }

        public object this[int index]
        {
            get { return m_list[index]; }
            set { m_list[index] = value; OnChanged(); }
        }

        public int Add(object item)
        {
            m_list.Add(item);
            OnChanged();
            return m_list.Count - 1;
        }

        public void AddRange(ICollection items)
        {
            foreach (object item in items) m_list.Add(item);
            OnChanged();
        }

        public void Clear()
        {
            m_list.Clear();
            OnChanged();
        }

        public bool Contains(object item)
        {
            return m_list.Contains(item);
        }

        internal int IndexOf(object item)
        {
            return m_list.IndexOf(item);
        }

        public void Remove(object item)
        {
            if (m_list.Remove(item)) OnChanged();
        }

        public IEnumerator GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        internal event EventHandler Changed;

        private void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }
    }

    public class ImageComboBoxItemCollection : ComboBoxItemCollection
    {
    }

    /// <summary>
    /// Items of a list box.
    /// </summary>
    public class ListBoxItemCollection : ComboBoxItemCollection
    {
        public void RemoveAt(int index)
        {
            Remove(this[index]);
        }
    }

    /// <summary>
    /// An item of a checked list: a value, the text shown (the value's text when no description
    /// is given) and a check state.
    /// </summary>
    public class CheckedListBoxItem
    {
        private readonly object m_value;
        private readonly string m_description;
        private CheckState m_checkState;

        public CheckedListBoxItem(object value, string description, CheckState checkState)
        {
            m_value = value;
            m_description = description;
            m_checkState = checkState;
        }

        public object Value
        {
            get { return m_value; }
        }

        public string Description
        {
            get { return m_description ?? Convert.ToString(m_value); }
        }

        public CheckState CheckState
        {
            get { return m_checkState; }
            set
            {
                if (m_checkState == value) return;
                m_checkState = value;
                if (CheckStateChanged != null) CheckStateChanged(this, EventArgs.Empty);
            }
        }

        internal event EventHandler CheckStateChanged;

        public override string ToString()
        {
            return Description;
        }
    }

    public class CheckedListBoxItemCollection : IEnumerable<CheckedListBoxItem>
    {
        private readonly List<CheckedListBoxItem> m_list = new List<CheckedListBoxItem>();

        public int Count
        {
            get { return m_list.Count; }
        }

        public CheckedListBoxItem this[int index]
        {
            get { return m_list[index]; }
        }

        public int Add(object value)
        {
            return Add(value, false);
        }

        public int Add(object value, bool isChecked)
        {
            Insert(new CheckedListBoxItem(value, null, isChecked ? CheckState.Checked : CheckState.Unchecked));
            OnChanged();
            return m_list.Count - 1;
        }

        public void AddRange(object[] items)
        {
            foreach (object value in items)
            {
                CheckedListBoxItem item = value as CheckedListBoxItem;
                Insert(item ?? new CheckedListBoxItem(value, null, CheckState.Unchecked));
            }
            OnChanged();
        }

        public void Clear()
        {
            foreach (CheckedListBoxItem item in m_list) item.CheckStateChanged -= Item_CheckStateChanged;
            m_list.Clear();
            OnChanged();
        }

        internal int IndexOf(CheckedListBoxItem item)
        {
            return m_list.IndexOf(item);
        }

        public IEnumerator<CheckedListBoxItem> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        private void Insert(CheckedListBoxItem item)
        {
            m_list.Add(item);
            item.CheckStateChanged += Item_CheckStateChanged;
        }

        private void Item_CheckStateChanged(object sender, EventArgs e)
        {
            if (ItemCheckStateChanged != null) ItemCheckStateChanged(sender, e);
        }

        internal event EventHandler Changed;

        /// <summary>
        /// Raised (with the item as sender) when an item's check state changes.
        /// </summary>
        internal event EventHandler ItemCheckStateChanged;

        private void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// A choice of a radio group: the value it stands for and its caption.
    /// </summary>
    public class RadioGroupItem
    {
        private readonly object m_value;
        private readonly string m_description;

        public RadioGroupItem(object value, string description)
        {
            m_value = value;
            m_description = description;
        }

        public object Value
        {
            get { return m_value; }
        }

        public string Description
        {
            get { return m_description ?? Convert.ToString(m_value); }
        }

        public override string ToString()
        {
            return Description;
        }
    }

    public class RadioGroupItemCollection : IEnumerable<RadioGroupItem>
    {
        private readonly List<RadioGroupItem> m_list = new List<RadioGroupItem>();

        public int Count
        {
            get { return m_list.Count; }
        }

        public RadioGroupItem this[int index]
        {
            get { return m_list[index]; }
        }

        public int Add(RadioGroupItem item)
        {
            m_list.Add(item);
            OnChanged();
            return m_list.Count - 1;
        }

        public void AddRange(RadioGroupItem[] items)
        {
            m_list.AddRange(items);
            OnChanged();
        }

        public void Clear()
        {
            m_list.Clear();
            OnChanged();
        }

        public IEnumerator<RadioGroupItem> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        internal event EventHandler Changed;

        private void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }
    }
}
