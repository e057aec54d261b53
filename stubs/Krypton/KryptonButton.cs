// Stand-in (written from the updater's callers) for the Krypton toolkit: a button whose text
// and image are set through Values.
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    public class KryptonButton : Button
    {
        private readonly ButtonValues values;

        public KryptonButton()
        {
            ImageAlign = ContentAlignment.MiddleLeft;
            TextImageRelation = TextImageRelation.ImageBeforeText;
            values = new ButtonValues(this);
        }

        /// <summary>
        /// Kept for the designer code; the button is drawn by WinForms.
        /// </summary>
        public PaletteMode PaletteMode { get; set; }

        public ButtonValues Values
        {
            get { return values; }
        }
    }
}
