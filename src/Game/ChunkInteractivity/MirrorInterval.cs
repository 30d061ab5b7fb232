/*
 * Negates the X scale once at Start and then every Interval seconds, so the object alternates
 * facing; the repetition is cancelled on destroy.
 */
using UnityEngine;

namespace Assets.Classes.Game.ChunkInteractivity
{
	public class MirrorInterval : MonoBehaviour
	{
		public float Interval;

		void Mirror()
		{
			transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
		}

		void Start()
		{
			InvokeRepeating("Mirror", 0f, Interval);
		}

		void OnDestroy()
		{
			CancelInvoke("Mirror");
		}
	}
}
