// Stand-in for DOTween's DOTweenAnimation component (DOTween is not served by any registry): set up in
// the scene, it plays by itself from Start a move of its Transform by Offset over Duration and back,
// again and again; DOPause pauses the running tweens whose target is this object's Transform or this
// component.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public Vector3 Offset;
        public float Duration = 1f;

        private void Start()
        {
            MoveBy(Offset);
        }

        // Local, so the move follows a mirrored chunk copy.
        private void MoveBy(Vector3 offset)
        {
            TweenRunner.Create(() => transform.localPosition, v => transform.localPosition = v, transform.localPosition + offset, Duration,
                TweenRunner.LerpVector3, transform).SetEase(Ease.InOutSine).OnComplete(() => MoveBy(offset * -1));
        }

        public void DOPause()
        {
            foreach (Tween t in TweenRunner.Active)
            {
                if (ReferenceEquals(t.Target, transform) || ReferenceEquals(t.Target, this))
                {
                    t.Playing = false;
                }
            }
        }
    }
}
