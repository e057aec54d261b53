using DevExpress.XtraEditors.Repository;

namespace TALVITOR.Win.Forms
{
    /// <summary>
    /// Date editor repository item for grids; EditMask is the mask the editor types with.
    /// </summary>
    public class CLRepositoryItemDateEdit : RepositoryItemDateEdit
    {
        public CLRepositoryItemDateEdit()
        {
        }

        public string EditMask
        {
            get { return Mask.EditMask; }
            set { Mask.EditMask = value; }
        }
    }
}
