using System.Windows.Forms;

namespace TALVITOR.Win.Forms
{
    /// <summary>
    /// 快递单打印设计中的打印项目标签。设计面板把它和CLLabelSimple当作不同的对象处理。
    /// </summary>
    public class CLPrintLabel : Label
    {
        public CLPrintLabel()
        {
        }
    }
}
