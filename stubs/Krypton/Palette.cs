// Stand-in (written from the updater's callers) for the Krypton toolkit: the palette and value
// objects behind StateCommon and Values, each passing its settings on to its control.
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// The callers only cast numbers to it.
    /// </summary>
    public enum PaletteBackStyle
    {
    }

    /// <summary>
    /// The callers only cast numbers to it.
    /// </summary>
    public enum PaletteMode
    {
    }

    /// <summary>
    /// Background colours of a panel: Color1 at the top, Color2 at the bottom.
    /// </summary>
    public class PaletteBack
    {
        private readonly Control owner;
        private Color color1 = Color.Empty;
        private Color color2 = Color.Empty;

        internal PaletteBack(Control owner)
        {
            this.owner = owner;
        }

        public Color Color1
        {
            get { return color1; }
            set { color1 = value; owner.Invalidate(); }
        }

        public Color Color2
        {
            get { return color2; }
            set { color2 = value; owner.Invalidate(); }
        }
    }

    public class PaletteContent
    {
        private readonly PaletteContentText shortText;

        internal PaletteContent(Control owner)
        {
            shortText = new PaletteContentText(owner);
        }

        public PaletteContentText ShortText
        {
            get { return shortText; }
        }
    }

    /// <summary>
    /// Text colour and font, set on the control itself.
    /// </summary>
    public class PaletteContentText
    {
        private readonly Control owner;

        internal PaletteContentText(Control owner)
        {
            this.owner = owner;
        }

        public Color Color1
        {
            get { return owner.ForeColor; }
            set { owner.ForeColor = value; }
        }

        public Font Font
        {
            get { return owner.Font; }
            set { owner.Font = value; }
        }
    }

    public class LabelValues
    {
        private readonly Label owner;

        internal LabelValues(Label owner)
        {
            this.owner = owner;
        }

        public string Text
        {
            get { return owner.Text; }
            set { owner.Text = value; }
        }
    }

    public class ButtonValues
    {
        private readonly ButtonBase owner;

        internal ButtonValues(ButtonBase owner)
        {
            this.owner = owner;
        }

        public string Text
        {
            get { return owner.Text; }
            set { owner.Text = value; }
        }

        public Image Image
        {
            get { return owner.Image; }
            set { owner.Image = value; }
        }
    }
}
