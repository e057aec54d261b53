/*
 * Edits the layout, font, alignment and text of a single print label, either an existing control
 * passed in or a new one created on confirmation. The constructor loads the selectable source
 * items from the table and fills the alignment choices. It then copies the current values from the
 * passed control, or uses fixed defaults when none is given. Double-clicking a source item inserts
 * its name in brackets into the content at the caret. Confirming writes every field back to the
 * control, sets DialogResult to OK, and the caller then reads PrintItemControl.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using TALVITOR.Utility;
using TALVITOR.Win.Forms;

namespace TALVITOR.Win.DesignerHost
{
    public partial class frmDesignerExpressItemProperty : CLForm
    {
        /// <summary>
        /// Holds ContentAlignment values in the same order as the nine txtAlignment items, so a
        /// combo index maps directly to an alignment.
        /// </summary>
        List<int> lstAlignment;
        /// <summary>
        /// Null when the dialog was opened for a new item, until btnEnter_Click creates the label.
        /// </summary>
        Control _control;
        DataTable _tblSourceVoucherItem;

        ///打印项
        public Control PrintItemControl
        {
            get { return _control; }
        }

        public frmDesignerExpressItemProperty(Control ctl, DataTable tblSourceVoucherItem)
        {
            InitializeComponent();
            try
            {

                _tblSourceVoucherItem = tblSourceVoucherItem;
                // The inner try means a failure while loading the source list is only reported,
                // and the alignment choices and field values are still filled.
                try
                {
                    this.InitSourceItemList();
                }
                catch (Exception ex)
                {
                    MsgBox.ShowErrorMessage(ex.Message, this.Text);
                }


                txtAlignment.Items.AddRange(new object[] { "左边,顶部", "居中,顶部", "右边,顶部", "左边,中间", "居中,中间", "右边,中间", "左边,底部", "居中,底部", "右边,底部" });

                this.lstAlignment = new List<int>();
                lstAlignment.AddRange(new int[] { (int)ContentAlignment.TopLeft, (int)ContentAlignment.TopCenter, (int)ContentAlignment.TopRight, (int)ContentAlignment.MiddleLeft, (int)ContentAlignment.MiddleCenter, (int)ContentAlignment.MiddleRight, (int)ContentAlignment.BottomLeft, (int)ContentAlignment.BottomCenter, (int)ContentAlignment.BottomRight });

                // The added Right button clears the font; any other button opens the font dialog,
                // as handled in txtFont_ButtonClicked.
                txtFont.AddButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Right);

                if (ctl != null)
                {
                    #region  设置normal字段
                    this._control = ctl;


                    txtLeft.Text = ctl.Left.ToString();
                    txtTop.Text = ctl.Top.ToString();
                    txtHeight.Text = ctl.Height.ToString();
                    txtWidth.Text = ctl.Width.ToString();
                    

                    // Only a CLPrintLabel supplies font, alignment and text; any other control
                    // fills only the four layout fields.
                    if (ctl is CLPrintLabel)
                    {
                        var lbl = ctl as CLPrintLabel;

                        txtFont.Text = FontHelper.GetFontFamilyText(lbl.Font);
                        txtFont.KeyValue = FontHelper.GetFontFamily(lbl.Font);

                        int align = (int)lbl.TextAlign;
                        // The loop does not stop at the first match; if no entry matches,
                        // SelectedIndex is left unchanged.
                        for (int i = 0; i < lstAlignment.Count; i++)
                        {
                            if (lstAlignment[i] == align)
                                txtAlignment.SelectedIndex = i;
                        }
                        txtContent.Text = lbl.Text;
                    }
                    #endregion
                }
                else
                {
                    txtFont.Text = FontHelper.GetFontFamilyText(new Font("宋体", 11, FontStyle.Bold));
                    txtFont.KeyValue = FontHelper.GetFontFamily(new Font("宋体", 11, FontStyle.Bold));
                    // A new item starts at left 50, top 50, 100 wide and 23 high, using the first
                    // alignment choice, top-left.
                    this.txtLeft.Text = this.txtTop.Text = "50";
                    this.txtHeight.Text = "23";
                    this.txtWidth.Text = "100";
                    txtAlignment.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        private void txtFont_ButtonClicked(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Right)
            {
                this.txtFont.Text = this.txtFont.KeyValue = string.Empty;
                return;
            }

            FontDialog fd = new FontDialog();
            // When a font is already stored, the dialog opens showing that font; otherwise it
            // opens with its own default.
            if (txtFont.KeyValue.Length > 0)
                fd.Font = FontHelper.BuildFontbyFamily(txtFont.KeyValue);

            if (fd.ShowDialog() == DialogResult.OK)
            {
                txtFont.Text = FontHelper.GetFontFamilyText(fd.Font);
                txtFont.KeyValue = FontHelper.GetFontFamily(fd.Font);
            }
        }

        private void txtFont_KeyUp(object sender, KeyEventArgs e)
        {
            // The editor text is hidden, so Delete or Backspace is the keyboard way to clear the
            // chosen font.
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                txtFont.Text = this.txtFont.KeyValue = string.Empty;
            }
        }

        /// <summary>
        /// Two-way maps between an item's display name and its code, filled together; a duplicate
        /// name or code makes Hashtable.Add throw, leaving the list partly filled.
        /// </summary>
        private Hashtable ht_code_disp;
        private Hashtable ht_disp_code;

        private void InitSourceItemList()
        {
            // Returns early once the list has items, so a repeated call adds no duplicates.
            if (lvSource.Items.Count > 0)
                return;
            ht_disp_code = new Hashtable();
            ht_code_disp = new Hashtable();

            // Only rows whose ccardsection is 'T' are offered, ordered by itabindex.
            DataRow[] RowList = _tblSourceVoucherItem.Select("ccardsection = 'T'", "itabindex");
            foreach (DataRow dataRow in RowList)
            {
                string strCode = dataRow["ccarditemcode"].ToString(), strName = dataRow["ccarditemname"].ToString();
                lvSource.Items.Add(strName);
                ht_disp_code.Add(strName, strCode);
                ht_code_disp.Add(strCode, strName);
            }
        }


        /// <summary>
        /// 在光标所在位置插入字符串
        /// </summary>
        /// <param name="str"></param>
        private void InsertStrIntoFormula(string str)
        {
            // Replaces the current selection with str; for example, text "AB" with the caret at 1
            // and "[X]" gives "A[X]B", and the caret moves to 4.
            int p = this.txtContent.SelectionStart;
            this.txtContent.Text = this.txtContent.Text.Substring(0, p) + str + this.txtContent.Text.Substring(p + this.txtContent.SelectionLength);
            this.txtContent.SelectionStart = p + str.Length;
            this.txtContent.SelectionLength = 0;
        }

        private void lvSource_DoubleClick(object sender, EventArgs e)
        {
            if (lvSource.SelectedItems.Count > 0)
            {
                this.InsertStrIntoFormula("[" + this.lvSource.SelectedItem.ToString() + "]");
                this.txtContent.Focus();
            }
        }

        private void btnEnter_Click(object sender, EventArgs e)
        {
            // Empty content is rejected and the dialog stays open.
            if (txtContent.Text.Length == 0)
            {
                MsgBox.ShowErrorMessage("打印的内容不能为空？", "打印内容");
                return;
            }
            if (this._control == null) _control = new CLPrintLabel();

            // The layout fields are typed as Int, and TypeConvert.ToInt turns their text into the
            // control's position and size.
            this._control.Left = TypeConvert.ToInt(this.txtLeft.Text);
            this._control.Top = TypeConvert.ToInt(this.txtTop.Text);
            this._control.Width = TypeConvert.ToInt(this.txtWidth.Text);
            this._control.Height = TypeConvert.ToInt(this.txtHeight.Text);

            // An empty font key keeps the label's existing font.
            if (txtFont.KeyValue.Length > 0)
                (this._control as CLPrintLabel).Font = FontHelper.BuildFontbyFamily(txtFont.KeyValue);

            (this._control as CLPrintLabel).Text = txtContent.Text;
            (this._control as CLPrintLabel).TextAlign = (ContentAlignment)lstAlignment[txtAlignment.SelectedIndex];

            // The result is set only after all values are written, so a caller that sees OK reads
            // the updated control.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void frmDesignerExpressItemProperty_Shown(object sender, EventArgs e)
        {
            txtContent.Focus();
        }

    }
}
