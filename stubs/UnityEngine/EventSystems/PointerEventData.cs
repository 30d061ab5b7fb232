// Stand-in for UnityEngine.EventSystems' PointerEventData (Unity engine is not served by any registry):
// a pointer event with its screen position in pixels.
namespace UnityEngine.EventSystems
{
    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public Vector2 position { get; set; }
    }
}
