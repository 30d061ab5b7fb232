// Stand-in for UnityEngine's Gradient (Unity engine is not served by any registry): only held in a field, no member is called.
namespace UnityEngine
{
    [System.Serializable]
    public class Gradient
    {
    }
}
