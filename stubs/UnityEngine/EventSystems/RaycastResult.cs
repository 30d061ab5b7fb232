// Stand-in for UnityEngine.EventSystems' RaycastResult (Unity engine is not served by any registry): one
// hit of a raycaster.
namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }
}
