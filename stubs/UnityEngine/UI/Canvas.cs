// Stand-in for UnityEngine's Canvas (Unity engine is not served by any registry; the type lives in
// UnityEngine): the root of a UI tree. A canvas without worldCamera is a screen space overlay: its
// world units are screen pixels (the host puts its RectTransform at the screen's centre, sized to the
// screen, scale 1). With a worldCamera, screen points map through that camera.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera;
    }
}
