/*
 * Extends the DevExpress picture editor with two extra values, an image index and a flag for
 * whether the image resource is on an FTP server. Both are hidden from the designer's property
 * grid. This class only stores them and never reads them itself.
 */
namespace TALVITOR.Win.Forms
{
    using System.Windows.Forms;
    using System.ComponentModel;

    /// <summary>
    /// 图片框控件
    /// </summary>
    public class CLPictureBox : DevExpress.XtraEditors.PictureEdit
    {
        /// <summary>
        /// 图片索引
        /// </summary>
        private int _imgIndex;
     
        /// <summary>
        /// 图片资源是否在FTP服务器上
        /// 默认 False
        /// </summary>
        private bool _imgResourceFromFTP;

        /// <summary>
        /// CLPictureBox构造函数
        /// </summary>
        public CLPictureBox()
            : base()
        {
         
        }
      
        /// <summary>
        /// 图片集合的索引(不设置Image属性时可使用此属性)
        /// </summary>
        [DefaultValue(0)]
        [Browsable(false)]
        public int ImageIndex
        {
            // A plain stored value that this class neither checks for range nor uses to pick an
            // image.
            get { return _imgIndex; }
            set { _imgIndex = value; }
        }

        /// <summary>
        /// Starts false. Setting it changes nothing in this class beyond the stored value.
        /// </summary>
        [DefaultValue(false)]
        [Browsable(false)]
        public bool ImgResourceFromFTP
        {
            get { return _imgResourceFromFTP; }
            set { _imgResourceFromFTP = value; }
        }

    }
}
