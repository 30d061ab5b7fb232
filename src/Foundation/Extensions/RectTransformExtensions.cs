/*
 * Measures a RectTransform in world space by mapping its rect corners to world points and taking
 * absolute axis differences.
 */
using System;
using UnityEngine;

namespace Assets.Classes.Foundation.Extensions
{
    public static class RectTransformExtensions
    {
        public static float GetWorldWidth(this RectTransform t) {
        Vector3 bottomLeft = t.TransformPoint(new Vector3(t.rect.xMin, t.rect.yMin));
        Vector3 bottomRight = t.TransformPoint(new Vector3(t.rect.xMax, t.rect.yMin));
        float width = Math.Abs(bottomLeft.x - bottomRight.x);
        return width;
        }

        public static float GetWorldHeight(this RectTransform transform)
        {
            var worldCorners = new Vector3[4];
            // Unity fills corners as bottom-left, top-left, top-right, bottom-right, so indices 0
            // and 1 span the height.
            transform.GetWorldCorners(worldCorners);
            var height = Math.Abs(worldCorners[0].y - worldCorners[1].y);
            return height;
        }

        public static Rect GetWorldRect(this RectTransform rectTransform)
        {
            var worldCorners = new Vector3[4]; 
            rectTransform.GetWorldCorners(worldCorners);
            // Origin is the bottom-left corner; width spans top-left to top-right, height spans
            // top-right to bottom-right.
            return new Rect(worldCorners[0].x, worldCorners[0].y, Math.Abs(worldCorners[2].x - worldCorners[1].x), Math.Abs(worldCorners[3].y - worldCorners[2].y));
        }
    }
}
