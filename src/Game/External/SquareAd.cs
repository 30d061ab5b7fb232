/*
 * Passes fetch and show requests for a square ad to TelbetorPromo. OnLoaded records that an ad has
 * arrived by clearing the fetching flag and setting IsLoaded.
 */
using Assets.Classes.Core;
using Assets.Classes.Core.Events;
using Assets.Classes.Core.States;
using Assets.Classes.Foundation.Extensions;
using UnityEngine;

namespace Assets.Classes.Game.External
{
    public class SquareAd : SingletonEntity<SquareAd>
    {
        public Transform SquareAnchor;

        public bool IsLoaded { get; private set; }


        private int gameoverCount;

        public bool ShowedInThisGameOver { get; set; }

        private bool fetching;



        public void OnLoaded(string payload)
        {
            fetching = false;
            IsLoaded = true;
        }

        public void Show(double x, double y)
        {
            Debug.Log("SA: SHOW");
            // The coordinates are passed on unchanged, as doubles.
            TelbetorPromo.ShowSquareAd(x, y);
        }

        public void Fetch()
        {
            Debug.Log("SA: FETCH");
            TelbetorPromo.FetchSquareAd();
        }

        public bool ShowIfNeeded()
        {
            ShowedInThisGameOver = false;

            return false;
        }
    }
}
