// Stand-in for UnityEngine.EventSystems' BaseEventData (Unity engine is not served by any registry):
// the event data a UI callback gets.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }
}
