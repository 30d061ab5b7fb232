/*
 * Declares a singleton entity type that adds no members to its SingletonEntity base.
 */
using Assets.Classes.Core;

namespace Assets.Classes.Foundation.Classes
{
    public class ChunkBans : SingletonEntity<ChunkBans>
    {
    }
}
