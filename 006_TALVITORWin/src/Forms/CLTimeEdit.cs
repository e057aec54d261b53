using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace TALVITOR.Win.Forms
{
    /// <summary>
    /// 时间选择控件
    /// </summary>
    public class CLTimeEdit : DevExpress.XtraEditors.TimeEdit
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public CLTimeEdit()
        {
        }
    }
}
