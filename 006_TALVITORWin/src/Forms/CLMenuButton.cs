using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace TALVITOR.Win.Forms
{
    /// <summary>
    /// 流程图上的菜单按钮：记住它打开的菜单和它的图片来源(图片库序号或资源文件中的图片名)
    /// </summary>
    public class CLMenuButton : SimpleButton
    {
        private string menuId = string.Empty;
        private string menuName = string.Empty;
        private int imageIndexInDBResource;
        private string imageNameInFileResource = string.Empty;
        private BorderStyles borderStyle = BorderStyles.UltraFlat;

        public CLMenuButton()
        {
            this.ImageLocation = ImageLocation.TopCenter;
        }

        /// <summary>
        /// 菜单编号，为空的按钮只做装饰，单击不执行菜单
        /// </summary>
        public string MenuId
        {
            get { return menuId; }
            set { menuId = value; }
        }

        /// <summary>
        /// 菜单名称
        /// </summary>
        public string MenuName
        {
            get { return menuName; }
            set { menuName = value; }
        }

        /// <summary>
        /// 图片在数据库图片库中的序号，0表示不是图片库中的图片
        /// </summary>
        public int ImageIndexInDBResource
        {
            get { return imageIndexInDBResource; }
            set { imageIndexInDBResource = value; }
        }

        /// <summary>
        /// 图片在工作流资源文件(WorkFlowResource)中的名称
        /// </summary>
        public string ImageNameInFileResource
        {
            get { return imageNameInFileResource; }
            set { imageNameInFileResource = value; }
        }

        /// <summary>
        /// 边框：鼠标移入时为Default，移出时恢复UltraFlat
        /// </summary>
        public BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; this.Invalidate(); }
        }
    }
}
