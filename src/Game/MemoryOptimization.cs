/*
 * While Enabled, forces a full garbage collection on each frame whose count is a multiple of 30,
 * twice a second at 60 fps.
 */
using System;
using Assets.Classes.Core;
using UnityEngine;


namespace Assets.Classes.Game
{
	public class MemoryOptimization : SingletonEntity<MemoryOptimization>
	{
		public bool Enabled;

		public void Switch()
		{
		
		}

		// Update is called once per frame
		void Update () {
			if (Enabled)
			{
				if (Time.frameCount % 30 == 0)
				{
					GC.Collect();
				}
			}
		}
	}
}
