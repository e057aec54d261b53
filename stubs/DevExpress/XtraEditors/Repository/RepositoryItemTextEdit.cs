// Stand-in (written from the project's callers) for the DevExpress controls: settings of the
// text editors (text, button, popup, memo, spin ...).
using System;
using System.ComponentModel;
using System.Globalization;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTextEdit : RepositoryItem
    {
        private readonly MaskProperties m_mask = new MaskProperties();
        private char m_passwordChar;
        private bool m_validateOnEnterKey;

        public RepositoryItemTextEdit()
        {
            m_mask.Changed += delegate { OnPropertiesChanged(); };
        }

        public MaskProperties Mask
        {
            get { return m_mask; }
        }

        [DefaultValue('\0')]
        public char PasswordChar
        {
            get { return m_passwordChar; }
            set { m_passwordChar = value; OnPropertiesChanged(); }
        }

        /// <summary>
        /// True: Enter validates the editor (raises Validating/Validated) without leaving it.
        /// </summary>
        [DefaultValue(false)]
        public bool ValidateOnEnterKey
        {
            get { return m_validateOnEnterKey; }
            set { m_validateOnEnterKey = value; OnPropertiesChanged(); }
        }

        /// <summary>
        /// DisplayFormat when set, else the mask when UseMaskAsDisplayFormat is on.
        /// </summary>
        internal override string GetDisplayText(object editValue)
        {
            if (editValue == null || editValue is DBNull) return NullText;
            if (DisplayFormat.FormatString.Length == 0 && m_mask.UseMaskAsDisplayFormat && m_mask.EditMask.Length > 0)
            {
                return FormatWithMask(editValue);
            }
            return base.GetDisplayText(editValue);
        }

        /// <summary>
        /// The value formatted by the edit mask (the text shown while editing).
        /// </summary>
        internal string FormatWithMask(object editValue)
        {
            if (editValue == null || editValue is DBNull) return string.Empty;
            IFormattable f = editValue as IFormattable;
            if (f == null || m_mask.EditMask.Length == 0) return Convert.ToString(editValue, CultureInfo.CurrentCulture);
            try
            {
                return f.ToString(m_mask.EditMask, CultureInfo.CurrentCulture);
            }
            catch (FormatException)
            {
                return editValue.ToString();
            }
        }

        internal override BaseEdit CreateEditorInstance()
        {
            return new TextEdit();
        }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        internal override BaseEdit CreateEditorInstance()
        {
            return new MemoEdit();
        }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private readonly EditorButtonCollection m_buttons = new EditorButtonCollection();
        private TextEditStyles m_textEditStyle = TextEditStyles.Standard;

        public RepositoryItemButtonEdit()
        {
            EditorButton b = CreateDefaultButton();
            if (b != null) m_buttons.AddDefault(b);
            m_buttons.Changed += delegate { OnPropertiesChanged(); };
        }

        /// <summary>
        /// The button an editor of this kind starts with (ellipsis for a button editor).
        /// </summary>
        protected virtual EditorButton CreateDefaultButton()
        {
            return new EditorButton(ButtonPredefines.Ellipsis);
        }

        public EditorButtonCollection Buttons
        {
            get { return m_buttons; }
        }

        [DefaultValue(TextEditStyles.Standard)]
        public TextEditStyles TextEditStyle
        {
            get { return m_textEditStyle; }
            set { m_textEditStyle = value; OnPropertiesChanged(); }
        }

        /// <summary>
        /// Raised when a button of an editor made from this item is clicked.
        /// </summary>
        public event ButtonPressedEventHandler ButtonClick;

        internal void RaiseButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (ButtonClick != null) ButtonClick(sender, e);
        }

        public override void BeginInit()
        {
            base.BeginInit();
            m_buttons.Initializing = true;
        }

        public override void EndInit()
        {
            m_buttons.Initializing = false;
            base.EndInit();
        }

        internal override BaseEdit CreateEditorInstance()
        {
            return new ButtonEdit();
        }
    }
}
