using DevExpress.XtraEditors.Repository;

namespace TALVITOR.Win.Forms
{
    /// <summary>
    /// Combo box repository item with no added settings, for use in grids.
    /// </summary>
    public class CLRepositoryItemComboBox : RepositoryItemComboBox
    {
        public CLRepositoryItemComboBox()
        {
        }
    }
}
