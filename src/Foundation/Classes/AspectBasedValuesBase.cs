using System;

namespace Assets.Classes.Foundation.Classes
{
    /// <summary>
    /// Base of the per-aspect value sets declared beside AspectDetector.
    /// </summary>
    [Serializable]
    public class AspectBasedValues<T>
    {
    }
}
