// Stand-in for UnityEngine.UI's Text (Unity engine is not served by any registry): a Graphic holding a
// string (nothing is drawn).
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text = "";
    }
}
