// Stand-in for UnityEngine's Sprite (Unity engine is not served by any registry): a blank image of a size in world
// units (100 pixels a unit, Unity's default), pivot at its centre. The host makes one with Sprite.Create(name, widthUnits, heightUnits).
namespace UnityEngine
{
    public class Sprite : Object
    {
        private Vector2 sizeUnits;

        public static Sprite Create(string name, float widthUnits, float heightUnits)
        {
            Sprite sprite = new Sprite();
            sprite.name = name;
            sprite.sizeUnits = new Vector2(widthUnits, heightUnits);
            return sprite;
        }

        // The pivot in pixels from the sprite's bottom-left corner.
        public Vector2 pivot
        {
            get { return new Vector2(sizeUnits.x * 50f, sizeUnits.y * 50f); }
        }

        // Local bounds, centred on the pivot, flat in z.
        public Bounds bounds
        {
            get { return new Bounds(Vector3.zero, new Vector3(sizeUnits.x, sizeUnits.y, 0f)); }
        }
    }
}
