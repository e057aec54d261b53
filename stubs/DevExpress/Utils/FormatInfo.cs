// Stand-in (written from the project's callers) for the DevExpress controls: the display/edit
// format of a value.
using System;
using System.Globalization;

namespace DevExpress.Utils
{
    public class FormatInfo
    {
        private string m_formatString = string.Empty;
        private FormatType m_formatType = FormatType.None;

        public string FormatString
        {
            get { return m_formatString; }
            set
            {
                m_formatString = value ?? string.Empty;
                OnChanged();
            }
        }

        public FormatType FormatType
        {
            get { return m_formatType; }
            set
            {
                m_formatType = value;
                OnChanged();
            }
        }

        internal event EventHandler Changed;

        private void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }

        /// <summary>
        /// Text of a value under this format. A format string may be a plain .NET format ("F2",
        /// "yyyy-MM-dd") or a composite one ("{0:N2}"); values the format does not fit are shown
        /// with ToString().
        /// </summary>
        internal string GetDisplayText(object value)
        {
            if (value == null || value is DBNull) return string.Empty;
            if (m_formatType == FormatType.None || m_formatString.Length == 0) return Convert.ToString(value, CultureInfo.CurrentCulture);
            if (m_formatType == FormatType.Numeric && value is string)
            {
                decimal d;
                if (!decimal.TryParse((string)value, out d)) return (string)value;
                value = d;
            }
            if (m_formatType == FormatType.DateTime && value is string)
            {
                DateTime t;
                if (!DateTime.TryParse((string)value, out t)) return (string)value;
                value = t;
            }
            try
            {
                if (m_formatString.IndexOf('{') >= 0) return string.Format(m_formatString, value);
                IFormattable f = value as IFormattable;
                return f != null ? f.ToString(m_formatString, CultureInfo.CurrentCulture) : value.ToString();
            }
            catch (FormatException)
            {
                return value.ToString();
            }
        }
    }
}
