// Stand-in for UnityEngine's Object (Unity engine is not served by any registry): name, destroyed-is-null equality,
// Instantiate (tree clone with references remapped), Destroy at the end of the frame, FindObject(s)OfType over active objects.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName = "";

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull && (ReferenceEquals(a, null) || ReferenceEquals(b, null) || ReferenceEquals(a, b));
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object other)
        {
            return other is Object && this == (Object)other;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original);
        }

        public static void Destroy(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            EngineLoop.ScheduleDestroy(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            List<Object> found = EngineLoop.FindActive(typeof(T), true);
            return found.Count > 0 ? (T)found[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> result = new List<T>();
            foreach (Object o in EngineLoop.FindActive(typeof(T), false))
            {
                result.Add((T)o);
            }
            return result.ToArray();
        }
    }
}
