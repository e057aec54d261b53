/*
 * Subclasses the DevExpress TextEdit and adds nothing of its own, so it behaves like the base
 * editor.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using TALVITOR.Entity;

namespace TALVITOR.Win.Forms
{
    public class CLTextBox : DevExpress.XtraEditors.TextEdit
    {
        public CLTextBox()
        {
        }
    }
}
