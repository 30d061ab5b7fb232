/*
 * A test hook that forwards ShowTest to Ads and requests the bottom banner once, on its first
 * Update.
 */
using Assets.Classes.Core;
using UnityEngine;

namespace Assets.Classes.Game.External
{
    public class AdsTest : MonoBehaviour
    {
        public void ShowTest()
        {
            Ads.Instance.ShowTest();
        }

        private bool isInitialized;


        private void Initialize()
        {
            Ads.Instance.ShowBottomBannerIfPossible();
        }

        private void Update()
        {
            // Waiting for the first Update means every Awake in the scene has already run,
            // including the Ads singleton's.
            if (!isInitialized)
            {
                isInitialized = true;
                Initialize();
            }
        }
    }
}
