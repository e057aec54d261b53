using System;
using System.Linq;
using System.Reflection;

namespace TALVITOR.Tests
{
    /// <summary>
    /// Reaches a screen's fields and methods by name, public or not, as declared on its class or a
    /// base class, for the screen tests.
    /// </summary>
    internal static class Members
    {
        public static T Get<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        public static object Call(object o, string name, params object[] args)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly,
                    null, args.Select(a => a == null ? typeof(object) : a.GetType()).ToArray(), null);
                if (m != null) return m.Invoke(o, args);
            }
            throw new MissingMethodException(name);
        }
    }
}
