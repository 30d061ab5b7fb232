/*
 * Buying or restoring shows the preloader, asks BillingStore, and on its callback hides the
 * preloader; a success stores the key and broadcasts Ads.NoAdsPurchasedEventName. Restore is also
 * started by the settings menu's RestorePurchases option through GameMessenger.
 */
using System.Collections.Generic;
using Assets.Classes.Core;
using Assets.Classes.Core.Events;
using Billing;
using UnityEngine;

namespace Assets.Classes.Game.External
{
    /// <summary>
    /// The "no ads" product. Owning it is the database key "NoAds", the key Ads reads; buying or
    /// restoring it goes through the store with a preloader shown until the answer comes.
    /// </summary>
    public class NoAds : SingletonEntity<NoAds>
    {
        public const string DatabaseKey = "NoAds";

        public GameObject Preloader;

        public bool IsNoAdsPurchased
        {
            // Only the key's presence counts, not its stored bool.
            get { return RoseGame.Instance.Database.ContainsKey(DatabaseKey); }
        }

        public void Purchase()
        {
            ShowPreloader();
            BillingStore.Purchase(GameExternals.Instance.NoAdsId, OnPurchaseResult);
        }

        public void RestorePurchase()
        {
            ShowPreloader();
            BillingStore.Restore(OnRestoreResult);
        }

        public void ShowPreloader()
        {
            Preloader.SetActive(true);
        }

        public void HidePreloader()
        {
            Preloader.SetActive(false);
        }

        private void OnPurchaseResult(bool purchased)
        {
            HidePreloader();
            // A false result only hides the preloader and saves nothing.
            if (purchased)
            {
                RegisterPurchase();
            }
        }

        private void OnRestoreResult(IList<string> productIds)
        {
            HidePreloader();
            // Restore succeeds only if the returned product ids include NoAdsId.
            if (productIds.Contains(GameExternals.Instance.NoAdsId))
            {
                RegisterPurchase();
            }
        }

        private void RegisterPurchase()
        {
            RoseGame.Instance.Database.SetBool(DatabaseKey, true);
            // The key is written before the broadcast, so listeners already read IsNoAdsPurchased
            // as true.
            GameMessenger.Broadcast(Ads.NoAdsPurchasedEventName);
        }

        private void OnSettingsClick(MainMenuSettings.MainMenuSettingsOption option)
        {
            if (option == MainMenuSettings.MainMenuSettingsOption.RestorePurchases)
            {
                RestorePurchase();
            }
        }

        private void Awake()
        {
            // Registered on wake; GameMessenger drops it once this object is destroyed.
            GameMessenger.AddListener<MainMenuSettings.MainMenuSettingsOption>(MainMenuSettings.MainMenuSettingsClickEventName,
                OnSettingsClick);
        }
    }
}
