// Stand-in (written from the project's callers) for the DevExpress bars: a bar of a bar manager.
// The manager shows it as a MenuStrip (its main menu), a StatusStrip (its status bar) or a
// ToolStrip, in the dock control of the bar's DockStyle, rows in DockRow order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class Bar
    {
        private readonly LinksInfo m_links;
        private readonly OptionsBar m_optionsBar = new OptionsBar();
        private BarDockStyle m_dockStyle = BarDockStyle.Top;
        internal BarManager m_manager;
        internal ToolStrip m_strip;

        public Bar()
        {
            m_links = new LinksInfo(OnLinksChanged);
        }

        public string BarName { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// Held only.
        /// </summary>
        public BarCanDockStyle CanDockStyle { get; set; }

        /// <summary>
        /// Order of the bar within its row (bars of one row are placed in this order).
        /// </summary>
        public int DockCol { get; set; }

        /// <summary>
        /// Row of the bar in its dock control, 0 next to the form's edge.
        /// </summary>
        public int DockRow { get; set; }

        public BarDockStyle DockStyle
        {
            get { return m_dockStyle; }
            set { m_dockStyle = value; }
        }

        public LinksInfo LinksPersistInfo
        {
            get { return m_links; }
        }

        public OptionsBar OptionsBar
        {
            get { return m_optionsBar; }
        }

        /// <summary>
        /// Makes the bar's strip afresh with a view per link.
        /// </summary>
        internal ToolStrip CreateStrip(bool mainMenu, bool statusBar)
        {
            ToolStrip strip;
            if (mainMenu)
            {
                strip = new MenuStrip();
            }
            else if (statusBar)
            {
                strip = new StatusStrip();
            }
            else
            {
                strip = new ToolStrip();
            }
            strip.GripStyle = ToolStripGripStyle.Hidden;
            strip.Text = Text;
            strip.Name = BarName;
            m_strip = strip;
            BarBuilder.Fill(strip, m_links, mainMenu);
            return strip;
        }

        /// <summary>
        /// Links added, inserted or removed after the bars are built show at once (between the
        /// manager's BeginInit and EndInit they wait for EndInit).
        /// </summary>
        private void OnLinksChanged()
        {
            if (m_manager == null || m_manager.IsInitializing)
            {
                return;
            }
            if (m_strip == null)
            {
                m_manager.Rebuild();
                return;
            }
            BarBuilder.Fill(m_strip, m_links, m_strip is MenuStrip);
        }
    }

    /// <summary>
    /// Bar options: held only.
    /// </summary>
    public class OptionsBar
    {
        public bool AllowQuickCustomization { get; set; }

        public bool DrawDragBorder { get; set; }

        public bool MultiLine { get; set; }

        public bool UseWholeRow { get; set; }
    }

    /// <summary>
    /// The bars of a manager.
    /// </summary>
    public class Bars : IEnumerable<Bar>
    {
        private readonly List<Bar> m_bars = new List<Bar>();
        private readonly BarManager m_manager;

        internal Bars(BarManager manager)
        {
            m_manager = manager;
        }

        public void AddRange(Bar[] bars)
        {
            foreach (Bar bar in bars)
            {
                if (!m_bars.Contains(bar))
                {
                    bar.m_manager = m_manager;
                    m_bars.Add(bar);
                }
            }
            m_manager.Rebuild();
        }

        public IEnumerator<Bar> GetEnumerator()
        {
            return m_bars.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
