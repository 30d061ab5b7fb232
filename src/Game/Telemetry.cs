/*
 * Reports player actions as Unity Analytics custom events. Each public method fixes one event name
 * and, where the event has data, packs its values into a string-keyed dictionary. The private Send
 * forwards the name and dictionary to Analytics.CustomEvent.
 */
using System.Collections.Generic;
using Assets.Classes.Core;
using Assets.Classes.Game.GachaSystem;
using UnityEngine.Analytics;

namespace Assets.Classes.Game
{
    /// <summary>
    /// Sends one analytics event per player action, with its values.
    /// </summary>
    public class Telemetry : SingletonEntity<Telemetry>
    {
        public void SendGachaClick(Gacha.GachaType type)
        {
            // The enum is sent as its name string rather than its number.
            Send("GachaClick", new Dictionary<string, object> { { "type", type.ToString() } });
        }

        public void SendLeaderboardOpen()
        {
            Send("LeaderboardOpen");
        }

        public void SendShareClick()
        {
            Send("ShareClick");
        }

        public void SubmitGameover(int score, string chunk)
        {
            // The score goes as an int, and the chunk string is sent exactly as the caller passes
            // it.
            Send("Gameover", new Dictionary<string, object> { { "score", score }, { "chunk", chunk } });
        }

        public void SendRewardedVideoClick()
        {
            Send("RewardedVideoClick");
        }

        public void SendNoAdsClick()
        {
            Send("NoAdsClick");
        }

        public void SendSkinSelected(string skin)
        {
            Send("SkinSelected", new Dictionary<string, object> { { "skin", skin } });
        }

        public void SendSkinPurchased(string skin)
        {
            Send("SkinPurchased", new Dictionary<string, object> { { "skin", skin } });
        }

        public void SendSkinsShopOpen()
        {
            Send("SkinsShopOpen");
        }

        private void Send(string eventName, Dictionary<string, object> values = null)
        {
            // Events sent without values get an empty dictionary rather than null.
            Analytics.CustomEvent(eventName, values ?? new Dictionary<string, object>());
        }
    }
}
