// Stand-in (written from the project's callers) for the DevExpress controls: settings of the
// popup, combo, date/time, spin, lookup, check, picture and radio-group editors.
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// Editors with a drop-down part; their button is the drop-down arrow.
    /// </summary>
    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        protected override EditorButton CreateDefaultButton()
        {
            return new EditorButton(ButtonPredefines.Combo);
        }

        internal override BaseEdit CreateEditorInstance()
        {
            return new PopupBaseEdit();
        }
    }

    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        private readonly ComboBoxItemCollection m_items;

        public RepositoryItemComboBox()
        {
            m_items = CreateItemCollection();
            m_items.Changed += delegate { OnPropertiesChanged(); };
        }

        protected virtual ComboBoxItemCollection CreateItemCollection()
        {
            return new ComboBoxItemCollection();
        }

        public ComboBoxItemCollection Items
        {
            get { return m_items; }
        }

        /// <summary>
        /// An item shows as its text.
        /// </summary>
        internal override string GetDisplayText(object editValue)
        {
            if (editValue == null || editValue is DBNull) return NullText;
            if (DisplayFormat.FormatType != FormatType.None) return base.GetDisplayText(editValue);
            return Convert.ToString(editValue, CultureInfo.CurrentCulture);
        }

        internal override BaseEdit CreateEditorInstance()
        {
            return new ComboBoxEdit();
        }
    }

    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        protected override ComboBoxItemCollection CreateItemCollection()
        {
            return new ImageComboBoxItemCollection();
        }

        public new ImageComboBoxItemCollection Items
        {
            get { return (ImageComboBoxItemCollection)base.Items; }
        }

        internal override BaseEdit CreateEditorInstance()
        {
            return new ImageComboBoxEdit();
        }
    }

    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        private DefaultBoolean m_vistaDisplayMode = DefaultBoolean.Default;

        /// <summary>
        /// Kept for the callers; the calendar drop-down looks the same either way.
        /// </summary>
        public DefaultBoolean VistaDisplayMode
        {
            get { return m_vistaDisplayMode; }
            set { m_vistaDisplayMode = value; OnPropertiesChanged(); }
        }

        /// <summary>
        /// A date shows in DisplayFormat, else in the edit mask, else as a short date.
        /// </summary>
        internal override string GetDisplayText(object editValue)
        {
            if (editValue == null || editValue is DBNull) return NullText;
            if (DisplayFormat.FormatString.Length > 0) return base.GetDisplayText(editValue);
            if (Mask.EditMask.Length > 0) return FormatWithMask(editValue);
            if (editValue is DateTime) return ((DateTime)editValue).ToShortDateString();
            return Convert.ToString(editValue, CultureInfo.CurrentCulture);
        }

        internal override BaseEdit CreateEditorInstance()
        {
            return new DateEdit();
        }
    }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemTimeEdit()
        {
            Mask.EditMask = "HH:mm:ss";
        }

        /// <summary>
        /// The time format typed and shown (the edit mask).
        /// </summary>
        public string EditMask
        {
            get { return Mask.EditMask; }
            set { Mask.EditMask = value; }
        }

        protected override EditorButton CreateDefaultButton()
        {
            return null;
        }

        internal override string GetDisplayText(object editValue)
        {
            if (editValue == null || editValue is DBNull) return NullText;
            if (DisplayFormat.FormatString.Length > 0) return base.GetDisplayText(editValue);
            return FormatWithMask(editValue);
        }

        internal override BaseEdit CreateEditorInstance()
        {
            return new TimeEdit();
        }
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        private decimal m_minValue;
        private decimal m_maxValue;
        private decimal m_increment = 1;

        protected override EditorButton CreateDefaultButton()
        {
            return null;
        }

        /// <summary>
        /// Lowest value; with MaxValue both 0 the value is not limited.
        /// </summary>
        internal decimal MinValue
        {
            get { return m_minValue; }
            set { m_minValue = value; OnPropertiesChanged(); }
        }

        public decimal MaxValue
        {
            get { return m_maxValue; }
            set { m_maxValue = value; OnPropertiesChanged(); }
        }

        internal decimal Increment
        {
            get { return m_increment; }
            set { m_increment = value; OnPropertiesChanged(); }
        }

        /// <summary>
        /// The value brought into MinValue..MaxValue (when a range is set).
        /// </summary>
        internal decimal CheckRange(decimal value)
        {
            if (m_minValue == 0 && m_maxValue == 0) return value;
            if (value < m_minValue) return m_minValue;
            if (value > m_maxValue) return m_maxValue;
            return value;
        }

        internal override string GetDisplayText(object editValue)
        {
            if (editValue == null || editValue is DBNull) return NullText;
            if (DisplayFormat.FormatString.Length > 0) return base.GetDisplayText(editValue);
            return FormatWithMask(editValue);
        }

        internal override BaseEdit CreateEditorInstance()
        {
            return new SpinEdit();
        }
    }

    public class RepositoryItemLookUpEditBase : RepositoryItemPopupBase
    {
        private object m_dataSource;
        private string m_displayMember = string.Empty;
        private string m_valueMember = string.Empty;

        /// <summary>
        /// The rows to choose from (a DataView, DataTable or list).
        /// </summary>
        public object DataSource
        {
            get { return m_dataSource; }
            set { m_dataSource = value; OnPropertiesChanged(); }
        }

        public string DisplayMember
        {
            get { return m_displayMember; }
            set { m_displayMember = value ?? string.Empty; OnPropertiesChanged(); }
        }

        public string ValueMember
        {
            get { return m_valueMember; }
            set { m_valueMember = value ?? string.Empty; OnPropertiesChanged(); }
        }

        /// <summary>
        /// The rows of the data source.
        /// </summary>
        internal IList GetRows()
        {
            IListSource src = m_dataSource as IListSource;
            if (src != null) return src.GetList();
            return m_dataSource as IList ?? new object[0];
        }

        /// <summary>
        /// A member of a row (the row itself when the member is empty).
        /// </summary>
        internal object GetRowMember(object row, string member)
        {
            if (row == null || member.Length == 0) return row;
            PropertyDescriptor pd = TypeDescriptor.GetProperties(row).Find(member, true);
            return pd == null ? null : pd.GetValue(row);
        }

        /// <summary>
        /// The row whose value member equals the value, or null.
        /// </summary>
        internal object FindRow(object value)
        {
            if (value == null || value is DBNull) return null;
            foreach (object row in GetRows())
            {
                object v = GetRowMember(row, m_valueMember);
                if (v != null && (v.Equals(value) || Convert.ToString(v, CultureInfo.InvariantCulture) == Convert.ToString(value, CultureInfo.InvariantCulture))) return row;
            }
            return null;
        }

        /// <summary>
        /// The display member of the row the value picks (NullText when none does).
        /// </summary>
        internal override string GetDisplayText(object editValue)
        {
            object row = FindRow(editValue);
            if (row == null) return NullText;
            return Convert.ToString(GetRowMember(row, m_displayMember), CultureInfo.CurrentCulture);
        }
    }

    public class RepositoryItemLookUpEdit : RepositoryItemLookUpEditBase
    {
        internal override BaseEdit CreateEditorInstance()
        {
            return new LookUpEdit();
        }
    }

    public class RepositoryItemCheckedComboBoxEdit : RepositoryItemPopupBase
    {
        private readonly CheckedListBoxItemCollection m_items = new CheckedListBoxItemCollection();
        private string m_selectAllItemCaption = string.Empty;
        private char m_separatorChar = ',';

        public RepositoryItemCheckedComboBoxEdit()
        {
            m_items.Changed += delegate { OnPropertiesChanged(); };
            m_items.ItemCheckStateChanged += delegate { OnPropertiesChanged(); };
        }

        public CheckedListBoxItemCollection Items
        {
            get { return m_items; }
        }

        /// <summary>
        /// Caption of the first drop-down entry that checks or clears all items (none when empty).
        /// </summary>
        public string SelectAllItemCaption
        {
            get { return m_selectAllItemCaption; }
            set { m_selectAllItemCaption = value ?? string.Empty; OnPropertiesChanged(); }
        }

        internal char SeparatorChar
        {
            get { return m_separatorChar; }
        }

        internal override BaseEdit CreateEditorInstance()
        {
            return new CheckedComboBoxEdit();
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string m_caption = string.Empty;

        /// <summary>
        /// Text beside the check box.
        /// </summary>
        public string Caption
        {
            get { return m_caption; }
            set { m_caption = value ?? string.Empty; OnPropertiesChanged(); }
        }

        /// <summary>
        /// A check cell shows no text.
        /// </summary>
        internal override string GetDisplayText(object editValue)
        {
            return string.Empty;
        }

        internal override BaseEdit CreateEditorInstance()
        {
            return new CheckEdit();
        }
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        private PictureSizeMode m_sizeMode = PictureSizeMode.Clip;
        private bool m_allowFocused = true;
        private bool m_showMenu = true;

        public PictureSizeMode SizeMode
        {
            get { return m_sizeMode; }
            set { m_sizeMode = value; OnPropertiesChanged(); }
        }

        public bool AllowFocused
        {
            get { return m_allowFocused; }
            set { m_allowFocused = value; OnPropertiesChanged(); }
        }

        /// <summary>
        /// The callers turn the picture menu off; the stand-in has none.
        /// </summary>
        public bool ShowMenu
        {
            get { return m_showMenu; }
            set { m_showMenu = value; OnPropertiesChanged(); }
        }

        internal override string GetDisplayText(object editValue)
        {
            return string.Empty;
        }

        internal override BaseEdit CreateEditorInstance()
        {
            return new PictureEdit();
        }
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        private readonly RadioGroupItemCollection m_items = new RadioGroupItemCollection();

        public RepositoryItemRadioGroup()
        {
            m_items.Changed += delegate { OnPropertiesChanged(); };
        }

        public RadioGroupItemCollection Items
        {
            get { return m_items; }
        }

        /// <summary>
        /// Index of the item whose value equals the value, or -1.
        /// </summary>
        internal int GetIndexByValue(object value)
        {
            for (int i = 0; i < m_items.Count; i++)
            {
                if (Equals(m_items[i].Value, value)) return i;
            }
            return -1;
        }

        internal override string GetDisplayText(object editValue)
        {
            int i = GetIndexByValue(editValue);
            return i < 0 ? NullText : m_items[i].Description;
        }

        internal override BaseEdit CreateEditorInstance()
        {
            return new RadioGroup();
        }
    }
}
