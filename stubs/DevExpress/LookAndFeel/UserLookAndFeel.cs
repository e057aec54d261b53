// Stand-in (written from the project's callers) for the DevExpress controls: look-and-feel
// settings. There are no skins here; the names are kept so callers can read back what they set.
using System;
using System.Drawing;

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        private static readonly UserLookAndFeel s_default = new UserLookAndFeel(null);

        private readonly UserLookAndFeel m_parent;
        private string m_skinName = string.Empty;
        private bool m_useDefault = true;

        internal UserLookAndFeel(object owner)
        {
            m_parent = owner == null ? null : s_default;
        }

        /// <summary>
        /// The application-wide settings every control follows while UseDefaultLookAndFeel is on.
        /// </summary>
        public static UserLookAndFeel Default
        {
            get { return s_default; }
        }

        public string SkinName
        {
            get { return m_skinName; }
            set
            {
                m_skinName = value ?? string.Empty;
                OnStyleChanged();
            }
        }

        public bool UseDefaultLookAndFeel
        {
            get { return m_useDefault; }
            set
            {
                m_useDefault = value;
                OnStyleChanged();
            }
        }

        /// <summary>
        /// The skin in force: this object's own, or the default's while it follows the default.
        /// </summary>
        public string ActiveSkinName
        {
            get
            {
                if (m_parent != null && m_useDefault) return m_parent.ActiveSkinName;
                return m_skinName;
            }
        }

        public void SetSkinStyle(string skinName)
        {
            m_useDefault = false;
            SkinName = skinName;
        }

        /// <summary>
        /// Face colour standing for the skin in force (buttons, group captions); the system
        /// colour for skins without one of their own.
        /// </summary>
        internal Color GetFaceColor()
        {
            switch (ActiveSkinName)
            {
                case "Black": return Color.FromArgb(64, 64, 64);
                case "Money Twins": return Color.FromArgb(196, 221, 246);
                case "The Asphalt World": return Color.FromArgb(224, 224, 224);
                case "Liquid Sky":
                case "London Liquid Sky": return Color.FromArgb(221, 231, 240);
                default: return SystemColors.Control;
            }
        }

        /// <summary>
        /// Text colour that reads on GetFaceColor().
        /// </summary>
        internal Color GetFaceTextColor()
        {
            return GetFaceColor().GetBrightness() < 0.4f ? Color.White : SystemColors.ControlText;
        }

        internal event EventHandler StyleChanged;

        private void OnStyleChanged()
        {
            if (StyleChanged != null) StyleChanged(this, EventArgs.Empty);
        }
    }
}
