// Stand-in for UnityEngine.Analytics (Unity engine is not served by any registry):
// a custom event is logged with Debug.Log instead of being sent.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string values = eventData == null
                ? string.Empty
                : string.Join(", ", eventData.Select(pair => pair.Key + "=" + pair.Value));
            Debug.Log("Analytics: " + customEventName + " {" + values + "}");
        }
    }
}
