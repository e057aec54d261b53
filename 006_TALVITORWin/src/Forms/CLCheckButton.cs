/*
 * Subclasses the DevExpress CheckButton with an empty constructor and no added members, giving the
 * project its own check-button type.
 */
using System.Windows.Forms;
using DevExpress;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid; 
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraEditors;
using TALVITOR.Utility;
using TALVITOR.Entity;
using DevExpress.XtraTab;

namespace TALVITOR.Win.Forms
{
    public class CLCheckButton : DevExpress.XtraEditors.CheckButton
    {
        public CLCheckButton()
        { }
    }
}
