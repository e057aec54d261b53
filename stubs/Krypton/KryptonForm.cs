// Stand-in (written from the updater's callers) for the Krypton toolkit: the form base class.
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// A plain WinForms form; the updater's form derives from it and uses only Form members.
    /// </summary>
    public class KryptonForm : Form
    {
    }
}
