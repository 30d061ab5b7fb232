/*
 * Runs the game over screen. Entering the state resets the animator pose and may show an
 * interstitial; after that, Show fills in scores, buttons and the rewarded video offer, and a
 * coroutine plays the showing animation before enabling the canvas. When that animation ends,
 * GameoverSounds.OnComplete calls OnShowAnimationComplete, which chooses between the square ad and
 * the rewarded video button. Button handlers share the IsInputLocked flag: Play and Skins set it
 * before a black blink hands control to another state, and only Show clears it. A rewarded video
 * pauses time, and its result comes back through a messenger event subscribed in Awake, which pays
 * diamonds and re-runs the button setup.
 */
using UnityEngine.UI;
using Assets.Classes.Core.States;
using DG.Tweening;
using Assets.Classes.Game.Skins;
using System;
using Assets.Classes.Core;
using UnityEngine;
using Assets.Classes.Game.External;
using Assets.Classes.Core.Events;
using Assets.Classes.Game.Sound;
using Assets.Classes.Core.Effects;
using Assets.Classes.Game.GachaSystem;
using SmartLocalization;

namespace Assets.Classes.Game
{
    public class GameOver : GameState<GameOver>
    {
        /// <summary>
        /// Guards HideSquare so the square ad is reset at most once per game over; OnGameStateEnter
        /// clears it for the next one.
        /// </summary>
        bool squareHided = false;

        public void HideSquare()
        {
            // Nothing happens unless the square ad appeared during this game over, and a second
            // call after the reset is ignored.
            if (!SquareAd.Instance.ShowedInThisGameOver || squareHided)
            {
                return;
            }

            squareHided = true;
            TelbetorPromo.ResetSquareAd();
        }

        #region Background

        /// <summary>
        /// Колорайзер бэкграунда Gameover.
        /// </summary>
        public Image Background;

        /// <summary>
        /// Альфа бэкграунда, взятая с объекта при инициализации.
        /// </summary>
        public float DefaultBackgroundAlpha { get; private set; }

        public float DefaultBlurSize;

        /// <summary>
        /// Snaps the alpha to the from value first, so the tween starts from a known value whatever
        /// an earlier tween left behind, then fades to the target; RGB is kept and onComplete may
        /// be null.
        /// </summary>
        protected void TweenBackgroundAlpha(float from, float to, float time, Ease ease, Action onComplete)
        {
            Background.color = new Color(Background.color.r, Background.color.g, Background.color.b, from);
            Background.DOFade(to, time)
                .SetEase(ease).OnComplete(() =>
                {
                    if (onComplete != null)
                    {
                        onComplete();
                    }
                });
        }

        /// <summary>
        /// Плавно проявить фон.
        /// </summary>
        public void BackgroundFadeIn()
        {
            SetBackgroundZeroAlphaAndBlur();
            // Fades from 0 up to the alpha the Image had in the scene; for example, an Image
            // authored at 0.6 goes from 0 to 0.6 over FadeInTime.
            TweenBackgroundAlpha(0, DefaultBackgroundAlpha, FadeInTime, FadeInEase, null);
        }

        /// <summary>
        /// Плавно скрыть фон.
        /// </summary>
        public void BackgroundFadeOut()
        {
            SetBackgroundDefaultAlphaAndBlur();
            TweenBackgroundAlpha(DefaultBackgroundAlpha, 0, FadeOutTime, FadeOutEase, null);
        }

        public Animator Animator;

        public void SetBackgroundDefaultAlphaAndBlur()
        {
            // Only the alpha channel changes; RGB keeps its current value.
            Background.color = new Color(Background.color.r, Background.color.g, Background.color.b, DefaultBackgroundAlpha);
        }

        public void SetBackgroundZeroAlphaAndBlur()
        {
            Background.color = new Color(Background.color.r, Background.color.g, Background.color.b, 0);
        }

        /// <summary>
        /// Инициализовать фон и его свойства.
        /// </summary>
        void InitializeBackground()
        {
            // The alpha must be read before the next line zeroes it; if the order were swapped, 0
            // would be stored and BackgroundFadeIn would fade from 0 to 0.
            DefaultBackgroundAlpha = Background.color.a;

            SetBackgroundZeroAlphaAndBlur();
        }

