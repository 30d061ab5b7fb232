/*
 * Plays the menu intro art as one DOTween sequence. The box grows from zero to its resting scale,
 * fades in, and turns from 45 degrees back to its resting rotation. Meanwhile, after DragDelay, a
 * mask over the line widens from zero to its resting width. Play randomly mirrors the line, builds
 * and starts the sequence, and broadcasts the started and complete messages through GameMessenger.
 * CurrentAnimation holds the running sequence and is cleared on completion; IsPlaying reports
 * whether it is set.
 */
using Assets.Classes.Core;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Assets.Classes.Foundation.Classes;
using Assets.Classes.Core.Events;
using Assets.Classes.Foundation.Extensions;

namespace Assets.Classes.Game
{
	public class MainMenuArt : SingletonEntity<MainMenuArt>
	{
        public const string ArtAnimationComplete = "ArtAnimationComplete";
        public const string ArtAnimationStarted = "ArtAnimationStarted";

        public Image LineImage;
        public Mask LineMask;
        public Image BoxImage;

        public float ScaleTime;
        public Ease ScaleEase;
        public float FadeTime;
        public Ease FadeEase;
        public float DragTime;
        public Ease DragEase;
        public float DragDelay;

        /// <summary>
        /// Sets the start width at once and returns the tween paused; in Play it runs as part of
        /// the sequence it is inserted into. The height is reread on every step, so only the width
        /// changes.
        /// </summary>
        public Tweener DragMask(Mask mask, float widthFrom, float widthTo, float time)
        {
            mask.rectTransform.sizeDelta = new Vector2(widthFrom, mask.rectTransform.sizeDelta.y);
            var tweener = DOTween.To(() =>
            {
                return mask.rectTransform.sizeDelta.x;
            },
            value => { mask.rectTransform.sizeDelta = new Vector2(value, mask.rectTransform.sizeDelta.y); },
            widthTo, time);
            tweener.Pause();
            return tweener;
        }

        /// <summary>
        /// DOScale with a single float tweens all three axes to scaleTo, z included, even though
        /// only x and y are reset first.
        /// </summary>
        public Tweener ScaleBox(Image box, float scaleFrom, float scaleTo, float time)
        {
            box.rectTransform.localScale = new Vector3(scaleFrom, scaleFrom, box.rectTransform.localScale.z);
            return box.rectTransform.DOScale(scaleTo, time);
        }

        public Tweener FadeBox(Image box, float fadeFrom, float fadeTo, float time)
        {
            box.color = new Color(box.color.r, box.color.g, box.color.b, fadeFrom);
            return box.DOFade( fadeTo, time);
        }

        /// <summary>
        /// The current rotation is captured before z is set to from, so the tween returns to the
        /// resting orientation. For example, resting 0 with from 45 turns the box back through 45
        /// degrees.
        /// </summary>
        public Tweener RotateBox(Image box, float from, float time)
        {
            var quaternion = box.transform.localRotation;
            box.transform.SetRotationZ(from);
            return box.transform.DORotate(quaternion.eulerAngles, time);
        }

        public Sequence CurrentAnimation { get; private set; }
        public bool IsPlaying { get { return CurrentAnimation != null; } }

        /// <summary>
        /// Only the centre colour is applied, and only to the line image.
        /// </summary>
        public void Preload(Color borderColor, Color centerColor)
        {
            LineImage.color = centerColor;
        }

        /// <summary>
        /// A running sequence is completed and killed first, so two intros never tween the same
        /// objects and the next one reads the final layout.
        /// </summary>
        public void Play()
        {
            if(CurrentAnimation != null)
            {
                CurrentAnimation.Kill(true);
                CurrentAnimation = null;
            }

            // Each axis is mirrored on its own coin flip. The negation works on the current scale,
            // so flips from earlier plays carry over.
            if(RandomableBoolUtils.RandomBool())
            LineImage.rectTransform.SetScaleX(-LineImage.rectTransform.GetScaleX());
            if(RandomableBoolUtils.RandomBool())
            LineImage.rectTransform.SetScaleY(-LineImage.rectTransform.GetScaleY());

            CurrentAnimation = DOTween.Sequence();

            // Target width and scale are read before their start values are written. Zeroing the
            // mask hides the line until the drag begins at DragDelay.
            float dragCoreWidth = LineMask.rectTransform.sizeDelta.x;
            LineMask.rectTransform.sizeDelta = new Vector2(0.0f, LineMask.rectTransform.sizeDelta.y);

            // Every tween but the drag starts at 0. The sequence lasts as long as the latest end
            // time, i.e. the largest of ScaleTime, FadeTime and DragDelay plus DragTime.
            CurrentAnimation
                .Insert(0.0f, ScaleBox(BoxImage, 0.0f, BoxImage.transform.localScale.x, ScaleTime).SetEase(ScaleEase))
                .Insert(0.0f, FadeBox(BoxImage, 0.0f, 1.0f, FadeTime).SetEase(FadeEase))
                .Insert(DragDelay, DragMask(LineMask, 0.0f, dragCoreWidth, DragTime).SetEase(DragEase))
                .Insert(0.0f, RotateBox(BoxImage, 45.0f, ScaleTime).SetEase(ScaleEase))
                
                ;

            CurrentAnimation.Play();
            // On completion the sequence is killed and cleared, so IsPlaying is already false when
            // listeners of the complete message run.
            CurrentAnimation.OnComplete(() =>
            {
                    CurrentAnimation.Kill(false);
                    CurrentAnimation = null;
                GameMessenger.Broadcast(ArtAnimationComplete);
            });
            CurrentAnimation.OnStart(() =>
            {
                GameMessenger.Broadcast(ArtAnimationStarted);
            });
        }

        /// <summary>
        /// Both preload arguments are the current theme's first background colour.
        /// </summary>
        private void Awake()
        {
            Preload(ColorThemes.Instance.CurrentTheme.BackgroundColor1,
                ColorThemes.Instance.CurrentTheme.BackgroundColor1);
        }
    }
}
