// Stand-in helper for the plug-in stand-ins (ads, promo, billing, Google Play; none is served by any registry):
// runs a callback after a delay counted in unscaled frame time, from EngineLoop.AfterUpdate, the way
// a native plug-in answers on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Heyzap
{
    internal static class UnscaledDelay
    {
        private class Pending
        {
            public float Remaining;
            public Action Callback;
            public int Frame;
        }

        private static readonly List<Pending> pending = new List<Pending>();
        private static bool subscribed;

        /// <summary>
        /// Calls back after the given unscaled seconds; 0 means at the next AfterUpdate.
        /// </summary>
        public static void Call(float seconds, Action callback)
        {
            if (!subscribed)
            {
                subscribed = true;
                EngineLoop.AfterUpdate += Tick;
            }

            pending.Add(new Pending { Remaining = seconds, Callback = callback, Frame = Time.frameCount });
        }

        private static void Tick()
        {
            var due = new List<Pending>();
            foreach (var p in pending)
            {
                // The frame the call was made in has already passed its time, so it does not count.
                if (p.Frame != Time.frameCount)
                {
                    p.Remaining -= Time.unscaledDeltaTime;
                }

                if (p.Remaining <= 0.0001f)
                {
                    due.Add(p);
                }
            }

            foreach (var p in due)
            {
                pending.Remove(p);
                try
                {
                    p.Callback();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