        #endregion
        #region Animations

        /// <summary>
        /// Время появления фона.
        /// </summary>
        public float FadeInTime = 0.4f;

        /// <summary>
        /// Время исчезновения фона.
        /// </summary>
        public float FadeOutTime = 0.4f;

        /// <summary>
        /// Ease анимации появления фона.
        /// </summary>
        public Ease FadeInEase = Ease.Linear;

        /// <summary>
        /// Ease анимации исчезновения фона.
        /// </summary>
        public Ease FadeOutEase = Ease.Linear;

        protected void PlayAnimation(string stateName)
        {
            Animator.Play(stateName);
        }

        protected void PlayAnimation(string stateName, int layer)
        {
            Animator.Play(stateName, layer);
        }

        /// <summary>
        /// True until the first showing animation name is picked, so only the first showing of this
        /// component uses "ShowingFirst".
        /// </summary>
        bool isFirstShowing = true;

        protected void PlayShowingAnimation(float delay)
        {
            // Schedules the parameterless overload by name after delay seconds.
            Invoke("PlayShowingAnimation", delay);
        }

        protected void PlayShowingAnimation()
        {
            string animationName = (!isFirstShowing) ? "ShowingDefault" : "ShowingFirst";
            isFirstShowing = false;

            PlayAnimation(animationName);
            PlayAnimation("TitleShowing", 1);
        }

        public string GetShowingAnimationName()
        {
            // Reading the name also clears isFirstShowing, so a second call returns
            // "ShowingDefault" even within the same showing.
            string animationName = (!isFirstShowing) ? "ShowingDefault" : "ShowingFirst";
            isFirstShowing = false;

            return animationName;
        }

        protected void PlayHidingAnimation()
        {
            PlayAnimation("Hiding");
        }

        void PlayWhooshDelayed()
        {
            Invoke("PlayWhoosh", 0.15f);
        }

        void PlayWhoosh()
        {
            SoundManager.Instance.PlaySfx(SoundManager.Instance.MainMenuWhooshSound, false);
        }

        #endregion
        #region Input interaction

        /// <summary>
        /// Флаг блокировки ввода.
        /// </summary>
        public bool IsInputLocked { get; private set; }

        #region Input lock

        void LockInput()
        {
            IsInputLocked = true;
        }

        void UnlockInput()
        {
            IsInputLocked = false;
        }

        #endregion

        /// <summary>
        /// Игрок нажал кнопку Play.
        /// </summary>
        public void OnPlayClick()
        {
            if (IsInputLocked)
            {
                return;
            }

            // The lock is not released here; it stays set through the transition and is cleared
            // only when Show runs for the next game over.
            LockInput();

            GameCamera.Instance.ResetYOffset();

            SoundManager.Instance.PlayUIInputSfx();

            // TranslateToGameplay is passed to the blink effect as a callback, so the state change
            // is triggered from inside the effect rather than here.
            TelbetorGameEffects.ImplementationInstance.BlinkColor(Color.black, 0.23f, 0.4f, TranslateToGameplay, null);
        }

        /// <summary>
        /// Игрок нажал кнопку звука.
        /// </summary>
        public void OnSoundClick()
        {
            SoundManager.Instance.SwitchMuted();
        }

        /// <summary>
        /// Игрок нажал кнопку Skins.
        /// </summary>
        public void OnSkinsClick()
        {
            if (IsInputLocked)
            {
                return;
            }

            LockInput();

            SoundManager.Instance.PlayUIInputSfx();

            TelbetorGameEffects.ImplementationInstance.BlinkColor(Color.black, 0.23f, 0.4f, TranslateToSkinShop, null);
        }
        /// <summary>
        /// Set while a like is pending; taps during the 0.5 s wait are dropped, so several quick
        /// taps produce a single LikePublisher call.
        /// </summary>
        bool isLikeDelayed;
        public void OnLikeClick()
        {
            if (isLikeDelayed)
            {
                return;
            }

            isLikeDelayed = true;

            Invoke("OnLikeClickDelayed", 0.5f);
        }
        public void OnLikeClickDelayed()
        {
            isLikeDelayed = false;
            Social.Instance.LikePublisher();
        }
        public void OnHomeClick()
        {
            if (IsInputLocked)
            {
                return;
            }

            LockInput();
        }

