// Stand-in (written from the project's callers) for the DevExpress controls: the input mask of a
// text editor. The mask is a .NET format string ("0", "yyyy-MM-dd", "n2"); the editor uses it to
// format the value it shows and, with UseMaskAsDisplayFormat, when it is not focused.
using System;

namespace DevExpress.XtraEditors.Mask
{
    public class MaskProperties
    {
        private string m_editMask = string.Empty;
        private bool m_useMaskAsDisplayFormat;

        public string EditMask
        {
            get { return m_editMask; }
            set { m_editMask = value ?? string.Empty; OnChanged(); }
        }

        public bool UseMaskAsDisplayFormat
        {
            get { return m_useMaskAsDisplayFormat; }
            set { m_useMaskAsDisplayFormat = value; OnChanged(); }
        }

        internal event EventHandler Changed;

        private void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }
    }
}
