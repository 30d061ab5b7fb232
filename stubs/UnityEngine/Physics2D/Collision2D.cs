// Stand-in for UnityEngine's Collision2D and ContactPoint2D (Unity engine is not served by any registry): what
// OnCollisionEnter2D receives; seen from the receiver, collider is the other object's collider.
namespace UnityEngine
{
    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public ContactPoint2D[] contacts;
    }
}
