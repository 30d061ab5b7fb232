// Stand-in for UnityEngine.UI's Graphic (Unity engine is not served by any registry): a UI element with
// a colour on a RectTransform; raycastTarget says whether GraphicRaycaster can hit it.
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        private Color m_Color = Color.white;

        public bool raycastTarget = true;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }
}