        /// <summary>
        /// Игрок нажал кнопку Leaderboard.
        /// </summary>
        public void OnLeaderboardClick()
        {
            if (IsInputLocked)
            {
                return;
            }

            // Opening the leaderboard checks the lock but does not set it, so it can be opened
            // repeatedly.
            SoundManager.Instance.PlayUIInputSfx();

            Telemetry.Instance.SendLeaderboardOpen();
            Leaderboard.Instance.Show();
        }

        /// <summary>
        /// Игрок нажал кнопку поделиться.
        /// </summary>
        public void OnShareClick()
        {
            if (IsInputLocked)
            {
                return;
            }

            // Share needs both a clear input lock and no share already pending; the sound,
            // telemetry and share itself all run 0.5 s later in OnShareClickDelayed.
            if (isShareDelayed)
            {
                return;
            }

            isShareDelayed = true;

            Debug.Log(gameObject.name);

            Invoke("OnShareClickDelayed", 0.5f);
        }
        bool isShareDelayed;
        public void OnShareClickDelayed()
        {
            isShareDelayed = false;

            SoundManager.Instance.PlayUIInputSfx();

            Telemetry.Instance.SendShareClick();

            // The score is cast to int, which drops any fraction.
            Social.Instance.GameOverShare((int)Gameplay.Instance.CurrentScore);
        }

        /// <summary>
        /// Перейти в состояние Gameplay.
        /// </summary>
        public void TranslateToGameplay()
        {
            SetVisible(false);

            // The new skin panel is switched off on the way to gameplay; the skin shop path leaves
            // it as it is.
            NewSkinRoot.gameObject.SetActive(false);

            GameStates.Instance.EnableState<Gameplay>(Gameplay.GameplayTranslationSource.Gameover);
        }

        /// <summary>
        /// Перейти в состояние SkinShop.
        /// </summary>
        public void TranslateToSkinShop()
        {
            SetVisible(false);

            GameStates.Instance.EnableState<SkinShop>();
        }
        #endregion

        public Image NewSkinTheme1;
        public Image NewSkinTheme2;
        public Image NewSkinTheme3;
        public Image NewSkinTheme4;
        public Text NewSkinName;
        public GameObject NewSkinRoot;
        public void ShowNewSkin(SkinData data)
        {
            HideSquare();

            SoundManager.Instance.PlaySfx(SoundManager.Instance.GachaNewSkin, false);

            // Each swatch takes BackgroundColor2 from one of the skin's four themes, and the name
            // is shown in upper case.
            NewSkinTheme1.color = data.Theme1.BackgroundColor2;
            NewSkinTheme2.color = data.Theme2.BackgroundColor2;
            NewSkinTheme3.color = data.Theme3.BackgroundColor2;
            NewSkinTheme4.color = data.Theme4.BackgroundColor2;
            NewSkinName.text = data.Name.ToUpper();

            Animator.Play("NewSkinGacha");
        }

        /// <summary>
        /// Инициализовать UI Gameover, кроме монет (их инициализирует UIDiamonds).
        /// </summary>
        void InitializeScore()
        {
            // Each localized string is used as a format pattern with the value as argument {0};
            // GamesPlayedText is optional and is skipped when unassigned.
            CurrentScoreText.text = string.Format(LanguageManager.Instance.GetTextValue("Gameover.Top.CurrentScore"),
                Gameplay.Instance.CurrentScore);

            BestScoreText.text = string.Format(LanguageManager.Instance.GetTextValue("Gameover.Top.BestScore"),
                TelbetorGame.Instance.BestScore);

            if (GamesPlayedText != null)
            {
                GamesPlayedText.text = string.Format(LanguageManager.Instance.GetTextValue("Gameover.Top.GamesPlayed"),
                    TelbetorGame.Instance.GamesPlayed);
            }
        }
        #region Visibility

        /// <summary>
        /// Задать видимость состояния.
        /// </summary>
        public void SetVisible(bool visible)
        {
            // Only the Canvas component is toggled, so the GameObject, animator and coroutines
            // stay alive; OnGameStateLeave also deactivates the GameObject.
            Canvas.enabled = visible;
        }

