/*
 * Game state for the skin shop screen. Start collects the SSSkinNode tiles under SkinNodesRoot,
 * initializes each one and hides the canvas. Entering the state shows the canvas and refreshes the
 * tiles and related widgets. A click on an unlocked tile applies that skin and returns to
 * gameplay. A click on a gem skin tries to buy it. A click on a follow skin opens the social
 * action and remembers the skin, then unlocks it when the application next regains focus.
 */
using Assets.Classes.Core;
using Assets.Classes.Core.Effects;
using Assets.Classes.Core.States;
using Assets.Classes.Foundation.Extensions;
using Assets.Classes.Game.External;
using Assets.Classes.Game.GachaSystem;
using Assets.Classes.Game.Skins;
using Assets.Classes.Game.Sound;
using SmartLocalization;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Classes.Game.Skins
{
	public class SkinShop : GameState<SkinShop>
	{
		public float BlurSize = 2;
		public string DeveloperUrl;
		public string PublisherUrl;

    public UnityStandardAssets.ImageEffects.BlurOptimized Blur;
		public Canvas Canvas;
    public ScrollRect ScrollRect;
    public GameObject SkinNodesRoot;

    public List<SSSkinNode> Nodes { get; private set; }

    /// <summary>
    /// -1 means nothing is pending. Only the most recently clicked follow skin is kept; an earlier
    /// pending one is replaced.
    /// </summary>
    private int lastDelayedUnlockIndex = -1;

    public void ProcessSkinNodeClick(SSSkinNode n)
    {
      SoundManager.Instance.PlayUIInputSfx();
      var unlocked = Skins.Instance.IsSkinUnlocked(n.NodeSkinData.Index);
      var sd = n.NodeSkinData;
      if(unlocked)
      {
        // The theme is applied before the index is saved and before the transition starts, so
        // gameplay starts with the new skin's colours.
        ColorThemes.Instance.ChangeSkin(n.NodeSkinData);
        Skins.Instance.CurrentSkinIndex = n.NodeSkinData.Index;
        TranslateToGameplay();

        Telemetry.Instance.SendSkinSelected(n.NodeSkinData.Name);
      }
      else
      {
        if (sd.UnlockType != SkinData.SkinUnlockType.ByGems)
        {
          if(sd.UnlockType == SkinData.SkinUnlockType.FollowDeveloer)
          {
            External.Social.Instance.FollowDeveloper();
          }
          else if (sd.UnlockType == SkinData.SkinUnlockType.FollowPublisher)
          {
            External.Social.Instance.LikePublisher();
          }
          else if (sd.UnlockType == SkinData.SkinUnlockType.FollowBen)
          {
            External.Social.Instance.FollowBen();
          }

          // No unlock happens here; OnApplicationFocus grants it when focus comes back.
          lastDelayedUnlockIndex = n.NodeSkinData.Index;

          Telemetry.Instance.SendSkinPurchased(n.NodeSkinData.Name);
        }
        else
        {
          // TryBuySkin deducts the skin's DiamondsNeeded. When diamonds are short it returns
          // false, and nothing changes apart from the click sound already played.
          if(Skins.Instance.TryBuySkin(sd))
          {
            Telemetry.Instance.SendSkinPurchased(n.NodeSkinData.Name);
            SoundManager.Instance.PlaySfx(SoundManager.Instance.CashSound);
            // When the bought skin is the one Gacha holds as its new skin index, Gacha is asked to
            // update that index.
            if(n.NodeSkinData.Index == Gacha.Instance.NewSkinIndex)
            {
              Gacha.Instance.UpdateNewSkinIndex();
            }
          }
        }
      }

      // Every tile is refreshed, not only the clicked one, because the selection highlight and the
      // diamond-dependent state can change on other tiles.
      foreach (var node in Nodes)
      {
        node.RefreshState();
      }
    }

    private void OnApplicationFocus(bool f)
    {
      // Losing focus (false) is ignored; only regaining focus applies a pending unlock.
      if(f)
      {
        if(lastDelayedUnlockIndex != -1)
        {
          Skins.Instance.UnlockSkin(lastDelayedUnlockIndex);
          lastDelayedUnlockIndex = -1;
          foreach(var node in Nodes)
          {
            node.RefreshState();
          }
        }
      }
    }

    private void InitializeBlur()
    {
    }

    public void TranslateToGameplay()
    {
      GameCamera.Instance.ResetYOffset();
      // The state switch to Gameplay happens in the blink callback, with Skins given as the source
      // of the transition.
      TelbetorGameEffects.ImplementationInstance.BlinkColor(Color.black, 0.23f, 0.4f, () => {
        GameStates.Instance.EnableState<Gameplay>(Gameplay.GameplayTranslationSource.Skins);
      }, null);
    }

    /// <summary>
    /// Unlocks every tile's skin, secret ones included, without spending diamonds.
    /// </summary>
    public void UnlockAll()
    {
      foreach(var n in Nodes)
      {
        Skins.Instance.UnlockSkin(n.NodeSkinData.Index);
      }

      foreach (var node in Nodes)
      {
        node.RefreshState();
      }
    }

    public void ResetGameData()
    {
      // This clears every PlayerPrefs key, not only skin keys; the refresh then recreates the
      // defaults through IsSkinUnlocked.
      PlayerPrefs.DeleteAll();

      foreach(var node in Nodes)
      {
        node.RefreshState();
      }
    }

		public void OnRPClick()
		{
      NoAds.Instance.RestorePurchase();
		}

    public void OnBackClick()
    {
      SoundManager.Instance.PlayUIInputSfx();
      TranslateToGameplay();
    }

		public override void OnGameStateEnter(object model)
		{
			Canvas.gameObject.SetActive(true);
      SkinShopRW.Instance.Refresh();

      Telemetry.Instance.SendSkinsShopOpen();
      foreach (var node in Nodes)
      {
        node.RefreshState();
      }
      // In Unity's ScrollRect, 1 is the top of the scroll area, so the list always opens scrolled
      // to the top.
      ScrollRect.verticalNormalizedPosition = 1;

      Canvas.enabled = true;
      foreach(var node in Nodes)
      {
        // Hides the secret overlays on tiles whose game-count threshold has been reached since the
        // last visit.
        node.UpdateSecretSkinIfNeeded();
      }
      UIDiamonds.RefreshAll();
      SecretSkinGamesPlayedCount.Instance.Refresh();
      InitializeBlur();
		}

		public override void OnGameStateLeave()
		{
			Canvas.enabled = false;
			Canvas.gameObject.SetActive(false);
		}

		private void Start()
		{
			// The tiles are gathered while the canvas object is still active, because
			// GetComponentsInChildren skips inactive children by default. The object is
			// deactivated only after every tile has been initialized.
			Canvas.enabled = false;
			Nodes = new List<SSSkinNode>(SkinNodesRoot.GetComponentsInChildren<SSSkinNode>());
			foreach(var node in Nodes)
			{
				node.Initialize();
			}
			Canvas.gameObject.SetActive(false);
		}
	}
}
