/*
 * A Label subclass whose constructor adds nothing to the base.
 */
using System.Windows.Forms;

namespace TALVITOR.Win.Forms
{
    public class CLLabelSimple:Label
    {
        public CLLabelSimple()
        {
        }
    }
}
