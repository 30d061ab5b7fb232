using UnityEngine;

namespace Assets.Classes.Foundation.Extensions
{
    /// <summary>
    /// Set or read one component of a transform's world position, world z rotation or local scale.
    /// </summary>
    public static class TransformExtensions
    {
        public static void SetPositionX(this Transform t, float x)
        {
            var p = t.position;
            t.position = new Vector3(x, p.y, p.z);
        }

        public static void SetPositionY(this Transform t, float y)
        {
            var p = t.position;
            t.position = new Vector3(p.x, y, p.z);
        }

        public static void SetPositionZ(this Transform t, float z)
        {
            var p = t.position;
            t.position = new Vector3(p.x, p.y, z);
        }

        /// <summary>
        /// Takes x and y from the given position and keeps the transform's own z.
        /// </summary>
        public static void SetPositionXY(this Transform t, Vector3 position)
        {
            t.position = new Vector3(position.x, position.y, t.position.z);
        }

        public static float GetPositionY(this Transform t)
        {
            return t.position.y;
        }

        /// <summary>
        /// z is an angle in degrees.
        /// </summary>
        public static void SetRotationZ(this Transform t, float z)
        {
            var e = t.eulerAngles;
            t.eulerAngles = new Vector3(e.x, e.y, z);
        }

        public static void SetScaleX(this Transform t, float x)
        {
            var s = t.localScale;
            t.localScale = new Vector3(x, s.y, s.z);
        }

        public static void SetScaleY(this Transform t, float y)
        {
            var s = t.localScale;
            t.localScale = new Vector3(s.x, y, s.z);
        }

        public static float GetScaleX(this Transform t)
        {
            return t.localScale.x;
        }

        public static float GetScaleY(this Transform t)
        {
            return t.localScale.y;
        }

        public static RectTransform rectTransform(this Component c)
        {
            return c.transform as RectTransform;
        }
    }
}
