/*
 * Plays sound effects and background music through two AudioSources and keeps a single mute flag
 * in the game database under the "SoundMuted" key. Awake wires messenger events to one-shot
 * effects and to the settings mute toggle. Start begins the music and, after the first frame ends,
 * subscribes to movement and crash events that tween the music between a UI state and a gameplay
 * state. SetBackgroundMusic loads a skin's clip and records the volume and pitch of both states,
 * which the Enable and Disable methods then read. ForceUnMute restores whatever the last ForceMute
 * saved.
 */
using System.Collections;
using Assets.Classes.Core;
using Assets.Classes.Core.Events;
using Assets.Classes.Core.Storage;
using Assets.Classes.Game.Skins;
using DG.Tweening;
using UnityEngine;

namespace Assets.Classes.Game.Sound
{
    public class SoundManager : SingletonEntity<SoundManager>
    {
        //Events
        public const string MuteStateChangedEN = "MuteStateChanged";
        
        //SFXs
        public SoundFx CashSound;
        public SoundFx DiamondCollectSound;
        public SoundFx ColorChangedoSound;
        public SoundFx MainMenuWhooshSound;
        public SoundFx CrashSound;
        public SoundFx GachaNewSkin;
        public SoundFx UIInput0Sound;
        public SoundFx UIInput1Sound;
        public SoundFx UIInput2Sound;
        

        /// <summary>
        /// Flag captured by ForceMute and written back by ForceUnMute; it starts false, so a
        /// ForceUnMute with no earlier ForceMute unmutes.
        /// </summary>
        private bool wasMutedBeforeForceMute;
        /// <summary>
        /// Stored in the game database instead of a field; the getter writes false when the key is
        /// absent, so the first read also creates the entry.
        /// </summary>
        public bool IsMuted
        {
            get
            {
                IGameDatabase db = RoseGame.Instance.Database;
                if (!db.ContainsKey("SoundMuted"))
                {
                    db.SetBool("SoundMuted", false);
                    return false;
                }
                return db.GetBool("SoundMuted");
            }
            set
            {
                IGameDatabase db = RoseGame.Instance.Database;
                db.SetBool("SoundMuted", value);
            }
        }

        public AudioSource SfxSource; 

        /// <summary>
        /// Only starts or stops the music; effects check IsMuted on their own in PlaySfx.
        /// </summary>
        private void RefreshMuted()
        {
            if (IsMuted)
            {
                BackgroundMusicSource.Stop();
            }
            else
            {
                BackgroundMusicSource.Play();
            }
        }

        /// <summary>
        /// The new flag is stored before RefreshMuted reads it back, so listeners of
        /// MuteStateChangedEN already see the new value.
        /// </summary>
        public void SwitchMuted()
        {
            IsMuted = !IsMuted;
            RefreshMuted();
            GameMessenger.Broadcast(MuteStateChangedEN);
        }

        /// <summary>
        /// Pauses the music without touching the mute flag; RWComplete later calls ForceUnMute,
        /// which restores the saved flag and calls Play to resume when it is false.
        /// </summary>
        public void RWStarted()
        {
            BackgroundMusicSource.Pause();
        }

        public void RWComplete()
        {
            ForceUnMute();
        }

        /// <summary>
        /// The previous flag has to be saved before it is overwritten with true, or ForceUnMute
        /// could not restore it.
        /// </summary>
        public void ForceMute()
        {
            wasMutedBeforeForceMute = IsMuted;
            IsMuted = true;
            RefreshMuted();
        }

        public void ForceUnMute()
        {
            IsMuted = wasMutedBeforeForceMute;
            RefreshMuted();
        }

        /// <summary>
        /// When muted, no effect plays, forced or not. The default path reuses the single
        /// SfxSource, so a new effect cuts off the one still playing. Forced effects go through
        /// PlayClipAtPoint at the camera position and can overlap.
        /// </summary>
        public void PlaySfx(SoundFx sfx, bool forced = false)
        {
            if (IsMuted) return;
            if (sfx.Clip == null)
            {
                Debug.LogWarning("PlaySfx: clip not initialized");
                return;
            }
            if (!forced)
            {
                SfxSource.clip = sfx.Clip;
                SfxSource.volume = sfx.Volume;
                SfxSource.Play();
            }
            else
            {
                AudioSource.PlayClipAtPoint(sfx.Clip, GameCamera.Instance.transform.position, sfx.Volume);
            }
        }

        

