// Stand-in for UnityEngine.UI's Mask (Unity engine is not served by any registry): the code only sizes
// its RectTransform (nothing is clipped).
namespace UnityEngine.UI
{
    public class Mask : MonoBehaviour
    {
        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }
}
