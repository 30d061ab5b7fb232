// Stand-in for the app store's in-app billing (a native store plug-in, not served by any registry):
// it answers unpaid, so a purchase fails and a restore finds nothing, unless a test's own call marked
// a product owned. Answers come about half a second later on unscaled time.
using System;
using System.Collections.Generic;
using Heyzap;
using UnityEngine;

namespace Billing
{
    public static class BillingStore
    {
        public const float AnswerTime = 0.5f;

        private static readonly List<string> owned = new List<string>();

        public static void Purchase(string productId, Action<bool> onResult)
        {
            Debug.Log("Billing: purchase " + productId);
            UnscaledDelay.Call(AnswerTime, () =>
            {
                bool bought = IsOwned(productId);
                Debug.Log("Billing: purchase " + productId + (bought ? " succeeded" : " failed"));
                onResult(bought);
            });
        }

        public static void Restore(Action<IList<string>> onRestored)
        {
            Debug.Log("Billing: restore");
            UnscaledDelay.Call(AnswerTime, () =>
            {
                Debug.Log("Billing: restored " + owned.Count + " product(s)");
                onRestored(new List<string>(owned));
            });
        }

        public static bool IsOwned(string productId)
        {
            return owned.Contains(productId);
        }

        /// <summary>
        /// Only a test's own call uses this; nothing in the game or the start calls it.
        /// </summary>
        public static void MarkOwned(string productId)
        {
            if (!owned.Contains(productId))
            {
                owned.Add(productId);
            }
        }

        public static void Reset()
        {
            owned.Clear();
        }
    }
}
