/*
 * Per-skin sound settings: the clip, UI pitch and volume values with a type selecting which of
 * them applies, a default volume, and spectrum multipliers for gameplay and the main menu. The
 * static helpers read the multiplier from the current skin in ColorThemes.
 */
using Assets.Classes.Core;
using Assets.Classes.Game;
using Assets.Classes.Game.Skins;
using Assets.Classes.Game.Sound;
using Assets.Classes.Game.Sound.Spectrum;
using DG.Tweening;
using System;
using UnityEngine;

namespace Assets.Classes.Game.Skins
{
  [Serializable]
  public class SkinSound
  {
    public enum SkinSoundUIStateType
    {
      No,
      Pitch,
      Volume,
      PitchAndVolume
    }

    public AudioClip Clip;

    public SkinSoundUIStateType UIStateType;
    public float UIVolume;
    public float UIPitch;
    public float DefaultVolume = 1;
    public float SpectrumGameplayMultiplier = 1;
    public float SpectrumMainMenuMultiplier = 1;

    public static float GetCurrentSpectrumMultiplier()
    {
      // Always returns the gameplay multiplier, whatever screen is showing.
      return ColorThemes.Instance.CurrentSkin.Sound.SpectrumGameplayMultiplier;
    }

    public static float GetCurrentSpectrumMultiplier(SpectrumGeneratorBase.SpectrumMeshGeneratorPreset p)
    {
      // ForGameplay returns the gameplay multiplier; any other preset returns the main-menu
      // multiplier.
      return p == SpectrumGeneratorBase.SpectrumMeshGeneratorPreset.ForGameplay ? ColorThemes.Instance.CurrentSkin.Sound.SpectrumGameplayMultiplier : ColorThemes.Instance.CurrentSkin.Sound.SpectrumMainMenuMultiplier;
    }
  }
}
