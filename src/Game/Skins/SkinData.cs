/*
 * Serializable description of one skin. It holds the unlock type and gem price, a sound, four
 * colour themes, a display name, a diamond icon and a pattern sprite. Index is a property, so
 * Unity does not serialize it; SkinDataHolder assigns it at runtime from sibling order.
 */
using Assets.Classes.Core;
using Assets.Classes.Core.States;
using Assets.Classes.Game;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Classes.Game.Skins
{
  [Serializable]
  public class SkinData
  {
    /// <summary>
    /// Code elsewhere tests only for ByGems; every other value is treated as a follow-style unlock.
    /// </summary>
    public enum SkinUnlockType
    {
      ByGems = 0,
      FollowPublisher = 1,
      FollowDeveloer = 2,
      FollowBen = 3
    }

    public int Index { get; set; }

    public bool IsSecret;

    public SkinUnlockType UnlockType; 

    public int DiamondsNeeded;

    public SkinSound Sound;

    public ColorTheme Theme1;
    public ColorTheme Theme2;
    public ColorTheme Theme3;
    public ColorTheme Theme4;
    /// <summary>
    /// A new list is allocated on each read, so changing the list does not change the theme fields;
    /// use AssignTheme for that.
    /// </summary>
    public List<ColorTheme> Themes
    {
      get
      {
        var result = new List<ColorTheme>();
        result.Add(Theme1);
        result.Add(Theme2);
        result.Add(Theme3);
        result.Add(Theme4);
        return result;
      }
    }

    /// <summary>
    /// i maps 0 to 3 onto Theme1 to Theme4; any other value changes nothing.
    /// </summary>
    public void AssignTheme(ColorTheme t, int i)
    {
      if(i == 0)
      {
        Theme1 = t;
      }
      if(i == 1)
      {
        Theme2 = t;
      }
      if(i == 2)
      {
        Theme3 = t;
      }
      if(i == 3)
      {
        Theme4 = t;
      }
    }

    /// <summary>
    /// Overwritten in Skins.Awake with the localized name, or with the holder object's name when no
    /// localization is found.
    /// </summary>
    public string Name;
    public Sprite DiamondIcon;
    public bool ShouldUpdateDiamondIconColor;
    public Sprite SkinPattern;
  }
}
