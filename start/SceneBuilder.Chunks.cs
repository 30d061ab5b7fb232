/*
 * Builds the gameplay prefabs under the class's Prefabs holder: one diamond, the FreeSpace,
 * FirstImpression and Continue chunks, and the seven chunks collected in ChunkPrefabs. Each chunk
 * gets a background plane through MakeChunk. The Box, Obstacle, Island, Spot and Decoration
 * helpers then add children at chunk-local coordinates, where x and y are positions and w and h
 * are local scales. BuildPrefabs sets every property here; they stay null until it has run.
 */
using System.Collections.Generic;
using Assets.Classes.Game;
using Assets.Classes.Game.ChunkInteractivity;
using DG.Tweening;
using UnityEngine;

namespace Start
{
    public static partial class SceneBuilder
    {
        public static Diamond DiamondPrefab { get; private set; }
        public static Chunk FreeSpaceChunkPrefab { get; private set; }
        public static Chunk FirstImpressionChunkPrefab { get; private set; }
        public static Chunk ContinueChunkPrefab { get; private set; }
        /// <summary>
        /// Holds gates, islands, clock, mirror, rain, secret and tween, in that order.
        /// </summary>
        public static List<Chunk> ChunkPrefabs { get; private set; }

        /// <summary>
        /// Dark and Light name the two background colour elements that chunks alternate between.
        /// </summary>
        private const ColorTheme.ColorThemeColorElement Dark = ColorTheme.ColorThemeColorElement.BackgroundColor1;
        private const ColorTheme.ColorThemeColorElement Light = ColorTheme.ColorThemeColorElement.BackgroundColor2;

        /// <summary>
        /// The diamond and the chunks. The view is 16 units high; the borders take 0.8 at each end.
        /// </summary>
        private static void BuildPrefabs()
        {
            DiamondPrefab = Make<Diamond>("Diamond", Prefabs.transform);
            DiamondPrefab.gameObject.tag = Diamond.Tag;
            // A collider of 0.03 at this scale covers about 0.97 units (0.03 × 32.21237) in world
            // space.
            DiamondPrefab.transform.localScale = new Vector3(32.21237f, 32.21237f, 32.21237f);
            var diamondCollider = DiamondPrefab.gameObject.AddComponent<BoxCollider2D>();
            diamondCollider.isTrigger = true;
            diamondCollider.size = new Vector2(0.03f, 0.03f);
            Make<SpriteRenderer>("Diamond Sprite", DiamondPrefab.transform);

            // FreeSpace is 40 wide with no obstacles here; its FreeSpaceChunk component is added
            // below.
            FreeSpaceChunkPrefab = MakeChunk("FreeSpace", 40, Light, false, false);
            FreeSpaceChunkPrefab.gameObject.AddComponent<FreeSpaceChunk>();

            FirstImpressionChunkPrefab = MakeChunk("FirstImpression", 24, Dark, false, false);
            Island(FirstImpressionChunkPrefab, 2, 0, 8, 5);
            // The two obstacles sit on opposite sides of the middle, one high at x -4 and one low
            // at x 8.
            Obstacle(FirstImpressionChunkPrefab, -4, 5.5f, 1.5f, 4);
            Obstacle(FirstImpressionChunkPrefab, 8, -5.5f, 1.5f, 4);
            Spot(FirstImpressionChunkPrefab, -4, 0);
            Spot(FirstImpressionChunkPrefab, 8, 0);

            ContinueChunkPrefab = MakeChunk("Continue", 30, Light, false, false);
            ContinueChunkPrefab.gameObject.AddComponent<ContinueChunk>();

            ChunkPrefabs = new List<Chunk>();

            // Gates may be mirrored both horizontally and vertically, which Islands, Mirror and
            // the others allow only in part or not at all.
            var gates = MakeChunk("Gates", 20, Dark, true, true);
            Obstacle(gates, -4, 4.5f, 1.2f, 6);
            Obstacle(gates, 5, -4.5f, 1.2f, 6);
            Spot(gates, -4, -1);
            Spot(gates, 5, 1);
            var group = gates.gameObject.AddComponent<ColorGroup>();
            group.Sprites = new List<SpriteRenderer>();
            // The three dots sit at x -6, 0 and 6 along y 6.5, and all belong to one ColorGroup.
            for (int i = 0; i < 3; i++)
            {
                group.Sprites.Add(Decoration(gates, "Dot " + i, -6 + i * 6, 6.5f, 0.3f));
            }

            var islands = MakeChunk("Islands", 24, Light, true, false);
            Island(islands, -6, 2, 6, 5);
            Island(islands, 5, -2, 7, 5);
            Obstacle(islands, 0, 6, 2, 2);
            Obstacle(islands, 0, -6, 2, 2);
            Spot(islands, -6, 2);
            Spot(islands, 5, -2);
            Spot(islands, 9, 0);
            var chameleon = Decoration(islands, "Next Theme Dot", 10, 6.5f, 0.5f).gameObject.AddComponent<Chameleon>();
            // The dot takes the obstacle colour from the next theme rather than from the current
            // one.
            chameleon.TargetElement = ColorTheme.ColorThemeColorElement.ObstacleColor;
            chameleon.TargetSource = Chameleon.ThemeSource.Next;

            var clockChunk = MakeChunk("Clock", 20, Dark, false, false);
            var clock = Obj("Clock", clockChunk.transform, 0, 0).AddComponent<Clock>();
            // Both hands are children of the Clock object and centred on it; the hour hand is
            // wider and shorter.
            clock.MinuteHand = Obstacle(clockChunk, 0, 0, 0.4f, 4, clock.transform).gameObject;
            clock.HourHand = Obstacle(clockChunk, 0, 0, 0.6f, 2.5f, clock.transform).gameObject;
            Obstacle(clockChunk, 6, 5.5f, 1.5f, 4);
            Spot(clockChunk, -5, 3);

            var mirror = MakeChunk("Mirror", 20, Light, false, true);
            var pivot = Obj("Mirror Pivot", mirror.transform, 0, 0);
            // The two obstacles below are children of the pivot at y 3 and y -3, so they lie
            // mirrored about it.
            pivot.AddComponent<MirrorInterval>().Interval = 1;
            Obstacle(mirror, 2.5f, 3, 1.5f, 3, pivot.transform);
            Obstacle(mirror, 2.5f, -3, 1.5f, 3, pivot.transform);
            Spot(mirror, -6, 0);

            var rain = MakeChunk("Rain", 24, Dark, true, false);
            // The drop is a prefab of its own under Prefabs, not a chunk child; the spawner at the
            // top (y 7) is given it with interval 1.5 and force (-30, 0).
            var drop = Make<Rigidbody2D>("ElliotShit", Prefabs.transform);
            // The drop is tagged "Obstacle" and its trigger collider is 0.5 by 0.5.
            drop.gameObject.tag = "Obstacle";
            drop.gameObject.AddComponent<SpriteRenderer>().sprite = Spr("Drop", 0.5f, 0.5f);
            var dropCollider = drop.gameObject.AddComponent<BoxCollider2D>();
            dropCollider.isTrigger = true;
            dropCollider.size = new Vector2(0.5f, 0.5f);
            var spawner = Obj("Spawner", rain.transform, 0, 7).AddComponent<ElliotShitSpawner>();
            spawner.ElliotShit = drop.gameObject;
            spawner.Interval = 1.5f;
            spawner.Force = new Vector2(-30, 0);
            Spot(rain, -8, -3);
            Spot(rain, 8, 3);

            var secret = MakeChunk("Secret", 20, Light, false, false);
            // One obstacle carries SecretLevelComponent and the opposite one DestroyIfSecretLevel.
            Obstacle(secret, 0, 5, 2, 5).gameObject.AddComponent<SecretLevelComponent>();
            Obstacle(secret, 0, -5, 2, 5).gameObject.AddComponent<DestroyIfSecretLevel>();
            Spot(secret, -5, 0);

            var tween = MakeChunk("Tween", 20, Dark, true, true);
            var moving = Obstacle(tween, 3, 4, 2, 2);
            var animation = moving.gameObject.AddComponent<DOTweenAnimation>();
            // The obstacle is tweened by an offset of (0, -3, 0) over 1, and
            // StopAnimationOnPlayerDie is added to it as well.
            animation.Offset = new Vector3(0, -3, 0);
            animation.Duration = 1;
            moving.gameObject.AddComponent<StopAnimationOnPlayerDie>();
            Spot(tween, -3, -2);

            ChunkPrefabs.AddRange(new[] { gates, islands, clockChunk, mirror, rain, secret, tween });
        }

