// Stand-in for UnityEngine's Instantiate (Unity engine is not served by any registry): copies a GameObject tree with every
// component's fields; references to objects inside the tree point at the copies, lists/arrays and serializable classes are copied,
// a component's event handlers are not.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private class RefComparer : IEqualityComparer<object>
        {
            public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(object o) { return RuntimeHelpers.GetHashCode(o); }
        }

        // The copy has no parent and keeps the original's world position and rotation.
        internal static Object Clone(Object original)
        {
            GameObject root = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(new RefComparer());
            GameObject copy = CopyTree(root.transform, map);
            copy.name = root.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
                }
            }
            Transform t = copy.transform;
            t.localPosition = root.transform.position;
            t.localRotation = root.transform.rotation;
            RegisterTree(t);
            EngineLoop.OnActiveChanged(copy, false);
            return (Object)map[original];
        }

        private static GameObject CopyTree(Transform source, Dictionary<object, object> map)
        {
            GameObject from = source.gameObject;
            GameObject to = new GameObject(from.name, source.GetType(), from.activeSelf);
            to.tag = from.tag;
            map[from] = to;
            Transform t = to.transform;
            map[source] = t;
            t.localPosition = source.localPosition;
            t.localRotation = source.localRotation;
            t.localScale = source.localScale;
            RectTransform rs = source as RectTransform;
            if (rs != null)
            {
                RectTransform rt = (RectTransform)t;
                rt.anchorMin = rs.anchorMin;
                rt.anchorMax = rs.anchorMax;
                rt.pivot = rs.pivot;
                rt.sizeDelta = rs.sizeDelta;
            }
            foreach (Component c in from.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component nc = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType());
                nc.owner = to;
                to.components.Add(nc);
                map[c] = nc;
                Behaviour b = c as Behaviour;
                if (b != null)
                {
                    ((Behaviour)nc).SetEnabledSilently(b.enabled);
                }
            }
            foreach (Transform child in source.children)
            {
                GameObject childCopy = CopyTree(child, map);
                childCopy.transform.parentTransform = t;
                t.children.Add(childCopy.transform);
            }
            return to;
        }

        private static void RegisterTree(Transform t)
        {
            EngineLoop.Register(t.gameObject);
            foreach (Component c in t.gameObject.components)
            {
                EngineLoop.Register(c);
            }
            foreach (Transform child in t.children)
            {
                RegisterTree(child);
            }
        }

        // Copies the fields declared from `type` up to (not including) the engine's own base classes.
        private static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                // Every declared field is copied here, private and non-serialized ones included,
                // whereas Unity's Instantiate copies only serialized fields and leaves the rest as
                // the new component's constructor sets them.
                foreach (FieldInfo f in t.GetFields(Flags))
                {
                    f.SetValue(to, typeof(Delegate).IsAssignableFrom(f.FieldType) ? null : CopyValue(f.GetValue(from), map));
                }
            }
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
            {
                return value;
            }
            object mapped;
            if (map.TryGetValue(value, out mapped))
            {
                return mapped;
            }
            if (value is Object || value is Delegate)
            {
                return value;
            }
            Type type = value.GetType();
            if (type.IsArray)
            {
                Array source = (Array)value;
                Array copy = Array.CreateInstance(type.GetElementType(), source.Length);
                map[value] = copy;
                for (int i = 0; i < source.Length; i++)
                {
                    copy.SetValue(CopyValue(source.GetValue(i), map), i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList source = (IList)value;
                IList copy = (IList)Activator.CreateInstance(type);
                map[value] = copy;
                foreach (object item in source)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
#pragma warning disable SYSLIB0050
            if (type.IsValueType || (type.Attributes & TypeAttributes.Serializable) != 0)
            {
                if (type.IsValueType && type.Namespace == "UnityEngine")
                {
                    return value;
                }
                object copy = RuntimeHelpers.GetUninitializedObject(type);
                if (!type.IsValueType)
                {
                    map[value] = copy;
                }
                for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(Flags))
                    {
                        f.SetValue(copy, CopyValue(f.GetValue(value), map));
                    }
                }
                return copy;
            }
            // An instance of a class not marked serializable, such as a Dictionary, is shared with
            // the original here, whereas Unity does not serialize such a field, so its clone keeps
            // the value its constructor gives.
            return value;
        }
    }
}
