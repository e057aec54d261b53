using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using TALVITOR.Utility;
using TALVITOR.Win.Forms;

namespace TALVITOR.Win.DesignerHost
{
    /// <summary>
    /// 设计对象属性：其他对象通用的文本、位置、大小、字体和颜色
    /// </summary>
    public partial class frmDesignerItemProperty : CLForm
    {
        private Control _control;

        public frmDesignerItemProperty(Control ctl)
        {
            InitializeComponent();
            _control = ctl;
            // The extra Right button clears the font, as in the other property dialogs.
            txtFont.AddButton(ButtonPredefines.Right);
            txtContent.Text = ctl.Text;
            txtLeft.Text = ctl.Left.ToString();
            txtTop.Text = ctl.Top.ToString();
            txtWidth.Text = ctl.Width.ToString();
            txtHeight.Text = ctl.Height.ToString();
            txtFont.Text = FontHelper.GetFontFamilyText(ctl.Font);
            txtFont.KeyValue = FontHelper.GetFontFamily(ctl.Font);
            txtColor.EditValue = ctl.ForeColor;
            txtBackColor.EditValue = ctl.BackColor;
        }

        private void txtFont_ButtonClicked(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Right)
            {
                txtFont.Text = txtFont.KeyValue = string.Empty;
                return;
            }
            FontDialog dlg = new FontDialog();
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

        private void btnEnter_Click(object sender, EventArgs e)
        {
            _control.Text = txtContent.Text;
            _control.Left = TypeConvert.ToInt(txtLeft.Text);
            _control.Top = TypeConvert.ToInt(txtTop.Text);
            _control.Width = TypeConvert.ToInt(txtWidth.Text);
            _control.Height = TypeConvert.ToInt(txtHeight.Text);
            // An empty font leaves the control's own; a colour is set only when it was changed,
            // since not every control takes a transparent back colour.
            if (txtFont.KeyValue.Length > 0)
            {
                _control.Font = FontHelper.BuildFontbyFamily(txtFont.KeyValue);
            }
            if (txtColor.EditValue is Color && (Color)txtColor.EditValue != _control.ForeColor)
            {
                _control.ForeColor = (Color)txtColor.EditValue;
            }
            if (txtBackColor.EditValue is Color && (Color)txtBackColor.EditValue != _control.BackColor)
            {
                _control.BackColor = (Color)txtBackColor.EditValue;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
