// Stand-in (written from the project's callers) for the DevExpress controls: editors choosing
// from rows or items in a drop-down - the lookup editor (value member / display member of a data
// source) and the checked combo (several items checked, shown comma-separated).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// EditValue is the ValueMember of the chosen row of Properties.DataSource; the editor shows
    /// its DisplayMember. The rows drop down as a list.
    /// </summary>
    public class LookUpEdit : PopupBaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemLookUpEdit();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemLookUpEdit Properties
        {
            get { return (RepositoryItemLookUpEdit)base.Properties; }
        }

        protected override bool TextReadOnly
        {
            get { return true; }
        }

        protected override object TextToEditValue(string text)
        {
            return EditValue;
        }

        protected override Control CreatePopupControl()
        {
            ListBox list = new ListBox();
            list.IntegralHeight = false;
            list.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            list.MouseClick += delegate { Pick(list); };
            list.KeyDown += delegate(object s, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Enter) Pick(list);
                else if (e.KeyCode == Keys.Escape) ClosePopup();
            };
            return list;
        }

        protected override void OnPopupShowing(Control popupControl)
        {
            ListBox list = (ListBox)popupControl;
            RepositoryItemLookUpEdit p = Properties;
            object current = p.FindRow(EditValue);
            list.Font = ActiveFont;
            list.BeginUpdate();
            list.Items.Clear();
            foreach (object row in p.GetRows())
            {
                int i = list.Items.Add(new RowEntry(row, Convert.ToString(p.GetRowMember(row, p.DisplayMember), CultureInfo.CurrentCulture)));
                if (row == current) list.SelectedIndex = i;
            }
            list.EndUpdate();
            int rows = Math.Max(1, Math.Min(list.Items.Count, 10));
            list.Size = new Size(Math.Max(Width, 60), rows * list.ItemHeight + 4);
        }

        private void Pick(ListBox list)
        {
            RowEntry entry = list.SelectedItem as RowEntry;
            if (entry == null) return;
            ClosePopup();
            EditValue = Properties.GetRowMember(entry.Row, Properties.ValueMember);
        }

        private sealed class RowEntry
        {
            public readonly object Row;
            private readonly string m_text;

            public RowEntry(object row, string text)
            {
                Row = row;
                m_text = text;
            }

            public override string ToString()
            {
                return m_text;
            }
        }
    }

    /// <summary>
    /// The drop-down is a checked list of Properties.Items (with a "select all" entry when
    /// SelectAllItemCaption is set). EditValue is the checked items' values joined by ", ".
    /// </summary>
    public class CheckedComboBoxEdit : PopupBaseEdit
    {
        private bool m_syncing;

        /// <summary>
        /// Items added or checked on the repository item check the editor's value.
        /// </summary>
        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (!m_syncing) SetEditValue(GetCheckedValue(), false);
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemCheckedComboBoxEdit();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemCheckedComboBoxEdit Properties
        {
            get { return (RepositoryItemCheckedComboBoxEdit)base.Properties; }
        }

        protected override bool TextReadOnly
        {
            get { return true; }
        }

        protected override object TextToEditValue(string text)
        {
            return EditValue;
        }

        private string GetCheckedValue()
        {
            StringBuilder sb = new StringBuilder();
            foreach (CheckedListBoxItem item in Properties.Items)
            {
                if (item.CheckState != CheckState.Checked) continue;
                if (sb.Length > 0) sb.Append(Properties.SeparatorChar).Append(' ');
                sb.Append(Convert.ToString(item.Value, CultureInfo.CurrentCulture));
            }
            return sb.ToString();
        }

        protected override string GetDisplayText()
        {
            StringBuilder sb = new StringBuilder();
            foreach (CheckedListBoxItem item in Properties.Items)
            {
                if (item.CheckState != CheckState.Checked) continue;
                if (sb.Length > 0) sb.Append(Properties.SeparatorChar).Append(' ');
                sb.Append(item.Description);
            }
            return sb.ToString();
        }

        /// <summary>
        /// A value set from code checks the items it names.
        /// </summary>
        protected override void OnEditValueChanged(EventArgs e)
        {
            if (!m_syncing)
            {
                List<string> values = new List<string>();
                foreach (string part in Convert.ToString(EditValue, CultureInfo.CurrentCulture).Split(Properties.SeparatorChar))
                {
                    if (part.Trim().Length > 0) values.Add(part.Trim());
                }
                m_syncing = true;
                try
                {
                    foreach (CheckedListBoxItem item in Properties.Items)
                    {
                        item.CheckState = values.Contains(Convert.ToString(item.Value, CultureInfo.CurrentCulture)) ? CheckState.Checked : CheckState.Unchecked;
                    }
                }
                finally
                {
                    m_syncing = false;
                }
                RefreshDisplay();
            }
            base.OnEditValueChanged(e);
        }

        protected override Control CreatePopupControl()
        {
            CheckedListBox list = new CheckedListBox();
            list.CheckOnClick = true;
            list.IntegralHeight = false;
            list.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            list.ItemCheck += delegate(object s, ItemCheckEventArgs e)
            {
                if (m_syncing) return;
                bool hasAll = Properties.SelectAllItemCaption.Length > 0;
                int offset = hasAll ? 1 : 0;
                m_syncing = true;
                try
                {
                    if (hasAll && e.Index == 0)
                    {
                        for (int i = 1; i < list.Items.Count; i++) list.SetItemCheckState(i, e.NewValue);
                        foreach (CheckedListBoxItem item in Properties.Items) item.CheckState = e.NewValue;
                    }
                    else
                    {
                        Properties.Items[e.Index - offset].CheckState = e.NewValue;
                    }
                }
                finally
                {
                    m_syncing = false;
                }
                SetEditValue(GetCheckedValue(), false);
            };
            list.KeyDown += delegate(object s, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Escape || e.KeyCode == Keys.Enter) ClosePopup();
            };
            return list;
        }

        protected override void OnPopupShowing(Control popupControl)
        {
            CheckedListBox list = (CheckedListBox)popupControl;
            m_syncing = true;
            try
            {
                list.Font = ActiveFont;
                list.Items.Clear();
                bool all = Properties.Items.Count > 0;
                if (Properties.SelectAllItemCaption.Length > 0) list.Items.Add(Properties.SelectAllItemCaption);
                foreach (CheckedListBoxItem item in Properties.Items)
                {
                    list.Items.Add(item.Description, item.CheckState);
                    if (item.CheckState != CheckState.Checked) all = false;
                }
                if (Properties.SelectAllItemCaption.Length > 0) list.SetItemChecked(0, all);
            }
            finally
            {
                m_syncing = false;
            }
            int rows = Math.Max(1, Math.Min(list.Items.Count, 10));
            list.Size = new Size(Math.Max(Width, 60), rows * list.ItemHeight + 6);
        }
    }
}
