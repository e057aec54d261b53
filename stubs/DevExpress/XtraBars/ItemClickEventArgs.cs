// Stand-in (written from the project's callers) for the DevExpress bars: the arguments of a bar
// item click.
using System;

namespace DevExpress.XtraBars
{
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        private readonly BarItem m_item;

        public ItemClickEventArgs(BarItem item)
        {
            m_item = item;
        }

        /// <summary>
        /// The clicked item; callers switch on its Name.
        /// </summary>
        public BarItem Item
        {
            get { return m_item; }
        }
    }
}
