/*
 * Classifies screen proportions as width over height and offers serializable closed forms of
 * AspectBasedValues for several value types.
 */
using System;
using UnityEngine;
namespace Assets.Classes.Foundation.Classes
{
    public static class AspectDetector
    {
        public static Aspect DetectAspect(float w, float h)
        {
            // Only portrait ratios are matched, each within 0.01: 1080x1920 gives 0.5625, so
            // Aspect9x16; 768x1024 gives 0.75, so Aspect3x4; landscape sizes give Undefined.
            if (Math.Abs((w / h) - 0.5625f) <= 0.01f)
            {
                return Aspect.Aspect9x16;
            }
            if (Math.Abs((w / h) - 0.75f) <= 0.01f)
            {
                return Aspect.Aspect3x4;
            }
            if (Math.Abs((w / h) - 0.6666667f) <= 0.01f)
            {
                return Aspect.Aspect2x3;
            }
            return Aspect.Undefined;
        }
        public static Aspect DetectAspect()
        {
            return DetectAspect(Screen.width, Screen.height);
        }
    }
    /// <summary>
    /// A non-generic subclass marked [Serializable] gives Unity a concrete type it can show in the
    /// Inspector.
    /// </summary>
    [Serializable]
    public class AspectBasedFloatValues : AspectBasedValues<float>
    {

    }
    [Serializable]
    public class AspectBasedVector2Values : AspectBasedValues<Vector2>
    {

    }
    [Serializable]
    public class AspectBasedRangeValues : AspectBasedValues<Range>
    {     
        
    }
    [Serializable]
    public class AspectBasedTransformValues : AspectBasedValues<Transform>
    {

    }
}
