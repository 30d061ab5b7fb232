/*
 * Game-specific RoseGame whose best score, games played and diamond count read and write Database
 * integers on every access, with no cached copy.
 */
using Assets.Classes.Core;
using UnityEngine;

namespace Assets.Classes.Game
{
    public class TelbetorGame : RoseGame
    {
        /// <summary>
        /// The as cast yields null when the running game is not a TelbetorGame.
        /// </summary>
        public static TelbetorGame Instance
        {
            get { return RoseGame.Instance as TelbetorGame; }
        }

        public int BestScore
        {
            get { return Database.GetInt("BestScore"); }
            set { Database.SetInt("BestScore", value); }
        }

        public int GamesPlayed
        {
            get { return Database.GetInt("GamesPlayed"); }
            set { Database.SetInt("GamesPlayed", value); }
        }

        public int Diamonds
        {
            get { return Database.GetInt("Diamonds"); }
            set { Database.SetInt("Diamonds", value); }
        }

        /// <summary>
        /// Applies the startup speed preset once the scene is awake.
        /// </summary>
        protected override void OnGameInitialized()
        {
            base.OnGameInitialized();
            DevTools.SpeedPreset.InitializeAllPresets();
        }
    }
}
