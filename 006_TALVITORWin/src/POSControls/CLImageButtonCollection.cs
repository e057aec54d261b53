/*
 * A CollectionBase list that holds only CLImageButton items. The typed Add, Contains, IndexOf,
 * Remove and indexer pass straight to the inner List. Any call that goes through the untyped IList
 * view is checked by the On* overrides. Each override throws ArgumentException with the
 * IsValidType message when it meets anything else, null included, so no other type can get in.
 */
namespace TALVITOR.Win.POSControls
{
    using System;
    using System.Collections;

    public class CLImageButtonCollection : CollectionBase
    {
        private const string IsValidType = "对象必须是CLImageButton类型.";

        public CLImageButtonCollection()
        {
        }

        public int Add(CLImageButton value)
        {
            return this.List.Add(value);
        }

        public bool Contains(CLImageButton value)
        {
            return this.List.Contains(value);
        }

        public int IndexOf(CLImageButton value)
        {
            return this.List.IndexOf(value);
        }

        protected override void OnInsert(int index, object value)
        {
            if (!(value is CLImageButton))
            {
                throw new ArgumentException(IsValidType, "value");
            }
        }

        protected override void OnRemove(int index, object value)
        {
            if (!(value is CLImageButton))
            {
                throw new ArgumentException(IsValidType, "value");
            }
        }

        /// <summary>
        /// Only the incoming value is checked. The value being replaced is not looked at.
        /// </summary>
        protected override void OnSet(int index, object oldValue, object newValue)
        {
            if (!(newValue is CLImageButton))
            {
                throw new ArgumentException(IsValidType, "newValue");
            }
        }

        /// <summary>
        /// Runs before insert, remove and set through the base class, so a wrong type is refused
        /// before the list changes.
        /// </summary>
        protected override void OnValidate(object value)
        {
            if (!(value is CLImageButton))
            {
                throw new ArgumentException(IsValidType, "value");
            }
        }

        public void Remove(CLImageButton value)
        {
            this.List.Remove(value);
        }

        /// <summary>
        /// The cast in the getter cannot fail, because the validation hooks let only CLImageButton
        /// into the list.
        /// </summary>
        public CLImageButton this[int index]
        {
            get
            {
                return (CLImageButton)this.List[index];
            }
            set
            {
                this.List[index] = value;
            }
        }
    }
}
