// Stand-in for Unity's Standard Assets image effects (UnityStandardAssets.ImageEffects, not served by any registry):
// camera post effects as plain components; nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class VignetteAndChromaticAberration : MonoBehaviour
    {
    }

    public class BlurOptimized : MonoBehaviour
    {
    }
}
