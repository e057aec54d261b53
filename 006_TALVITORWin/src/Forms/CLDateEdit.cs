using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using TALVITOR.Utility;

namespace TALVITOR.Win.Forms
{
    /// <summary>
    /// 日期选择控件
    /// </summary>
    public class CLDateEdit : DevExpress.XtraEditors.DateEdit
    {
        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public CLDateEdit()
        {

        }
        #endregion
    }

    /// <summary>
    /// 日期范围选择控件
    /// </summary>
    public class CLPeriodDate : CLGroupBox
    {
        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public CLPeriodDate()
        {
            
        }
        #endregion
    }

}
