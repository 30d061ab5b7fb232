// Stand-in for UnityEngine's GameObject (Unity engine is not served by any registry): components, tag, active state,
// Find by name over active objects, SendMessage (private methods too).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool selfActive = true;
        private Transform ownTransform;

        /// <summary>
        /// Any string can be assigned here, while Unity throws when a tag that is not defined in
        /// the project's tag list is assigned.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name)
            : this(name, new Type[0])
        {
        }

        // As in Unity, `new GameObject(name, typeof(RectTransform))` gives the object a RectTransform.
        public GameObject(string name, params Type[] components)
            : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform), true)
        {
            EngineLoop.Register(this);
            foreach (Type t in components)
            {
                if (t != typeof(RectTransform) && t != typeof(Transform))
                {
                    AddComponent(t);
                }
            }
        }

        // For the cloner: an object with a transform of the given type, no components, not yet registered.
        internal GameObject(string name, Type transformType, bool active)
        {
            this.name = name;
            selfActive = active;
            ownTransform = (Transform)Activator.CreateInstance(transformType, true);
            ownTransform.owner = this;
            ownTransform.awoken = true;
            components.Add(ownTransform);
        }

        public Transform transform { get { return ownTransform; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return selfActive; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !selfActive)
                {
                    return false;
                }
                Transform p = ownTransform.parent;
                return p is null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (selfActive == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            selfActive = value;
            EngineLoop.OnActiveChanged(this, was);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            foreach (RequireComponent a in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (a.Type != null && GetComponent(a.Type) == null)
                {
                    AddComponent(a.Type);
                }
            }
            if (type == typeof(RectTransform))
            {
                if (!(ownTransform is RectTransform))
                {
                    ReplaceTransform(new RectTransform());
                }
                return ownTransform;
            }
            // DisallowMultipleComponent is not checked here, so a second component of the same
            // type is added, whereas Unity refuses to add it.
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            EngineLoop.Register(c);
            if (activeInHierarchy)
            {
                EngineLoop.Wake(c);
            }
            return c;
        }

        // Turns the Transform into a RectTransform, as adding a RectTransform does in Unity.
        private void ReplaceTransform(Transform t)
        {
            Transform old = ownTransform;
            t.owner = this;
            t.awoken = true;
            t.localPosition = old.localPosition;
            t.localRotation = old.localRotation;
            t.localScale = old.localScale;
            t.parentTransform = old.parentTransform;
            if (t.parentTransform is not null)
            {
                int i = t.parentTransform.children.IndexOf(old);
                t.parentTransform.children[i] = t;
            }
            t.children.AddRange(old.children);
            foreach (Transform child in t.children)
            {
                child.parentTransform = t;
            }
            components[0] = t;
            ownTransform = t;
            old.destroyed = true;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        internal Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> result = new List<T>();
            CollectInChildren(ownTransform, includeInactive, result);
            return result.ToArray();
        }

        private static void CollectInChildren<T>(Transform t, bool includeInactive, List<T> result)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in t.gameObject.components)
            {
                if (c is T)
                {
                    result.Add((T)(object)c);
                }
            }
            foreach (Transform child in t.children)
            {
                CollectInChildren(child, includeInactive, result);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = ownTransform; t is not null; t = t.parent)
            {
                if (t.gameObject.activeInHierarchy)
                {
                    T c = t.gameObject.GetComponent<T>();
                    if (c != null)
                    {
                        return c;
                    }
                }
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in EngineLoop.AllObjects())
            {
                // Only an exact name match is tried here, while Unity's Find also reads a name
                // containing '/' as a path through the hierarchy.
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        // Calls the named method (any visibility) on every MonoBehaviour of this object; exceptions are logged.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour && !c.destroyed && Messages.Call(c, methodName, value))
                {
                    received = true;
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }
    }
}
