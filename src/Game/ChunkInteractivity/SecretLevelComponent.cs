/*
 * Removes its object at Awake unless the secret level is active.
 */
using Assets.Classes.Core;
using UnityEngine;

namespace Assets.Classes.Game.ChunkInteractivity
{
	public class SecretLevelComponent : MonoBehaviour
	{
		private void Awake()
		{
			if (!SecretLevel.Instance.IsActive)
				Destroy(gameObject);
		}
	}
}
