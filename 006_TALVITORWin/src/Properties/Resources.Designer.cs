namespace TALVITOR.Win.Properties
{
    /// <summary>
    /// 强类型资源类，读取 Resources.resx 中的图片和字符串。
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("TALVITOR.Win.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static System.Drawing.Bitmap error
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("error", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap question
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("question", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap information
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("information", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap folder_actions_setup
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_actions_setup", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap RibbonUserDesigner_WindowsLarge
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("RibbonUserDesigner_WindowsLarge", resourceCulture))); }
        }

        internal static System.Drawing.Bitmap title_base
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("title_base", resourceCulture))); }
        }

        /// <summary>
        /// 找不到编码档案时的提示，{0}是查找的值
        /// </summary>
        internal static string msg_NotFindCoding
        {
            get { return ResourceManager.GetString("msg_NotFindCoding", resourceCulture); }
        }
    }
}
