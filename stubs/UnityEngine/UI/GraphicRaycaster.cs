// Stand-in for UnityEngine.UI's GraphicRaycaster (Unity engine is not served by any registry): on the
// Canvas's GameObject; Raycast lists the graphics of that canvas under the event's screen position.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GraphicRaycaster : MonoBehaviour
    {
        // Hits are every active, enabled Graphic with raycastTarget whose nearest Canvas is this one
        // (the canvas enabled), whose screen rect (its world corners mapped by
        // RectTransformUtility.WorldToScreenPoint with the canvas's worldCamera) holds the position;
        // topmost (later in the hierarchy) first.
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            Canvas canvas = GetComponent<Canvas>();
            if (canvas == null || !canvas.enabled || !canvas.gameObject.activeInHierarchy)
            {
                return;
            }
            var found = new List<Graphic>();
            Collect(canvas.transform, canvas, eventData.position, found);
            for (int i = found.Count - 1; i >= 0; i--)
            {
                resultAppendList.Add(new RaycastResult { gameObject = found[i].gameObject });
            }
        }

        private static void Collect(Transform t, Canvas canvas, Vector2 point, List<Graphic> found)
        {
            if (!t.gameObject.activeInHierarchy)
            {
                return;
            }
            Canvas nearest = t.GetComponentInParent<Canvas>();
            if (nearest != canvas)
            {
                return;
            }
            Graphic graphic = t.GetComponent<Graphic>();
            if (graphic != null && graphic.enabled && graphic.raycastTarget && Contains(graphic.rectTransform, point, canvas.worldCamera))
            {
                found.Add(graphic);
            }
            for (int i = 0; i < t.childCount; i++)
            {
                Collect(t.GetChild(i), canvas, point, found);
            }
        }

        private static bool Contains(RectTransform rect, Vector2 point, Camera cam)
        {
            if (rect == null)
            {
                return false;
            }
            var corners = new Vector3[4];
            rect.GetWorldCorners(corners);
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            foreach (Vector3 corner in corners)
            {
                Vector2 s = RectTransformUtility.WorldToScreenPoint(cam, corner);
                minX = Mathf.Min(minX, s.x);
                minY = Mathf.Min(minY, s.y);
                maxX = Mathf.Max(maxX, s.x);
                maxY = Mathf.Max(maxY, s.y);
            }
            return point.x >= minX && point.x <= maxX && point.y >= minY && point.y <= maxY;
        }
    }
}
