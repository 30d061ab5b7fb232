/*
 * Serializable pairing of an audio clip with a volume value.
 */
using Assets.Classes.Core;
using Assets.Classes.Game;
using Assets.Classes.Game.Skins;
using UnityEngine;

namespace Assets.Classes.Game.Sound
{
  [System.Serializable]
  public class SoundFx
  {
    public AudioClip Clip;
    public float Volume;
  }
}
