/*
 * On wake, reports its Chunk component to Gameplay, but only while Gameplay is enabled.
 */
using Assets.Classes.Core.States;
using UnityEngine;

namespace Assets.Classes.Game
{
    public class FreeSpaceChunk : MonoBehaviour
    {
        private void Awake()
        {
            if (Gameplay.Instance.IsEnabled)
            {
            Gameplay.Instance.OnFreeSpaceChunkSpawned(GetComponent<Chunk>());
            }
        }
    }
}