        /// <summary>
        /// A chunk prefab: a root with its background plane, active itself under the inactive holder.
        /// </summary>
        private static Chunk MakeChunk(string name, float width, ColorTheme.ColorThemeColorElement color, bool horizontalMirror, bool verticalMirror)
        {
            // Each chunk is created under the Prefabs holder, with its width, colour element and
            // mirror options taken from the arguments.
            var chunk = Make<Chunk>(name, Prefabs.transform);
            chunk.Width = width;
            chunk.Color = color;
            chunk.HorizontalMirrorOpportunity = horizontalMirror;
            chunk.VerticalMirrorOpportunity = verticalMirror;
            var plane = Obj("Plane", chunk.transform, 0, 0, 5);
            // The plane carries the background tag, and Obj receives 5 here where Box passes 0 for
            // obstacles and 2 for other boxes.
            plane.tag = Gameplay.BackgroundTag;
            chunk.BackgroundPlaneRenderer = plane.AddComponent<SpriteRenderer>();
            chunk.BackgroundPlaneRenderer.sprite = Spr("Plane");
            return chunk;
        }

        private static SpriteRenderer Box(Chunk chunk, string name, string tag, float x, float y, float w, float h, bool trigger, Transform parent = null)
        {
            // The parent defaults to the chunk root; the clock hands and the mirror obstacles pass
            // their own parent instead.
            var go = Obj(name, parent ?? chunk.transform, x, y, tag == Gameplay.ObstacleTag ? 0 : 2);
            go.tag = tag;
            go.transform.localScale = new Vector3(w, h, 1);
            var sprite = go.AddComponent<SpriteRenderer>();
            sprite.sprite = Spr(name);
            // Obstacles get solid colliders, while islands get trigger colliders.
            go.AddComponent<BoxCollider2D>().isTrigger = trigger;
            return sprite;
        }

        private static SpriteRenderer Obstacle(Chunk chunk, float x, float y, float w, float h, Transform parent = null)
        {
            return Box(chunk, "Obstacle", Gameplay.ObstacleTag, x, y, w, h, false, parent);
        }

        private static SpriteRenderer Island(Chunk chunk, float x, float y, float w, float h)
        {
            return Box(chunk, "Island", Gameplay.BackgroundIslandTag, x, y, w, h, true);
        }

        private static void Spot(Chunk chunk, float x, float y)
        {
            // A diamond spot is only a tagged empty object at that position.
            Obj("DiamondSpot", chunk.transform, x, y).tag = "DiamondSpot";
        }

        private static SpriteRenderer Decoration(Chunk chunk, string name, float x, float y, float size)
        {
            var sprite = Make<SpriteRenderer>(name, chunk.transform, x, y);
            // Decorations get a sized sprite but no collider or tag.
            sprite.sprite = Spr(name, size, size);
            return sprite;
        }
    }
}
