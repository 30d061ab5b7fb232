/*
 * Drives the rewarded-video button in the skin shop. Refresh shows the button only while Ads can
 * show the video. OnClick hides the button, mutes sound and freezes time before requesting the
 * video. Awake subscribes OnComplete to the video-result event. OnComplete restores time and sound
 * and pays 10 diamonds on success.
 */
using Assets.Classes.Core;
using Assets.Classes.Core.Events;
using Assets.Classes.Core.States;
using Assets.Classes.Game.External;
using Assets.Classes.Game.Skins;
using Assets.Classes.Game.Sound;
using UnityEngine;

namespace Assets.Classes.Game
{
	public class SkinShopRW : SingletonEntity<SkinShopRW>
	{
    public GameObject RW;

		void Awake()
		{
      GameMessenger.AddListener<bool>(Ads.V4VCResultFetchedEventName, OnComplete);
    }

    public void Refresh()
    {
      // Ads.Instance.CanShowV4VC is read on each call; the button's visibility does not update
      // between calls.
      RW.gameObject.SetActive(Ads.Instance.CanShowV4VC);
    }

    public void OnClick()
    {
      RW.gameObject.SetActive(false);
      SoundManager.Instance.ForceMute();
      Telemetry.Instance.SendRewardedVideoClick();
      // A timeScale of 0 pauses time-based gameplay while the video plays; OnComplete sets it back
      // to 1.
      Time.timeScale = 0;
      Ads.Instance.ShowV4VCIfPossible();
    }

    public void OnComplete(bool b)
    {
      var s = SkinShop.Instance;
      // The listener receives every result event, so results that arrive while the shop state is
      // not enabled return here before time or sound are restored.
      if(!s.IsEnabled)
      {
        return;
      }

      RW.gameObject.SetActive(false);
      GameOver.Instance.ResetRWCooldown();
      Time.timeScale = 1;

      SoundManager.Instance.RWComplete();
      // A false result still unpauses time and resets the cooldown, but grants no diamonds.
      if (!b)
      {
        return;
      }
      SoundManager.Instance.PlaySfx(SoundManager.Instance.CashSound);
      TelbetorGame.Instance.Diamonds += 10;
    }
	}
}
