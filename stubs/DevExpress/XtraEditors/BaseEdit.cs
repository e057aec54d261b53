// Stand-in (written from the project's callers) for the DevExpress controls: base of every
// editor. It holds the edit value, the repository item (Properties) that configures the editor,
// the error text (shown by an error provider) and the border.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class BaseEdit : BaseControl
    {
        private RepositoryItem m_properties;
        private object m_editValue;
        private string m_errorText = string.Empty;
        private DXErrorProvider.DXErrorProvider m_errorProvider;
        private BorderStyles m_borderStyle = BorderStyles.Default;
        private Color m_backColor = Color.Empty;
        private Color m_foreColor = Color.Empty;

        public BaseEdit()
        {
            SetProperties(CreateRepositoryItem());
        }

        /// <summary>
        /// The repository item this kind of editor is configured by.
        /// </summary>
        protected virtual RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItem();
        }

        /// <summary>
        /// The settings of the editor. An editor made by RepositoryItem.CreateEditor shares the
        /// item it was made from, so the item's settings and events apply to it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItem Properties
        {
            get { return m_properties; }
        }

        internal void SetProperties(RepositoryItem item)
        {
            if (m_properties != null)
            {
                m_properties.PropertiesChanged -= Properties_Changed;
            }
            m_properties = item;
            m_properties.PropertiesChanged += Properties_Changed;
            OnPropertiesChanged();
        }

        private void Properties_Changed(object sender, EventArgs e)
        {
            if (!IsDisposed) OnPropertiesChanged();
        }

        /// <summary>
        /// Applies the repository item's settings (appearance, read-only ...) to the editor.
        /// </summary>
        protected virtual void OnPropertiesChanged()
        {
            Invalidate();
        }

        #region edit value

        [Bindable(true)]
        [DefaultValue(null)]
        public virtual object EditValue
        {
            get { return m_editValue; }
            set { SetEditValue(value, false); }
        }

        /// <summary>
        /// Changes the value: the item's EditValueChanging may cancel or replace it, then the shown text is
        /// refreshed (unless the value came from the text) and EditValueChanged is raised. Returns
        /// false when the change was cancelled.
        /// </summary>
        protected bool SetEditValue(object value, bool fromText)
        {
            object old = m_editValue;
            if (SameValue(old, value))
            {
                if (!fromText) RefreshDisplay();
                return true;
            }
            ChangingEventArgs e = new ChangingEventArgs(value);
            m_properties.RaiseEditValueChanging(this, e);
            if (e.Cancel)
            {
                if (fromText) RefreshDisplay();
                return false;
            }
            m_editValue = e.NewValue;
            if (!fromText || !SameValue(e.NewValue, value)) RefreshDisplay();
            OnEditValueChanged(EventArgs.Empty);
            return true;
        }

        private static bool SameValue(object a, object b)
        {
            if (a == null || a is DBNull) return b == null || b is DBNull;
            return a.Equals(b) && (b == null || a.GetType() == b.GetType());
        }

        /// <summary>
        /// Shows the current EditValue (the text, the check state, the picture ...).
        /// </summary>
        protected virtual void RefreshDisplay()
        {
            Invalidate();
        }

        /// <summary>
        /// Text the editor shows for the current value.
        /// </summary>
        protected virtual string GetDisplayText()
        {
            return m_properties.GetDisplayText(m_editValue);
        }

        public event EventHandler EditValueChanged;

        protected virtual void OnEditValueChanged(EventArgs e)
        {
            m_properties.RaiseEditValueChanged(this, e);
            if (EditValueChanged != null) EditValueChanged(this, e);
        }

        #endregion

        /// <summary>
        /// True while the editor (or its inner text box) has the input focus.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsEditorActive
        {
            get { return ContainsFocus; }
        }

        /// <summary>
        /// An error shown next to the editor (icon with the text as tooltip); empty clears it.
        /// </summary>
        [DefaultValue("")]
        public string ErrorText
        {
            get { return m_errorText; }
            set
            {
                m_errorText = value ?? string.Empty;
                if (m_errorProvider == null)
                {
                    if (m_errorText.Length == 0) return;
                    m_errorProvider = new DXErrorProvider.DXErrorProvider();
                }
                m_errorProvider.SetError(this, m_errorText);
            }
        }

        public BorderStyles BorderStyle
        {
            get { return m_borderStyle; }
            set
            {
                m_borderStyle = value;
                OnBorderStyleChanged();
            }
        }

        /// <summary>
        /// Border in force: the editor's own, or the repository item's when the editor has none.
        /// </summary>
        protected BorderStyles ActiveBorderStyle
        {
            get { return m_borderStyle != BorderStyles.Default || m_properties == null ? m_borderStyle : m_properties.BorderStyle; }
        }

        protected virtual void OnBorderStyleChanged()
        {
            Invalidate();
        }

        /// <summary>
        /// Editors are white (or their parent's colour) unless a colour is set on them or on
        /// Properties.Appearance.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                if (!m_backColor.IsEmpty) return m_backColor;
                Color empty = UsesParentBackColor ? (Parent != null ? Parent.BackColor : SystemColors.Control) : SystemColors.Window;
                Color c = m_properties == null ? empty : m_properties.Appearance.GetBackColor(empty);
                // A transparent appearance shows what lies beneath it.
                return c.A == 0 ? empty : c;
            }
            set
            {
                m_backColor = value;
                OnBackColorChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// True for editors that sit on their parent's colour (check box, radio group, picture)
        /// rather than on a white field.
        /// </summary>
        protected virtual bool UsesParentBackColor
        {
            get { return false; }
        }

        protected override void OnParentBackColorChanged(EventArgs e)
        {
            base.OnParentBackColorChanged(e);
            if (UsesParentBackColor && m_backColor.IsEmpty) OnBackColorChanged(e);
        }

        public override Color ForeColor
        {
            get
            {
                if (!m_foreColor.IsEmpty || m_properties == null) return m_foreColor.IsEmpty ? SystemColors.WindowText : m_foreColor;
                return m_properties.Appearance.GetForeColor(SystemColors.WindowText);
            }
            set
            {
                m_foreColor = value;
                OnForeColorChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Font in force: Properties.Appearance's when set, else the control's.
        /// </summary>
        protected Font ActiveFont
        {
            get { return m_properties == null ? Font : m_properties.Appearance.GetFont(Font); }
        }

        /// <summary>
        /// Draws the editor's frame in the border style in force.
        /// </summary>
        protected void DrawBorder(Graphics g)
        {
            Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
            switch (ActiveBorderStyle)
            {
                case BorderStyles.NoBorder:
                    return;
                case BorderStyles.Simple:
                case BorderStyles.UltraFlat:
                    using (Pen p = new Pen(m_properties.Appearance.GetBorderColor(SystemColors.ControlDark))) g.DrawRectangle(p, r);
                    return;
                default:
                    ControlPaint.DrawBorder3D(g, ClientRectangle, Border3DStyle.Sunken);
                    return;
            }
        }

        /// <summary>
        /// Width of the frame drawn by DrawBorder.
        /// </summary>
        protected int BorderWidth
        {
            get
            {
                switch (ActiveBorderStyle)
                {
                    case BorderStyles.NoBorder: return 0;
                    case BorderStyles.Simple:
                    case BorderStyles.UltraFlat: return 1;
                    default: return 2;
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (SolidBrush b = new SolidBrush(BackColor)) e.Graphics.FillRectangle(b, ClientRectangle);
            DrawBorder(e.Graphics);
            base.OnPaint(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_properties != null) m_properties.PropertiesChanged -= Properties_Changed;
                if (m_errorProvider != null) m_errorProvider.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
