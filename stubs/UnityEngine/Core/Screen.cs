// Stand-in for UnityEngine's Screen (Unity engine is not served by any registry): 1080 x 1920 unless the host sets other values.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }
}
