// Stand-in (written from the project's callers) for the DevExpress controls: the form and user
// control bases. Their Appearance (font, colours) is applied to the form or control, so children
// inherit the font the designer code sets there.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
        private readonly AppearanceObject m_appearance = new AppearanceObject();
        private readonly Font m_font;
        private readonly Color m_foreColor;
        private readonly Color m_backColor;

        public XtraForm()
        {
            m_font = Font;
            m_foreColor = ForeColor;
            m_backColor = BackColor;
            m_appearance.Changed += delegate { m_appearance.ApplyTo(this, m_font, m_foreColor, m_backColor); };
        }

        public AppearanceObject Appearance
        {
            get { return m_appearance; }
        }
    }

    public class XtraUserControl : UserControl
    {
        private readonly AppearanceObject m_appearance = new AppearanceObject();
        private readonly Font m_font;
        private readonly Color m_foreColor;
        private readonly Color m_backColor;

        public XtraUserControl()
        {
            m_font = Font;
            m_foreColor = ForeColor;
            m_backColor = BackColor;
            m_appearance.Changed += delegate { m_appearance.ApplyTo(this, m_font, m_foreColor, m_backColor); };
        }

        public AppearanceObject Appearance
        {
            get { return m_appearance; }
        }
    }
}
