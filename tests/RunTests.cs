/*
 * Drives the built scene through facts and theories that check the menu after loading, the start
 * of a run on the first touch, steering by hold and release, island colour changes, diamond
 * pickup, death and game over, and how the gameplay chains, drops and locates chunks. Each test
 * sets up a fresh scene with the SceneTest helpers Build, Menu or Play. It advances the frame loop
 * with Run, Hover or RunUntil, then reads singletons such as Gameplay, Player and TelbetorGame.
 * Most tests end by asserting that the captured log holds no error or exception lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Classes.Core.Events;
using Assets.Classes.Game;
using Assets.Classes.Game.Sound;
using Start;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The menu, a run, steering, islands, diamonds, death; the chunk chain and the player's chunk.
    /// </summary>
    public class RunTests : SceneTest
    {
        /// <summary>
        /// Names of the active chunks in the order ActiveChunks holds them, read afresh on each
        /// access so a test sees the chain after every rebuild or preload.
        /// </summary>
        private static string[] ChunkNames
        {
            get { return Gameplay.Instance.ActiveChunks.Select(c => c.name).ToArray(); }
        }

        /// <summary>
        /// After one second the menu state is current but still ignores input. By 4.5 seconds in
        /// total, loading has left the scene and the menu takes taps. The fresh prefs file means a
        /// best score of 0 and no games played.
        /// </summary>
        [Fact]
        public void MenuOpensAfterLoadingWithTheStats()
        {
            Build();
            Run(1f);
            Assert.IsType<MainMenu>(CurrentState);
            Assert.False(MainMenu.Instance.IsInputEnabled);

            Run(3.5f);
            Assert.True(MainMenu.Instance.IsInputEnabled);
            Assert.False(Loading.IsInScene);
            Assert.Equal("Best score: 0", Find<Text>("Menu Best Score").text);
            Assert.Equal("Games played: 0", Find<Text>("Menu Games Played").text);
            Assert.Empty(Errors);
        }

        /// <summary>
        /// Play stops at a run waiting for its first touch, so a second with no touch leaves the
        /// header where it was and the score at 0.
        /// </summary>
        [Fact]
        public void RunStartsOnFirstTouchScoresBeatsAndChainsChunks()
        {
            Play();
            var start = Player.Instance.GetHeaderPosition();
            Run(1f);
            Assert.Equal(start, Player.Instance.GetHeaderPosition());
            Assert.Equal(0f, Gameplay.Instance.CurrentScore);

            // Hovering keeps the height while the header advances: two seconds move it about 12
            // units and score 4. The first digit shows the score, and the second digit stays
            // disabled while the score has one digit.
            Hover(2f);
            Assert.True(Player.Instance.IsHeaderMoving);
            Assert.InRange(Player.Instance.GetHeaderPosition().x - start.x, 11.5f, 12.5f);
            Assert.Equal(4f, Gameplay.Instance.CurrentScore);
            Assert.Equal("4", Find<Text>("Digit 0 Number").text);
            Assert.False(Find<Text>("Digit 1 Number").enabled);

            // By now the FreeSpace chunk has been dropped, so FirstImpression leads the chain. The
            // viewport is recomputed before checking that the chain still reaches past its right
            // edge.
            Hover(2.5f);
            GameCamera.Instance.InvalidateViewport();
            Assert.Equal("FirstImpression", ChunkNames[0]);
            Assert.True(Gameplay.Instance.ActiveChunks.Last().WorldRect.xMax > GameCamera.Instance.Viewport.xMax);
            // Small hover steps stop as soon as the score reaches 10, which is when the tens digit
            // turns on and shows 1.
            while (Gameplay.Instance.CurrentScore < 10)
            {
                Hover(0.05f);
            }
            Assert.Equal("1", Find<Text>("Digit 1 Number").text);
            Assert.True(Find<Text>("Digit 1 Number").enabled);
            Assert.Empty(Errors);
        }

        /// <summary>
        /// Holding for half a second lifts the header to about 2. Releasing for half a second drops
        /// it by about the same amount, so up and down speeds match.
        /// </summary>
        [Fact]
        public void HoldRaisesReleaseDropsAndAnIslandTurnsTheLine()
        {
            Play();
            Touch(true);
            Run(0.5f);
            float top = Player.Instance.GetHeaderPosition().y;
            Assert.InRange(top, 1.8f, 2.2f);
            Touch(false);
            Run(0.5f);
            Assert.InRange(Player.Instance.GetHeaderPosition().y, top - 2.2f, top - 1.8f);

            // A second hold and release, then hovering past x 26.2, crosses an island: the
            // ColorChanged clip plays and the header takes the theme's first background colour. By
            // x 34.5 both the header and the line use the second colour.
            Touch(true);
            Run(0.5f);
            Touch(false);
            Hover(0.1f);
            while (Player.Instance.GetHeaderPosition().x < 26.2f)
            {
                Hover(0.05f);
            }
            var theme = ColorTheme.Current;
            Assert.Equal("ColorChanged", SoundManager.Instance.SfxSource.clip.name);
            Assert.Equal(theme.BackgroundColor1, Player.Instance.HeaderRenderer.color);

            while (Player.Instance.GetHeaderPosition().x < 34.5f)
            {
                Hover(0.05f);
            }
            Assert.Equal(theme.BackgroundColor2, Player.Instance.HeaderRenderer.color);
            Assert.Equal(theme.BackgroundColor2, Player.Instance.LineRenderer.material.color);
            Assert.Empty(Errors);
        }

        /// <summary>
        /// One touch and release, then hovering, keeps the line at a height where a diamond lies
        /// just past x 23.5. Another 0.2 s collects it with its sound, and a further second adds
        /// none, so it counts once.
        /// </summary>
        [Fact]
        public void DiamondOnTheLineIsCollectedOnce()
        {
            Play();
            Touch(true);
            Touch(false);
            while (Player.Instance.GetHeaderPosition().x < 23.5f)
            {
                Hover(0.05f);
            }
            Assert.Equal(0, TelbetorGame.Instance.Diamonds);

            Hover(0.2f);
            Assert.Equal(1, TelbetorGame.Instance.Diamonds);
            Assert.Equal("DiamondCollect", SoundManager.Instance.SfxSource.clip.name);
            Hover(1f);
            Assert.Equal(1, TelbetorGame.Instance.Diamonds);
            Assert.Empty(Errors);
        }

        /// <summary>
        /// DieAndShowGameOver holds until the header stops at the top border, so the death marker
        /// sits near y 8. The score reached becomes the best score, with one game played.
        /// </summary>
        [Fact]
        public void DeathShowsTheMarkerAndKeepsTheBestScoreAfterARestart()
        {
            Play();
            DieAndShowGameOver();
            int score = (int)Gameplay.Instance.CurrentScore;
            Assert.True(score > 0);
            Assert.IsType<GameOver>(CurrentState);
            Assert.Equal(score, TelbetorGame.Instance.BestScore);
            Assert.Equal(1, TelbetorGame.Instance.GamesPlayed);
            Assert.True(DeathPoint.Instance.SpriteRenderer.enabled);
            Assert.InRange(DeathPoint.Instance.transform.position.y, 7.5f, 8.5f);

            // Menu rebuilds the scene on the same prefs file, so the menu texts read back the
            // stored best score and games count.
            Menu();
            Assert.Equal("Best score: " + score, Find<Text>("Menu Best Score").text);
            Assert.Equal("Games played: 1", Find<Text>("Menu Games Played").text);
        }

        /// <summary>
        /// The header is placed exactly on the second chunk's left edge, where DetectPlayerChunk
        /// finds no chunk. The same collision is then broadcast twice, and the test expects one
        /// game counted and an analytics line whose chunk field is empty.
        /// </summary>
        [Fact]
        public void DeathOnAChunkBoundaryCountsOnceAndShowsGameOver()
        {
            Play();
            Touch(true);
            Run(0.3f);
            var header = Player.Instance.Header;
            header.position = new Vector3(Gameplay.Instance.ActiveChunks[1].WorldRect.xMin, 0, header.position.z);
            var hit = new Player.JordanCollisionInfo(Player.JordanCollisionInfo.CollisionType.Enter,
                Player.JordanCollisionInfo.CollisionDetectionMethod.ByCode, null, null);
            GameMessenger.Broadcast("PlayerCollision", hit);
            GameMessenger.Broadcast("PlayerCollision", hit);
            RunUntil(() => GameOver.Instance.IsEnabled, 2);
            Assert.Equal(1, TelbetorGame.Instance.GamesPlayed);
            Run(1f);
            Assert.Contains(Log, l => l.StartsWith("Analytics: Gameover") && l.EndsWith(", chunk=}"));
            Assert.Empty(Errors);
        }

        /// <summary>
        /// With no prefs, the first session puts FirstImpression second, after FreeSpace. A stored
        /// Sessions count of 3 leaves it out, and it never shows up later in the chain.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ChunksComeFreeSpaceFirstImpressionOnceTestChunksThenRandom(bool firstSession)
        {
            if (!firstSession)
            {
                PlayerPrefs.SetInt("Sessions", 3);
            }
            Build();
            var names = ChunkNames;
            Assert.Equal("FreeSpace", names[0]);
            Assert.Equal(firstSession, names[1] == "FirstImpression");
            Assert.DoesNotContain("FirstImpression", names.Skip(firstSession ? 2 : 1));

            var gameplay = Gameplay.Instance;
            // The chunks are cleared and preloaded twice. FreeSpace still leads, the test list's
            // entries appear once in list order, and the single test prefab then repeats for the
            // remaining slots.
            gameplay.ChunksToTestPrefabs = new List<Chunk> { SceneBuilder.ChunkPrefabs[3], SceneBuilder.ChunkPrefabs[2] };
            gameplay.ChunkToTestPrefab = SceneBuilder.ChunkPrefabs[0];
            gameplay.DestroyAllChunkInstances();
            gameplay.PreloadInitialChunks();
            gameplay.PreloadInitialChunks();
            Assert.Equal(new[] { "FreeSpace", "Mirror", "Clock", "Gates", "Gates", "Gates" }, ChunkNames);
        }

        /// <summary>
        /// The two positions sit 0.05 either side of the viewport's left edge minus half the
        /// chunk's width. The nearer one must keep the chunk and the farther one must drop it.
        /// </summary>
        [Fact]
        public void ChunkIsDestroyedOnlyWhollyLeftOfTheView()
        {
            Build();
            var chunk = Gameplay.Instance.ActiveChunks[1];
            GameCamera.Instance.InvalidateViewport();
            float left = GameCamera.Instance.Viewport.xMin;

            chunk.PositionAt(new Vector3(left - chunk.Width / 2 + 0.05f, 0));
            Assert.False(Gameplay.Instance.ShouldDestroyChunk(chunk));
            chunk.PositionAt(new Vector3(left - chunk.Width / 2 - 0.05f, 0));
            Assert.True(Gameplay.Instance.ShouldDestroyChunk(chunk));
        }

        /// <summary>
        /// The lambda moves the header to x and asks DetectPlayerChunk for the chunk there. The
        /// expectations make the bounds exclusive: the first chunk's left edge and the last chunk's
        /// right edge give null, while 0.05 inside gives the chunk.
        /// </summary>
        [Fact]
        public void PlayerChunkIsTheOneStrictlyAroundTheHeader()
        {
            Build();
            var chunks = Gameplay.Instance.ActiveChunks;
            var header = Player.Instance.Header;
            Func<float, Chunk> at = x =>
            {
                header.position = new Vector3(x, 0, header.position.z);
                return Gameplay.Instance.DetectPlayerChunk();
            };

            Assert.Null(at(chunks[0].WorldRect.xMin));
            Assert.Same(chunks[0], at(chunks[0].WorldRect.xMin + 0.05f));
            // Just past the first chunk's right edge, the second chunk is found, so adjacent
            // chunks share that edge.
            Assert.Same(chunks[1], at(chunks[0].WorldRect.xMax + 0.05f));
            Assert.Null(at(chunks.Last().WorldRect.xMax));
        }

        /// <summary>
        /// The stored value is year.month.day followed by _2. A day of today must give 2 continues,
        /// a day 400 days back must give 0, and neither may log an error.
        /// </summary>
        [Theory]
        [InlineData(0, 2)]
        [InlineData(-400, 0)]
        public void StoredContinueDayIsParsed(int daysAgo, int continues)
        {
            var day = DateTime.Now.AddDays(daysAgo);
            PlayerPrefs.SetString("ContinueManagement", day.Year + "." + day.Month + "." + day.Day + "_2");
            Build();
            Assert.Empty(Errors);
            Assert.Equal(continues, Gameplay.Instance.CurrentContinues);
        }
    }
}
