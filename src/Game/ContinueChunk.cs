/*
 * Hands the Chunk on its own object to Gameplay.OnContinueChunkSpawned as soon as it is created.
 */
using Assets.Classes.Core.States;
using UnityEngine;

namespace Assets.Classes.Game
{
	public class ContinueChunk : MonoBehaviour
	{
		void Awake()
		{
			Gameplay.Instance.OnContinueChunkSpawned(GetComponent<Chunk>());
		}
	}
}
