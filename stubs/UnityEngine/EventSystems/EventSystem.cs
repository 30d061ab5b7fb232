// Stand-in for UnityEngine.EventSystems' EventSystem (Unity engine is not served by any registry): only
// the type that event data is made with; nothing dispatches events.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
    }
}
