using System;
using System.Drawing;
using System.Windows.Forms;
using TALVITOR.Utility;
using TALVITOR.Win.Designer;
using TALVITOR.Win.Forms;

namespace TALVITOR.Win.DesignerHost
{
    /// <summary>
    /// 菜单按钮属性：标题、位置、大小和图片(图片库)
    /// </summary>
    public partial class frmDesignerMenuButtonProperty : CLForm
    {
        private CLMenuButton _button;
        private string _menuId = string.Empty, _menuName = string.Empty;

        /// <summary>
        /// 修改时为传入的按钮；新建时确定后才创建
        /// </summary>
        public CLMenuButton Button
        {
            get { return _button; }
        }

        /// <summary>
        /// 修改已有的菜单按钮
        /// </summary>
        public frmDesignerMenuButtonProperty(CLMenuButton button)
        {
            InitializeComponent();
            _button = button;
            _menuId = button.MenuId;
            _menuName = button.MenuName;
            txtCaption.Text = button.Text;
            txtLeft.Text = button.Left.ToString();
            txtTop.Text = button.Top.ToString();
            txtWidth.Text = button.Width.ToString();
            txtHeight.Text = button.Height.ToString();
            picImage.Image = button.Image;
            picImage.ImageIndex = button.ImageIndexInDBResource;
            lblMenu.Text = "菜单：" + _menuName;
        }

        /// <summary>
        /// 为菜单新建按钮：默认以菜单名为标题，位于(50,50)，大小85×58
        /// </summary>
        public frmDesignerMenuButtonProperty(string menuId, string menuName)
        {
            InitializeComponent();
            _menuId = menuId;
            _menuName = menuName;
            txtCaption.Text = menuName;
            txtLeft.Text = txtTop.Text = "50";
            txtWidth.Text = "85";
            txtHeight.Text = "58";
            lblMenu.Text = "菜单：" + _menuName;
        }

        private void btnSelectImage_Click(object sender, EventArgs e)
        {
            // A library entry opens at its index; otherwise the current image is handed over.
            frmImageResource frm = picImage.ImageIndex > 0
                ? new frmImageResource("card", picImage.ImageIndex, false)
                : new frmImageResource("card", picImage.Image);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                picImage.ImageIndex = frm.FromSource == 0 ? 0 : frm.SelectedImageIndex;
                picImage.Image = frm.Image;
            }
        }

        private void btnClearImage_Click(object sender, EventArgs e)
        {
            picImage.Image = null;
            picImage.ImageIndex = 0;
        }

        private void btnEnter_Click(object sender, EventArgs e)
        {
            if (TypeConvert.ToInt(txtWidth.Text) <= 0 || TypeConvert.ToInt(txtHeight.Text) <= 0)
            {
                MsgBox.ShowErrorMessage("宽度和高度必须大于0！", this.Text);
                return;
            }
            if (_button == null)
            {
                _button = new CLMenuButton();
                _button.MenuId = _menuId;
                _button.MenuName = _menuName;
            }
            _button.Text = txtCaption.Text;
            _button.Location = new Point(TypeConvert.ToInt(txtLeft.Text), TypeConvert.ToInt(txtTop.Text));
            _button.Size = new Size(TypeConvert.ToInt(txtWidth.Text), TypeConvert.ToInt(txtHeight.Text));
            _button.Image = picImage.Image;
            _button.ImageIndexInDBResource = picImage.Image == null ? 0 : picImage.ImageIndex;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
