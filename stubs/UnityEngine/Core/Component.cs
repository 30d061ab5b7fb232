// Stand-in for UnityEngine's Component (Unity engine is not served by any registry): a part of a GameObject.

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken;
        internal bool enableNotified;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner is not null ? owner.transform : null; } }

        public override string name
        {
            get { return owner is not null ? owner.name : base.name; }
            set
            {
                if (owner is not null)
                {
                    owner.name = value;
                }
            }
        }

        public bool CompareTag(string tag) { return owner.CompareTag(tag); }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return owner.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }

        // Whether this component counts as enabled (Behaviour overrides; plain components always are).
        internal virtual bool IsEnabledForMessages { get { return true; } }
    }
}
