/*
 * Holds the store, analytics, advertising, purchase and leaderboard identifiers as public strings
 * on one scene singleton, so each one can be set in the inspector.
 */
using Assets.Classes.Core;

namespace Assets.Classes.Game {
    public class GameExternals : SingletonEntity<GameExternals> {
        public string ITunesId = "YOUR_ITUNES_APP_ID";
        public string AppStoreLink = "https://itunes.apple.com/app/idYOUR_ITUNES_APP_ID";

        public string UnityAnalyticsId = "YOUR_UNITY_ANALYTICS_ID";
        public string AdMobTrackId = "YOUR_ADMOB_TRACKING_ID";
        public string AdColonyAppId = "YOUR_ADCOLONY_APP_ID";
        public string AdColonyV4VCZoneId = "YOUR_ADCOLONY_V4VC_ZONE_ID";
        public string AppodealAppId = "YOUR_APPODEAL_APP_KEY";
        public string NoAdsId = "com.rose.minimalist.noads";
        public string GameBundleId = "com.rose.minimalist";
        public string LeaderboardId = "com.rose.minimalist.leaderboard";
    }
}
