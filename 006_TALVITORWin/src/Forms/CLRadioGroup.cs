namespace TALVITOR.Win.Forms
{
    /// <summary>
    /// 单选按钮组，不增加行为，给窗体一个工程自己的单选组类型。
    /// </summary>
    public class CLRadioGroup : DevExpress.XtraEditors.RadioGroup
    {
        public CLRadioGroup()
        { }
    }
}
