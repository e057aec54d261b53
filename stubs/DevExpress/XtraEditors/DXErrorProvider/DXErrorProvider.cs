// Stand-in (written from the project's callers) for the DevExpress controls: shows an editor's
// error text as an icon beside it, with the text as tooltip.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public class DXErrorProvider : ErrorProvider
    {
        public DXErrorProvider()
        {
            BlinkStyle = ErrorBlinkStyle.NeverBlink;
        }
    }
}
