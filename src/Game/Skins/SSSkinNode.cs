/*
 * Draws one skin tile in the shop and forwards clicks on it. Initialize binds the tile to the
 * SkinData whose Index equals the tile's sibling position. It also keeps the tile's starting image
 * colour as the unselected colour, finds an optional GemsPreview child, and then refreshes.
 * RefreshState rebuilds the tile from saved unlock state. Locked tiles show either a price or a
 * localized follow message, depending on unlock type. Unlocked tiles show swatches from the four
 * themes, and the current skin gets SelectedColor. Secret tiles get an overlay and ignore clicks
 * until enough games are played. SkinShop re-runs RefreshState on every tile after each click.
 */
using Assets.Classes.Core;
using Assets.Classes.Core.States;
using Assets.Classes.Game.Skins;
using SmartLocalization;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Classes.Game.Skins
{
  public class SSSkinNode : MonoBehaviour
  {
    /// <summary>
    /// Secret skins stay locked until this many games have been played; SecretSkinGamesPlayedCount
    /// shows it as the goal.
    /// </summary>
    public const int SecretSkinNeededGames = 50;

    public bool FillColors = true;
    public bool IsSecret;
    public GameObject SecrentSkinLockedSpecialRoot;
    public GameObject LockedWithPriceRoot;
    public GameObject LockedWithTwitterRoot;
    public GameObject UnlockedRoot;
    public Color SelectedColor;
    /// <summary>
    /// Captured in Initialize from the tile's own Image. RefreshState restores it first, so a tile
    /// that stops being the current skin loses its highlight.
    /// </summary>
    private Color unselectedColor;

    public Text LockedPrice;
    public Text LockedTwitterMessage;

    public Image Theme1;
    public Image Theme2;
    public Image Theme3;
    public Image Theme4;

    public Text TextNode;

    public Image GemsPreview { get; private set; }

    public void InitializeSecretSkinIfNeeded()
    {
      if (!IsSecret)
      {
        return;
      }

      // This only turns the overlay on. Hiding it once the threshold is reached is done by
      // UpdateSecretSkinIfNeeded, which SkinShop calls each time the shop is entered.
      if (TelbetorGame.Instance.GamesPlayed < SecretSkinNeededGames)
      {
        SecrentSkinLockedSpecialRoot.gameObject.SetActive(true);
      }
    }

    public void UpdateSecretSkinIfNeeded()
    {
      if (!IsSecret)
      {
        return;
      }

      if (TelbetorGame.Instance.GamesPlayed >= SecretSkinNeededGames)
      {
        SecrentSkinLockedSpecialRoot.gameObject.SetActive(false);
      }
    }

    public SkinData NodeSkinData { get; private set; }

    public void OnClick()
    {
      // The click is ignored with the same condition that keeps the overlay visible, so a secret
      // skin can't be bought or selected early.
      if (IsSecret && TelbetorGame.Instance.GamesPlayed < SecretSkinNeededGames)
      {
        return;
      }

      SkinShop.Instance.ProcessSkinNodeClick(this);
      RefreshState();
    }

    public void RefreshState()
    {
      // NodeSkinData is null before Initialize, or when no skin has this tile's sibling index; the
      // tile is then left untouched.
      if (NodeSkinData == null)
      {
        return;
      }

      GetComponent<Image>().color = unselectedColor;

      {
        if (GemsPreview != null)
        {
          // When the skin has no icon of its own, the default diamond icon from DiamondIconManager
          // is used.
          GemsPreview.sprite = NodeSkinData.DiamondIcon == null ? DiamondIconManager.Instance.DefaultDiamondIcon : NodeSkinData.DiamondIcon;
        }
      }

      {
        if (TextNode != null)
        {
          // An empty name is shown as "UNNAMED" after the upper-casing below.
          var text = NodeSkinData.Name == string.Empty ? "Unnamed" : NodeSkinData.Name;
          TextNode.text = text.ToUpper();
        }
      }

      // IsSkinUnlocked writes a default entry when none is stored, so refreshing a tile can create
      // its unlock key.
      var isUnlocked = Skins.Instance.IsSkinUnlocked(NodeSkinData.Index);
      if (!isUnlocked)
      {
        UnlockedRoot.gameObject.SetActive(false);

        // ByGems shows the price root; every other unlock type shows the follow root.
        var toEnable = NodeSkinData.UnlockType == SkinData.SkinUnlockType.ByGems ? LockedWithPriceRoot : LockedWithTwitterRoot;
        var toDisable = NodeSkinData.UnlockType == SkinData.SkinUnlockType.ByGems ? LockedWithTwitterRoot : LockedWithPriceRoot;
        toEnable.gameObject.SetActive(true);
        toDisable.gameObject.SetActive(false);

        if (NodeSkinData.UnlockType != SkinData.SkinUnlockType.ByGems)
        {
          // For example, FollowDeveloer picks the developer key. FollowBen first gets the
          // publisher key and is then switched to the artist key. FollowPublisher keeps the
          // publisher key.
          var messageKey = NodeSkinData.UnlockType == SkinData.SkinUnlockType.FollowDeveloer ? "SkinShop.Follow.Developer" : "SkinShop.Follow.Publisher";
          if (NodeSkinData.UnlockType == SkinData.SkinUnlockType.FollowBen)
          {
            messageKey = "SkinShop.Follow.Artist";
          }
          LockedTwitterMessage.text = LanguageManager.Instance.GetTextValue(messageKey);
        }
        else
        {
          LockedPrice.text = NodeSkinData.DiamondsNeeded.ToString();
        }
      }
      else
      {
        LockedWithTwitterRoot.gameObject.SetActive(false);
        LockedWithPriceRoot.gameObject.SetActive(false);
        UnlockedRoot.gameObject.SetActive(true);

        if (FillColors)
        {
          // Themes builds a new four-item list in the order Theme1 to Theme4, so indices 0 to 3
          // are always present, even if an entry is null.
          var themes = NodeSkinData.Themes;
          {
            Theme1.color = themes[0].BackgroundColor2;
            Theme2.color = themes[1].BackgroundColor2;
            Theme3.color = themes[2].BackgroundColor2;
            Theme4.color = themes[3].BackgroundColor2;
          }
        }

        // The highlight is applied only to unlocked tiles, after the reset to unselectedColor
        // above.
        if (Skins.Instance.CurrentSkinIndex == NodeSkinData.Index)
        {
          GetComponent<Image>().color = SelectedColor;
        }
      }
    }

    public void Initialize()
    {
      // SkinDataHolder derives Index from its own sibling position too. Tile order under the shop
      // root must therefore match holder order under Skins, or tiles show the wrong skins.
      var index = transform.GetSiblingIndex();
      NodeSkinData = Skins.Instance.GetSkinWithIndex(index);

      unselectedColor = GetComponent<Image>().color;

      {
        // GemsPreview is found before RefreshState, so the first refresh sets the icon.
        var t = transform.FindChild("GemsPreview");
        if (t != null)
        {
          GemsPreview = t.GetComponent<Image>();
        }
      }

      RefreshState();
      // Runs after RefreshState, so the secret overlay is set on top of the already-drawn lock
      // state.
      InitializeSecretSkinIfNeeded();
    }
  }
}