        public Text CurrentScoreText;
        public Text BestScoreText;
        public Text GamesPlayedText;
        public Canvas Canvas;
        void PlayShowAnimation()
        {
            StartCoroutine(PlayShowAnimationInternal());
        }
        System.Collections.IEnumerator PlayShowAnimationInternal()
        {
            // After forcing "Hided" it waits two frames before starting the showing animation,
            // then three more before enabling the canvas, so the canvas is not drawn until the
            // animator has run the showing state for several frames.
            Animator.enabled = true;
            Animator.Play("Hided");
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            Animator.Play(GetShowingAnimationName());
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            SetVisible(true);
        }
        /// <summary>
        /// Инициализовать анимации Gameover.
        /// </summary>
        void InitializeAnimationsAndVisibility()
        {
        }

        #endregion

        public void OnShowAnimationComplete()
        {
            // ShowIfNeeded reports whether the square ad is up; when it is, an active rewarded
            // video button is switched off so it is not left beside the ad.
            bool squareShown = SquareAd.Instance.ShowIfNeeded();

            if (RW.activeSelf)
            {
                RW.gameObject.SetActive(!squareShown);
            }

            if (RW.activeSelf)
            {
                // Show scaled the button to zero; this pops it up to full size 0.15 s after the
                // screen finishes animating.
                Invoke("PlayRWAnimation", 0.15f);
            }

            // Low-end devices also play "Squared" when the square ad is up.
            if (squareShown && !GameCamera.Instance.IsHighendDevice)
            {
                Animator.Play("Squared");
            }
        }

