// Stand-in for UnityEngine's SendMessageOptions (Unity engine is not served by any registry).
namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }
}
