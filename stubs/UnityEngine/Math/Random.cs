// Stand-in for UnityEngine's Random (Unity engine is not served by any registry): Range (int max exclusive, float inclusive), value; seedable.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        public static float value { get { return (float)random.NextDouble(); } }

        public static int Range(int min, int max)
        {
            return max > min ? random.Next(min, max) : min;
        }

        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)(random.Next(0, 1 << 24) / (double)((1 << 24) - 1));
        }
    }
}
