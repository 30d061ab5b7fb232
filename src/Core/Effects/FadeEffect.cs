using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Classes.Core.Effects
{
    /// <summary>
    /// Fades a full-screen overlay image between two colours on unscaled time. The overlay is
    /// switched off when a fade ends fully transparent.
    /// </summary>
    public class FadeEffect : MonoBehaviour
    {
        public class FadeInfo
        {
            public FadeInfo(Color from, Color to, float time, Ease ease, string payload = null)
            {
                From = from;
                To = to;
                Duration = time;
                Ease = ease;
                Payload = payload;
            }

            public Color From { get; private set; }
            public Color To { get; private set; }
            public float Duration { get; private set; }
            public Ease Ease { get; private set; }
            public string Payload { get; private set; }
        }

        public Image Overlay;

        private Tween currentFade;

        public void StartFade(FadeInfo info)
        {
            StartFade(info, null);
        }

        /// <summary>
        /// A new fade kills the running one, whose completion then never comes.
        /// </summary>
        protected void StartFade(FadeInfo info, TweenCallback complete)
        {
            if (currentFade != null)
            {
                currentFade.Kill();
            }

            Overlay.enabled = true;
            Overlay.color = info.From;
            currentFade = DOTween.To(() => Overlay.color, c => Overlay.color = c, info.To, info.Duration)
                .SetEase(info.Ease)
                .SetUpdate(true)
                .OnComplete(() =>
                {
                    currentFade = null;
                    Overlay.enabled = info.To.a > 0;
                    if (complete != null)
                    {
                        complete();
                    }
                });
        }
    }
}
