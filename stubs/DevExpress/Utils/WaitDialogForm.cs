// Stand-in (written from the project's callers) for the DevExpress controls: a small borderless
// window, centred on the screen and kept on top, that shows a title and a caption while the
// program is busy. SetCaption changes the caption and repaints at once.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class WaitDialogForm : Form
    {
        private readonly Label m_title = new Label();
        private readonly Label m_caption = new Label();

        public WaitDialogForm(string caption, string title)
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            ControlBox = false;
            BackColor = SystemColors.Window;
            Size = new Size(260, 64);
            Padding = new Padding(1);

            m_title.Dock = DockStyle.Top;
            m_title.Height = 24;
            m_title.TextAlign = ContentAlignment.MiddleCenter;
            m_title.Font = new Font(Font, FontStyle.Bold);
            m_title.Text = title ?? string.Empty;
            m_caption.Dock = DockStyle.Fill;
            m_caption.TextAlign = ContentAlignment.MiddleCenter;
            m_caption.Text = caption ?? string.Empty;
            Controls.Add(m_caption);
            Controls.Add(m_title);
            Text = m_title.Text;
        }

        internal string Caption
        {
            get { return m_caption.Text; }
        }

        public void SetCaption(string caption)
        {
            m_caption.Text = caption ?? string.Empty;
            if (Visible) Update();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Update();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }
    }
}
