using UnityEngine;

namespace Assets.Classes.Foundation.Extensions
{
    public static class Rigidbody2DExtensions
    {
        public static void RotateAround(this Rigidbody2D rb, Vector3 center, Vector3 axis, float angle)
        {
            // Angle is in degrees; rotating by 90° about z turns an offset (1,0) into (0,1).
            var q = Quaternion.AngleAxis(angle, axis); // Otočení - používejte úhly ve stupních kvůli přehlednosti
            rb.MovePosition(q* (rb.transform.position - center) + center); // Točení kolem středu
            // Only the z angle is kept, since a 2D body turns about z alone.
            rb.MoveRotation((rb.transform.rotation* q).eulerAngles.z);// Samotné otočení objektu
        }
    }
}