        /// <summary>
        /// Variants 0, 1 and 2 map to the three UI input sounds; any other value, such as 5 or -1,
        /// falls back to variant 0.
        /// </summary>
        public void PlayUIInputSfx(int variant)
        {
            SoundFx sfx;
            switch (variant)
            {
                case 0:
                    sfx = UIInput0Sound;
                    break;
                case 1:
                    sfx = UIInput1Sound;
                    break;
                case 2:
                    sfx = UIInput2Sound;
                    break;
                default:
                    sfx = UIInput0Sound;
                    break;
            }
            PlaySfx(sfx, false);
        }

        public void PlayUIInputSfx()
        {
            this.PlayUIInputSfx(variant: 0);
        }
        

        /// <summary>
        /// Subscribes a listener that plays the given effect each time the event is broadcast.
        /// </summary>
        private void LinkEventWithSound(string eventName, SoundFx sfx)
        {
            GameMessenger.AddListener(eventName, 
                () =>
            {
                PlaySfx(sfx);
            });
        }

        /// <summary>
        /// Works like the overload above, but for events that carry a payload of type T, which the
        /// listener ignores.
        /// </summary>
        private void LinkEventWithSound<T>(string eventName, SoundFx sfx)
        {
            GameMessenger.AddListener<T>(eventName,
                v =>
                {
                    PlaySfx(sfx);
                });

        }


        /// <summary>
        /// The crash event is subscribed here for the sound and again in InitializeBackgroundMusic
        /// for the music state, so one broadcast triggers both.
        /// </summary>
        private void LinkEvents()
        {
            LinkEventWithSound<Diamond>(Diamond.DiamondsDisposedEN, DiamondCollectSound);
            LinkEventWithSound(Player.ColorChangedEventName, ColorChangedoSound);
            LinkEventWithSound(Gameplay.CollisionWithObstacleEN, CrashSound);
            
        }
        public SkinSound CurrentBackgroundMusic { get; private set; }
        /// <summary>
        /// True when the current skin animates volume, that is, its type is Volume or
        /// PitchAndVolume.
        /// </summary>
        public bool BackgroundMusicUsesAnimatedVolume
        {
            get
            {
                return CurrentBackgroundMusic.UIStateType == SkinSound.SkinSoundUIStateType.PitchAndVolume ||
                       CurrentBackgroundMusic.UIStateType == SkinSound.SkinSoundUIStateType.Volume;
            }
        }
        /// <summary>
        /// True when the current skin animates pitch, that is, its type is Pitch or PitchAndVolume.
        /// </summary>
        public bool BackgroundMusicUsesAnimatedPitch
        {
            get
            {
                return CurrentBackgroundMusic.UIStateType == SkinSound.SkinSoundUIStateType.PitchAndVolume ||
                       CurrentBackgroundMusic.UIStateType == SkinSound.SkinSoundUIStateType.Pitch;
            }
        }
        /// <summary>
        /// A skin sound without a clip is replaced by the sound of the first skin data holder. The
        /// gameplay volume becomes the skin's default volume and the gameplay pitch becomes 1,
        /// while the UI values come from the skin.
        /// </summary>
        public void SetBackgroundMusic(SkinSound bm)
        {
            if (bm.Clip == null)
            {
                Debug.Log("Skinsound not initialzied. using default sound");
                bm = Skins.Skins.Instance.DataHolders[0].Data.Sound;
            }
            CurrentBackgroundMusic = bm;
            BackgroundMusicSource.clip = bm.Clip;
            BackgroundMusicSource.volume = bm.DefaultVolume;
            BackgroundMusicSource.pitch = 1f;
            BackgroundMusicUIPitch = bm.UIPitch;
            BackgroundMusicUIVolume = bm.UIVolume;
            
            gameplayBgMusicVolume = bm.DefaultVolume;
            gameplayBgMusicPitch = 1f;

            EnableBackgroundMusicUIState(true);
            // Captures the volume after the UI state is applied, so the fade-in over 0.5 seconds
            // ends at the UI volume when the skin animates volume, or at the default volume when
            // it does not.
            var originalVolume = BackgroundMusicSource.volume;
            BackgroundMusicSource.volume = 0f;
            BackgroundMusicSource.DOFade(originalVolume, 0.5f);
            // Playback starts only when unmuted, but the fade tween runs either way.
            if (!IsMuted)
                BackgroundMusicSource.Play();
        }

