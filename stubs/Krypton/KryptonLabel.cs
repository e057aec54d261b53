// Stand-in (written from the updater's callers) for the Krypton toolkit: a transparent,
// self-sizing label whose text, colour and font are set through Values and StateCommon.
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    public class KryptonLabel : Label
    {
        private readonly PaletteContent stateCommon;
        private readonly LabelValues values;

        public KryptonLabel()
        {
            AutoSize = true;
            BackColor = Color.Transparent;
            stateCommon = new PaletteContent(this);
            values = new LabelValues(this);
        }

        public PaletteContent StateCommon
        {
            get { return stateCommon; }
        }

        public LabelValues Values
        {
            get { return values; }
        }
    }
}
