// Stand-in for DOTween's Tween, Tweener and Sequence (DOTween is not served by any registry): a tween
// reads its start value when it starts playing (after its delay), fires OnStart then, sets eased values
// each frame and fires OnComplete once at its duration; a killed tween fires nothing more.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal float Duration;
        internal float Delay;
        internal float Elapsed;
        internal Ease EaseType = Ease.OutQuad;
        internal bool IsIndependentUpdate;
        internal bool Playing = true;
        internal bool Started;
        internal bool Completed;
        internal bool Killed;
        internal Sequence Parent;
        internal UnityEngine.Object Target;
        internal TweenCallback StartCallback;
        internal TweenCallback CompleteCallback;

        internal bool TargetGone
        {
            get { return (object)Target != null && Target == null; }
        }

        internal abstract void ReadStartValues();

        // Sets the value at this time (0..Duration) of the tween's own timeline.
        internal abstract void Apply(float time);

        internal void Begin()
        {
            Started = true;
            ReadStartValues();
            if (StartCallback != null)
            {
                StartCallback();
            }
        }

        internal void Finish()
        {
            Completed = true;
            if (CompleteCallback != null)
            {
                CompleteCallback();
            }
        }

        internal float EasedFraction(float time)
        {
            float p = Duration <= 0f ? 1f : Math.Clamp(time / Duration, 0f, 1f);
            return EaseCurves.Evaluate(EaseType, p);
        }
    }

    public abstract class Tweener : Tween
    {
    }

    internal sealed class TweenerCore<T> : Tweener
    {
        internal Func<T> Getter;
        internal Action<T> Setter;
        internal T StartValue;
        internal T EndValue;
        internal Func<T, T, float, T> Lerp;
        internal Func<T, T, T> AdjustEnd;

        internal override void ReadStartValues()
        {
            StartValue = Getter();
            if (AdjustEnd != null)
            {
                EndValue = AdjustEnd(StartValue, EndValue);
            }
        }

        internal override void Apply(float time)
        {
            Setter(Lerp(StartValue, EndValue, EasedFraction(time)));
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> children = new List<KeyValuePair<float, Tween>>();

        internal Sequence()
        {
            EaseType = Ease.Linear;
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            t.Parent = this;
            TweenRunner.Active.Remove(t);
            children.Add(new KeyValuePair<float, Tween>(atPosition, t));
            Duration = Math.Max(Duration, atPosition + t.Delay + t.Duration);
            return this;
        }

        internal override void ReadStartValues()
        {
        }

        // The sequence's ease maps its own timeline (kept inside 0..Duration); each child starts when
        // the timeline reaches its position and completes at its own end.
        internal override void Apply(float time)
        {
            float at = Math.Clamp(EasedFraction(time), 0f, 1f) * Duration;
            foreach (var pair in children.ToArray())
            {
                Tween child = pair.Value;
                float local = at - pair.Key - child.Delay;
                if (Killed || child.Killed || child.Completed || local < 0f)
                {
                    continue;
                }
                if (child.TargetGone)
                {
                    child.Killed = true;
                    continue;
                }
                if (!child.Started)
                {
                    child.Begin();
                }
                bool done = local >= child.Duration - TweenRunner.Epsilon;
                child.Apply(done ? child.Duration : local);
                if (done)
                {
                    child.Finish();
                }
            }
        }

        internal void KillChildren()
        {
            foreach (var pair in children)
            {
                pair.Value.Killed = true;
            }
        }
    }
}
