using System;
using UnityEngine;

namespace Assets.Classes.Foundation.Extensions
{
    public static class RectTransformExtensions
    {
        /// <summary>
        /// Measures along the rect's bottom edge in world units; only the x distance counts, so
        /// rotation shortens the result.
        /// </summary>
        public static float GetWorldWidth(this RectTransform t) {
        Vector3 topLeft = t.TransformPoint(new Vector3(t.rect.xMin, t.rect.yMin));
        Vector3 topRight = t.TransformPoint(new Vector3(t.rect.xMax, t.rect.yMin));
        float width = System.Math.Abs(topLeft.x - topRight.x);
        return width;
        }

        public static float GetWorldHeight(this RectTransform transform)
        {
            var worlCorners = new Vector3[4];
            // Unity fills corners clockwise from bottom-left, so corners 0 and 1 share the left
            // edge.
            transform.GetWorldCorners(worlCorners);
            var height = Math.Abs(worlCorners[0].y - worlCorners[1].y);
            return height;
        }

        public static Rect GetWorldRect(this RectTransform rectTransform)
        {
            var worlCorners = new Vector3[4]; 
            rectTransform.GetWorldCorners(worlCorners);
            // Origin is the bottom-left corner; width spans the top edge, height the right edge.
            return new Rect(worlCorners[0].x, worlCorners[0].y, Math.Abs(worlCorners[2].x - worlCorners[1].x), Math.Abs(worlCorners[3].y - worlCorners[2].y));
        }
    }
}
