// Stand-in (written from the project's callers) for the DevExpress controls: base of the
// editors, labels and buttons, a System.Windows.Forms.Control with look-and-feel settings.
using System;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Menu;

namespace DevExpress.XtraEditors
{
    public class BaseControl : Control
    {
        private readonly UserLookAndFeel m_lookAndFeel;
        private bool m_allowFocus = true;

        public BaseControl()
        {
            m_lookAndFeel = new UserLookAndFeel(this);
            m_lookAndFeel.StyleChanged += delegate { Invalidate(); };
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public UserLookAndFeel LookAndFeel
        {
            get { return m_lookAndFeel; }
        }

        /// <summary>
        /// False keeps the control from taking the focus (clicks and Tab pass it by).
        /// </summary>
        public virtual bool AllowFocus
        {
            get { return m_allowFocus; }
            set
            {
                m_allowFocus = value;
                SetStyle(ControlStyles.Selectable, value);
                TabStop = value;
            }
        }

        /// <summary>
        /// The menu manager whose menus the control may show; kept for the callers.
        /// </summary>
        public IDXMenuManager MenuManager { get; set; }

        /// <summary>
        /// Whether a layout control may size this control; there is no layout control here, the
        /// value is only kept.
        /// </summary>
        public bool AutoSizeInLayoutControl { get; set; }
    }
}
