/*
 * Broadcasts the "Beat" message through GameMessenger at the BeatsPerMinute rate while beats are
 * enabled. EnableBeats fires one beat at once, and each Update after that adds frame time until it
 * passes the interval, then fires and resets to zero.
 */
using Assets.Classes.Core;
using Assets.Classes.Core.Events;

namespace Assets.Classes.Game {
    public class GameBeats : SingletonEntity<GameBeats> {
        public const string BeatEventName = "Beat";
        public float BeatsPerMinute;
        private float timeSinceLastBeat;

        public float BeatInTime;
        public float BeatOutTime;

        /// <summary>
        /// Example: 120 BPM gives 0.5 s between beats; zero BPM gives infinity, so no beat fires
        /// after the one from EnableBeats.
        /// </summary>
        public float BeatsIntervalInSeconds {
            get { return 60.0f / BeatsPerMinute; }
        }

        public bool IsBeatsEnabled { get; private set; }

        public void EnableBeats() {
            // The beat is broadcast before the counter is reset, so the next beat comes one full
            // interval after enabling.
            IsBeatsEnabled = true;
            ReportBeat();
            timeSinceLastBeat = 0;
        }

        public void DisableBeats() {
            IsBeatsEnabled = false;
            timeSinceLastBeat = 0;
        }

        private void ReportBeat() {
            GameMessenger.Broadcast(BeatEventName);
        }

        private void UpdateBeats() {
            if (IsBeatsEnabled) {
                timeSinceLastBeat += UnityEngine.Time.deltaTime;
                // The comparison is strict and the reset drops any overshoot. For example, with a
                // 0.5 s interval and 0.2 s frames, the beat fires at 0.6 s and counting starts
                // again from 0.
                if (timeSinceLastBeat > BeatsIntervalInSeconds) {
                    ReportBeat();
                    timeSinceLastBeat = 0;
                }
            }
        }

        void Update() {
            UpdateBeats();
        }
    }
}
