// Stand-in (written from the project's callers) for the DevExpress controls: the settings of an
// editor kind. A standalone editor owns one (its Properties); a grid or bar keeps them in a
// RepositoryItemCollection and makes its in-place editors from them with CreateEditor. Editors
// raise the item's events with themselves as sender.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    [ToolboxItem(false)]
    public class RepositoryItem : Component, ISupportInitialize
    {
        private readonly AppearanceObject m_appearance = new AppearanceObject();
        private readonly FormatInfo m_displayFormat = new FormatInfo();
        private readonly FormatInfo m_editFormat = new FormatInfo();
        private bool m_autoHeight = true;
        private BorderStyles m_borderStyle = BorderStyles.Default;
        private ContextMenu m_contextMenu;
        private string m_nullText = string.Empty;
        private bool m_readOnly;
        private int m_initCount;

        public RepositoryItem()
        {
            m_appearance.Changed += delegate { OnPropertiesChanged(); };
            m_displayFormat.Changed += delegate { OnPropertiesChanged(); };
            m_editFormat.Changed += delegate { OnPropertiesChanged(); };
            Name = string.Empty;
        }

        public string Name { get; set; }

        public AppearanceObject Appearance
        {
            get { return m_appearance; }
        }

        /// <summary>
        /// True: a one-line editor keeps the height of its font; false: it keeps the height set.
        /// </summary>
        [DefaultValue(true)]
        public bool AutoHeight
        {
            get { return m_autoHeight; }
            set { m_autoHeight = value; OnPropertiesChanged(); }
        }

        public BorderStyles BorderStyle
        {
            get { return m_borderStyle; }
            set { m_borderStyle = value; OnPropertiesChanged(); }
        }

        /// <summary>
        /// Context menu of the editor's text box (an empty menu suppresses the default one).
        /// </summary>
        public ContextMenu ContextMenu
        {
            get { return m_contextMenu; }
            set { m_contextMenu = value; OnPropertiesChanged(); }
        }

        /// <summary>
        /// Format of the value while it is only shown.
        /// </summary>
        public FormatInfo DisplayFormat
        {
            get { return m_displayFormat; }
        }

        /// <summary>
        /// Format of the value while it is edited.
        /// </summary>
        public FormatInfo EditFormat
        {
            get { return m_editFormat; }
        }

        /// <summary>
        /// Text shown for a null value.
        /// </summary>
        public string NullText
        {
            get { return m_nullText; }
            set { m_nullText = value ?? string.Empty; OnPropertiesChanged(); }
        }

        [DefaultValue(false)]
        public bool ReadOnly
        {
            get { return m_readOnly; }
            set { m_readOnly = value; OnPropertiesChanged(); }
        }

        /// <summary>
        /// Text shown for a value (NullText for null, DisplayFormat applied otherwise).
        /// </summary>
        internal virtual string GetDisplayText(object editValue)
        {
            if (editValue == null || editValue is DBNull) return m_nullText;
            return m_displayFormat.GetDisplayText(editValue);
        }

        /// <summary>
        /// Makes an editor of this kind configured by this item (the item is shared, not copied).
        /// </summary>
        internal BaseEdit CreateEditor()
        {
            BaseEdit edit = CreateEditorInstance();
            if (edit != null) edit.SetProperties(this);
            return edit;
        }

        internal virtual BaseEdit CreateEditorInstance()
        {
            return null;
        }

        #region events

        public event ChangingEventHandler EditValueChanging;

        internal event EventHandler EditValueChanged;

        internal void RaiseEditValueChanging(object sender, ChangingEventArgs e)
        {
            if (EditValueChanging != null) EditValueChanging(sender, e);
        }

        internal void RaiseEditValueChanged(object sender, EventArgs e)
        {
            if (EditValueChanged != null) EditValueChanged(sender, e);
        }

        /// <summary>
        /// Raised when a setting changes, so the editors made from the item follow it.
        /// </summary>
        internal event EventHandler PropertiesChanged;

        internal void OnPropertiesChanged()
        {
            if (m_initCount == 0 && PropertiesChanged != null) PropertiesChanged(this, EventArgs.Empty);
        }

        #endregion

        #region ISupportInitialize

        public virtual void BeginInit()
        {
            m_initCount++;
        }

        public virtual void EndInit()
        {
            if (m_initCount > 0) m_initCount--;
            OnPropertiesChanged();
        }

        #endregion
    }

    /// <summary>
    /// The repository items of a grid or bar manager (owned, disposed with it).
    /// </summary>
    public class RepositoryItemCollection : IEnumerable<RepositoryItem>
    {
        private readonly List<RepositoryItem> m_list = new List<RepositoryItem>();

        internal int Count
        {
            get { return m_list.Count; }
        }

        internal RepositoryItem this[int index]
        {
            get { return m_list[index]; }
        }

        internal void Add(RepositoryItem item)
        {
            if (!m_list.Contains(item)) m_list.Add(item);
        }

        public void AddRange(RepositoryItem[] items)
        {
            foreach (RepositoryItem item in items) Add(item);
        }

        public void Clear()
        {
            m_list.Clear();
        }

        internal bool Contains(RepositoryItem item)
        {
            return m_list.Contains(item);
        }

        public IEnumerator<RepositoryItem> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_list.GetEnumerator();
        }
    }
}
