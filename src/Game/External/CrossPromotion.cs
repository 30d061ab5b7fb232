/*
 * Requests a cross-promotion through TelbetorPromo unless no-ads was bought, and pauses the game
 * while its interstitial is up. InterstitielDidLoad sets the time scale to 0 and mutes the sound
 * if it was on, noting that in mutedByPromo. InterstitielDidClose sets the time scale back to 1
 * and unmutes only when the promo did the muting.
 */
using Assets.Classes.Core;
using Assets.Classes.Game.Sound;
using UnityEngine;

namespace Assets.Classes.Game.External
{
    public class CrossPromotion : SingletonEntity<CrossPromotion>
    {
        public void ShowCrossPromotion()
        {
            if (NoAds.Instance.IsNoAdsPurchased == false)
            {
                TelbetorPromo.RequestTelbetorPromo();
            }
        }


        private bool mutedByPromo;


        public void InterstitielDidLoad(string payload)
        {
            Time.timeScale = 0f;

            if (SoundManager.Instance.IsMuted == false)
            {

                mutedByPromo = true;
                SoundManager.Instance.SwitchMuted();
            }
        }

        public void InterstitielDidClose(string payload)
        {
            // The time scale is reset to 1, not to the value it had before the promo.
            Time.timeScale = 1.0f;

            if (mutedByPromo)
            {
                // Cleared here, so a later close toggles the sound only if that promo muted it.
                mutedByPromo = false;
                SoundManager.Instance.SwitchMuted();
            }
        }
    }
}
