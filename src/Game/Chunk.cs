/*
 * Lays out one horizontal level segment, Width wide and as tall as the camera viewport. Awake
 * randomly mirrors the segment and then puts pooled diamonds on its diamond spots. Start collects
 * the tagged islands and obstacles, applies the current theme and an optional skin pattern. After
 * that, Update repaints the plane, islands and obstacles every frame, so theme fades show on
 * screen. Chunks are placed end to end with PositionAfter, broadcast player entry and exit through
 * GameMessenger, and on destruction return their diamonds to the pool and drop the theme listener.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Classes.Core;
using Assets.Classes.Core.Events;
using Assets.Classes.Foundation.Classes;
using Assets.Classes.Foundation.Extensions;
using Assets.Classes.Game.ChunkInteractivity;
using DG.Tweening;
using UnityEngine;

namespace Assets.Classes.Game
{
	public class Chunk : MonoBehaviour
	{
		public const string PlayerEnterChunkEventName = "PlayerEnterChunk";

		public const string PlayerLeaveChunkEventName = "PlayerLeaveChunk";

		public float Width;

		public bool HorizontalMirrorOpportunity;

		public bool VerticalMirrorOpportunity;

		/// <summary>
		/// Theme element painted on the background plane; islands always take the other background
		/// color.
		/// </summary>
		public ColorTheme.ColorThemeColorElement Color;

		/// <summary>
		/// Height is not stored: each read goes to the shared game camera after invalidating its
		/// viewport, so every chunk reports the current view height.
		/// </summary>
		public float Height
		{
			get
			{
				GameCamera.Instance.InvalidateViewport();

				return GameCamera.Instance.Viewport.height;
			}
		}

		private List<Rigidbody2D> physicsObjects;

		/// <summary>
		/// The Rect's x is the left edge and its y is the top edge. Example: at (10, 0) with Width
		/// 20 and Height 10 this gives Rect(0, 5, 20, 10).
		/// </summary>
		public Rect WorldRect
		{
			get
			{
				return new Rect(transform.position.x - this.Width / 2, transform.position.y + this.Height / 2, this.Width,
						this.Height);
			}
		}

		public SpriteRenderer BackgroundPlaneRenderer;

		public bool IsHorizontalMirrored { get; private set; }

		public bool IsVerticalMirrored { get; private set; }

		/// <summary>
		/// True negates the current X scale, which also mirrors every child; false only clears the
		/// flag and leaves the scale as it is.
		/// </summary>
		public void SetHorizontalMirrored(bool mirrored)
		{
			if (mirrored)
			{
				IsHorizontalMirrored = true;

				transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
			}
			else
			{
				IsHorizontalMirrored = false;
			}
		}

		public void SetVerticalMirrored(bool mirrored)
		{
			if (mirrored)
			{
				IsVerticalMirrored = true;

				transform.localScale = new Vector3(transform.localScale.x, -transform.localScale.y, transform.localScale.z);
			}
			else
			{
				IsVerticalMirrored = false;
			}
		}

		/// <summary>
		/// Each axis gets its own random draw, and only when its opportunity flag is set; vertical
		/// flipping is skipped while the secret level is active. This runs in Awake before diamonds
		/// are placed, so spot positions are read after the flip.
		/// </summary>
		private void InitializeMirroring()
		{
			if (HorizontalMirrorOpportunity && RandomableBoolUtils.RandomBool())
			{
				IsHorizontalMirrored = true;

				transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
			}

			if (VerticalMirrorOpportunity && RandomableBoolUtils.RandomBool() && !SecretLevel.Instance.IsActive)
			{
				IsVerticalMirrored = true;

				transform.localScale = new Vector3(transform.localScale.x, -transform.localScale.y, transform.localScale.z);
			}
		}

		/// <summary>
		///   Backgroudds, obstackles etc.
		/// </summary>
		private List<SpriteRenderer> Islands { get; set; }

		private List<SpriteRenderer> Obstacles { get; set; }

		/// <summary>
		/// GetComponentsInChildren also returns the chunk's own transform. A child tagged as an
		/// island is never checked as an obstacle, and tagged objects without a SpriteRenderer are
		/// skipped.
		/// </summary>
		private void InitializeChildren()
		{
			Islands = new List<SpriteRenderer>();
			Obstacles = new List<SpriteRenderer>();

			Transform[] children = GetComponentsInChildren<Transform>();

			foreach (Transform child in children)
			{
				if (child.CompareTag(Gameplay.BackgroundIslandTag))
				{
					SpriteRenderer spr = child.GetComponent<SpriteRenderer>();

					if (spr != null)
					{
						Islands.Add(spr);
					}

					continue;
				}

				if (child.CompareTag(Gameplay.ObstacleTag))
				{
					SpriteRenderer spr = child.GetComponent<SpriteRenderer>();

					if (spr != null)
					{
						Obstacles.Add(spr);
					}
				}
			}
		}

		public ColorTheme Theme
		{
			get { return ColorTheme.Current; }
		}

		private void OnColorThemeChanged()
		{
		}

		/// <summary>
		/// Runs every frame from Update, so colors follow the ColorThemes translation values while
		/// a theme change is fading. Islands get the background color opposite to Color; obstacles
		/// use the theme's ObstacleColor field directly.
		/// </summary>
		private void UpdateColors()
		{
			UpdateBackgroundPlaneColorOnly();

			Color colorType2 = Theme.GetColorOfElement(ColorTheme.ColorThemeColorElement.BackgroundColor2);
			Color colorType1 = Theme.GetColorOfElement(ColorTheme.ColorThemeColorElement.BackgroundColor1);
			Color obstacleColor = Theme.ObstacleColor;

			foreach (SpriteRenderer island in Islands)
			{
				island.color = Color == ColorTheme.ColorThemeColorElement.BackgroundColor1 ? colorType2 : colorType1;
			}

			foreach (SpriteRenderer obstacle in Obstacles)
			{
				obstacle.color = obstacleColor;
			}
		}

		private void InitializeColorManagement()
		{
			ColorTheme.Current.ApplyTo(this);

			GameMessenger.AddListener(ColorThemes.ColorThemeChangedEventName, OnColorThemeChanged);
		}

		private void ShutdownColorManagement()
		{
			GameMessenger.RemoveListener(ColorThemes.ColorThemeChangedEventName, OnColorThemeChanged);
		}

		public List<Diamond> Diamonds { get; private set; }

		/// <summary>
		/// Only direct children tagged DiamondSpot count, and spots with an exact same world
		/// position count once. Each remaining spot gets one pooled diamond, parented to the chunk,
		/// with its Z taken from the background plane rather than from the spot.
		/// </summary>
		private void InitializeDiamonds()
		{
			Diamonds = new List<Diamond>();

			List<GameObject> spots = new List<GameObject>();

			foreach (Transform child in transform)
			{
				if (child.gameObject.CompareTag("DiamondSpot"))
				{
					bool shouldAdd = true;

					foreach (GameObject spot in spots)
					{
						if (spot.transform.position ==
								child.gameObject.transform.position)
						{
							shouldAdd = false;

							Debug.Log("Clone foudn");
						}
					}

					if (shouldAdd)
					{
						spots.Add(child.gameObject);
					}
				}
			}

			if (spots.Count == 0)
			{
				return;
			}

			int maxDiamonds = spots.Count;

			for (int i = 0; i < maxDiamonds; i++)
			{
				GameObject spot = spots.NonRecurringRandom();

				Diamond diamond = DiamondPool.Instance.SpawnDiamond();

				diamond.transform.parent = transform;

				diamond.transform.position = spot.transform.position;

				diamond.transform.rotation = spot.transform.rotation;

				diamond.transform.SetPositionZ(BackgroundPlaneRenderer.gameObject.transform.position.z - 117);

				Diamonds.Add(diamond);
			}
		}

		/// <summary>
		/// The skin pattern replaces the plane sprite only for BackgroundColor2 chunks, and the
		/// swap must come first because the rescale after it reads the sprite's bounds.
		/// </summary>
		public void InitializePattern()
		{
			Sprite pattern = ColorThemes.Instance.CurrentSkin.SkinPattern;

			if (pattern != null && Color == ColorTheme.ColorThemeColorElement.BackgroundColor2)
				BackgroundPlaneRenderer.sprite = pattern;

			UpdateBackgroundPlane();

		}

		private void InitializePhysics()
		{
		}

		private void EnablePhysics()
		{
		}

		private void DisablePhysics()
		{
		}

		public void OnPlayerEnterChunk()
		{
			EnablePhysics();

			GameMessenger.Broadcast(PlayerEnterChunkEventName, this);
		}

		public void OnPlayerLeaveChunk()
		{
			DisablePhysics();

			GameMessenger.Broadcast(PlayerLeaveChunkEventName, this);
		}

		/// <summary>
		/// Places this chunk so its left edge meets the given chunk's right edge at the same y,
		/// with z set to 0. Example: previous chunk at x 0 with Width 20, and this Width 30, give x
		/// = 0 + 10 + 15 = 25.
		/// </summary>
		public void PositionAfter(Chunk chunk)
		{
			PositionAt(new Vector3(chunk.transform.position.x + chunk.Width / 2 + this.Width / 2, chunk.transform.position.y));
		}

		public void PositionAt(Vector3 middleCenter)
		{
			transform.position = middleCenter;
		}

		private void OnDrawGizmos()
		{
			Gizmos.color = UnityEngine.Color.red;

			// horizontal
			Gizmos.DrawLine(new Vector3(transform.position.x - this.Width / 2, transform.position.y + this.Height / 2),
					new Vector3(transform.position.x + this.Width / 2, transform.position.y + this.Height / 2));

			Gizmos.DrawLine(new Vector3(transform.position.x - this.Width / 2, transform.position.y - this.Height / 2),
					new Vector3(transform.position.x + this.Width / 2, transform.position.y - this.Height / 2));

			// vertical
			Gizmos.DrawLine(new Vector3(transform.position.x - this.Width / 2, transform.position.y + this.Height / 2),
					new Vector3(transform.position.x - this.Width / 2, transform.position.y - this.Height / 2));

			Gizmos.DrawLine(new Vector3(transform.position.x + this.Width / 2, transform.position.y + this.Height / 2),
					new Vector3(transform.position.x + this.Width / 2, transform.position.y - this.Height / 2));
		}

		/// <summary>
		/// Multiplies the existing scale by target size over current bounds size. Example: bounds
		/// width 2 at scale 1 with sizeWidth 20 gives scale 10. A zero bounds size gives an
		/// infinite or NaN scale.
		/// </summary>
		public static void SetScaleBySize(GameObject target, Bounds tileBounds, float sizeWidth,
			float sizeHeight)
		{
			float x = sizeWidth;
			float y = sizeHeight;

			float w = tileBounds.size.x;
			float h = tileBounds.size.y;

			Vector3 scl = target.transform.localScale;

			scl.x = x * scl.x / w;
			scl.y = y * scl.y / h;

			target.transform.localScale = scl;
		}

		/// <summary>
		/// Outside play mode the color comes from ColorThemes.EditorTheme instead of the current
		/// theme.
		/// </summary>
		public void UpdateBackgroundPlaneColorOnly()
		{
			if (Application.isPlaying)
			{
				BackgroundPlaneRenderer.color = ColorTheme.Current.GetColorOfElement(Color);
			}
			else
			{
				BackgroundPlaneRenderer.color = ColorThemes.Instance.EditorTheme.GetColorOfElement(Color);
			}
		}

		/// <summary>
		/// Moves the plane to the chunk's XY, keeps the plane's own Z, and stretches it to Width by
		/// Height.
		/// </summary>
		public void UpdateBackgroundPlane()
		{
			BackgroundPlaneRenderer.enabled = true;

			UpdateBackgroundPlaneColorOnly();

			BackgroundPlaneRenderer.transform.SetPositionXY(this.transform.position);

			SetScaleBySize(BackgroundPlaneRenderer.gameObject, BackgroundPlaneRenderer.bounds, Width, Height);
		}

		public void DestroyAsync()
		{
			StartCoroutine(DestroyAsyncInternal());
		}

		/// <summary>
		/// Hides the chunk at once, then destroys children one at a time with three end-of-frame
		/// waits after each, spreading the work over frames. The root is destroyed last.
		/// </summary>
		private IEnumerator<WaitForEndOfFrame> DestroyAsyncInternal()
		{
			gameObject.SetActive(false);

			foreach (Transform child in GetComponentsInChildren<Transform>())
			{
				Destroy(child.gameObject);

				yield return new WaitForEndOfFrame();
				yield return new WaitForEndOfFrame();
				yield return new WaitForEndOfFrame();
			}

			GameMessenger.RemoveListener(ColorThemes.ColorThemeChangedEventName, OnColorThemeChanged);

			Destroy(gameObject);
		}

		protected virtual void Awake()
		{
			InitializeMirroring();

			InitializePhysics();

			InitializeDiamonds();
		}

		protected virtual void Start()
		{
			InitializeChildren();

			InitializeColorManagement();

			InitializePattern();
		}

		private void Update()
		{
			UpdateColors();
		}

		/// <summary>
		/// Diamonds are handed back only while the pool still exists.
		/// </summary>
		protected virtual void OnDestroy()
		{
			if (DiamondPool.IsExist && Diamonds != null && Diamonds.Any())
			{
				foreach (Diamond diamond in Diamonds)
				{
					DiamondPool.Instance.ReleaseDiamond(diamond);
				}
			}

			ShutdownColorManagement();
		}
	}
}
