/*
 * Averages frames over each unscaled second, so it still counts while time scale is zero; 61
 * frames over 1.02 s give 59.8, rounded to 60.
 */
using UnityEngine;

namespace Assets.Classes.Core
{
    /// <summary>
    /// Counts the frames drawn in each unscaled second.
    /// </summary>
    public class FPSSupervisor : SingletonEntity<FPSSupervisor>
    {
        private int frames;
        private float elapsed;

        public int FramesPerSecond { get; private set; }

        private void Update()
        {
            frames++;
            elapsed += Time.unscaledDeltaTime;
            if (elapsed >= 1.0f)
            {
                FramesPerSecond = Mathf.RoundToInt(frames / elapsed);
                frames = 0;
                elapsed = 0;
            }
        }
    }
}
