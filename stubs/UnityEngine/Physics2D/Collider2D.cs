// Stand-in for UnityEngine's Collider2D and BoxCollider2D (Unity engine is not served by any registry): a box collider
// is an axis-aligned box in world space from the transform's position and lossyScale (rotation is ignored).
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        static Collider2D()
        {
            Physics2D.Subscribe();
        }

        // The body on this object or on the nearest parent that has one.
        public Rigidbody2D attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody2D>(); }
        }

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public Vector2 offset;

        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Vector3 p = transform.position;
                return new Bounds(new Vector3(p.x + offset.x * scale.x, p.y + offset.y * scale.y, p.z),
                    new Vector3(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y), 0f));
            }
        }
    }
}
