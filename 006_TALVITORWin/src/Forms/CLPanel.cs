namespace TALVITOR.Win.Forms
{
    /// <summary>
    /// 窗体上通用的面板，不增加行为，给窗体一个工程自己的面板类型。
    /// </summary>
    public class CLPanel : DevExpress.XtraEditors.PanelControl
    {
        public CLPanel()
        { }
    }
}
