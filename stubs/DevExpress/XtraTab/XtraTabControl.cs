// Stand-in (written from the project's callers) for the DevExpress controls: a tab control whose
// pages (XtraTabPage, a Panel) are its children. The tab headers are drawn in a strip at the top;
// clicking a header, Ctrl+Tab / Ctrl+Shift+Tab or SelectedTabPage(Index) switch the page shown.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    [ToolboxItem(false)]
    public class XtraTabPage : Panel
    {
        public XtraTabPage()
        {
            BackColor = SystemColors.Control;
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                XtraTabControl owner = Parent as XtraTabControl;
                if (owner != null) owner.Invalidate();
            }
        }
    }

    public class XtraTabPageCollection : IEnumerable<XtraTabPage>
    {
        private readonly XtraTabControl m_owner;
        private readonly List<XtraTabPage> m_pages = new List<XtraTabPage>();

        internal XtraTabPageCollection(XtraTabControl owner)
        {
            m_owner = owner;
        }

        public int Count
        {
            get { return m_pages.Count; }
        }

        public XtraTabPage this[int index]
        {
            get { return m_pages[index]; }
        }

        internal void Add(XtraTabPage page)
        {
            if (m_pages.Contains(page)) return;
            m_pages.Add(page);
            m_owner.PageAdded(page);
        }

        public void AddRange(XtraTabPage[] pages)
        {
            foreach (XtraTabPage page in pages) Add(page);
        }

        public bool Contains(XtraTabPage page)
        {
            return m_pages.Contains(page);
        }

        internal int IndexOf(XtraTabPage page)
        {
            return m_pages.IndexOf(page);
        }

        public void Remove(XtraTabPage page)
        {
            int i = m_pages.IndexOf(page);
            if (i < 0) return;
            m_pages.RemoveAt(i);
            m_owner.PageRemoved(page, i);
        }

        public IEnumerator<XtraTabPage> GetEnumerator()
        {
            return m_pages.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_pages.GetEnumerator();
        }
    }

    public class XtraTabControl : Control, ISupportInitialize
    {
        private readonly XtraTabPageCollection m_pages;
        private int m_selectedIndex = -1;
        private readonly List<Rectangle> m_headers = new List<Rectangle>();

        public XtraTabControl()
        {
            m_pages = new XtraTabPageCollection(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.Selectable, false);
            TabStop = false;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public XtraTabPageCollection TabPages
        {
            get { return m_pages; }
        }

        [Browsable(false)]
        public XtraTabPage SelectedTabPage
        {
            get { return m_selectedIndex >= 0 && m_selectedIndex < m_pages.Count ? m_pages[m_selectedIndex] : null; }
            set { SelectedTabPageIndex = m_pages.IndexOf(value); }
        }

        [Browsable(false)]
        public int SelectedTabPageIndex
        {
            get { return m_selectedIndex; }
            set
            {
                if (value < -1 || value >= m_pages.Count || value == m_selectedIndex) return;
                m_selectedIndex = value;
                ShowSelected();
            }
        }

        internal void PageAdded(XtraTabPage page)
        {
            page.Visible = false;
            if (page.Parent != this) Controls.Add(page);
            if (m_selectedIndex < 0) SelectedTabPageIndex = 0;
            else ShowSelected();
            PerformLayout();
        }

        internal void PageRemoved(XtraTabPage page, int index)
        {
            Controls.Remove(page);
            if (index < m_selectedIndex || m_selectedIndex >= m_pages.Count) m_selectedIndex--;
            if (m_selectedIndex < 0 && m_pages.Count > 0) m_selectedIndex = 0;
            ShowSelected();
        }

        private void ShowSelected()
        {
            XtraTabPage sel = SelectedTabPage;
            foreach (XtraTabPage p in m_pages)
            {
                if (p != sel) p.Visible = false;
            }
            if (sel != null)
            {
                sel.Bounds = DisplayRectangle;
                sel.Visible = true;
                sel.BringToFront();
            }
            Invalidate();
        }

        private int HeaderHeight
        {
            get { return Font.Height + 10; }
        }

        public override Rectangle DisplayRectangle
        {
            get
            {
                int h = HeaderHeight;
                return new Rectangle(2, h + 1, Math.Max(0, Width - 4), Math.Max(0, Height - h - 3));
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            XtraTabPage sel = SelectedTabPage;
            if (sel != null) sel.Bounds = DisplayRectangle;
        }

        private void MeasureHeaders(Graphics g)
        {
            m_headers.Clear();
            int x = 2;
            int h = HeaderHeight;
            foreach (XtraTabPage p in m_pages)
            {
                int w = TextRenderer.MeasureText(g, p.Text, Font).Width + 16;
                m_headers.Add(new Rectangle(x, 2, w, h - 2));
                x += w;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            using (SolidBrush b = new SolidBrush(Parent != null ? Parent.BackColor : SystemColors.Control)) g.FillRectangle(b, ClientRectangle);
            MeasureHeaders(g);
            int h = HeaderHeight;
            Rectangle body = new Rectangle(0, h, Width - 1, Height - h - 1);
            using (SolidBrush b = new SolidBrush(SystemColors.Control)) g.FillRectangle(b, body);
            g.DrawRectangle(SystemPens.ControlDark, body);
            for (int i = 0; i < m_headers.Count; i++)
            {
                Rectangle r = m_headers[i];
                bool sel = i == m_selectedIndex;
                if (sel) r = new Rectangle(r.X, r.Y - 2, r.Width, r.Height + 3);
                using (SolidBrush b = new SolidBrush(sel ? SystemColors.Control : SystemColors.ControlLight)) g.FillRectangle(b, r);
                g.DrawLine(SystemPens.ControlDark, r.Left, r.Bottom - 1, r.Left, r.Top);
                g.DrawLine(SystemPens.ControlDark, r.Left, r.Top, r.Right, r.Top);
                g.DrawLine(SystemPens.ControlDark, r.Right, r.Top, r.Right, r.Bottom - 1);
                TextRenderer.DrawText(g, m_pages[i].Text, Font, r, Enabled && m_pages[i].Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
            }
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            for (int i = 0; i < m_headers.Count; i++)
            {
                if (m_headers[i].Contains(e.Location) && m_pages[i].Enabled)
                {
                    SelectedTabPageIndex = i;
                    return;
                }
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (m_pages.Count > 1 && (keyData == (Keys.Control | Keys.Tab) || keyData == (Keys.Control | Keys.Shift | Keys.Tab)) && ContainsFocus)
            {
                int step = (keyData & Keys.Shift) == Keys.Shift ? -1 : 1;
                SelectedTabPageIndex = (m_selectedIndex + step + m_pages.Count) % m_pages.Count;
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            PerformLayout();
            Invalidate();
        }

        public void BeginInit()
        {
            SuspendLayout();
        }

        public void EndInit()
        {
            ResumeLayout(true);
            ShowSelected();
        }
    }
}
