/*
 * A DevExpress DateEdit subclass whose constructor adds nothing beyond the base.
 */
using DevExpress.XtraEditors;

namespace TALVITOR.Win.Forms
{
    public class CLDateTimePicker : DateEdit
    {
        //新建时间选择控件
        public CLDateTimePicker()
            : base()
        {
           

          
        }

    }
}
