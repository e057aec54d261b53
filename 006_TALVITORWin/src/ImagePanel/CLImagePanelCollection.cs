/*
 * Holds CLImagePanel tiles on top of CollectionBase. The typed indexer, Add, IndexOf, Remove and
 * Contains forward to the inner list. The overrides reject any value that is not a CLImagePanel,
 * null included, with ArgumentException.
 */
using System;
using System.Collections;

namespace TALVITOR.Win.ImagePanel
{
    public class CLImagePanelCollection : CollectionBase
    {
        private const string IsValidType = "对象必须是CLImagePanel类型.";
        public CLImagePanel this[int index]
        {
            get { return ((CLImagePanel)List[index]); }
            set
            {
                List[index] = value;
            }
        }
        public int Add(CLImagePanel value)
        {
            return List.Add(value);
        }

        public int IndexOf(CLImagePanel value)
        {
            return List.IndexOf(value);
        }

        public void Remove(CLImagePanel value)
        {
            List.Remove(value);
        }

        public bool Contains(CLImagePanel value)
        {
            return List.Contains(value);
        }
        protected override void OnInsert(int index, Object value)
        {
            if (!(value is CLImagePanel))
            {
                throw new ArgumentException(IsValidType, "value");
            }
        }
        protected override void OnRemove(int index, Object value)
        {
            if (!(value is CLImagePanel))
            {
                throw new ArgumentException(IsValidType, "value");
            }

        }
        protected override void OnSet(int index, Object oldValue, Object newValue)
        {
            if (!(newValue is CLImagePanel))
            {
                throw new ArgumentException(IsValidType, "newValue");
            }

        }
        /// <summary>
        /// CollectionBase runs these checks for inserts, sets and removals made through its untyped
        /// IList interface as well, where the typed signatures give no protection.
        /// </summary>
        protected override void OnValidate(Object value)
        {
            if (!(value is CLImagePanel))
            {
                throw new ArgumentException(IsValidType, "value");
            }
        }
    }
}
