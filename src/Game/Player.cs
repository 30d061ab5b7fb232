using Assets.Classes.Core;
using Assets.Classes.Core.Events;
using Assets.Classes.Core.States;
using UnityEngine;

namespace Assets.Classes.Game
{
    /// <summary>
    /// The line. Its header waits at the start of the view until the first touch of a run, then
    /// moves right with the camera, rising while the screen is held and falling otherwise. The
    /// line stretches from the left edge of the view to the header; both take the colour of a
    /// theme element.
    /// </summary>
    public class Player : SingletonEntity<Player>
    {
        public const string CollisionEventName = "PlayerCollision";
        public const string ColorChangedEventName = "ColorChanged";

        public enum PlayerColorMode
        {
            CPUBased,
            GPUBased
        }

        public class JordanCollisionInfo
        {
            public enum CollisionType
            {
                Enter,
                Leave
            }

            public enum CollisionDetectionMethod
            {
                ByPhysics2D,
                ByCode
            }

            public JordanCollisionInfo(CollisionType type, CollisionDetectionMethod detectionMethod, Collider2D collider,
                Collision2D collision)
            {
                Type = type;
                DetectionMethod = detectionMethod;
                Collider = collider;
                Collision = collision;
            }

            public CollisionType Type { get; private set; }
            public CollisionDetectionMethod DetectionMethod { get; private set; }
            public Collider2D Collider { get; private set; }
            public Collision2D Collision { get; private set; }
        }

        /// <summary>
        /// Its position relative to the camera in the scene is where every run starts. A child
        /// of it carries the collider.
        /// </summary>
        public Transform Header;
        public SpriteRenderer HeaderRenderer;
        /// <summary>
        /// A unit-wide mesh; Gameplay sets it at the start of each run.
        /// </summary>
        public MeshRenderer LineRenderer;

        /// <summary>
        /// Units per second; SpeedPreset sets them.
        /// </summary>
        public float UserInputXTranslation = 10;
        public float UserInputYOffsetUp = 10;
        public float UserInputYOffsetDown = 10;
        /// <summary>
        /// How far the header may go above or below the height where the run began.
        /// </summary>
        public float YOffsetLimit = 600;

        private Vector3 headerStartOffset;
        private float runStartY;
        private bool isRunStarted;
        private ColorTheme.ColorThemeColorElement colorElement = ColorTheme.ColorThemeColorElement.BackgroundColor1;

        public bool IsHeaderMoving { get; set; }

        public PlayerColorMode ColorMode { get; private set; }

        /// <summary>
        /// The line is tinted through its material colour, which every supported device draws.
        /// </summary>
        public PlayerColorMode DetectColorMode()
        {
            return PlayerColorMode.GPUBased;
        }

        public Vector3 GetHeaderPosition()
        {
            return Header.position;
        }

        public void PrepareForRun()
        {
            IsHeaderMoving = false;
            isRunStarted = false;
            Header.position = CameraTransform.position + headerStartOffset;
        }

        public void FixObstacleCollision(Collision2D collision)
        {
            var point = collision.contacts[0].point;
            Header.position = new Vector3(point.x, point.y, Header.position.z);
        }

        /// <summary>
        /// Paints at once with the given colour; later frames follow the element through theme
        /// fades.
        /// </summary>
        public void ChangeColor(Color color, ColorTheme.ColorThemeColorElement element)
        {
            SetColor(color, element);
            GameMessenger.Broadcast(ColorChangedEventName);
        }

        public void ChangeColorToOppositeOfBackground()
        {
            var chunk = Gameplay.Instance.DetectPlayerChunk();
            if (chunk == null)
            {
                return;
            }

            var plane = SettleBackgroundPlane(chunk);
            ChangeColor(ColorTheme.Current.DetectOppositeColorOfBackground(plane),
                ColorTheme.Current.DetectOppositeColorOfBackgroundType(plane));
        }

        /// <summary>
        /// Like ChangeColorToOppositeOfBackground, without the colour-change event. Before the
        /// header is over a chunk, the first chunk of the run counts.
        /// </summary>
        public void ResetColor()
        {
            var chunk = Gameplay.Instance.DetectPlayerChunk();
            if (chunk == null)
            {
                chunk = Gameplay.Instance.ActiveChunks[0];
            }

            var plane = SettleBackgroundPlane(chunk);
            SetColor(ColorTheme.Current.DetectOppositeColorOfBackground(plane),
                ColorTheme.Current.DetectOppositeColorOfBackgroundType(plane));
        }

