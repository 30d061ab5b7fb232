using DG.Tweening;
using UnityEngine;

namespace Assets.Classes.Core.Effects
{
    /// <summary>
    /// Shakes the game camera: each frame it moves by a random offset within the strength,
    /// which dies down to zero over the shake's time (unscaled).
    /// </summary>
    public class ShakeEffect : MonoBehaviour
    {
        public class ShakeInfo
        {
            public static ShakeInfo Default
            {
                get { return new ShakeInfo(new Vector3(0.15f, 0.15f, 0.0f), 0.4f); }
            }

            public ShakeInfo(Vector3 strength, float time)
            {
                Strength = strength;
                Duration = time;
            }

            public Vector3 Strength { get; private set; }
            public float Duration { get; private set; }
        }

        private Vector3 strength;
        private float power;
        private Vector3 appliedOffset;
        private Tween currentShake;

        public void Shake(ShakeInfo info)
        {
            if (currentShake != null)
            {
                currentShake.Kill();
            }

            strength = info.Strength;
            power = 1.0f;
            currentShake = DOTween.To(() => power, p => power = p, 0.0f, info.Duration).SetUpdate(true);
        }

        /// <summary>
        /// Only the offset is added and taken back, so moves others make meanwhile are kept.
        /// </summary>
        private void LateUpdate()
        {
            if (power <= 0.0f && appliedOffset == Vector3.zero)
            {
                return;
            }

            var cameraTransform = RoseCamera.Instance.Camera.transform;
            var offset = new Vector3(Random.Range(-1.0f, 1.0f) * strength.x, Random.Range(-1.0f, 1.0f) * strength.y,
                Random.Range(-1.0f, 1.0f) * strength.z) * power;
            cameraTransform.position = cameraTransform.position - appliedOffset + offset;
            appliedOffset = offset;
        }
    }
}
