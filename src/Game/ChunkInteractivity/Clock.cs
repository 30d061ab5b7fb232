/*
 * Sets the clock hands once, at Awake, from local time: 6 degrees per minute and 30 per hour,
 * negated so the hands turn clockwise. Example: 3:30:00 gives -180 for the minute hand and -105
 * for the hour hand.
 */
using System;
using Assets.Classes.Foundation.Extensions;
using UnityEngine;

namespace Assets.Classes.Game.ChunkInteractivity
{
	public class Clock : MonoBehaviour
	{
		public GameObject MinuteHand;

		public GameObject HourHand;

		private void Awake()
		{
			DateTime now = DateTime.Now;
			int minute = now.Minute;
			int hour = now.Hour;
			int second = now.Second;

			float minRotAngle = (float) -(6 * (minute + (second / 60.0)));

			float hourRotAngle = (float) -(30.0 * (hour + (minute / 60.0)));

			MinuteHand.transform.SetRotationZ(minRotAngle);
			HourHand.transform.SetRotationZ(hourRotAngle);
		}
	}
}
