namespace Assets.Classes.Foundation.Classes
{
    /// <summary>
    /// Portrait screen aspects that AspectDetector tells apart.
    /// </summary>
    public enum Aspect
    {
        Undefined,
        Aspect9x16,
        Aspect3x4,
        Aspect2x3
    }
}
