// Stand-in for DOTween's shortcut extensions (DOTween is not served by any registry): the DO... methods
// the code calls on Transform, UI graphics and AudioSource. Each tween has its object as target, so it
// is killed silently once that object is destroyed.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return TweenRunner.Create(() => target.localScale, v => target.localScale = v, endValue, duration, TweenRunner.LerpVector3, target);
        }

        /// <summary>
        /// DOTween's DOMove also takes a snapping flag that rounds to whole values; this stub has
        /// none.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return TweenRunner.Create(() => target.position, v => target.position = v, endValue, duration, TweenRunner.LerpVector3, target);
        }

        // Tweens the world rotation's Euler angles, each axis the short way round.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            // DOTween's DORotate takes a RotateMode, Fast by default; this stub takes no mode.
            var t = TweenRunner.Create(() => target.rotation.eulerAngles, v => target.rotation = Quaternion.Euler(v.x, v.y, v.z), endValue, duration, TweenRunner.LerpVector3, target);
            t.AdjustEnd = (from, to) => new Vector3(from.x + ShortAngle(to.x - from.x), from.y + ShortAngle(to.y - from.y), from.z + ShortAngle(to.z - from.z));
            return t;
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return TweenRunner.Create(() => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration, TweenRunner.LerpFloat, target);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return TweenRunner.Create(() => target.color, c => target.color = c, endValue, duration, TweenRunner.LerpColor, target);
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            return TweenRunner.Create(() => target.volume, v => target.volume = v, endValue, duration, TweenRunner.LerpFloat, target);
        }

        public static Tweener DOPitch(this AudioSource target, float endValue, float duration)
        {
            return TweenRunner.Create(() => target.pitch, v => target.pitch = v, endValue, duration, TweenRunner.LerpFloat, target);
        }

        private static float ShortAngle(float delta)
        {
            delta %= 360f;
            if (delta > 180f)
            {
                delta -= 360f;
            }
            if (delta < -180f)
            {
                delta += 360f;
            }
            return delta;
        }
    }
}
