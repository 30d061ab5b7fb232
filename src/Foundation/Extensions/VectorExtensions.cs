/*
 * Converts, clamps and compares Vector3 values, and reports fixed byte sizes for Unity vector
 * types.
 */
using Assets.Classes.Foundation.Classes;
using Assets.Classes.Game;
using UnityEngine;

namespace Assets.Classes.Foundation.Extensions
{
    public static class VectorExtensions
    {
        public static Point2 ToPoint2(this Vector3 v)
        {
            // Uses x and z, not y; the int casts truncate toward zero, so (-1.7, 5, 2.9) gives
            // (-1, 2).
            return new Point2((int)v.x, (int)v.z);
        }
        public static Vector3 Clamp(this Vector3 vector, Vector3 min, Vector3 max)
        {
            var x = vector.x;
            // Each component is raised to min, then cut to max, so when min exceeds max, max wins:
            // min 5, max 3, x 4 gives 3.
            x = (x < min.x) ? min.x : x;
            x = (x > max.x) ? max.x : x;
            var y = vector.y;
            y = (y < min.y) ? min.y : y;
            y = (y > max.y) ? max.y : y;
            var z = vector.z;
            z = (z < min.z) ? min.z : z;
            z = (z > max.z) ? max.z : z;
            return new Vector3(x, y, z);
        }
        public static float DistanceSquared(this Vector3 vector1, Vector3 vector2)
        {
            var xDiff = vector1.x - vector2.x;
            var yDiff = vector1.y - vector2.y;
            var zDiff = vector1.z - vector2.z;
            // Skips the square root, so it orders distances the same way Vector3.Distance does.
            return xDiff * xDiff + yDiff * yDiff + zDiff * zDiff;
        }

        public static Vector3 FromVector2(this Vector3 vector, Vector2 vector2)
        {
            // The receiver is ignored and z is zero.
            return new Vector3(vector2.x, vector2.y);
        }

        public static int SizeInBytes(this Vector3 v)
        {
            return 12;
        }
        public static int SizeInBytes( this Vector2 v)
        {
            return 8;
        }
        public static int SizeInBytes( this Vector4 v)
        {
            return 16;
        }
    }
}
