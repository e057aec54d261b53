namespace TALVITOR.Win.Forms
{
    /// <summary>
    /// 窗体上通用的按钮，不增加行为，给窗体一个工程自己的按钮类型。
    /// </summary>
    public class CLButton : DevExpress.XtraEditors.SimpleButton
    {
        public CLButton()
        { }
    }
}
