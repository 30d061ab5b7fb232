// Stand-in for UnityEngine.UI's Image (Unity engine is not served by any registry): a Graphic showing a
// sprite (nothing is drawn).
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite;
    }
}
