/*
 * A dialog that edits one text-or-image item on a designer surface: its position and size, plus
 * either label styling or a picture. The constructor that takes a control copies that control's
 * state into the editors and removes the tab that does not apply; passing null fills in defaults
 * instead. btnEnter_Click writes the editors back into that control, or creates a label or picture
 * box depending on whether an image is present, then closes with OK so the caller can read
 * OtherItemControl. Images are picked through an FTP-backed or a database-backed resource dialog,
 * chosen by _imageFromFTPResource.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab;
using TALVITOR.Entity;
using TALVITOR.Utility;
using TALVITOR.DBUtility;
using TALVITOR.Win.Designer;
using TALVITOR.Win.FTP;
using TALVITOR.Win.Forms;
namespace TALVITOR.Win.DesignerHost
{
    /// <summary>
    /// 设校器预览项设置窗体
    /// </summary>
    public class frmDesignerOtherItemProperty : CLForm
    {
        /// <summary>
        /// Parallel to the txtAlignment items, so combo index i maps to the ContentAlignment value
        /// at i. For example, index 4 ("居中,中间") gives 32, which is MiddleCenter.
        /// </summary>
        private List<int> lstAlignment;
        /// <summary>
        /// Stays null for a new item until btnEnter_Click creates the label or picture box;
        /// otherwise it is the control passed in and is edited in place.
        /// </summary>
        private Control _control = null;
        /// <summary>
        /// Selects the image picker: true uses the FTP resource dialog, false the database one.
        /// </summary>
        private bool _imageFromFTPResource;

        /// <summary>
        /// 其他对象控件
        /// </summary>
        public Control OtherItemControl
        {
            get { return _control; }
        }

        /// <summary>
        /// Chains to this(null) so the default layout values are filled first. If FTP images are
        /// requested while the FTP password is empty, the image tab is removed and only a text item
        /// can be created.
        /// </summary>
        public frmDesignerOtherItemProperty(bool imageFromFTPResource)
            : this(null)
        {
            _imageFromFTPResource = imageFromFTPResource;
            if (_imageFromFTPResource && PubConstant.FTPPassword.Length == 0)
            {
                this.clTabControl1.TabPages.Remove(pagImage);
            }
        }

        public frmDesignerOtherItemProperty(Control ctl)
        {
            InitializeComponent();

            // The order of these captions must match lstAlignment below, because only the index
            // links them.
            txtAlignment.Items.AddRange(new object[] { "左边,顶部", "居中,顶部", "右边,顶部", 
                "左边,中间", "居中,中间", "右边,中间", "左边,底部", "居中,底部", "右边,底部" });
            lstAlignment = new List<int>();
            lstAlignment.AddRange(new int[] { 1, 2, 4, 16, 32, 64, 256, 512, 1024 });
            // txtFont_ButtonClicked treats this Right-kind button as "clear font"; any other
            // button opens the font dialog.
            txtFont.AddButton(ButtonPredefines.Right);

            if (ctl != null)
            {
                _control = ctl;
                txtLeft.Text = ctl.Left.ToString();
                txtTop.Text = ctl.Top.ToString();
                txtHeight.Text = ctl.Height.ToString();
                txtWidth.Text = ctl.Width.ToString();

                // A label takes the text tab. Its font is kept both as display text and as a
                // family key in KeyValue, which btnEnter_Click later rebuilds into a Font.
                if (ctl is CLLabelSimple)
                {
                    CLLabelSimple itemControl = ctl as CLLabelSimple;
                    txtFont.Text = FontHelper.GetFontFamilyText(itemControl.Font);
                    txtFont.KeyValue = FontHelper.GetFontFamily(itemControl.Font);
                    txtColor.EditValue = itemControl.ForeColor;
                    int alignment = (int)itemControl.TextAlign;
                    // Finds the combo index whose value equals the label's TextAlign; if no value
                    // matches, the selection is not changed.
                    for (int i = 0; i < this.lstAlignment.Count; i++)
                    {
                        if (lstAlignment[i] == alignment)
                        {
                            txtAlignment.SelectedIndex = i;
                        }
                    }

                    txtContent.Text = itemControl.Text;

                    chkBorder.Checked = itemControl.BorderStyle == BorderStyle.FixedSingle;

                    // The image tab is dropped so an existing label cannot be turned into a
                    // picture.
                    this.clTabControl1.TabPages.Remove(pagImage);
                }
                else if (ctl is CLPictureBox)
                {
                    CLPictureBox clPic = ctl as CLPictureBox;

                    picImage.Image = clPic.Image;
                    picImage.ImageIndex = clPic.ImageIndex;
                    // An existing picture keeps its own image source, which overrides any flag
                    // from the other constructor.
                    _imageFromFTPResource = clPic.ImgResourceFromFTP;
                    picImage.Properties.SizeMode = clPic.Properties.SizeMode;
                    chkStretch.Checked = clPic.Properties.SizeMode == PictureSizeMode.Stretch;

                    chkBorder.Checked = clPic.BorderStyle == DevExpress.XtraEditors.Controls.BorderStyles.Simple;

                    this.clTabControl1.TabPages.Remove(pagLabel);
                }
            }
            else
            {
                // New item defaults: 50,50 position, 100×23 size and the first alignment
                // (top-left).
                this.txtLeft.Text = this.txtTop.Text = "50";
                this.txtHeight.Text = "23";
                this.txtWidth.Text = "100";
                this.txtAlignment.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Clearing empties both Text and KeyValue together, because btnEnter_Click applies a font
        /// only when KeyValue is non-empty.
        /// </summary>
        private void txtFont_ButtonClicked(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Right)
            {
                this.txtFont.Text = string.Empty;
                this.txtFont.KeyValue = string.Empty;
            }
            else
            {
                FontDialog dlg = new FontDialog();
                // The dialog is seeded from the stored family key only when one exists; otherwise
                // it opens with its own default font.
                if (txtFont.KeyValue.Length > 0)
                {
                    dlg.Font = FontHelper.BuildFontbyFamily(txtFont.KeyValue);
                }
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    txtFont.Text = FontHelper.GetFontFamilyText(dlg.Font);
                    txtFont.KeyValue = FontHelper.GetFontFamily(dlg.Font);
                }
            }
        }

        /// <summary>
        /// Delete or Backspace clears the whole font selection instead of editing characters, since
        /// the editor text is hidden.
        /// </summary>
        private void txtFont_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                this.txtFont.Text = this.txtFont.KeyValue = string.Empty;
            }
        }

        private void btnSelectImage_Click(object sender, EventArgs e)
        {
            if (_imageFromFTPResource)
            {
                SelectFromFTPResource();
            }
            else
            {
                SelectFromDBResource();
            }
        }

        /// <summary>
        /// An ImageIndex above 0 means the current picture is a library entry and is opened by
        /// index; otherwise the raw image is passed. When the dialog reports FromSource 0, the
        /// index is reset to 0, so the picture is kept as an image only and not as a library
        /// reference.
        /// </summary>
        private void SelectFromDBResource()
        {
            frmImageResource frm = null;
            if (picImage.ImageIndex > 0)
            {
                frm = new frmImageResource("card", this.picImage.ImageIndex, false);
            }
            else
            {
                frm = new frmImageResource("card", this.picImage.Image);
            }
            if (frm.ShowDialog() == DialogResult.OK)
            {
                if (frm.FromSource == 0)
                {
                    this.picImage.ImageIndex = 0;
                }
                else
                {
                    this.picImage.ImageIndex = frm.SelectedImageIndex;
                }
                this.picImage.Image = frm.Image;
                // The stretch choice is applied again to the newly loaded image.
                this.picImage.Properties.SizeMode = this.chkStretch.Checked ? PictureSizeMode.Stretch : PictureSizeMode.Clip;
            }
        }

        private void SelectFromFTPResource()
        {
            frmFTPImageResource frm = null;
            if (picImage.ImageIndex > 0)
            {
                frm = new frmFTPImageResource("card", this.picImage.ImageIndex);
            }
            else
            {
                frm = new frmFTPImageResource("card", this.picImage.Image);
            }
            // The picker may already be disposed right after construction; in that case there is
            // nothing to show.
            if (frm.IsDisposed) { return; }
            frm.UseInPOS = true;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                this.picImage.ImageIndex = frm.SelectedImageIndex;
                this.picImage.Image = frm.Image;
                // The stretch choice is applied again to the newly loaded image.
                this.picImage.Properties.SizeMode = this.chkStretch.Checked ? PictureSizeMode.Stretch : PictureSizeMode.Clip;
            }
        }

        private void btnClearImage_Click(object sender, EventArgs e)
        {
            // Setting the image to null makes btnEnter_Click create a label for a new item.
            // ImageIndex 0 marks "no library entry".
            picImage.Image = null;
            picImage.ImageIndex = 0;
        }

        private void btnEnter_Click(object sender, EventArgs e)
        {
            // Asks for confirmation only when there is neither an image nor text; answering No
            // leaves the dialog open.
            if (picImage.Image == null && txtContent.Text.Length == 0)
            {
                if (MsgBox.ShowQuestionMessage("文本内容为空，你确认要更改吗？", "文本") == DialogResult.No)
                {
                    return;
                }
            }
            // A new item becomes a picture box only if an image was chosen, and a label otherwise.
            if (_control == null)
            {
                if (picImage.Image == null)
                {
                    _control = new CLLabelSimple();
                }
                else
                {
                    _control = new CLPictureBox();
                }
            }
            // Layout values are applied to both control kinds before the type-specific properties.
            _control.Left = TypeConvert.ToInt(txtLeft.Text);
            _control.Top = TypeConvert.ToInt(txtTop.Text);
            _control.Width = TypeConvert.ToInt(txtWidth.Text);
            _control.Height = TypeConvert.ToInt(txtHeight.Text);
            if (_control is CLLabelSimple)
            {
                // An empty font key leaves the label's current font unchanged.
                if (txtFont.KeyValue.Length > 0)
                {
                    (_control as CLLabelSimple).Font = FontHelper.BuildFontbyFamily(txtFont.KeyValue);
                }
                (_control as CLLabelSimple).Text = txtContent.Text;
                (_control as CLLabelSimple).TextAlign = (ContentAlignment)lstAlignment[txtAlignment.SelectedIndex];
                // A null color also leaves the current ForeColor unchanged.
                if (txtColor.EditValue != null)
                {
                    (_control as CLLabelSimple).ForeColor = (Color)txtColor.EditValue;
                }
                (_control as CLLabelSimple).BorderStyle = chkBorder.Checked ? BorderStyle.FixedSingle : BorderStyle.None;
            }
            else
            {
                (_control as CLPictureBox).ImageIndex = picImage.ImageIndex;
                (_control as CLPictureBox).ImgResourceFromFTP = _imageFromFTPResource;
                (_control as CLPictureBox).Image = picImage.Image;
                (_control as CLPictureBox).Properties.SizeMode = picImage.Properties.SizeMode;
                (_control as CLPictureBox).BorderStyle = chkBorder.Checked ? BorderStyles.Simple : BorderStyles.NoBorder;
            }
            // DialogResult is set before Close so the caller can see OK and read OtherItemControl.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void chkStretch_CheckedChanged(object sender, EventArgs e)
        {
            // The designer loads picImage in Zoom mode, and it stays that way until this box is
            // toggled or an image is picked; after that only Stretch or Clip is used.
            if (this.chkStretch.Checked)
            {
                this.picImage.Properties.SizeMode = PictureSizeMode.Stretch;
            }
            else
            {
                this.picImage.Properties.SizeMode = PictureSizeMode.Clip;
            }
        }

        /// <summary>
        /// Designer-managed controls, created and laid out in InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private CLCheckBox chkBorder;
        private CLTabControl clTabControl1;
        private XtraTabPage pagLabel;
        private CLButtonEdit txtContent;
        private CLButtonEdit txtAlignment;
        private CLButtonEdit txtColor;
        private CLButtonEdit txtFont;
        private XtraTabPage pagImage;
        private CLCheckBox chkStretch;
        private CLButton btnClearImage;
        private CLButton btnSelectImage;
        private CLPictureBox picImage;
        private CLButton btnCancel;
        private CLButton btnEnter;
        private CLGroupBox clGroupBox1;
        private CLButtonEdit txtHeight;
        private CLButtonEdit txtWidth;
        private CLButtonEdit txtTop;
        private CLButtonEdit txtLeft;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the font, stretch, clear, select and confirm handlers.
        /// Cancel has no handler and closes through its DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkBorder = new CLCheckBox();
            this.clTabControl1 = new CLTabControl();
            this.pagLabel = new XtraTabPage();
            this.txtContent = new CLButtonEdit();
            this.txtAlignment = new CLButtonEdit();
            this.txtColor = new CLButtonEdit();
            this.txtFont = new CLButtonEdit();
            this.pagImage = new XtraTabPage();
            this.chkStretch = new CLCheckBox();
            this.btnClearImage = new CLButton();
            this.btnSelectImage = new CLButton();
            this.picImage = new CLPictureBox();
            this.btnCancel = new CLButton();
            this.btnEnter = new CLButton();
            this.clGroupBox1 = new CLGroupBox();
            this.txtHeight = new CLButtonEdit();
            this.txtWidth = new CLButtonEdit();
            this.txtTop = new CLButtonEdit();
            this.txtLeft = new CLButtonEdit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBorder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clTabControl1)).BeginInit();
            this.clTabControl1.SuspendLayout();
            this.pagLabel.SuspendLayout();
            this.pagImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkStretch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).BeginInit();
            this.clGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkBorder
            // 
            this.chkBorder.Location = new Point(9, 271);
            this.chkBorder.Name = "chkBorder";
            this.chkBorder.Properties.Caption = "是否有边框";
            this.chkBorder.Size = new Size(88, 19);
            this.chkBorder.TabIndex = 12;
            // 
            // clTabControl1
            // 
            this.clTabControl1.Location = new Point(126, 4);
            this.clTabControl1.Name = "clTabControl1";
            this.clTabControl1.SelectedTabPage = this.pagLabel;
            this.clTabControl1.Size = new Size(338, 261);
            this.clTabControl1.TabIndex = 11;
            this.clTabControl1.TabPages.AddRange(new XtraTabPage[] {
            this.pagLabel,
            this.pagImage});
            // 
            // pagLabel
            // 
            this.pagLabel.Controls.Add(this.txtContent);
            this.pagLabel.Controls.Add(this.txtAlignment);
            this.pagLabel.Controls.Add(this.txtColor);
            this.pagLabel.Controls.Add(this.txtFont);
            this.pagLabel.Name = "pagLabel";
            this.pagLabel.Size = new Size(331, 231);
            this.pagLabel.Text = "文字";
            // 
            // txtContent
            // 
            this.txtContent.AsTextEditType = TextEditTypeEnum.MemoEdit;
            this.txtContent.BackColor = Color.Transparent;
            this.txtContent.Caption = "内容";
            this.txtContent.EditValue = "";
            this.txtContent.Location = new Point(21, 76);
            this.txtContent.Name = "txtContent";
            this.txtContent.Size = new Size(293, 135);
            this.txtContent.TabIndex = 3;
            // 
            // txtAlignment
            // 
            this.txtAlignment.AsTextEditType = TextEditTypeEnum.ComboBoxEdit;
            this.txtAlignment.BackColor = Color.Transparent;
            this.txtAlignment.Caption = "对齐方式";
            this.txtAlignment.Location = new Point(172, 49);
            this.txtAlignment.Name = "txtAlignment";
            this.txtAlignment.Size = new Size(142, 20);
            this.txtAlignment.TabIndex = 2;
            this.txtAlignment.TextEditStyle = TextEditStyles.HideTextEditor;
            // 
            // txtColor
            // 
            this.txtColor.AsTextEditType = TextEditTypeEnum.ColorEdit;
            this.txtColor.BackColor = Color.Transparent;
            this.txtColor.Caption = "颜色";
            this.txtColor.EditValue = Color.Empty;
            this.txtColor.Location = new Point(28, 49);
            this.txtColor.Name = "txtColor";
            this.txtColor.Size = new Size(138, 20);
            this.txtColor.TabIndex = 1;
            this.txtColor.TextEditStyle = TextEditStyles.HideTextEditor;
            // 
            // txtFont
            // 
            this.txtFont.AsTextEditType = TextEditTypeEnum.ButtonEdit;
            this.txtFont.BackColor = Color.Transparent;
            this.txtFont.Caption = "字体";
            this.txtFont.EditValue = "";
            this.txtFont.Location = new Point(28, 22);
            this.txtFont.Name = "txtFont";
            this.txtFont.Size = new Size(286, 20);
            this.txtFont.TabIndex = 0;
            this.txtFont.TextEditStyle = TextEditStyles.HideTextEditor;
            this.txtFont.ButtonClicked += new ButtonPressedEventHandler(this.txtFont_ButtonClicked);
            this.txtFont.KeyUp += new KeyEventHandler(this.txtFont_KeyUp);
            // 
            // pagImage
            // 
            this.pagImage.Controls.Add(this.chkStretch);
            this.pagImage.Controls.Add(this.btnClearImage);
            this.pagImage.Controls.Add(this.btnSelectImage);
            this.pagImage.Controls.Add(this.picImage);
            this.pagImage.Name = "pagImage";
            this.pagImage.Size = new Size(331, 231);
            this.pagImage.Text = "图片";
            // 
            // chkStretch
            // 
            this.chkStretch.Location = new Point(3, 209);
            this.chkStretch.Name = "chkStretch";
            this.chkStretch.Properties.Caption = "拉伸显示";
            this.chkStretch.Size = new Size(72, 19);
            this.chkStretch.TabIndex = 33;
            this.chkStretch.CheckedChanged += new EventHandler(this.chkStretch_CheckedChanged);
            // 
            // btnClearImage
            // 
            this.btnClearImage.Location = new Point(267, 41);
            this.btnClearImage.Name = "btnClearImage";
            this.btnClearImage.Size = new Size(60, 23);
            this.btnClearImage.TabIndex = 32;
            this.btnClearImage.Text = "清除";
            this.btnClearImage.Click += new EventHandler(this.btnClearImage_Click);
            // 
            // btnSelectImage
            // 
            this.btnSelectImage.Location = new Point(267, 12);
            this.btnSelectImage.Name = "btnSelectImage";
            this.btnSelectImage.Size = new Size(60, 23);
            this.btnSelectImage.TabIndex = 31;
            this.btnSelectImage.Text = "选择(&C)";
            this.btnSelectImage.Click += new EventHandler(this.btnSelectImage_Click);
            // 
            // picImage
            // 
            this.picImage.ImageIndex = 0;
            this.picImage.Location = new Point(5, 3);
            this.picImage.Name = "picImage";
            this.picImage.Properties.NullText = "请从资源库中选择商品图片";
            this.picImage.Properties.SizeMode = PictureSizeMode.Zoom;
            this.picImage.Size = new Size(256, 200);
            this.picImage.TabIndex = 30;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(317, 270);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(97, 27);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "取消(&C)";
            // 
            // btnEnter
            // 
            this.btnEnter.Location = new Point(203, 270);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new Size(97, 27);
            this.btnEnter.TabIndex = 9;
            this.btnEnter.Text = "确认(&E)";
            this.btnEnter.Click += new EventHandler(this.btnEnter_Click);
            // 
            // clGroupBox1
            // 
            this.clGroupBox1.Controls.Add(this.txtHeight);
            this.clGroupBox1.Controls.Add(this.txtWidth);
            this.clGroupBox1.Controls.Add(this.txtTop);
            this.clGroupBox1.Controls.Add(this.txtLeft);
            this.clGroupBox1.Location = new Point(3, 4);
            this.clGroupBox1.Name = "clGroupBox1";
            this.clGroupBox1.Size = new Size(117, 261);
            this.clGroupBox1.TabIndex = 8;
            this.clGroupBox1.Text = "布局";
            // 
            // txtHeight
            // 
            this.txtHeight.BackColor = Color.Transparent;
            this.txtHeight.Caption = "高度";
            this.txtHeight.DataType = DataTypeEnum.Int;
            this.txtHeight.EditValue = "";
            this.txtHeight.Location = new Point(8, 118);
            this.txtHeight.Name = "txtHeight";
            this.txtHeight.Size = new Size(97, 20);
            this.txtHeight.TabIndex = 6;
            // 
            // txtWidth
            // 
            this.txtWidth.BackColor = Color.Transparent;
            this.txtWidth.Caption = "宽度";
            this.txtWidth.DataType = DataTypeEnum.Int;
            this.txtWidth.EditValue = "";
            this.txtWidth.Location = new Point(8, 91);
            this.txtWidth.Name = "txtWidth";
            this.txtWidth.Size = new Size(97, 20);
            this.txtWidth.TabIndex = 5;
            // 
            // txtTop
            // 
            this.txtTop.BackColor = Color.Transparent;
            this.txtTop.Caption = "顶部";
            this.txtTop.DataType = DataTypeEnum.Int;
            this.txtTop.EditValue = "";
            this.txtTop.Location = new Point(8, 64);
            this.txtTop.Name = "txtTop";
            this.txtTop.Size = new Size(97, 20);
            this.txtTop.TabIndex = 2;
            // 
            // txtLeft
            // 
            this.txtLeft.BackColor = Color.Transparent;
            this.txtLeft.Caption = "左边";
            this.txtLeft.DataType = DataTypeEnum.Int;
            this.txtLeft.EditValue = "";
            this.txtLeft.Location = new Point(8, 37);
            this.txtLeft.Name = "txtLeft";
            this.txtLeft.Size = new Size(97, 20);
            this.txtLeft.TabIndex = 1;
            // 
            // frmDesignerOtherItemProperty
            // 
            this.Appearance.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(465, 302);
            this.Controls.Add(this.chkBorder);
            this.Controls.Add(this.clTabControl1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.clGroupBox1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDesignerOtherItemProperty";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "文本/图像对象设置";
            ((System.ComponentModel.ISupportInitialize)(this.chkBorder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clTabControl1)).EndInit();
            this.clTabControl1.ResumeLayout(false);
            this.pagLabel.ResumeLayout(false);
            this.pagImage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkStretch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).EndInit();
            this.clGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
