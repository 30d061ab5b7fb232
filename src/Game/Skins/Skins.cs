/*
 * Singleton registry for skins that also stores unlock state. Awake gathers the SkinDataHolder
 * children, sets each holder's index from sibling order and then loads localized names. Unlock
 * flags and the current skin index are stored in RoseGame's Database. Reads create missing keys
 * with defaults: only skin 0 is unlocked, and the current index is 0. Lock queries look only at
 * non-secret skins. Gem purchases take diamonds from TelbetorGame.
 */
using Assets.Classes.Core;
using Assets.Classes.Foundation.Extensions;
using Assets.Classes.Game;
using SmartLocalization;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Classes.Game.Skins
{
  public class Skins : SingletonEntity<Skins>
  {
    /// <summary>
    /// The flat price checked by CanUnlockSkin and IsGachaEnabled; TryBuySkin uses each skin's own
    /// DiamondsNeeded.
    /// </summary>
    public const int SkinPrice = 100;

    public List<SkinDataHolder> DataHolders { get; private set; }

    /// <summary>
    /// Builds a new list on each call.
    /// </summary>
    public List<SkinDataHolder> DataHoldersOfNonSecretSkins()
    {
      return DataHolders.Where(holder => !holder.Data.IsSecret).ToList();
    }

    public bool HasLockedSkins
    {
      get
      {
        // Reading this can write default unlock keys for skins that have none yet.
        return DataHoldersOfNonSecretSkins().Any(holder => !IsSkinUnlocked(holder.Data.Index) && !holder.Data.IsSecret);
      }
    }

    public bool HasLockedGemSkins
    {
      get
      {
        // Indices 0 to 2 are excluded, so a locked skin at index 2 does not make this true.
        return DataHoldersOfNonSecretSkins().Any(holder => !IsSkinUnlocked(holder.Data.Index) && holder.Data.Index > 2);
      }
    }

    public SkinData GetSkinWithIndex(int index)
    {
      // Returns the first holder with a matching index, or null when none exists.
      var result = DataHolders.FirstOrDefault(holder => holder.Data.Index == index);
      if (result != null)
      {
        return result.Data;
      }
      return null;
    }

    public SkinData GetSkinWithCurrentIndex()
    {
      return GetSkinWithIndex(CurrentSkinIndex);
    }

    public static string GetSkinUnlockedKey(int index)
    {
      // For example, index 3 gives the key "IsSkin3Unlocked".
      return "IsSkin" + index + "Unlocked";
    }

    public static string GetCurrentSkinKey()
    {
      return "CurrentSkin";
    }

    public bool IsSkinUnlocked(int index)
    {
      var db = RoseGame.Instance.Database;
      if(!db.ContainsKey(GetSkinUnlockedKey(index)))
      {
        // The default is written so that later reads find the key; it leaves only skin 0 unlocked.
        var result = index == 0;
        db.SetBool(GetSkinUnlockedKey(index), result);
        return result;
      }
      return db.GetBool(GetSkinUnlockedKey(index));
    }

    public void UnlockSkin(int index)
    {
      var db = RoseGame.Instance.Database;
      db.SetBool(GetSkinUnlockedKey(index), true);
    }

    /// <summary>
    /// Unlike the single-argument overload, this one can also relock a skin by passing false.
    /// </summary>
    public void UnlockSkin(int index, bool unlock)
    {
      var db = RoseGame.Instance.Database;
      db.SetBool(GetSkinUnlockedKey(index), unlock);
    }

    public bool CanUnlockSkin
    {
      get
      {
        // Compares against the flat SkinPrice, so with 100 diamonds this is true even when every
        // locked skin costs more.
        return HasLockedSkins && TelbetorGame.Instance.Diamonds >= SkinPrice;
      }
    }

    public bool IsGachaEnabled
    {
      get
      {
        // Only locked gem-type skins count; follow-type skins cannot make this true.
        return DataHoldersOfNonSecretSkins().Any(holder => !IsSkinUnlocked(holder.Data.Index) && holder.Data.UnlockType == SkinData.SkinUnlockType.ByGems) && TelbetorGame.Instance.Diamonds >= SkinPrice;
      }
    }

    public int GetRandomSkinToUnlock()
    {
      if(!HasLockedSkins)
      {
        return -1;
      }

      // Indices 0 to 2 are excluded here, so -1 can be returned even though HasLockedSkins was
      // true.
      var candidates = DataHoldersOfNonSecretSkins().Where(holder => !IsSkinUnlocked(holder.Data.Index) && holder.Data.Index > 2);
      if(!candidates.Any())
      {
        return -1;
      }

      var rnd = candidates.ToList().SimpleRandom();
      return rnd.Data.Index;
    }

    public int UnlockRandomSkin()
    {
      if (!HasLockedSkins)
      {
        return -1;
      }

      // Unlike GetRandomSkinToUnlock, this includes indices 0 to 2 and every unlock type. The set
      // is never empty here, because HasLockedSkins checked the same condition above. The unlock
      // costs no diamonds.
      var lockedHolders = DataHoldersOfNonSecretSkins().Where(holder => !IsSkinUnlocked(holder.Data.Index));

      var rnd = lockedHolders.ToList().SimpleRandom(); 
      UnlockSkin(rnd.Data.Index);
      return rnd.Data.Index;
    }

    public int CurrentSkinIndex
    {
      get
      {
        var db = RoseGame.Instance.Database;
        if (!db.ContainsKey(GetCurrentSkinKey()))
        {
          // A missing entry is saved as 0 before returning, so the default persists.
          db.SetInt(GetCurrentSkinKey(), 0);
          return 0;
        }
        return db.GetInt(GetCurrentSkinKey());
      }
      set
      {
        var db = RoseGame.Instance.Database;
        // The value is saved without checking that a skin with that index exists.
        db.SetInt(GetCurrentSkinKey(), value);
      }
    }

    public bool CanBuySkin(int index)
    {
      return CanBuySkin(GetSkinWithIndex(index));
    }

    public bool CanBuySkin(SkinData d)
    {
      // Follow-type skins always pass. Gem skins need at least DiamondsNeeded, for example 150
      // diamonds against a price of 120.
      return d.UnlockType != SkinData.SkinUnlockType.ByGems || TelbetorGame.Instance.Diamonds >= d.DiamondsNeeded;
    }

    public void TryBuySkin(int index)
    {
      TryBuySkin(GetSkinWithIndex(index));
    }

    public bool TryBuySkin(SkinData d)
    {
      if(!CanBuySkin(d))
      {
        Debug.Log("!CanBuySkin(d)");
        return false;
      }

      if(d.UnlockType == SkinData.SkinUnlockType.ByGems)
      {
        // With 150 diamonds and a price of 120, 30 remain before the unlock is written.
        TelbetorGame.Instance.Diamonds -= d.DiamondsNeeded;
      }        

      UnlockSkin(d.Index);
      return true;
    }

    private void InitializeNames()
    {
      foreach (var holder in DataHolders)
      {
        var key = "SkinShop.SkinName." + holder.gameObject.name;
        // The key is built from the holder's object name, for example "SkinShop.SkinName.X" for an
        // object named X. That object name is the fallback when the lookup returns null.
        holder.Data.Name = LanguageManager.Instance.GetTextValue(key) ?? holder.gameObject.name;
      }
    }

    private void InitializeDataHolders()
    {
      DataHolders = new List<SkinDataHolder>(GetComponentsInChildren<SkinDataHolder>());
      foreach(var holder in DataHolders)
      {
        holder.InitializeData();
      }
    }

    void Awake()
    {
      // Indices must be set before names, and both are done in Awake so that SkinShop.Start can
      // look skins up by index.
      InitializeDataHolders();
      InitializeNames();
    }
  }
}
