/*
 * Runs the main menu screen as a game state. Entering it enables the canvas, switches the spectrum
 * visual to its menu preset, fills in best score and games played, and keeps input off until
 * PlayShow runs after the loading time. PlayShow turns input on, plays the after-loading animation
 * and starts a repeating random theme change. A Play tap turns input off, stops the theme loop and
 * plays the hide animation. A timed callback then hands control to Gameplay for a new run. Delayed
 * steps use Invoke with method names as strings, so renaming those methods silently breaks the
 * timing chain.
 */
using System.Linq;
using Assets.Classes.Core;
using Assets.Classes.Core.Events;
using Assets.Classes.Core.States;
using Assets.Classes.Game.External;
using Assets.Classes.Game.Sound;
using Assets.Classes.Game.Sound.Spectrum;
using DG.Tweening;
using SmartLocalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Classes.Game
{
    [EntryState]
    public class MainMenu : GameState<MainMenu>
    {
        public Animator Animator;

        public string ShowingAnimation = "MMShowing";
        public string HidingAnimation = "HideNew";
        public string HidingAnimationIPad = "HideNew";
        public Canvas UI;
        public Image Background;
        public Text BackgroundText;
        public Text BestScore;
        public Text GamesPlayed;
        private float InitialVignette;
        private float InitialGrain;
        public float EffectsTime = 0.4f;

        public float SplashTime = 2f;
        public float ThemeChangeIntreval = 2f;

        
        /// <summary>
        /// PlayShowingAnimation sets Showing, PlayHidingAnimation sets Hiding, and the hide
        /// completion sets Hided.
        /// </summary>
        public enum MainMenuState
        {
            Showing,
            Showed,
            Hiding,
            Hided
        }

        public MainMenuState CurrentState { get; private set; }
        public bool IsInputEnabled { get; set; }
        
        public void OnLeaderboardClick()
        {
            Leaderboard.Instance.Show();
        }

        public void OnYouTubeClick()
        {
            External.Social.Instance.LikePublisher();
        }

        /// <summary>
        /// Input is off from state entry until PlayShow runs, and again after the first tap. Early
        /// or repeated taps therefore cannot start a second hide or a second Gameplay run.
        /// </summary>
        public void OnPlayClick()
        {
            if(!IsInputEnabled)
                return;

            IsInputEnabled = false;
            SoundManager.Instance.PlayUIInputSfx();
            PlayHidingAnimation();
			StopThemeChangeLoop();
        }

        /// <summary>
        /// Called by name 0.6 s after the hide starts. The canvas is disabled before Gameplay is
        /// enabled with the NewRun context.
        /// </summary>
        private void OnHidingAnimationComplete()
        {
            UI.enabled = false;
            CurrentState = MainMenuState.Hided;
            GameStates.Instance.EnableState<Gameplay>(Gameplay.GameplayContext.NewRun);
        }

        /// <summary>
        /// The clip length is read from layer 0 right after Play. When that layer reports no clip,
        /// no completion call is scheduled and the state stays Showing.
        /// </summary>
        private void PlayShowingAnimation()
        {
            CurrentState = MainMenuState.Showing;

            Animator.Play(ShowingAnimation);
            var infos = Animator.GetCurrentAnimatorClipInfo(0);

            if(infos.Any())
            {
                var clip = infos[0].clip;
                Invoke("OnShowingAnimationComplete", clip.length);
            }
        }

        /// <summary>
        /// Timeline from the tap: the whoosh sound plays at 0.22 s and completion runs at 0.6 s,
        /// both by name through Invoke.
        /// </summary>
        private void PlayHidingAnimation()
        {
            Animator.enabled = true;
            CurrentState = MainMenuState.Hiding;

            Animator.Play("HideNew"); 
            Invoke("OnHidingAnimationComplete", 0.6f);
            PlayWhooshDelayed();
        }

        private void PlayWhooshDelayed()
        {
            Invoke("PlayWhoosh", 0.22f);
        }

        private void PlayWhoosh()
        {
            SoundManager.Instance.PlaySfx(SoundManager.Instance.MainMenuWhooshSound, false);
        }

        public void InitializeEffects()
        {
        }

        public void StartEffects()
        {
        }

        public void PlaySplash()
        {
            Animator.Play("Splash");
        }

        public void PlayShow()
        {
            IsInputEnabled = true;

            Animator.Play("MM-afterLoading");

            StartEffects();
            StartThemeChangeLoop();
        }

        public void ShowCrossPromotion()
        {
            CrossPromotion.Instance.ShowCrossPromotion();
        }

        /// <summary>
        /// Runs every frame from OnGameStateUpdate, so the text follows the Background colour while
        /// a DOColor tween, such as the one started below, changes it. The comparison skips the
        /// write once the two match.
        /// </summary>
        private void UpdateBackground()
        {
            if(BackgroundText.color != Background.color)
                BackgroundText.color = Background.color;
        }

        public void StartBackgroundColorTranslationToThemeColor()
        {
            Background.DOColor(ColorThemes.Instance.CurrentTheme.BackgroundColor2, 0.7f);
        }

        /// <summary>
        /// Each localized text serves as the format string and receives the stored value as
        /// argument 0.
        /// </summary>
        private void InitializeStats()
        {
            BestScore.text = string.Format(LanguageManager.Instance.GetTextValue("MainMenu.BestScore"), TelbetorGame.Instance.BestScore);
            GamesPlayed.text = string.Format(LanguageManager.Instance.GetTextValue("MainMenu.GamesPlayed"), TelbetorGame.Instance.GamesPlayed);
        }

		/// <summary>
		/// The first call comes after one interval, then one every interval. With 2 s, the theme
		/// changes at 2, 4, 6 s and so on, until StopThemeChangeLoop cancels it.
		/// </summary>
		private void StartThemeChangeLoop()
		{
			InvokeRepeating("ChangeTheme", ThemeChangeIntreval, ThemeChangeIntreval);
		}

		private void ChangeTheme()
		{
            ColorThemes.Instance.ChangeThemeToNextRandom(true);
		}

		private void StopThemeChangeLoop()
		{
			CancelInvoke("ChangeTheme");
		}
        
        /// <summary>
        /// Gameplay chunks are preloaded in Awake, which runs before Start and before this state is
        /// entered.
        /// </summary>
        private void Awake()
        {
            Gameplay.Instance.PreloadInitialChunks();
        }

        /// <summary>
        /// Cross promotion is shown only while the no-ads purchase is not recorded.
        /// </summary>
        private void Start()
        {
			AntialiasingManager.Instance.OnUIEnter();
            LazyInitialization.Initialize();
            if(!NoAds.Instance.IsNoAdsPurchased)
                ShowCrossPromotion();
        }

        public void InitLeaderboard()
        {
            Leaderboard.Instance.Initialize();
        }

        public override void OnGameStateEnter(object model)
        {
            UI.enabled = true;
            Animator.enabled = true;

            SpectrumManager.Instance.EnableImageGeneratorWithPreset(SpectrumGeneratorBase.SpectrumMeshGeneratorPreset.ForMainMenu);

            UIDiamonds.RefreshAll();
            InitializeStats();
            IsInputEnabled = false;
            InitializeEffects();

            // With no loading screen in the scene the delay is 0. Otherwise PlayShow waits for the
            // reported loading time; for example, 1.5 s keeps input off for 1.5 s after entry.
            float loadingTime = Loading.IsInScene ? Loading.Instance.GetLoadingTime() : 0.0f;

            Invoke("PlayShow", loadingTime );


            // Leaderboard initialization runs 1 s after entry, whatever the loading delay is.
            Invoke("InitLeaderboard", 1.0f);
        }

        /// <summary>
        /// Deactivates the whole UI object, whereas the hide path only disables the Canvas
        /// component.
        /// </summary>
        public override void OnGameStateLeave()
        {
            base.OnGameStateLeave();
            UI.gameObject.SetActive(false);
            AntialiasingManager.Instance.OnUIExit();
        }

        public override void OnGameStateUpdate()
        {
            UpdateBackground();
            base.OnGameStateUpdate();
        }
    }
}
