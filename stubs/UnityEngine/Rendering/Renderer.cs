// Stand-in for UnityEngine's Renderer, SpriteRenderer and MeshRenderer (Unity engine is not served by any registry):
// nothing is drawn; a renderer keeps its enabled flag, colour or material, and world bounds.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;

        private Material ownMaterial;

        public Material material
        {
            get
            {
                if (ownMaterial == null)
                {
                    ownMaterial = new Material();
                }
                return ownMaterial;
            }
            set { ownMaterial = value; }
        }

        // A renderer without a size of its own is a point at its position.
        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        // The sprite's size in units times the transform's lossyScale, centred at the transform's position.
        public override Bounds bounds
        {
            get
            {
                if (sprite == null)
                {
                    return base.bounds;
                }
                Vector3 size = sprite.bounds.size;
                Vector3 scale = transform.lossyScale;
                return new Bounds(transform.position,
                    new Vector3(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y), Mathf.Abs(size.z * scale.z)));
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }
}
