// Stand-in for UnityEngine.UI's ScrollRect (Unity engine is not served by any registry): holds the
// vertical scroll position (1 = top, 0 = bottom); nothing scrolls.
namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour
    {
        public float verticalNormalizedPosition = 1f;
    }
}
