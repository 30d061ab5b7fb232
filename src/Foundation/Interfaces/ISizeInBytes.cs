/*
 * Implemented by types that report their own size in bytes.
 */
namespace Assets.Classes.Foundation.Interfaces
{
    public interface ISizeInBytes
    {
        int SizeInBytes();
    }
}
