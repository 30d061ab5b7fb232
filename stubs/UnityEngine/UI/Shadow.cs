// Stand-in for UnityEngine.UI's Shadow effect (Unity engine is not served by any registry): holds the
// shadow colour (nothing is drawn).
namespace UnityEngine.UI
{
    public class Shadow : MonoBehaviour
    {
        public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
    }
}
