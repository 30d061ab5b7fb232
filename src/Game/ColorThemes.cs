/*
 * Singleton holding the active skin, its themes and the current theme. ChangeSkin loads a skin's
 * themes, picks an initial theme, switches the music and diamond icon, then broadcasts
 * SkinChanged. ChangeTheme swaps the theme and, unless told not to, uses DOTween to fade three
 * translation colors over TranslationTime. ColorTheme.GetColorOfElement reads those colors
 * meanwhile, so chunks that repaint each frame fade between palettes. Every theme change
 * broadcasts ColorThemeChanged.
 */
using System.Collections.Generic;
using Assets.Classes.Core;
using Assets.Classes.Core.Events;
using Assets.Classes.Foundation.Extensions;
using Assets.Classes.Game.Skins;
using Assets.Classes.Game.Sound;
using DG.Tweening;
using UnityEngine;

namespace Assets.Classes.Game
{
	public class ColorThemes : SingletonEntity<ColorThemes>
	{
		/// <summary>
		///   Event broadcasted when color theme has changed.
		/// </summary>
		public const string ColorThemeChangedEventName = "ColorThemeChanged";

		public const string SkinChangedEventName = "SkinChanged";

		public ColorTheme EditorTheme;

		public ColorTheme TestTheme;

		private ColorTheme currentTheme;

		/// <summary>
		/// Falls back to EditorTheme on first read, so it is null only while EditorTheme is unset.
		/// </summary>
		public ColorTheme CurrentTheme
		{
			get { return currentTheme ?? (currentTheme = EditorTheme); }
			set
			{
				currentTheme = value;
			}
		}

		private ColorTheme nextTheme;

		/// <summary>
		/// TestTheme overrides everything. Otherwise a random pick from CurrentThemes is cached and
		/// returned on every read until a theme or skin change clears it.
		/// </summary>
		public ColorTheme NextTheme
		{
			get
			{
				if (TestTheme != null)
				{
					nextTheme = TestTheme;

					return nextTheme;
				}

				return nextTheme ?? (nextTheme = CurrentThemes.NonRecurringRandom());
			}
		}

		public List<ColorTheme> CurrentThemes { get; private set; }

		public SkinData CurrentSkin { get; private set; }

		/// <summary>
		/// Themes must be loaded before ChangeThemeToInitial, which picks from them. The cached
		/// next theme is cleared first so a pick from the previous skin is not reused.
		/// </summary>
		public void ChangeSkin(SkinData data)
		{
			CurrentSkin = data;

			// change cached theme clear
			nextTheme = null;

			// load themes
			CurrentThemes = new List<ColorTheme>(data.Themes);

			// change colort theme to initial
			ChangeThemeToInitial();

			// try to load new skin's music
			SoundManager.Instance.SetBackgroundMusic(data.Sound);

			// change diamond icon
			if (data.DiamondIcon != null)
				DiamondIconManager.Instance.ChangeDiamondIcon(data.DiamondIcon, data.ShouldUpdateDiamondIconColor);
			else
				DiamondIconManager.Instance.SetDefaultDiamondIcon();

			// broadcast event
			GameMessenger.Broadcast(SkinChangedEventName);
		}

		public float TranslationTime = 0.4f;

		/// <summary>
		/// Works by method name: the first change comes after 10 seconds, then every 10 seconds
		/// until StopSkinThemesLoop. Renaming the target method breaks this without a compile
		/// error.
		/// </summary>
		public void StartSkinThemesLoop()
		{
			InvokeRepeating("ChangeThemeInSkinWithTranslation", 10f, 10f);
		}

		public void ChangeThemeInSkinWithTranslation()
		{
			ChangeThemeToNextRandom();
		}

		public void StopSkinThemesLoop()
		{
			CancelInvoke("ChangeThemeInSkinWithTranslation");
		}

		public ColorTheme GetRandomColorTheme()
		{
			return CurrentThemes.NonRecurringRandom();
		}

