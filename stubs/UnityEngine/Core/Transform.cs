// Stand-in for UnityEngine's Transform (Unity engine is not served by any registry): local position/rotation/scale under a parent,
// world values composed through the parents, children in sibling order.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        protected internal Transform()
        {
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentTransform))
            {
                return;
            }
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            if (parentTransform is not null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = p;
            if (p is not null)
            {
                p.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p is not null ? p.lossyScale : Vector3.one;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            EngineLoop.OnActiveChanged(gameObject, wasActive);
        }

        private static float Div(float a, float b)
        {
            return b == 0 ? a : a / b;
        }

        public int GetSiblingIndex()
        {
            return parentTransform is not null ? parentTransform.children.IndexOf(this) : EngineLoop.RootIndex(gameObject);
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        public Transform Find(string name)
        {
            // Only direct children are compared, by exact name, so a slash-separated path matches
            // nothing here. Unity's Transform.Find walks such a path down through the hierarchy.
            foreach (Transform child in children)
            {
                if (child.name == name)
                {
                    return child;
                }
            }
            return null;
        }

        public Vector3 position
        {
            get { return parentTransform is not null ? parentTransform.TransformPoint(localPosition) : localPosition; }
            set { localPosition = parentTransform is not null ? parentTransform.InverseTransformPoint(value) : value; }
        }

        public Quaternion rotation
        {
            get { return parentTransform is not null ? parentTransform.rotation * localRotation : localRotation; }
            set { localRotation = parentTransform is not null ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return parentTransform is not null ? Vector3.Scale(parentTransform.lossyScale, localScale) : localScale; }
        }

        // Local point to world: scale, rotate, translate, then the same through each parent.
        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parentTransform is not null ? parentTransform.TransformPoint(p) : p;
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = parentTransform is not null ? parentTransform.InverseTransformPoint(point) : point;
            p = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(Div(p.x, localScale.x), Div(p.y, localScale.y), Div(p.z, localScale.z));
        }

        internal bool IsInside(Transform p)
        {
            for (Transform t = this; t is not null; t = t.parentTransform)
            {
                if (ReferenceEquals(t, p))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
