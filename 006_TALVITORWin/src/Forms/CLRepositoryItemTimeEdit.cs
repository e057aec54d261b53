/*
 * Subclasses the DevExpress time-edit repository item with no added members.
 */
using DevExpress.XtraEditors.Repository;

namespace TALVITOR.Win.Forms
{
    public class CLRepositoryItemTimeEdit : RepositoryItemTimeEdit
    {
        public  CLRepositoryItemTimeEdit()
        {
        }
    }
}
