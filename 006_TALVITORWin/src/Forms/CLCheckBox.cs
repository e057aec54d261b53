/*
 * Subclasses the DevExpress check editor without adding any behavior.
 */
using DevExpress.XtraEditors;

namespace TALVITOR.Win.Forms
{
    public class CLCheckBox : DevExpress.XtraEditors.CheckEdit
    {
        public CLCheckBox()
        {
        }
    }
}
