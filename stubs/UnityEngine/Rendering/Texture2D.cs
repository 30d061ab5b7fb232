// Stand-in for UnityEngine's Texture2D (Unity engine is not served by any registry): a blank image of a size; nothing
// is rendered, so ReadPixels copies nothing.
namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3
    }

    public class Texture2D : Object
    {
        public int width;
        public int height;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
        }
    }
}
