/*
 * Subclasses the DevExpress list box control without adding any behavior.
 */
using DevExpress.XtraEditors;

namespace TALVITOR.Win.Forms
{
    public class CLListBox : DevExpress.XtraEditors.ListBoxControl
    {
        public CLListBox()
        {
        }
    }
}
