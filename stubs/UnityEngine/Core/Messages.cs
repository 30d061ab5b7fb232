// Stand-in helper for UnityEngine's message calls (Unity engine is not served by any registry): finds a method by name on an
// object's type or its bases, any visibility, and calls it; an exception thrown inside is logged and swallowed.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

        // The methods of that name declared closest to the object's own type.
        private static MethodInfo[] Find(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!cache.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo[]>();
                cache[type] = byName;
            }
            MethodInfo[] found;
            if (!byName.TryGetValue(name, out found))
            {
                found = new MethodInfo[0];
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    List<MethodInfo> list = new List<MethodInfo>();
                    foreach (MethodInfo m in t.GetMethods(Flags))
                    {
                        if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
                        {
                            list.Add(m);
                        }
                    }
                    if (list.Count > 0)
                    {
                        found = list.ToArray();
                        break;
                    }
                }
                byName[name] = found;
            }
            return found;
        }

        internal static bool Has(object target, string name)
        {
            return Find(target.GetType(), name).Length > 0;
        }

        internal static bool Call(object target, string name, object value)
        {
            bool found;
            CallInternal(target, name, value, out found);
            return found;
        }

        internal static object CallForResult(object target, string name, object value)
        {
            bool found;
            return CallInternal(target, name, value, out found);
        }

        private static object CallInternal(object target, string name, object value, out bool found)
        {
            MethodInfo[] methods = Find(target.GetType(), name);
            MethodInfo none = null;
            MethodInfo one = null;
            foreach (MethodInfo m in methods)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0)
                {
                    none = m;
                }
                else if (value == null || ps[0].ParameterType.IsInstanceOfType(value))
                {
                    one = m;
                }
            }
            MethodInfo chosen = value != null ? (one ?? none) : (none ?? one);
            found = chosen != null;
            if (chosen == null)
            {
                return null;
            }
            object[] args = Array.Empty<object>();
            ParameterInfo[] chosenParams = chosen.GetParameters();
            if (chosenParams.Length == 1)
            {
                Type pt = chosenParams[0].ParameterType;
                args = new object[] { value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
            }
            try
            {
                return chosen.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }
    }
}