        /// <summary>
        /// Physics contacts of the header count only while it moves, so nothing touched before
        /// the first touch or after death is reported.
        /// </summary>
        public void OnHeaderContact(JordanCollisionInfo info)
        {
            if (IsHeaderMoving)
            {
                GameMessenger.Broadcast(CollisionEventName, info);
            }
        }

        private Transform CameraTransform
        {
            get { return GameCamera.Instance.Camera.transform; }
        }

        /// <summary>
        /// A new chunk's plane keeps its prefab colour until its Start, and during a theme fade
        /// it shows a passing colour; the detection compares with the theme's own colours, so the
        /// plane is given the settled one first. Chunk.Update repaints it every frame.
        /// </summary>
        private GameObject SettleBackgroundPlane(Chunk chunk)
        {
            var theme = ColorTheme.Current;
            chunk.BackgroundPlaneRenderer.color = chunk.Color == ColorTheme.ColorThemeColorElement.BackgroundColor2
                ? theme.BackgroundColor2
                : theme.BackgroundColor1;
            return chunk.BackgroundPlaneRenderer.gameObject;
        }

        private void SetColor(Color color, ColorTheme.ColorThemeColorElement element)
        {
            colorElement = element;
            Paint(color);
        }

        private void Paint(Color color)
        {
            HeaderRenderer.color = color;
            if (LineRenderer != null)
            {
                LineRenderer.material.color = color;
            }
        }

        private void StartMoving()
        {
            isRunStarted = true;
            IsHeaderMoving = true;
            runStartY = Header.position.y;
            GameCamera.Instance.InitializeYOffsetPlayerAnchor(runStartY);
            Gameplay.Instance.OnJordanStartMoving();
        }

        /// <summary>
        /// The camera moves right with the header; its height is GameCamera's.
        /// </summary>
        private void Move()
        {
            var dx = UserInputXTranslation * Time.deltaTime;
            var dy = (Input.GetMouseButton(0) ? UserInputYOffsetUp : -UserInputYOffsetDown) * Time.deltaTime;
            var position = Header.position;
            var y = Mathf.Clamp(position.y + dy, runStartY - YOffsetLimit, runStartY + YOffsetLimit);
            Header.position = new Vector3(position.x + dx, y, position.z);
            CameraTransform.position = CameraTransform.position + new Vector3(dx, 0, 0);
        }

        /// <summary>
        /// Passing the top or bottom border bar counts as a hit, detected by code.
        /// </summary>
        private void DetectBorders()
        {
            GameCamera.Instance.InvalidateViewport();
            var viewport = GameCamera.Instance.Viewport;
            var borders = Borders.Instance;
            var y = Header.position.y;
            if (y > viewport.yMax - borders.TopHeight || y < viewport.yMin + borders.BottomHeight)
            {
                GameMessenger.Broadcast(CollisionEventName,
                    new JordanCollisionInfo(JordanCollisionInfo.CollisionType.Enter,
                        JordanCollisionInfo.CollisionDetectionMethod.ByCode, null, null));
            }
        }

        private void UpdateLine()
        {
            GameCamera.Instance.InvalidateViewport();
            var left = GameCamera.Instance.Viewport.xMin;
            var head = Header.position;
            var line = LineRenderer.transform;
            line.position = new Vector3((left + head.x) / 2, head.y, line.position.z);
            line.localScale = new Vector3(head.x - left, line.localScale.y, line.localScale.z);
        }

        private void Awake()
        {
            ColorMode = DetectColorMode();
            headerStartOffset = Header.position - CameraTransform.position;
            Header.GetComponentInChildren<Collider2D>().gameObject.AddComponent<PlayerHeaderContacts>();
        }

        private void Update()
        {
            if (!Gameplay.Instance.IsEnabled)
            {
                return;
            }

            if (!isRunStarted)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    StartMoving();
                }
                return;
            }

            if (IsHeaderMoving)
            {
                Move();
                DetectBorders();
            }
        }

        private void LateUpdate()
        {
            Paint(ColorTheme.Current.GetColorOfElement(colorElement));
            if (LineRenderer != null)
            {
                UpdateLine();
            }
        }
    }
}
