/*
 * Spawns a copy of the assigned prefab as a child, once at Start and then every Interval seconds.
 * Each copy is pushed with Force, and the repetition is cancelled on destroy.
 */
using UnityEngine;

namespace Assets.Classes.Game.ChunkInteractivity
{
	public class ElliotShitSpawner : MonoBehaviour
	{
		public GameObject ElliotShit;

		public float Interval;

		public Vector2 Force;

		public void Spawn()
		{
			GameObject shitObj = Instantiate(ElliotShit);

			shitObj.transform.parent = this.transform;

			Rigidbody2D rb = shitObj.GetComponent<Rigidbody2D>();

			rb.AddForce(Force);

			rb.transform.position = transform.position;
		}

		void Start()
		{
			InvokeRepeating("Spawn", 0f, Interval);
		}

		void OnDestroy()
		{
			CancelInvoke("Spawn");
		}
	}
}
