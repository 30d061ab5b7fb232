// Stand-in for DOTween's tween setting and control extensions (DOTween is not served by any registry):
// SetEase, SetUpdate, OnStart, OnComplete, Play, Pause, Kill, as the code chains them.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.EaseType = ease == Ease.Unset ? Ease.OutQuad : ease;
            return t;
        }

        // true: the tween runs on unscaled time, so it plays while Time.timeScale is 0.
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.IsIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.StartCallback = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.CompleteCallback = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            t.Playing = true;
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            t.Playing = false;
            return t;
        }

        // complete: jumps to the end and fires OnComplete before killing.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t.Killed)
            {
                return;
            }
            if (complete)
            {
                if (!t.Started)
                {
                    t.Begin();
                }
                t.Apply(t.Duration);
            }
            t.Killed = true;
            var sequence = t as Sequence;
            if (sequence != null)
            {
                sequence.KillChildren();
            }
            if (complete)
            {
                t.Finish();
            }
        }
    }
}
