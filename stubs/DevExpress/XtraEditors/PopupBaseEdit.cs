// Stand-in (written from the project's callers) for the DevExpress controls: editors with a
// drop-down part. The drop-down arrow button, Alt+Down or F4 open it (a click on the text does
// too when the text cannot be typed); Escape or a click outside closes it.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class PopupBaseEdit : ButtonEdit
    {
        private ToolStripDropDown m_dropDown;
        private Control m_popupControl;

        public PopupBaseEdit()
        {
            MaskBox.MouseDown += delegate(object s, MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Left && Properties.TextEditStyle != TextEditStyles.Standard && !IsPopupOpen) ShowPopup();
            };
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemPopupBase();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemPopupBase Properties
        {
            get { return (RepositoryItemPopupBase)base.Properties; }
        }

        [Browsable(false)]
        public bool IsPopupOpen
        {
            get { return m_dropDown != null && m_dropDown.Visible; }
        }

        /// <summary>
        /// The control shown in the drop-down (null: the editor has no drop-down).
        /// </summary>
        protected virtual Control CreatePopupControl()
        {
            return null;
        }

        /// <summary>
        /// Called before the drop-down shows, to fill it with the current items and value.
        /// </summary>
        protected virtual void OnPopupShowing(Control popupControl)
        {
        }

        public virtual void ShowPopup()
        {
            if (Properties.ReadOnly || !Enabled || IsPopupOpen) return;
            if (m_popupControl == null)
            {
                m_popupControl = CreatePopupControl();
                if (m_popupControl == null) return;
                m_dropDown = new ToolStripDropDown();
                m_dropDown.Padding = Padding.Empty;
                m_dropDown.AutoClose = true;
                m_dropDown.AutoSize = false;
                ToolStripControlHost host = new ToolStripControlHost(m_popupControl);
                host.Margin = Padding.Empty;
                host.Padding = Padding.Empty;
                host.AutoSize = false;
                host.ControlAlign = ContentAlignment.TopLeft;
                m_dropDown.Items.Add(host);
                m_dropDown.Closed += delegate { OnPopupClosed(); };
            }
            OnPopupShowing(m_popupControl);
            ToolStripControlHost h = (ToolStripControlHost)m_dropDown.Items[0];
            h.Size = m_popupControl.Size;
            m_popupControl.Location = Point.Empty;
            m_dropDown.Size = m_popupControl.Size;
            m_dropDown.Show(this, new Point(0, Height));
            m_popupControl.Focus();
        }

        public virtual void ClosePopup()
        {
            if (IsPopupOpen) m_dropDown.Close();
        }

        protected virtual void OnPopupClosed()
        {
            if (MaskBox.CanFocus) MaskBox.Focus();
        }

        protected override void OnButtonPressed(ButtonPressedEventArgs e)
        {
            base.OnButtonPressed(e);
            if (e.Button.Kind == ButtonPredefines.Combo)
            {
                if (IsPopupOpen) ClosePopup();
                else ShowPopup();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;
            if (e.KeyCode == Keys.F4 || (e.Alt && e.KeyCode == Keys.Down))
            {
                ShowPopup();
                e.Handled = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_dropDown != null)
            {
                m_dropDown.Dispose();
                m_dropDown = null;
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// A text editor with a drop-down list of items (Properties.Items). EditValue is the chosen
    /// item (or the typed text), SelectedIndex its place in the list.
    /// </summary>
    public class ComboBoxEdit : PopupBaseEdit
    {
        private int m_lastIndex = -1;

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemComboBox();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemComboBox Properties
        {
            get { return (RepositoryItemComboBox)base.Properties; }
        }

        [Browsable(false)]
        public int SelectedIndex
        {
            get { return IndexOfValue(EditValue); }
            set
            {
                if (value < 0 || value >= Properties.Items.Count) EditValue = null;
                else EditValue = Properties.Items[value];
            }
        }

        [Browsable(false)]
        public object SelectedItem
        {
            get
            {
                int i = SelectedIndex;
                return i < 0 ? null : Properties.Items[i];
            }
            set { SelectedIndex = Properties.Items.IndexOf(value); }
        }

        public event EventHandler SelectedIndexChanged;

        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            if (SelectedIndexChanged != null) SelectedIndexChanged(this, e);
        }

        /// <summary>
        /// Place of a value in the list: the item itself, or the item shown with that text.
        /// </summary>
        private int IndexOfValue(object value)
        {
            if (value == null) return -1;
            ComboBoxItemCollection items = Properties.Items;
            int i = items.IndexOf(value);
            if (i >= 0) return i;
            string s = value as string;
            if (s == null) return -1;
            for (i = 0; i < items.Count; i++)
            {
                if (items[i] != null && items[i].ToString() == s) return i;
            }
            return -1;
        }

        /// <summary>
        /// Typing an item's text chooses that item.
        /// </summary>
        protected override object TextToEditValue(string text)
        {
            int i = IndexOfValue(text);
            return i >= 0 ? Properties.Items[i] : text;
        }

        protected override string GetDisplayText()
        {
            return Properties.GetDisplayText(EditValue);
        }

        protected override void OnEditValueChanged(EventArgs e)
        {
            base.OnEditValueChanged(e);
            CheckIndexChanged();
        }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            CheckIndexChanged();
        }

        private void CheckIndexChanged()
        {
            if (Properties == null) return;
            int i = SelectedIndex;
            if (i == m_lastIndex) return;
            m_lastIndex = i;
            OnSelectedIndexChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Up and Down step through the items while the list is closed.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || e.Alt || Properties.ReadOnly || IsPopupOpen) return;
            int count = Properties.Items.Count;
            if (count == 0) return;
            if (e.KeyCode == Keys.Down)
            {
                SelectedIndex = Math.Min(count - 1, SelectedIndex + 1);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Up)
            {
                SelectedIndex = Math.Max(0, SelectedIndex - 1);
                e.Handled = true;
            }
        }

        protected override Control CreatePopupControl()
        {
            ListBox list = new ListBox();
            list.IntegralHeight = false;
            list.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            list.MouseClick += delegate
            {
                if (list.SelectedIndex >= 0) PickItem(list.SelectedIndex);
            };
            list.KeyDown += delegate(object s, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Enter && list.SelectedIndex >= 0) PickItem(list.SelectedIndex);
                else if (e.KeyCode == Keys.Escape) ClosePopup();
            };
            return list;
        }

        protected override void OnPopupShowing(Control popupControl)
        {
            ListBox list = (ListBox)popupControl;
            list.Font = ActiveFont;
            list.BeginUpdate();
            list.Items.Clear();
            foreach (object item in Properties.Items) list.Items.Add(item == null ? string.Empty : item);
            list.EndUpdate();
            list.SelectedIndex = SelectedIndex;
            int rows = Math.Max(1, Math.Min(Properties.Items.Count, 10));
            list.Size = new Size(Math.Max(Width, 60), rows * list.ItemHeight + 4);
        }

        private void PickItem(int index)
        {
            ClosePopup();
            SelectedIndex = index;
            SelectAll();
        }
    }

    public class ImageComboBoxEdit : ComboBoxEdit
    {
        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemImageComboBox();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemImageComboBox Properties
        {
            get { return (RepositoryItemImageComboBox)base.Properties; }
        }
    }

    /// <summary>
    /// A combo editor listing the installed font families.
    /// </summary>
    public class FontEdit : ComboBoxEdit
    {
        public FontEdit()
        {
            foreach (FontFamily f in FontFamily.Families) Properties.Items.Add(f.Name);
        }
    }
}
