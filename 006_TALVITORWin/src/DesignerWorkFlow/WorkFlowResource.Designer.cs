namespace TALVITOR.Win.DesignerWorkFlow
{
    /// <summary>
    /// 工作流的内置图片资源(WorkFlowResource.resx)。菜单按钮的图片按名称从这里读取。
    /// </summary>
    internal class WorkFlowResource
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal WorkFlowResource()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("TALVITOR.Win.DesignerWorkFlow.WorkFlowResource", typeof(WorkFlowResource).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        /// 没有指定图片的菜单使用的通用功能图片
        /// </summary>
        internal static System.Drawing.Bitmap common_fun
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("common_fun", resourceCulture))); }
        }
    }
}
