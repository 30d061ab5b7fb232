/*
 * Runs the tutorial overlay at the start of a run: two bottom hint texts, a preview marker placed
 * at the player's start position and a first-chunk animation. Gameplay calls the show methods when
 * a free-space or continue chunk appears and the hide methods when the player starts moving. Each
 * frame Update switches the whole canvas on or off from the current score.
 */
namespace Assets.Classes.Game
{
    using Assets.Classes.Core;
    using Assets.Classes.Core.States;
    using Assets.Classes.Game.Sound.Spectrum.Images;
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;
    using System.Collections;

    public class GameplayTips : SingletonEntity<GameplayTips>
    {
        public Canvas UI;

        public Text UIAvoid;
        public Text UIDark;
        public Image UIDarkOutline;

        public RectTransform UIPreview;

        public Animator FirstChunkAnimator;

        public SpectrumImageRenderer Spectrum1;

        public SpectrumImageRenderer Spectrum2;

        private Tweener avoidAlphaTweener;
        private Tweener darkAlphaTweener;
        private Tweener outlineAlphaTweener;

        private Sequence spectrumAlphaTweener;

        private bool canHideBottom = false;

        private bool isBottomHideDelayed;


        public float BottomHideTime;

        /// <summary>
        /// Snaps the graphic to the start alpha, keeping its RGB, then returns a DOTween fade to
        /// the target alpha over the given time.
        /// </summary>
        Tweener TweenAlpha(Graphic target, float alphaFrom, float alphaTo, float time)
        {
            target.color = new Color(target.color.r, target.color.g, target.color.b, alphaFrom);
            return target.DOFade(alphaTo, time);
        }

        public void HideBottomAnimated()
        {
            FirstChunkAnimator.SetTrigger("Hide");
        }

        void DisableBottom()
        {
            UIAvoid.gameObject.SetActive(false);
            UIDark.gameObject.SetActive(false);
        }

        /// <summary>
        /// Any running fades are killed without completing, so they cannot pull the alpha back down
        /// after it is set to 1 here; the spectrum renderers are made opaque as well.
        /// </summary>
        public void ShowBottomWithoutAnimation()
        {
            UI.enabled = true;

            if (avoidAlphaTweener != null)
            {
                avoidAlphaTweener.Kill(false);
                avoidAlphaTweener = null;
            }

            if (darkAlphaTweener != null)
            {
                darkAlphaTweener.Kill(false);
                darkAlphaTweener = null;
            }


            UIAvoid.gameObject.SetActive(true);
            UIDark.gameObject.SetActive(true);

            UIAvoid.color = new Color(UIAvoid.color.r, UIAvoid.color.g, UIAvoid.color.b, 1);
            UIDark.color = new Color(UIDark.color.r, UIDark.color.g, UIDark.color.b, 1);

            Spectrum1.Color.a = 1;
            Spectrum2.Color.a = 1;
        }

        /// <summary>
        /// Clears canHideBottom and fires the animator's Show trigger, with the canvas and animator
        /// enabled first.
        /// </summary>
        public void PlayFirstChunkFirstShow()
        {
            canHideBottom = false;
            UI.enabled = true;
            FirstChunkAnimator.enabled = true;
            FirstChunkAnimator.SetTrigger("Show");
        }

        public void HidePreviewWithoutAnimation()
        {
            UIPreview.gameObject.SetActive(false);
        }

        public void ShowPreviewWithoutAnimation(Vector3 worldStartPosition)
        {
            StartCoroutine(ShowPreviewAtEndOfFrame(worldStartPosition));
        }
        /// <summary>
        /// After the end of the frame, converts the world point to a screen point through the game
        /// camera, then to a local point in the parent canvas's rect using the canvas camera, and
        /// back to world space through the canvas transform, which puts the marker over that world
        /// position.
        /// </summary>
        IEnumerator ShowPreviewAtEndOfFrame(Vector3 worldStartPosition)
        {
            UI.enabled = true;
            yield return new WaitForEndOfFrame();
            UIPreview.gameObject.SetActive(true);
            Vector2 pos;

            RectTransformUtility.ScreenPointToLocalPointInRectangle(
                UIPreview.GetComponentInParent<Canvas>().transform as RectTransform,
                RectTransformUtility.WorldToScreenPoint(GameCamera.Instance.Camera, worldStartPosition),
                UIPreview.GetComponentInParent<Canvas>().worldCamera,
                out pos);

            UIPreview.position = UIPreview.GetComponentInParent<Canvas>().transform.TransformPoint(pos);
        }

        private void Awake()
        {
        }

        /// <summary>
        /// The score check runs last, so it decides the canvas state each frame: above 4 points the
        /// canvas is hidden, otherwise shown, e.g. a score of 5 hides it.
        /// </summary>
        private void Update()
        {
            if (GameOver.Instance.IsEnabled)
            {
                UI.enabled = true;
            }

            if (!Gameplay.Instance.IsRunning)
            {
                UI.enabled = true;
            }

            if (Gameplay.Instance.CurrentScore > 4)
            {
                UI.enabled = false;
            }
            else
            {
                UI.enabled = true;
            }
        }
    }
}
