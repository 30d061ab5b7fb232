/*
 * Listens for the obstacle-collision message from Awake until destruction. On that message it
 * pauses the DOTweenAnimation on the same object and then removes it, so the tween stays frozen.
 */
using Assets.Classes.Core.Events;
using DG.Tweening;
using UnityEngine;

namespace Assets.Classes.Game.ChunkInteractivity
{
	public class StopAnimationOnPlayerDie : MonoBehaviour
	{
		private void OnPlayerDie()
		{
			GetComponent<DOTweenAnimation>().DOPause();

			Destroy(GetComponent<DOTweenAnimation>());
		}

		void Awake()
		{
			GameMessenger.AddListener(Gameplay.CollisionWithObstacleEN, OnPlayerDie);
		}

		void OnDestroy()
		{
			GameMessenger.RemoveListener(Gameplay.CollisionWithObstacleEN, OnPlayerDie);
		}
	}
}
