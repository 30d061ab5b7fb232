/*
 * Runs the in-game phase as a game state: it streams level chunks past the camera, routes player
 * collisions, counts score and keeps a per-day continue count in the game database.
 * OnGameStateEnter reads the entry context and starts the run; each OnGameStateUpdate then appends
 * at most one chunk, removes at most one off-screen chunk, tracks the player's chunk and adds to
 * the run time. ActiveChunks is the shared left-to-right list the chunk methods work on, created
 * lazily by InitializeChunksIfNeeded. Collision messages from Player arrive through GameMessenger
 * and are dispatched by tag; an obstacle hit ends the run and switches to GameOver after a delay.
 */
namespace Assets.Classes.Game
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Assets.Classes.Core;
    using Assets.Classes.Core.Effects;
    using Assets.Classes.Core.Events;
    using Assets.Classes.Core.States;
    using Assets.Classes.Foundation.Extensions;
    using Assets.Classes.Game.Sound;
    using Assets.Classes.Game.Sound.Spectrum;
    using UnityEngine;
    using UnityEngine.UI;
    using SmartLocalization;

    public class Gameplay : GameState<Gameplay>
    {
        /// <summary>
        /// Message names broadcast through GameMessenger when the player starts moving and when a
        /// run ends on an obstacle.
        /// </summary>
        public const string StartMovingEN = "StartMoving";
        public const string CollisionWithObstacleEN = "CollisionWithObstacle";
        /// <summary>
        /// Tags compared with CompareTag in the collision dispatch and the island raycast;
        /// collisions only route correctly when scene objects carry exactly these tags.
        /// </summary>
        public const string ObstacleTag = "Obstacle";
        public const string PlayerTag = "Player";
        public const string BackgroundTag = "Background";
        public const string BackgroundIslandTag = "BackgroundIsland";
        public const string ChunkElementLayer = "ChunkElement";
        public const string DiamondTag = "Diamond";

        /// <summary>
        /// Distance the first chunk is shifted left of its viewport-based position in
        /// PositionChunkInstance.
        /// </summary>
        private const float chunkOffset = 19.3f;
        
        /// <summary>
        /// Database key holding the continue record as year.month.day_count, written by
        /// RegisterContinue and parsed by InitializeContinueManagement.
        /// </summary>
        private const string ContinueDbKey = "ContinueManagement";
        
        public Diamond DiamondPrefab;

        public Chunk FreeSpaceChunk;
        
        public Chunk FirstImpressionChunkPrefab;
        
        public Chunk ChunkToTestPrefab;

        public Chunk ContinueChunkPrefab;

        /// <summary>
        /// Pool for the normal random choice in GetRandomChunkPrefab.
        /// </summary>
        public List<Chunk> ChunksPrefabs;

        /// <summary>
        /// Test queue: GetNextChunkPrefab removes and serves these front first, one per call, then
        /// falls back to ChunkToTestPrefab; while either is set the random pool is never reached.
        /// </summary>
        public List<Chunk> ChunksToTestPrefabs;
        
        /// <summary>
        /// When set, the first-impression chunk is also served outside the first session.
        /// </summary>
        public bool IsFirstImpressionAlways;
        
        /// <summary>
        /// Set when the first-impression chunk is served; nothing here resets it, so it is served
        /// at most once per component lifetime.
        /// </summary>
        private bool wasFirstImpressionChunkSpawned;

        public Chunk PlayerChunk;

        /// <summary>
        /// Result of the previous frame's DetectPlayerChunk, compared with the new one to fire
        /// enter and leave events.
        /// </summary>
        private Chunk lastPlayerChunk;

        /// <summary>
        /// Islands the player currently touches; replaced with a new empty list at each run start.
        /// </summary>
        private List<GameObject> currentPlayerIslands;
        
        public int ContinuesPerDay;
        
        public bool ResetContinuesEveryPlay;
        
        public bool IsContinueLimitDisabled;

        public GameObject BlackBottom;

        /// <summary>
        /// Seconds added each frame during the state, reset to zero at run start and after the
        /// switch to GameOver.
        /// </summary>
        private float currentRunTime;
        
        public float ScoreIncrementPerSecond;

        private float lastCollisionWithDiamondTime = -1f;
        
        public void OnPauseClick()
        {
            SoundManager.Instance.PlayUIInputSfx();
        }
        
        public enum GameplayContext
        {
            NewRun,
            ContinueRun
        }

        public enum GameplayTranslationSource
        {
            MainMenu,
            Gameover,
            Skins
        }

        public GameplayTranslationSource CurrentContext { get; private set; }
        
        /// <summary>
        /// A null model means entry from the main menu. Otherwise the model must unbox to int (a
        /// boxed int or int-backed enum value), else the cast throws; for example boxed 1 gives
        /// Gameover.
        /// </summary>
        void FetchContextFromModel(object model)
        {
            if (model == null)
            {
                CurrentContext = GameplayTranslationSource.MainMenu;
            }
            else
            {
                CurrentContext = (GameplayTranslationSource) (int) model;
            }
        }

        public bool ShouldSpawnFirstImpressionChunk
        {
            get { return GameSessions.IsFirstSession && !ActiveChunks.Any(); }
        }

        /// <summary>
        /// True when the camera viewport's right edge lies past the x position of the newest chunk,
        /// e.g. xMax 30 against a last chunk at x 25. Uses Last(), so ActiveChunks must not be
        /// empty; always false while the state is disabled.
        /// </summary>
        public bool ShouldSpawnNextChunk
        {
            get
            {
                GameCamera.Instance.InvalidateViewport();
                return IsEnabled && GameCamera.Instance.Viewport.xMax > ActiveChunks.Last().transform.position.x;
            }
        }

        /// <summary>
        /// A chunk is due for removal only once its right edge is left of the viewport's left edge,
        /// i.e. it is fully off screen.
        /// </summary>
        public bool ShouldDestroyChunk(Chunk chunk)
        {
            GameCamera.Instance.InvalidateViewport();
            return GameCamera.Instance.Viewport.xMin > chunk.WorldRect.xMax;
        }

        public List<Chunk> ActiveChunks { get; private set; }

        private Chunk GetRandomChunkPrefab()
        {
            return ChunksPrefabs.NonRecurringRandom();
        }

        /// <summary>
        /// Chooses in strict priority: an empty list gets FreeSpaceChunk; in the first session (or
        /// with IsFirstImpressionAlways) a chunk following a FreeSpaceChunk gets the
        /// first-impression prefab once; then queued test prefabs, then the single test prefab;
        /// otherwise a random pool entry. A first-session run therefore goes free space, first
        /// impression, then random chunks.
        /// </summary>
        private Chunk GetNextChunkPrefab()
        {
            InitializeChunksIfNeeded();

            if (!ActiveChunks.Any())
            {
                return FreeSpaceChunk;
            }
            

            var lastChunk = ActiveChunks.LastOrDefault();

            if (GameSessions.IsFirstSession || IsFirstImpressionAlways)
            {
                if (!wasFirstImpressionChunkSpawned &&
                    lastChunk != null &&
                    lastChunk.GetComponent<FreeSpaceChunk>() != null)
                {
                    wasFirstImpressionChunkSpawned = true;
                    return FirstImpressionChunkPrefab;
                }
            }

            if (ChunkToTestPrefab != null || ChunksToTestPrefabs.Any())
            {
                if (ChunksToTestPrefabs.Any())
                {
                    var firstChunkToTest = ChunksToTestPrefabs.FirstOrDefault();
                    ChunksToTestPrefabs.Remove(firstChunkToTest);
                    
                    return firstChunkToTest;
                }

                return ChunkToTestPrefab;
            }

            return GetRandomChunkPrefab();
        }

        /// <summary>
        /// A null prefab logs a warning and yields null. The instance takes the prefab's name, so
        /// names read later, such as LastDieChunk, show the prefab name rather than Unity's clone
        /// suffix.
        /// </summary>
        private Chunk CreateChunkInstance(Chunk chunkPrefab)
        {
            if (chunkPrefab == null)
            {
                Debug.LogWarning("chunkPrefab = null");
                return null;
            }

            var instance = Instantiate(chunkPrefab);
            instance.gameObject.name = chunkPrefab.name;
            return instance;
        }

        /// <summary>
        /// Positioning runs before the Add because PositionChunkInstance places the new chunk after
        /// the current last chunk; adding first would make it position after itself.
        /// </summary>
        private void SpawnChunkInstance(Chunk chunkPrefab)
        {
            InitializeChunksIfNeeded();

            var instance = CreateChunkInstance(chunkPrefab);
            PositionChunkInstance(instance);
            ActiveChunks.Add(instance);
        }

        private void SpawnNextChunkInstance()
        {
            SpawnChunkInstance(GetNextChunkPrefab());
        }

        private void SpawnContinueChunkInstance()
        {
            SpawnChunkInstance(ContinueChunkPrefab);
        }

        /// <summary>
        /// Removed from the list at once so the next frame's check sees the following chunk as
        /// first, while the object itself is handed to the chunk's DestroyAsync.
        /// </summary>
        private void DestroyChunkInstance(Chunk instance)
        {
            InitializeChunksIfNeeded();

            ActiveChunks.Remove(instance);
            instance.DestroyAsync();
        }
        
        /// <summary>
        /// Destroys every chunk object immediately with Unity's Destroy and empties the list, so
        /// the next spawn starts from the empty-list case.
        /// </summary>
        public void DestroyAllChunkInstances()
        {
            InitializeChunksIfNeeded();

            foreach (var chunkInstance in ActiveChunks)
            {
                Destroy(chunkInstance.gameObject);
            }

            ActiveChunks.Clear();
        }

        public void DestroyAllChunkInstancesAsync()
        {
            StartCoroutine(DestroyAllChunkInstancesAsyncInternal());
        }

        /// <summary>
        /// Starts one chunk's DestroyAsync, then waits three end-of-frame points before the next,
        /// spreading the work over frames; the list is cleared only after the last chunk has been
        /// handled.
        /// </summary>
        public IEnumerator DestroyAllChunkInstancesAsyncInternal()
        {
            foreach (var chunkInstance in ActiveChunks)
            {
                chunkInstance.DestroyAsync();
                yield return new WaitForEndOfFrame();
                yield return new WaitForEndOfFrame();
                yield return new WaitForEndOfFrame();
            }

            ActiveChunks.Clear();
        }

        /// <summary>
        /// The first chunk is placed from the viewport; every later one goes right after the
        /// current last chunk. For example, viewport xMin -10 and width 40 give x = -10 + 20 - 19.3
        /// = -9.3, at the camera's y.
        /// </summary>
        private void PositionChunkInstance(Chunk instance)
        {
            var lastChunk = ActiveChunks.LastOrDefault();

            if (lastChunk == null)
            {
                GameCamera.Instance.InvalidateViewport();

                
                instance.PositionAt(
                    new Vector3(GameCamera.Instance.Viewport.xMin + instance.Width / 2.0f - chunkOffset,
                        GameCamera.Instance.Camera.transform.position.y));
            }
            else
            {
                instance.PositionAfter(lastChunk);
            }
        }

        /// <summary>
        /// At most one spawn and one removal per frame. Only the first chunk is checked because
        /// chunks are appended left to right, so the leftmost leaves the screen first.
        /// </summary>
        private void UpdateChunks()
        {
            if (ShouldSpawnNextChunk)
            {
                SpawnNextChunkInstance();
            }

            var firstChunk = ActiveChunks.First();
            if (firstChunk != null && ShouldDestroyChunk(firstChunk))
            {
                DestroyChunkInstance(firstChunk);
            }
        }

        private void InitializeChunksIfNeeded()
        {
            if (ActiveChunks == null)
            {
                ActiveChunks = new List<Chunk>();
            }
        }
        /// <summary>
        /// Linear scan for the first chunk whose world rect strictly contains the header's x; a
        /// header exactly on a boundary, or outside all chunks, gives null.
        /// </summary>
        public Chunk DetectPlayerChunk()
        {
            var playerX = Player.Instance.GetHeaderPosition().x;
            for (int index = 0; index < ActiveChunks.Count; index++)
            {
                var chunk = ActiveChunks[index];

                if (chunk.WorldRect.xMin < playerX)
                {
                    if (playerX < chunk.WorldRect.xMax)
                    {
                        return chunk;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Events fire only on transitions to or from no chunk: null to a chunk fires enter on it,
        /// a chunk to null fires leave on the old one, and a direct move between two chunks fires
        /// neither.
        /// </summary>
        private void UpdatePlayerChunk()
        {
            var playerChunk = DetectPlayerChunk();

            if (playerChunk == null && lastPlayerChunk != null)
            {
                lastPlayerChunk.OnPlayerLeaveChunk();
            }

            else if (playerChunk != null && lastPlayerChunk == null)
            {
                playerChunk.OnPlayerEnterChunk();
            }

            lastPlayerChunk = playerChunk;
        }

        private void StartIslandDetection()
        {
            currentPlayerIslands = new List<GameObject>();
        }

        private void AddIslandToDetection(GameObject island)
        {
            currentPlayerIslands.Add(island);
        }

        private void RemoveIslandFromDetection(GameObject island)
        {
            currentPlayerIslands.Remove(island);
        }

        private bool IsIslandDetectionEmpty
        {
            get { return !currentPlayerIslands.Any(); }
        }

       

        public void DisableContinueLimit()
        {
            IsContinueLimitDisabled = true;
        }

        public void EnableContinueLimit()
        {
            IsContinueLimitDisabled = false;
        }

        public int CurrentContinues { get; private set; }

        /// <summary>
        /// Increments the in-memory count and writes it with today's date, month and day without
        /// zero padding, so InitializeContinueManagement can restore the count on the same day.
        /// </summary>
        private void RegisterContinue()
        {
            CurrentContinues++;

            var today = DateTime.Now;
            var todayDateString = today.Year + "." + today.Month + "." + today.Day + "_" + CurrentContinues;
            TelbetorGame.Instance.Database.SetString(ContinueDbKey, todayDateString);
        }

        /// <summary>
        /// The count starts at 0 and takes the stored count when it was stored today. A missing key
        /// returns early. A stored value not in "Y.M.D_N" form throws while parsing.
        /// </summary>
        private void InitializeContinueManagement()
        {
            CurrentContinues = 0;

          
            if (!TelbetorGame.Instance.Database.ContainsKey(ContinueDbKey))
            {
                return;
            }

            var dateString = TelbetorGame.Instance.Database.GetString(ContinueDbKey);
            var dayDateComponents = dateString.Split('_');
            var dateComponents = dayDateComponents[0].Split('.');
            var date = new DateTime(Convert.ToInt32(dateComponents[0]), Convert.ToInt32(dateComponents[1]),
                Convert.ToInt32(dateComponents[2]));

            var currentContinues = dayDateComponents[1];

            var today = DateTime.Now;

            if (date.Day != today.Day || date.Month != today.Month || date.Year != today.Year)
            {
                return;
            }

            CurrentContinues = Convert.ToInt32(currentContinues);
        }

        public void EnableBlackBottom()
        {
        }

        public void DisableBlackBottom()
        {
        }

        /// <summary>
        /// Spawns three chunks through the normal choice; from an empty list the first is
        /// FreeSpaceChunk and, in a first session, the second is the first-impression chunk.
        /// </summary>
        public void PreloadInitialChunks()
        {
            SpawnNextChunkInstance();
            SpawnNextChunkInstance();
            SpawnNextChunkInstance();
        }

        public string LastDieChunk { get; private set; }

        public bool IsRunning { get; private set; }

        private void UpdateRunTime()
        {
            currentRunTime += Time.deltaTime;
        }

        /// <summary>
        /// Sets up a fresh run. The colour theme changes unless the previous state was the main
        /// menu. Entering from the main menu keeps the FreeSpaceChunk already in the scene
        /// (FindObjectOfType must find one) and only replays its tips; other sources rebuild the
        /// chunk list, whose first spawn is FreeSpaceChunk because the list is empty.
        /// </summary>
        private void StartRun()
        {
            StartIslandDetection();

            if (GameStates.Instance.PreviousState != MainMenu.Instance)
                ColorThemes.Instance.ChangeThemeToNextRandom(true);
            
            CurrentScore = 0.0f;
            
            GameBeats.Instance.DisableBeats();
            currentRunTime = 0.0f;

            Player.Instance.PrepareForRun();

            if (CurrentContext != GameplayTranslationSource.MainMenu)
            {
                DestroyAllChunkInstances(); 
                SpawnNextChunkInstance();
            }
            else
            {
                if (CurrentContext == GameplayTranslationSource.MainMenu)
                    OnFreeSpaceChunkSpawned(FindObjectOfType<FreeSpaceChunk>().GetComponent<Chunk>());
            }

            Player.Instance.ResetColor();
            // Looks up the scene object named SetLine on every run; without it Find returns null
            // and this line throws.
            Player.Instance.LineRenderer = GameObject.Find("SetLine").GetComponent<MeshRenderer>();
        }

        private void ContinueRun()
        {
            RegisterContinue();

            StartIslandDetection();

            Player.Instance.PrepareForRun();

            GameBeats.Instance.DisableBeats();
            currentRunTime = 0.0f;

            DestroyAllChunkInstances();
            SpawnContinueChunkInstance();

            Player.Instance.ResetColor();
            Player.Instance.LineRenderer = GameObject.Find("SetLine").GetComponent<MeshRenderer>();
        }

        /// <summary>
        /// The island is recorded and the player takes the colour opposite to that island's
        /// background colour.
        /// </summary>
        private void OnPlayerCollisionEnterWithIsland(GameObject islandObject)
        {
            AddIslandToDetection(islandObject);
            var element = ColorTheme.Current.DetectOppositeColorOfBackgroundType(islandObject);
            Player.Instance.ChangeColor(
                ColorTheme.Current.DetectOppositeColorOfBackground(islandObject), element);
        }

        /// <summary>
        /// RaycastAll with a zero direction acts as a point test: it returns colliders overlapping
        /// the header position, and any one with the island tag counts.
        /// </summary>
        public bool IsHeaderAboveIsland()
        {
            var hits = Physics2D.RaycastAll(Player.Instance.GetHeaderPosition(), Vector2.zero);

            foreach (var hit in hits)
            {
                if (hit.collider.gameObject.CompareTag(BackgroundIslandTag))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The player falls back to the background-opposite colour only when no island remains
        /// under the header, so leaving one of two overlapping islands keeps the island colour.
        /// </summary>
        private void OnPlayerCollisionLeaveWithIsland(GameObject islandObject)
        {
            RemoveIslandFromDetection(islandObject);

            if (!IsHeaderAboveIsland())
            {
                Player.Instance.ChangeColorToOppositeOfBackground();
            }
        }

        /// <summary>
        /// Ignored while not running; because the coroutine's code up to its first yield runs
        /// inside StartCoroutine, IsRunning is already false on return and later hits of the same
        /// death are dropped. The death marker goes to the first contact point with the header's z,
        /// or to the header when there is no collision.
        /// </summary>
        private void OnPlayerCollisionWithObstacle(Player.JordanCollisionInfo collisionInfo)
        {
            if (Godmode.IsEnabled || !IsRunning)
            {
                return;
            }

            if (collisionInfo != null && collisionInfo.Collision != null)
            {
                Player.Instance.FixObstacleCollision(collisionInfo.Collision);
            }
            Vector3 position;
            if (collisionInfo != null && collisionInfo.Collision != null)
            {
                var point = collisionInfo.Collision.contacts[0].point;
                position = new Vector3(point.x, point.y,
                    Player.Instance.GetHeaderPosition().z);
            }
            else
            {
                position = Player.Instance.GetHeaderPosition();
            }

            DeathPoint.Instance.ShowAt(position);

            StartCoroutine(OnPlayerCollisionWithObstacleInternal(collisionInfo));
        }

        /// <summary>
        /// FinalizeScore runs before the broadcast, so CollisionWithObstacle listeners already see
        /// the updated best score; GameOver is entered only after the 0.8 s explosion wait.
        /// </summary>
        IEnumerator OnPlayerCollisionWithObstacleInternal(Player.JordanCollisionInfo collisionInfo)
        {
            IsRunning = false;
            // Invoke finds StopRecDelayed by its name string, so renaming that method stops the
            // call without a compile error.
            Invoke("StopRecDelayed", 0.3f);

            Player.Instance.IsHeaderMoving = false;
            GameBeats.Instance.DisableBeats();
            ColorThemes.Instance.StopSkinThemesLoop();
            GameplayDiamonds.Instance.Hide();
            FinalizeScore();
            var dieChunk = DetectPlayerChunk();
            LastDieChunk = dieChunk != null ? dieChunk.gameObject.name : string.Empty;
            GameMessenger.Broadcast(CollisionWithObstacleEN);
            TelbetorGameEffects.ImplementationInstance.PlayExplosionEffects();
            yield return new WaitForSeconds(0.8f);
            GameStates.Instance.EnableState<GameOver>();
            currentRunTime = 0.0f;
        }

        public void StopRecDelayed()
        {
            ShareGif.Instance.StopRecIfNeeded();
        }

        /// <summary>
        /// The collider must carry a Diamond component. IsDisposing keeps one diamond from being
        /// counted twice when more contacts arrive during its disposal.
        /// </summary>
        private void OnPlayerCollisionWithDiamond(Player.JordanCollisionInfo collisionInfo)
        {
            var diamond = collisionInfo.Collider.gameObject.GetComponent<Diamond>();

            if (diamond.IsDisposing)
            {
                return;
            }

            TelbetorGame.Instance.Diamonds++;
            diamond.Dispose();
        }

        /// <summary>
        /// Called from StartRun for a main-menu entry; the start preview is placed at the header's
        /// current position.
        /// </summary>
        public void OnFreeSpaceChunkSpawned(Chunk chunk)
        {
            GameplayTips.Instance.ShowBottomWithoutAnimation();
            GameplayTips.Instance.ShowPreviewWithoutAnimation(
                Player.Instance.GetHeaderPosition());
            GameplayTips.Instance.PlayFirstChunkFirstShow();
        }

        public void OnContinueChunkSpawned(Chunk chunk)
        {
            GameplayTips.Instance.ShowBottomWithoutAnimation();
        }

        /// <summary>
        /// Routing rules: physics Enter events go by tag to the island, obstacle or diamond
        /// handler; Leave events of any detection method only matter for islands; a code-detected
        /// Enter always counts as an obstacle hit and is passed on as null.
        /// </summary>
        public void OnJordanCollision(Player.JordanCollisionInfo collisionInfo)
        {
            if (collisionInfo.Type == Player.JordanCollisionInfo.CollisionType.Enter && collisionInfo.DetectionMethod == Player.JordanCollisionInfo.CollisionDetectionMethod.ByPhysics2D)
            {
                if (collisionInfo.Collider.gameObject.CompareTag(BackgroundIslandTag))
                {
                    OnPlayerCollisionEnterWithIsland(collisionInfo.Collider.gameObject);
                }
                else if (collisionInfo.Collider.gameObject.CompareTag(ObstacleTag))
                {
                    OnPlayerCollisionWithObstacle(collisionInfo);
                }
                else if (collisionInfo.Collider.gameObject.CompareTag(DiamondTag))
                {
                    OnPlayerCollisionWithDiamond(collisionInfo);
                }
            }
            else if (collisionInfo.Type == Player.JordanCollisionInfo.CollisionType.Leave)
            {
                if (collisionInfo.Collider.gameObject.CompareTag(BackgroundIslandTag))
                {
                    OnPlayerCollisionLeaveWithIsland(collisionInfo.Collider.gameObject);
                }
            }
            else if (collisionInfo.DetectionMethod == Player.JordanCollisionInfo.CollisionDetectionMethod.ByCode)
            {
                if (collisionInfo.Type == Player.JordanCollisionInfo.CollisionType.Enter)
                {
                    OnPlayerCollisionWithObstacle(null);
                }
            }
        }

        /// <summary>
        /// The run really starts on the player's first movement, not on state entry: beats, and so
        /// scoring, begin here, and IsRunning becomes true so obstacle hits count.
        /// </summary>
        public void OnJordanStartMoving()
        {
            GameBeats.Instance.EnableBeats();
            IsRunning = true;
            GameMessenger.Broadcast(StartMovingEN);

            GameplayTips.Instance.HideBottomAnimated();
            GameplayTips.Instance.HidePreviewWithoutAnimation();
            ShareGif.Instance.StartRecIfNeeded();
            ColorThemes.Instance.StartSkinThemesLoop();
        }

        /// <summary>
        /// Proxy to the best score stored on TelbetorGame.
        /// </summary>
        public int BestScore
        {
            get { return TelbetorGame.Instance.BestScore; }
            set { TelbetorGame.Instance.BestScore = value; }
        }

        /// <summary>
        /// Counts beat events, not time; reset to zero in StartRun.
        /// </summary>
        public float CurrentScore { get; private set; }

        private void OnGameBeat()
        {
            CurrentScore += 1.0f;
        }

        private void InitializeScore()
        {
            GameMessenger.AddListener(GameBeats.BeatEventName, OnGameBeat);
        }

        /// <summary>
        /// Counts one played game per death. A higher score is stored truncated to int, e.g. 12.0
        /// against a best of 10 stores 12; an equal score leaves it unchanged.
        /// </summary>
        private void FinalizeScore()
        {
            TelbetorGame.Instance.GamesPlayed++;

            if (CurrentScore > BestScore)
            {
                BestScore = (int) CurrentScore;
            }
        }

        private void UpdateScore()
        {
        }

        /// <summary>
        /// The beat and collision listeners are added once for the component's life, so they stay
        /// attached between runs; the continue count is read from storage here, before any run.
        /// </summary>
        private void Awake()
        {
            InitializeChunksIfNeeded();
            InitializeContinueManagement();
            InitializeScore();
            GameMessenger.AddListener<Player.JordanCollisionInfo>(Player.CollisionEventName, OnJordanCollision);
        }

        private void Start()
        {
        }

        /// <summary>
        /// The context must be fetched before StartRun, which branches on it.
        /// </summary>
        public override void OnGameStateEnter(object model)
        {
            FetchContextFromModel(model);
            GameplayDiamonds.Instance.Show();
            GameCamera.Instance.ResetYOffset();

            SpectrumManager.Instance.EnableImageGeneratorWithPreset(
                SpectrumGeneratorBase.SpectrumMeshGeneratorPreset.ForGameplay);
            Borders.Instance.Show();
            StartRun();
            EnableBlackBottom();
        }

        /// <summary>
        /// Chunks update before the player-chunk check, so a chunk spawned or removed this frame is
        /// already reflected in DetectPlayerChunk.
        /// </summary>
        public override void OnGameStateUpdate()
        {
            UpdateChunks();
            UpdateScore();
            UpdatePlayerChunk();
            UpdateRunTime();
        }

        public override void OnGameStateLeave()
        {
            DisableBlackBottom();
        }
    }
}
