using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Classes.Core.States;
using Assets.Classes.Game;
using Billing;
using DG.Tweening;
using Start;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test gets the start's scene, built afresh on its own PlayerPrefs file, and drives it
    /// through the frame loop and the calls the typed commands make. The log is captured.
    /// </summary>
    public abstract class SceneTest : IDisposable
    {
        protected readonly List<string> Log = new List<string>();
        protected readonly string PrefsPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid() + ".prefs");

        protected SceneTest()
        {
            Debug.Writer = TextWriter.Null;
            // Answers a previous scene still waits for (ads, promo, billing) land in an empty world.
            PlayerPrefs.FilePath = PrefsPath;
            EngineLoop.Reset();
            DOTween.KillAll();
            EngineLoop.Run(2f);
            File.Delete(PrefsPath);
            BillingStore.Reset();
            AndroidNativeUtility.InstalledPackages.Clear();
            UnityEngine.Random.InitState(7);
            PlayerPrefs.FilePath = PrefsPath;
            Debug.MessageLogged += OnLog;
        }

        public void Dispose()
        {
            Debug.MessageLogged -= OnLog;
            File.Delete(PrefsPath);
        }

        private void OnLog(LogType type, string text)
        {
            Log.Add(type == LogType.Log ? text : type + ": " + text);
        }

        protected IEnumerable<string> Errors
        {
            get { return Log.Where(l => l.StartsWith("Exception") || l.StartsWith("Error")); }
        }

        /// <summary>
        /// The scene as the program builds it, on this test's prefs file (set values before).
        /// </summary>
        protected void Build()
        {
            SceneBuilder.Build(PrefsPath);
        }

        /// <summary>
        /// Built and run until the menu takes a tap (after loading and the promo's pause).
        /// </summary>
        protected void Menu()
        {
            Build();
            RunUntil(() => MainMenu.Instance.IsInputEnabled, 8);
        }

        /// <summary>
        /// From the menu's play button to a run waiting for its first touch.
        /// </summary>
        protected void Play()
        {
            Menu();
            MainMenu.Instance.OnPlayClick();
            RunUntil(() => Gameplay.Instance.IsEnabled, 2);
        }

        /// <summary>
        /// A run from its first touch until the line hits the top border, then the game over
        /// screen has finished showing.
        /// </summary>
        protected void DieAndShowGameOver()
        {
            Touch(true);
            RunUntil(() => !Player.Instance.IsHeaderMoving, 6);
            Touch(false);
            RunUntil(() => GameOver.Instance.IsEnabled, 2);
            Run(2f);
        }

        protected static void Touch(bool held)
        {
            Commands.Touch(held);
        }

        /// <summary>
        /// Holds and lifts on alternate frames, so the line keeps its height.
        /// </summary>
        protected static void Hover(float seconds)
        {
            for (int i = 0; i < seconds / EngineLoop.FrameTime / 2; i++)
            {
                Touch(true);
                Touch(false);
            }
        }

        protected static void Run(float seconds)
        {
            EngineLoop.Run(seconds);
        }

        protected static void RunUntil(Func<bool> done, float maxSeconds)
        {
            for (float t = 0; !done(); t += EngineLoop.FrameTime)
            {
                Assert.True(t < maxSeconds, "timed out");
                EngineLoop.RunFrame();
            }
        }

        protected static T Find<T>(string name) where T : Component
        {
            return UnityEngine.Object.FindObjectsOfType<T>().First(c => c.gameObject.name == name);
        }

        protected static GameStateBase CurrentState
        {
            get { return GameStates.Instance.CurrentState; }
        }
    }
}
