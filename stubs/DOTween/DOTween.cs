// Stand-in for DOTween's static DOTween class (DOTween is not served by any registry): To for float and
// Color, Sequence(), KillAll (for the host between runs). Tweens are advanced on EngineLoop.AfterUpdate,
// subscribed when the first tween is made; SetUpdate(true) tweens use unscaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        /// <summary>
        /// DOTween's own To takes its DOGetter and DOSetter delegates; this stub takes Func and
        /// Action instead.
        /// </summary>
        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            return TweenRunner.Create(getter, setter, endValue, duration, TweenRunner.LerpFloat);
        }

        public static Tweener To(Func<Color> getter, Action<Color> setter, Color endValue, float duration)
        {
            return TweenRunner.Create(getter, setter, endValue, duration, TweenRunner.LerpColor);
        }

        public static Sequence Sequence()
        {
            var s = new Sequence();
            TweenRunner.Add(s);
            return s;
        }

        /// <summary>
        /// DOTween's KillAll takes a complete flag and returns how many tweens it killed. This stub
        /// takes no flag and returns nothing; it only marks each active tween killed and then
        /// clears the list.
        /// </summary>
        public static void KillAll()
        {
            foreach (Tween t in TweenRunner.Active)
            {
                t.Killed = true;
            }
            TweenRunner.Active.Clear();
        }
    }

    internal static class TweenRunner
    {
        public const float Epsilon = 0.0001f;

        public static readonly List<Tween> Active = new List<Tween>();

        static TweenRunner()
        {
            EngineLoop.AfterUpdate += Update;
        }

        public static void Add(Tween t)
        {
            Active.Add(t);
        }

        public static TweenerCore<T> Create<T>(Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp,
            UnityEngine.Object target = null)
        {
            var t = new TweenerCore<T>
            {
                Target = target,
                Getter = getter,
                Setter = setter,
                EndValue = endValue,
                Duration = duration,
                Lerp = lerp
            };
            Add(t);
            return t;
        }

        public static float LerpFloat(float a, float b, float t)
        {
            return a + (b - a) * t;
        }

        public static Color LerpColor(Color a, Color b, float t)
        {
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        public static Vector3 LerpVector3(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        private static void Update()
        {
            foreach (Tween t in Active.ToArray())
            {
                if (t.Killed || !t.Playing || t.Parent != null)
                {
                    continue;
                }
                try
                {
                    Step(t, t.IsIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            Active.RemoveAll(t => t.Killed || t.TargetGone);
        }

        private static void Step(Tween t, float dt)
        {
            t.Elapsed += dt;
            if (t.Elapsed < t.Delay)
            {
                return;
            }
            if (t.TargetGone)
            {
                t.Killed = true;
                return;
            }
            if (!t.Started)
            {
                t.Begin();
                if (t.Killed)
                {
                    return;
                }
            }
            float time = t.Elapsed - t.Delay;
            bool done = time >= t.Duration - Epsilon;
            t.Apply(done ? t.Duration : time);
            if (done && !t.Killed)
            {
                t.Killed = true;
                t.Finish();
            }
        }
    }
}
