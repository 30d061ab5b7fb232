/*
 * Inspector settings for a skin object: a gradient, an obstacle colour and a saturation defaulting
 * to 0.1. The object must also carry a SkinDataHolder.
 */
using Assets.Classes.Core;
using Assets.Classes.Game;
using UnityEngine;

namespace Assets.Classes.Game.Skins
{
  [RequireComponent(typeof(SkinDataHolder))]
  public class SkinDataEditorMaker : MonoBehaviour
  {
    public Gradient Background2ColorGradient;

    public Color ObstacleColor;
    public float BackgorundColor1Saturation = 0.1f;
  }
}
