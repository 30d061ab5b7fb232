/*
 * Drops the z component, turning a Vector3 into a Vector2 of x and y.
 */
using UnityEngine;

namespace Assets.Classes.Foundation.Extensions
{
    public static class Vector3Extensions
    {
        public static Vector2 ToVector2( this Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }
}
