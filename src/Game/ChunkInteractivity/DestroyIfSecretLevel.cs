/*
 * Removes its object at Awake whenever the secret level is active.
 */
using Assets.Classes.Core;
using UnityEngine;

namespace Assets.Classes.Game.ChunkInteractivity
{
	public class DestroyIfSecretLevel : MonoBehaviour
	{
		private void Awake()
		{
			if (SecretLevel.Instance.IsActive)
				Destroy(gameObject);

		}
	}
}
