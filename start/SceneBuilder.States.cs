/*
 * Wires each state's fields from prefabs and UI made by the earlier build steps, so it must run
 * after them; Build calls it just before the roots are activated. Every state object is a child of
 * the GameStates object, in the order the Make calls add them.
 */
using System.Collections.Generic;
using Assets.Classes.Core.States;
using Assets.Classes.Game;
using Assets.Classes.Game.Skins;
using UnityStandardAssets.ImageEffects;

namespace Start
{
    public static partial class SceneBuilder
    {
        /// <summary>
        /// GameStates and the four states, woken last: Gameplay with its prefabs, the diamond pool
        /// (it needs Gameplay's diamond prefab), then the main menu, which preloads the first chunks.
        /// </summary>
        private static void BuildStates()
        {
            var states = Make<GameStates>("GameStates", States.transform).transform;

            var gameplay = Make<Gameplay>("Gameplay", states);
            gameplay.DiamondPrefab = DiamondPrefab;
            gameplay.FreeSpaceChunk = FreeSpaceChunkPrefab;
            gameplay.FirstImpressionChunkPrefab = FirstImpressionChunkPrefab;
            gameplay.ContinueChunkPrefab = ContinueChunkPrefab;
            // A copy of the builder's chunk prefabs, so later changes to Gameplay's list leave the
            // builder's own collection untouched.
            gameplay.ChunksPrefabs = new List<Chunk>(ChunkPrefabs);
            // There are no chunks to test, but the list is empty rather than null.
            gameplay.ChunksToTestPrefabs = new List<Chunk>();
            gameplay.ContinuesPerDay = 3;
            gameplay.ScoreIncrementPerSecond = 2;

            Make<DiamondPool>("DiamondPool", states).Size = 6;

            WireGameOver(Obj("GameOver", states));

            var skinShop = Make<SkinShop>("SkinShop", states);
            // Takes the BlurOptimized already on the camera; none is added here.
            skinShop.Blur = camera.GetComponent<BlurOptimized>();
            skinShop.Canvas = skinShopCanvas;
            skinShop.ScrollRect = skinShopScroll;
            skinShop.SkinNodesRoot = skinNodesRoot;
            skinShop.gameObject.AddComponent<SkinShopRW>().RW = skinShopRW;

            var mainMenu = Make<MainMenu>("MainMenu", states);
            mainMenu.UI = mainMenuCanvas;
            mainMenu.Background = mainMenuBackground;
            mainMenu.BackgroundText = mainMenuTitle;
            mainMenu.BestScore = mainMenuBestScore;
            mainMenu.GamesPlayed = mainMenuGamesPlayed;
            // This overload passes no triggers, so Array.IndexOf gives -1 for each clip, and all
            // four clips are added without a trigger. None of them carries events.
            mainMenu.Animator = Anim(mainMenuCanvas.gameObject,
                Clip("MMShowing", 1f), Clip("HideNew", 0.5f), Clip("Splash", 1f), Clip("MM-afterLoading", 0.8f));
        }
    }
}
