// Stand-in (written from the project's callers) for the DevExpress bars: the links of a bar, a
// sub-menu or a popup menu. A link places an item in its owner, in the order of the list; a
// begin-group link gets a separator before it. Changing the list rebuilds the owner's menu or
// tool bar.
using System;
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.XtraBars
{
    public class LinkPersistInfo
    {
        private readonly BarItem m_item;
        private readonly bool m_beginGroup;
        private readonly bool m_visible = true;
        private readonly int m_width;

        public LinkPersistInfo(BarItem item)
            : this(item, false)
        {
        }

        public LinkPersistInfo(BarItem item, bool beginGroup)
        {
            m_item = item;
            m_beginGroup = beginGroup;
        }

        /// <summary>
        /// A link with its own settings: of these only the width (of an edit item) is taken when
        /// userDefine says so; the caption stays the item's.
        /// </summary>
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string caption, bool beginGroup,
            bool mostRecentlyUsed, bool visible, int width)
            : this(item, beginGroup)
        {
            m_visible = visible;
            if ((userDefine & BarLinkUserDefines.Width) != 0)
            {
                m_width = width;
            }
        }

        public BarItem Item
        {
            get { return m_item; }
        }

        internal bool BeginGroup
        {
            get { return m_beginGroup; }
        }

        internal bool Visible
        {
            get { return m_visible; }
        }

        /// <summary>
        /// The link's own width, 0 when the item's default applies.
        /// </summary>
        internal int Width
        {
            get { return m_width; }
        }
    }

    public class LinksInfo : IEnumerable<LinkPersistInfo>
    {
        private readonly List<LinkPersistInfo> m_links = new List<LinkPersistInfo>();
        private readonly Action m_changed;

        internal LinksInfo(Action changed)
        {
            m_changed = changed;
        }

        public int Count
        {
            get { return m_links.Count; }
        }

        public LinkPersistInfo this[int index]
        {
            get { return m_links[index]; }
        }

        public void Add(LinkPersistInfo info)
        {
            m_links.Add(info);
            m_changed();
        }

        public void AddRange(LinkPersistInfo[] infos)
        {
            m_links.AddRange(infos);
            m_changed();
        }

        public void Insert(int index, LinkPersistInfo info)
        {
            m_links.Insert(index, info);
            m_changed();
        }

        public void Clear()
        {
            m_links.Clear();
            m_changed();
        }

        public IEnumerator<LinkPersistInfo> GetEnumerator()
        {
            return m_links.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
