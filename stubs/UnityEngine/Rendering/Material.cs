// Stand-in for UnityEngine's Material (Unity engine is not served by any registry): just a colour.
namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
    }
}
