// Stand-in for DOTween's DOTweenAnimation component (DOTween is not served by any registry): DOPause
// pauses the running tweens whose target is this object's Transform or this component.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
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
