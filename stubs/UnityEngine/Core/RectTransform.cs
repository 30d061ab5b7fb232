// Stand-in for UnityEngine's RectTransform (Unity engine is not served by any registry): a Transform with a rectangle
// (sizeDelta, anchors, pivot); anchoredPosition is the local position relative to the anchor point in the parent's rect.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        internal RectTransform()
        {
        }

        private Rect ParentRect
        {
            get
            {
                RectTransform p = parent as RectTransform;
                return p is not null ? p.rect : new Rect(0, 0, 0, 0);
            }
        }

        public Rect rect
        {
            get
            {
                Rect pr = ParentRect;
                float w = sizeDelta.x + (anchorMax.x - anchorMin.x) * pr.width;
                float h = sizeDelta.y + (anchorMax.y - anchorMin.y) * pr.height;
                return new Rect(-pivot.x * w, -pivot.y * h, w, h);
            }
        }

        private Vector2 AnchorPoint
        {
            get
            {
                Rect pr = ParentRect;
                return new Vector2(
                    pr.x + pr.width * (anchorMin.x + (anchorMax.x - anchorMin.x) * pivot.x),
                    pr.y + pr.height * (anchorMin.y + (anchorMax.y - anchorMin.y) * pivot.y));
            }
        }

        public Vector2 anchoredPosition
        {
            get
            {
                Vector2 a = AnchorPoint;
                return new Vector2(localPosition.x - a.x, localPosition.y - a.y);
            }
            set
            {
                Vector2 a = AnchorPoint;
                localPosition = new Vector3(value.x + a.x, value.y + a.y, localPosition.z);
            }
        }

        // Corners clockwise from bottom-left, in world space.
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            // The array is not checked here, so a null array or one shorter than four throws;
            // Unity instead logs an error and returns without writing any corners.
            Rect r = rect;
            fourCornersArray[0] = TransformPoint(new Vector3(r.xMin, r.yMin, 0));
            fourCornersArray[1] = TransformPoint(new Vector3(r.xMin, r.yMax, 0));
            fourCornersArray[2] = TransformPoint(new Vector3(r.xMax, r.yMax, 0));
            fourCornersArray[3] = TransformPoint(new Vector3(r.xMax, r.yMin, 0));
        }
    }
}
