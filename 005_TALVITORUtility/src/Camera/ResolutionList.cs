using System.Collections.Generic;

namespace TALVITOR.Utility.Camera
{
    /// <summary>
    /// Represents a list of camera resolutions.
    /// </summary>
    public class ResolutionList : List<Resolution>
    {
        public ResolutionList()
        {
        }

        /// <summary>
        /// Adds the resolution to the list if it is not already there.
        /// </summary>
        /// <returns>True if resolution was added, false if the resolution already exists in the collection.</returns>
        public bool AddIfNew(Resolution item)
        {
            // Contains compares with Resolution's Equals through the default equality comparer and
            // scans linearly, so each call costs O(n).
            if (Contains(item))
                return false;
            // Uniqueness holds only for items added here; inherited Add and Insert skip this
            // check.
            Add(item);
            return true;
        }
    }
}
