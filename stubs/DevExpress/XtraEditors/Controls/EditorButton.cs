// Stand-in (written from the project's callers) for the DevExpress controls: the buttons of a
// button editor and their events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.XtraEditors.Controls
{
    public class EditorButton
    {
        private ButtonPredefines m_kind;
        private string m_caption = string.Empty;
        private int m_width = -1;
        private bool m_enabled = true;
        private bool m_visible = true;
        private bool m_isLeft;
        private ImageLocation m_imageLocation = ImageLocation.MiddleCenter;
        private Image m_image;

        public EditorButton()
            : this(ButtonPredefines.Ellipsis)
        {
        }

        public EditorButton(ButtonPredefines kind)
        {
            m_kind = kind;
        }

        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image)
        {
            m_kind = kind;
            m_caption = caption ?? string.Empty;
            m_width = width;
            m_enabled = enabled;
            m_visible = visible;
            m_isLeft = isLeft;
            m_imageLocation = imageLocation;
            m_image = image;
        }

        public ButtonPredefines Kind
        {
            get { return m_kind; }
            set { m_kind = value; OnChanged(); }
        }

        internal string Caption
        {
            get { return m_caption; }
            set { m_caption = value ?? string.Empty; OnChanged(); }
        }

        /// <summary>
        /// Width in pixels; -1 sizes the button to its content.
        /// </summary>
        internal int Width
        {
            get { return m_width; }
            set { m_width = value; OnChanged(); }
        }

        internal bool Enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; OnChanged(); }
        }

        internal bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; OnChanged(); }
        }

        internal bool IsLeft
        {
            get { return m_isLeft; }
            set { m_isLeft = value; OnChanged(); }
        }

        internal ImageLocation ImageLocation
        {
            get { return m_imageLocation; }
            set { m_imageLocation = value; OnChanged(); }
        }

        internal Image Image
        {
            get { return m_image; }
            set { m_image = value; OnChanged(); }
        }

        /// <summary>
        /// Text the button face shows for its kind.
        /// </summary>
        internal string GetDisplayText()
        {
            switch (m_kind)
            {
                case ButtonPredefines.Ellipsis: return "...";
                case ButtonPredefines.Combo: return "\u25BC";
                case ButtonPredefines.Right: return "\u25BA";
                default: return m_caption;
            }
        }

        internal event EventHandler Changed;

        private void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The buttons of a button editor. Buttons added while the owning repository item is being
    /// initialised (designer code between BeginInit and EndInit) replace the editor's default
    /// buttons.
    /// </summary>
    public class EditorButtonCollection : IEnumerable<EditorButton>
    {
        private readonly List<EditorButton> m_list = new List<EditorButton>();
        private bool m_defaultsOnly;
        internal bool Initializing;

        public EditorButton this[int index]
        {
            get { return m_list[index]; }
        }

        public int Add(EditorButton b)
        {
            DropDefaults();
            m_list.Add(b);
            b.Changed += ButtonChanged;
            OnChanged();
            return m_list.Count - 1;
        }

        public void AddRange(EditorButton[] buttons)
        {
            DropDefaults();
            foreach (EditorButton b in buttons)
            {
                m_list.Add(b);
                b.Changed += ButtonChanged;
            }
            OnChanged();
        }

        public void Clear()
        {
            foreach (EditorButton b in m_list) b.Changed -= ButtonChanged;
            m_list.Clear();
            m_defaultsOnly = false;
            OnChanged();
        }

        internal int IndexOf(EditorButton b)
        {
            return m_list.IndexOf(b);
        }

        public IEnumerator<EditorButton> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        /// <summary>
        /// Puts the editor kind's own button in place (used by the repository item's constructor).
        /// </summary>
        internal void AddDefault(EditorButton b)
        {
            m_list.Add(b);
            b.Changed += ButtonChanged;
            m_defaultsOnly = true;
        }

        private void DropDefaults()
        {
            if (m_defaultsOnly && Initializing) Clear();
            m_defaultsOnly = false;
        }

        internal event EventHandler Changed;

        private void ButtonChanged(object sender, EventArgs e)
        {
            OnChanged();
        }

        private void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        private readonly EditorButton m_button;

        public ButtonPressedEventArgs(EditorButton button)
        {
            m_button = button;
        }

        public EditorButton Button
        {
            get { return m_button; }
        }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    /// <summary>
    /// Raised before an editor's value changes; Cancel keeps the old value.
    /// </summary>
    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object newValue)
        {
            NewValue = newValue;
        }

        public object NewValue { get; set; }
    }

    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    /// <summary>
    /// Raised when a container (grid, tree) validates the value of its active editor; Valid
    /// false keeps the editor open and shows ErrorText.
    /// </summary>
    public class BaseContainerValidateEditorEventArgs : EventArgs
    {
        private object m_value;
        private bool m_valid = true;
        private string m_errorText = string.Empty;

        public BaseContainerValidateEditorEventArgs(object value)
        {
            m_value = value;
        }

        public object Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        public bool Valid
        {
            get { return m_valid; }
            set { m_valid = value; }
        }

        public string ErrorText
        {
            get { return m_errorText; }
            set { m_errorText = value; }
        }
    }

    public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);
}