        public float BackgroundMusicUIPitch { get; private set; }
        public float BackgroundMusicUIVolume { get; private set; }

        /// <summary>
        /// Immediate snaps to the UI values. Otherwise the values first jump to the gameplay values
        /// and then tween linearly to the UI values over 0.8 seconds. Only the properties the skin
        /// animates are touched.
        /// </summary>
        public void EnableBackgroundMusicUIState(bool immediate = false)
        {
            if (immediate)
            {
                if(BackgroundMusicUsesAnimatedVolume)
                    BackgroundMusicSource.volume = BackgroundMusicUIVolume;
                if (BackgroundMusicUsesAnimatedPitch)
                    BackgroundMusicSource.pitch = BackgroundMusicUIPitch;
            }
            else
            {
                if (BackgroundMusicUsesAnimatedVolume)
                    BackgroundMusicSource.volume = gameplayBgMusicVolume;
                if(BackgroundMusicUsesAnimatedPitch)
                    BackgroundMusicSource.pitch = gameplayBgMusicPitch;
                if (BackgroundMusicUsesAnimatedVolume)
                    BackgroundMusicSource.DOFade(this.BackgroundMusicUIVolume, 0.8f).SetEase(Ease.Linear);
                if(BackgroundMusicUsesAnimatedPitch)
                    BackgroundMusicSource.DOPitch(this.BackgroundMusicUIPitch, 0.8f).SetEase(Ease.Linear);
            }
        }

        /// <summary>
        /// Mirrors the non-immediate Enable path: it jumps to the UI values, then tweens to the
        /// gameplay values, with volume over 0.9 seconds and pitch with zero duration.
        /// </summary>
        public void DisableBackgroundMusicUIState(bool immediate = false)
        {
            if (BackgroundMusicUsesAnimatedVolume)
                BackgroundMusicSource.volume = this.BackgroundMusicUIVolume;
            if (BackgroundMusicUsesAnimatedPitch)
                BackgroundMusicSource.pitch = this.BackgroundMusicUIPitch;
            if (BackgroundMusicUsesAnimatedVolume)
                BackgroundMusicSource.DOFade(gameplayBgMusicVolume, 0.9f).SetEase(Ease.Linear);
            if (BackgroundMusicUsesAnimatedPitch)
                BackgroundMusicSource.DOPitch(gameplayBgMusicPitch, 0f).SetEase(Ease.Linear);
        }
        
        private void OnMovingStarted()
        {
            DisableBackgroundMusicUIState();
        }

        private void OnCollisionWithObstacle()
        {
            EnableBackgroundMusicUIState();
        }
        
        /// <summary>
        /// Hooks the start of movement to the gameplay music state and obstacle collision to the UI
        /// state, then snaps to the UI state at once.
        /// </summary>
        private void InitializeBackgroundMusic()
        {
            GameMessenger.AddListener(Gameplay.StartMovingEN, OnMovingStarted);
            GameMessenger.AddListener(Gameplay.CollisionWithObstacleEN, OnCollisionWithObstacle);
            EnableBackgroundMusicUIState(immediate:true);
        }
        
        /// <summary>
        /// The settings listener toggles mute only for the SoundState option and ignores every
        /// other option.
        /// </summary>
        private void Awake()
        {
            LinkEvents();
            GameMessenger.AddListener<MainMenuSettings.MainMenuSettingsOption>(MainMenuSettings.MainMenuSettingsClickEventName, option =>
            {
                if (option == MainMenuSettings.MainMenuSettingsOption.SoundState)
                {
                    SwitchMuted();
                }
            });
        }
        /// <summary>
        /// Volume and pitch the music returns to during gameplay; SetBackgroundMusic sets them.
        /// </summary>
        private float gameplayBgMusicPitch;
        private float gameplayBgMusicVolume;

        public AudioSource BackgroundMusicSource;

        /// <summary>
        /// Runs as a coroutine: music starts if unmuted, and the music listeners and UI state are
        /// set up only after the end of the first frame.
        /// </summary>
        private IEnumerator Start()
        {
            if(!IsMuted)
                this.BackgroundMusicSource.Play();
            yield return new WaitForEndOfFrame();
            InitializeBackgroundMusic();
        }
    }
}
