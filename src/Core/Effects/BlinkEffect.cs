using System;

namespace Assets.Classes.Core.Effects
{
    /// <summary>
    /// Fades in, raises InComplete, fades out, raises OutComplete. The fade out is started
    /// before InComplete is raised, so a handler that plays a new blink replaces it.
    /// </summary>
    public class BlinkEffect : FadeEffect
    {
        public event EventHandler InComplete;

        public event EventHandler OutComplete;

        public FadeInfo CurrentIn { get; private set; }

        public FadeInfo CurrentOut { get; private set; }

        public void Play(FadeInfo fadeIn, FadeInfo fadeOut)
        {
            CurrentIn = fadeIn;
            CurrentOut = fadeOut;

            StartFade(fadeIn, () =>
            {
                StartFade(fadeOut, () =>
                {
                    if (OutComplete != null)
                    {
                        OutComplete(this, EventArgs.Empty);
                    }
                });

                if (InComplete != null)
                {
                    InComplete(this, EventArgs.Empty);
                }
            });
        }
    }
}
