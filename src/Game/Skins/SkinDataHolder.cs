/*
 * Component carrying one skin's SkinData. Skins calls InitializeData during Awake, which sets the
 * data's Index to the holder's position among its siblings.
 */
using Assets.Classes.Core;
using Assets.Classes.Core.States;
using Assets.Classes.Foundation.Extensions;
using Assets.Classes.Game.Skins;
using SmartLocalization;
using System;
using UnityEngine;

namespace Assets.Classes.Game.Skins
{
  public class SkinDataHolder : MonoBehaviour
  {
    public SkinData Data;

    public void InitializeData()
    {
      Data.Index = transform.GetSiblingIndex();
    }
  }
}
