/*
 * Subclasses the DevExpress XtraTabControl with an empty constructor and no added members, so
 * forms can use the project's own tab control type.
 */
using System.Windows.Forms;
using DevExpress;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid; 
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraEditors;
using TALVITOR.Utility;
using TALVITOR.Entity;
using System.Data.OleDb;
using DevExpress.Utils;

namespace TALVITOR.Win.Forms
{
    public class CLTabControl : DevExpress.XtraTab.XtraTabControl
    {
        public CLTabControl()
        { }
    }
}