		public void ChangeTheme(ColorTheme newTheme, bool withTranslation = true)
		{
			// Stops a running fade so its setters no longer write the translation colors.
			KillCurrentTranslation();

			if (CurrentTheme == null)
			{
				withTranslation = false; // for first time...
			}

			// Old colors come from the previous theme's fields, not from in-progress translation
			// values, so an interrupted fade restarts from the previous palette.
			Color currentBgColor1Old = Color.white, currentBgColor2Old = Color.white, currentObstacleOld = Color.white;

			if (withTranslation)
			{
				currentBgColor1Old = CurrentTheme.BackgroundColor1;
				currentBgColor2Old = CurrentTheme.BackgroundColor2;
				currentObstacleOld = CurrentTheme.ObstacleColor;
			}

			CurrentTheme = newTheme;

			if (withTranslation)
			{
				StartTranslation(currentBgColor1Old, newTheme.BackgroundColor1, currentBgColor2Old, newTheme.BackgroundColor2, currentObstacleOld,
					newTheme.ObstacleColor);
			}

			GameMessenger.Broadcast(ColorThemeChangedEventName);
		}

		public void ChangeThemeToNextRandom(bool withTranslation = true)
		{
			ChangeTheme(NextTheme, withTranslation);

			nextTheme = null;
		}

		public void ChangeThemeToInitial(bool withTranslation = true)
		{
			ChangeThemeToNextRandom(withTranslation);

			nextTheme = null;
		}

		public void ChangeTheme(int newThemeIndex, bool withTranslation = true)
		{
			// The index is 1-based: 1 selects CurrentThemes[0], and 0 throws
			// ArgumentOutOfRangeException.
			ChangeTheme(CurrentThemes[newThemeIndex - 1], withTranslation);
		}

		public void RefreshEditorTheme()
		{
			// Finds Gameplay by scene search and paints each chunk prefab with EditorTheme; fails
			// with a null reference if no Gameplay exists.
			Gameplay gameplay = FindObjectOfType<Gameplay>();

			foreach (Chunk chunk in gameplay.ChunksPrefabs)
			{
				Debug.Log("Apply to " + chunk.gameObject.name);

				this.EditorTheme.ApplyTo(chunk);
			}
		}

		#region Translation

		/// <summary>
		///   Current state of color theme
		/// </summary>
		public bool IsInTranslation { get; private set; }

		public Color CurrentBGColor2TranslationColor { get; private set; }

		public Color CurrentBGColor1TranslationColor { get; private set; }

		public Color CurrentObstacleTranslationColor { get; private set; }

		private Sequence CurrentTranslationSequence { get; set; }

		private void KillCurrentTranslation()
		{
			if (CurrentTranslationSequence != null)
			{
				CurrentTranslationSequence.Kill();

				CurrentTranslationSequence = null;

				IsInTranslation = false;
			}
		}

		private void StartTranslation(Color c1From, Color c1To, Color c2From, Color c2To, Color oFrom,
			Color oTo)
		{
			KillCurrentTranslation();

			CurrentBGColor1TranslationColor = c1From;
			CurrentBGColor2TranslationColor = c2From;
			CurrentObstacleTranslationColor = oFrom;

			// All three tweens are inserted at time 0, so they run together for TranslationTime
			// seconds. The translation colors are seeded with the start values first because each
			// tween reads them through its getter.
			CurrentTranslationSequence = DOTween.Sequence();

			CurrentTranslationSequence.Insert(0.0f,
				DOTween.To(
					()
						=> { return CurrentBGColor1TranslationColor; },
					(value)
						=> { CurrentBGColor1TranslationColor = value; },
					c1To, TranslationTime));

			CurrentTranslationSequence.Insert(0.0f,
				DOTween.To(
					()
						=> { return CurrentBGColor2TranslationColor; },
					(value)
						=> { CurrentBGColor2TranslationColor = value; },
					c2To, TranslationTime));

			CurrentTranslationSequence.Insert(0.0f,
				DOTween.To(
					()
						=> { return CurrentObstacleTranslationColor; },
					(value)
						=> { CurrentObstacleTranslationColor = value; },
					oTo, TranslationTime));

			IsInTranslation = true;

			// Clearing the flag makes GetColorOfElement return the theme's own fields again, which
			// equal the tween targets.
			CurrentTranslationSequence.OnComplete(() =>
			{
				IsInTranslation = false;

				KillCurrentTranslation();
			});
		}

		#endregion

		void Awake()
		{
			// An empty list keeps theme lookups off null until Start loads the current skin.
			CurrentThemes = new List<ColorTheme>();
		}

		void Start()
		{
			ChangeSkin(Skins.Skins.Instance.GetSkinWithCurrentIndex());
		}

		void Update()
		{
		}
	}
}
