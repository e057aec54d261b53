using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using TALVITOR.Win.Forms;

namespace TALVITOR.Win.Reference
{
    /// <summary>
    /// 选项选择：显示提示和一组单选项，确定后返回所选项的序号
    /// </summary>
    public partial class frmSelectOption : CLForm
    {
        /// <summary>
        /// 所选项在选项列表中的序号，未选择时为-1
        /// </summary>
        public int SelectedIndex
        {
            get { return rgOption.SelectedIndex; }
        }

        public frmSelectOption(string prompt, List<string> options)
        {
            InitializeComponent();
            this.lblPrompt.Text = prompt;
            // The item value is its index, so SelectedIndex and EditValue agree; the first option
            // starts selected.
            for (int i = 0; i < options.Count; i++)
            {
                rgOption.Properties.Items.Add(new RadioGroupItem(i, options[i]));
            }
            if (options.Count > 0)
            {
                rgOption.SelectedIndex = 0;
            }
            // Each option takes one 24 px row; the form grows with the list.
            rgOption.Height = Math.Max(options.Count, 1) * 24 + 4;
            this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, rgOption.Bottom + 12);
        }

        private void btnEnter_Click(object sender, EventArgs e)
        {
            if (rgOption.SelectedIndex < 0)
            {
                MsgBox.ShowErrorMessage("请选择一个选项！", this.Text);
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
