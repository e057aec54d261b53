// Stand-in (written from RegistHelper's callers) for System.Management: a WMI instance whose
// properties are read by name, and the collection GetInstances returns.
using System.Collections;
using System.Collections.Generic;

namespace System.Management
{
    public class ManagementObject
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public object this[string propertyName]
        {
            get { return properties[propertyName]; }
            set { properties[propertyName] = value; }
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> items;

        internal ManagementObjectCollection(List<ManagementObject> items)
        {
            this.items = items;
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}
