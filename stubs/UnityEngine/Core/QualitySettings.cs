// Stand-in for UnityEngine's QualitySettings (Unity engine is not served by any registry): the antialiasing level is only kept.
namespace UnityEngine
{
    public static class QualitySettings
    {
        public static int antiAliasing;
    }
}