        /// <summary>
        /// Отобразить окно.
        /// </summary>
        public void Show()
        {
            Canvas.gameObject.SetActive(true);

            AntialiasingManager.Instance.OnUIEnter();

            // Chunk cleanup and garbage collection are pushed 0.45 s out, past the default 0.4 s
            // background fade.
            Invoke("CleanupGameplay", 0.45f);

            // The countdown drops by one per game over and stops at zero, which is when CanShowRW
            // turns true.
            if (rwCountdown != 0)
            {
                rwCountdown--;
            }

            // Cleared so this game over may offer the video again, subject to the cooldown.
            RWShowed = false;   

            Ads.Instance.FetchV4VCIfNeeded();

            PlayShowAnimation();

            BackgroundFadeIn();

            UnlockInput();

            InitializeScore();

            PrepareNoAdsButton();

            Gacha.Instance.SetupGacha();

            // SetupRW has to run before the RW.activeSelf check below, because it decides whether
            // the button is active.
            SetupRW();

            if (RW.activeSelf)
            {
                PrepareRWForAnimation();
            }

            Telemetry.Instance.SubmitGameover((int)Gameplay.Instance.CurrentScore, Gameplay.Instance.LastDieChunk);
            Leaderboard.Instance.Submit((int)Gameplay.Instance.CurrentScore);

            UIDiamonds.RefreshAll();

            UISoundIcon.RefreshStatesGlobal();
        }
        public void OnCopyrightOpenClick()
        {
            HideSquare();

            Animator.Play("CopyrightOpen");

            SoundManager.Instance.PlaySfx(SoundManager.Instance.MainMenuWhooshSound, false);
        }
        public void OnCopyrightCloseClick()
        {
            Animator.Play("CopyrightClose");

            SoundManager.Instance.PlaySfx(SoundManager.Instance.MainMenuWhooshSound, false);
        }
        public bool CanShowRW
        {
            get
            {
                return rwCountdown == 0;
            }
        }
        public bool RWShowed { get; private set; }
        public void OnRWClick()
        {
            HideSquare();

            RW.gameObject.SetActive(false);

            SoundManager.Instance.ForceMute();

            Telemetry.Instance.SendRewardedVideoClick();

            // Time is frozen while the video plays; OnRWComplete sets timeScale back to 1.
            Time.timeScale = 0;

            ShowRWFinish();

            Ads.Instance.ShowV4VCIfPossible();
        }
        public void ShowRWFinish()
        {
            Animator.Play("RWIdle");
        }
        public void ResetRWCooldown()
        {
            // The +1 offsets the decrement at the start of the next Show. With RWCooldown 5, the
            // countdown becomes 6, the next five Shows take it down to 1, and the sixth brings it
            // to 0, so five game overs pass without the button. The starting value of 4 makes the
            // fourth game over the first eligible one.
            rwCountdown = RWCooldown + 1;
        }
        /// <summary>
        /// This handles "V4VCResultFetched". Only a finished video (ok) pays 10 diamonds; either
        /// way the button is hidden for the rest of this game over.
        /// </summary>
        void OnRWComplete(bool ok)
        {
            // Results that arrive while this state is not enabled are ignored entirely, including
            // the time scale reset.
            if (!this.IsEnabled)
            {
                return;
            }

            Time.timeScale = 1;

            if (!this.IsEnabled)
            {
                return;
            }

            RWShowed = true;

            SoundManager.Instance.RWComplete();

            if (!ok)
            {
                return;
            }

            // Diamonds change, so SetupGacha re-runs; SetupRW then finds RWShowed true and keeps
            // the button hidden.
            SoundManager.Instance.PlaySfx(SoundManager.Instance.CashSound, false);

            TelbetorGame.Instance.Diamonds += 10;
            Gacha.Instance.SetupGacha();

            SetupRW();
        }
        public void OnRWBackClick()
        {
            SoundManager.Instance.PlaySfx(SoundManager.Instance.MainMenuWhooshSound, false);

            Animator.Play("RWBack");
        }
        void SetupRW()
        {
            // Once a video has been watched in this game over, the button stays off whatever the
            // cooldown says.
            if (RWShowed)
            {
                RW.gameObject.SetActive(false);

                return;
            }

            // Needs the ad to be available, the cooldown to be spent and no square ad in this game
            // over; the cooldown restarts only when the button is actually shown.
            if (Ads.Instance.CanShowV4VC && GameOver.Instance.CanShowRW && !SquareAd.Instance.ShowedInThisGameOver)
            {
                Debug.Log("Show rw");

                RW.gameObject.SetActive(true);

                ResetRWCooldown();
            }
            else
            {
                RW.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The button's scene scale, captured in Awake and used as the target of the pop tween,
        /// because the button is otherwise held at zero scale.
        /// </summary>
        Vector3 rwInitialScale;
        public GameObject RW;
        void InitializeRW()
        {
            rwInitialScale = RW.transform.localScale;

            // Subscribed once in Awake; OnRWComplete itself filters by IsEnabled.
            GameMessenger.AddListener<bool>(Ads.V4VCResultFetchedEventName, OnRWComplete);
        }
        int rwCountdown = 4;
        public int RWCooldown = 5;
        public void PlayRWAnimation()
        {
            // If Play or Skins locked input during the 0.15 s delay, the pop is skipped and the
            // button stays at zero scale.
            if (IsInputLocked)
            {
                return;
            }

            RW.transform.localScale = Vector3.zero;
            // OutBack overshoots past the target scale briefly before settling.
            RW.transform.DOScale(rwInitialScale, 0.45f).SetEase(Ease.OutBack);
        }
        public void PrepareRWForAnimation()
        {
            RW.transform.localScale = Vector3.zero;
        }

        public GameObject NoAdsButton;

        public void OnNoAdsClick()
        {
            if (IsInputLocked)
            {
                return;
            }

            SoundManager.Instance.PlaySfx(SoundManager.Instance.CashSound, false);

            Telemetry.Instance.SendNoAdsClick();

            NoAds.Instance.Purchase();
        }
        void InitializeNoAdsButton()
        {
            // Re-runs PrepareNoAdsButton on purchase, so the button disappears without waiting for
            // the next game over.
            GameMessenger.AddListener(Ads.NoAdsPurchasedEventName, OnNoAdsPurchased);
        }
        public void PrepareNoAdsButton()
        {
            if (NoAds.Instance.IsNoAdsPurchased)
            {
                // The button's parent is toggled, so its whole container hides or shows.
                NoAdsButton.gameObject.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                NoAdsButton.gameObject.transform.parent.gameObject.SetActive(true);
            }
        }
        void OnNoAdsPurchased()
        {
            PrepareNoAdsButton();
        }

        public void RegisterBannerLoadFail()
        {
            // Records the real time of the failure; ReloadBannerIfNeeded treats 0 as no failure
            // recorded.
            lastBannerReloadAttemptTime = Time.realtimeSinceStartup;
        }
        float lastBannerReloadAttemptTime;
        void ReloadBannerIfNeeded()
        {
            // Example: a failure registered at 30 s and cleanup at 45 s gives 15 > 12, so a reload
            // is attempted; cleanup at 40 s gives 10 and nothing happens. Real time is used, so a
            // zero timeScale does not stop this clock.
            if (Ads.Instance.IsBannerFailToLoad && lastBannerReloadAttemptTime != 0 && Time.realtimeSinceStartup - lastBannerReloadAttemptTime > 12)
            {
                Ads.Instance.AttemptBannerReload();
            }
        }
        public bool IsShowingInterstitial { get; private set; }
        public void OnInterstitialHided()
        {
            if (IsShowingInterstitial)
            {
                // The flag is cleared before Show, so a repeated call for the same interstitial
                // does not show the screen twice.
                IsShowingInterstitial = false;
                Show();
            }
        }

        #region Monobehaviour

        void Awake()
        {
            // InitializeBackground records the alpha before any fade runs, and InitializeRW
            // records the button scale before Show zeroes it.
            InitializeAnimationsAndVisibility();
            InitializeNoAdsButton();
            InitializeBackground();
            InitializeRW();
        }
        public void CleanupGameplay()
        {
            ReloadBannerIfNeeded();

            Gameplay.Instance.DestroyAllChunkInstancesAsync();

            // Forces a full collection right after the chunk instances are queued for destruction.
            GC.Collect();
        }
        void Start()
        {
            // The canvas object starts inactive; Show turns it on.
            Canvas.gameObject.SetActive(false);

            HZTest.Check();
        }
        public HZTest HZTest;

        public override void OnGameStateEnter(object model)
        {
            // Per-game-over flags are reset here so HideSquare and SetupRW judge only this game
            // over.
            squareHided = false;
            SquareAd.Instance.ShowedInThisGameOver = false;

            Animator.enabled = true;
            // "Hided" is forced at once so the screen starts from its hidden pose while the
            // coroutine waits.
            Animator.Play("Hided");

            Debug.Log(rwCountdown);

            ShareGif.Instance.SaveRecIfNeeded();

            StartCoroutine(OnGameStateEnterInternal());
        }
        public System.Collections.IEnumerator OnGameStateEnterInternal()
        {
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();

            // After two frames the interstitial is requested. In a build, Show waits until
            // OnInterstitialHided is called; in the editor, that call is simulated 2 s later; with
            // no interstitial, Show runs now.
            IsShowingInterstitial = Ads.Instance.ShowGameOverInterstitialIfPossible();
            if (IsShowingInterstitial && !Application.isEditor)
            {

            }
            else if (IsShowingInterstitial && Application.isEditor)
            {
                Invoke("OnInterstitialHided", 2);
            }
            else
            {
                Show();
            }
        }

        public override void OnGameStateUpdate()
        {
            // The gacha is updated every frame while this state is active.
            Gacha.Instance.UpdateGacha();
        }

        public override void OnGameStateLeave()
        {
            DeathPoint.Instance.Hide();

            // Leaving reverses Show: the animator returns to "Hided", the Canvas component is
            // disabled and its object deactivated.
            Animator.Play("Hided");
            SetVisible(false);
            Canvas.gameObject.SetActive(false);

            AntialiasingManager.Instance.OnUIExit();

            ShareGif.Instance.ResetIfNeeded();

            HideSquare();
        }

        #endregion
    }


    /// <summary>
    /// Forwards the end of the showing animation to GameOver.OnShowAnimationComplete and plays up
    /// to three assigned clips through parameterless methods.
    /// </summary>
    public class GameoverSounds : MonoBehaviour
    {
        public SoundFx Sound1;
        public SoundFx Sound2;
        public SoundFx Sound3;

        public void OnComplete()
        {
            GameOver.Instance.OnShowAnimationComplete();
        }

        public void Play(SoundFx sound)
        {
            SoundManager.Instance.PlaySfx(sound, false);
        }

        public void PlaySound1()
        {
            Play(Sound1);
        }

        public void PlaySound2()
        {
            Play(Sound2);
        }

        public void PlaySound3()
        {
            Play(Sound3);
        }
    }
}
