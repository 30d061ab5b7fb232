/*
 * Holds one color palette: an obstacle color and two background colors. GetColorOfElement turns an
 * element into a color, returning the animated ColorThemes translation colors instead of the
 * fields while a theme change is fading. The Detect methods estimate the color behind an object,
 * and ApplyTo paints a chunk's plane, islands and obstacles once.
 */
using System;
using System.Collections.Generic;
using Assets.Classes.Core;
using Assets.Classes.Core.States;
using UnityEngine;

namespace Assets.Classes.Game
{
	public class ColorTheme : MonoBehaviour
	{
		public enum ColorThemeColorElement
		{
			BackgroundColor1,

			BackgroundColor2,

			ObstacleColor,

			BackgroundColor1Darken
		}

		/// <summary>
		/// Shortcut to the theme held by the ColorThemes singleton.
		/// </summary>
		public static ColorTheme Current
		{
			get { return ColorThemes.Instance.CurrentTheme; }
		}

		public Color ObstacleColor;

		public Color BackgroundColor1;

		public Color BackgroundColor2;

		/// <summary>
		///   Vracia farbu pozadia objektu (predpoklada).
		/// </summary>
		/// <param name="backgroundObject">Pozadie.</param>
		/// <returns>Vracia farbu.</returns>
		public Color DetectColorOfBackground(GameObject backgroundObject)
		{
			SpriteRenderer spr = backgroundObject.GetComponent<SpriteRenderer>();

			if (spr != null)
			{
				return spr.color;
			}

			Chunk chunk = Gameplay.Instance.DetectPlayerChunk();

			if (chunk == null)
			{
				return Color.black;
			}

			Color chunkColor = this.GetColorOfElement(chunk.Color);

			return chunkColor == GetColorOfElement(ColorThemeColorElement.BackgroundColor1) ? BackgroundColor2 : BackgroundColor1;
		}

		/// <summary>
		/// Compares exactly with the BackgroundColor1 field; any other color, including a mid-fade
		/// value, yields BackgroundColor1.
		/// </summary>
		public Color DetectOppositeColorOfBackground(GameObject backgroundObject)
		{
			Color color = DetectColorOfBackground(backgroundObject);

			return color == BackgroundColor1 ? BackgroundColor2 : BackgroundColor1;
		}

		public ColorThemeColorElement DetectOppositeColorOfBackgroundType(GameObject backgroundObject)
		{
			Color color = DetectColorOfBackground(backgroundObject);

			return color == BackgroundColor1 ? ColorThemeColorElement.BackgroundColor2 : ColorThemeColorElement.BackgroundColor1;
		}

		/// <summary>
		/// Only the two background cases follow the fade. BackgroundColor1Darken resolves through
		/// the BackgroundColor1 case, and an undefined enum value throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public Color GetColorOfElement(ColorThemeColorElement element)
		{
			switch (element)
			{
				case ColorThemeColorElement.BackgroundColor1:
				{
					return
						ColorThemes.Instance.IsInTranslation
							? ColorThemes.Instance.CurrentBGColor1TranslationColor
							: BackgroundColor1;
				}

				case ColorThemeColorElement.BackgroundColor2:
				{
					return
						ColorThemes.Instance.IsInTranslation
							? ColorThemes.Instance.CurrentBGColor2TranslationColor
							: BackgroundColor2;
				}

				case ColorThemeColorElement.ObstacleColor:

					return ObstacleColor;
				case ColorThemeColorElement.BackgroundColor1Darken:

					return GetColorOfElement(ColorThemeColorElement.BackgroundColor1);
				default:

					throw new ArgumentOutOfRangeException("element");
			}
		}

		public void ApplyTo(IEnumerable<Chunk> chunks)
		{
			foreach (Chunk chunk in chunks)
			{
				ApplyTo(chunk);
			}
		}

		/// <summary>
		/// Paints once, with the same island and obstacle rules that Chunk applies every frame. It
		/// is called from Chunk start-up and, for prefabs, from the editor refresh.
		/// </summary>
		public void ApplyTo(Chunk chunk)
		{
			chunk.UpdateBackgroundPlane();

			Transform[] children = chunk.GetComponentsInChildren<Transform>();

			foreach (Transform child in children)
			{
				if (child.CompareTag(Gameplay.BackgroundIslandTag))
				{
					SpriteRenderer spr = child.GetComponent<SpriteRenderer>();

					if (spr != null)
					{
						spr.color = chunk.Color == ColorThemeColorElement.BackgroundColor1
							? GetColorOfElement(ColorThemeColorElement.BackgroundColor2)
							: GetColorOfElement(ColorThemeColorElement.BackgroundColor1);
					}

					continue;
				}

				if (child.CompareTag(Gameplay.ObstacleTag))
				{
					SpriteRenderer spr = child.GetComponent<SpriteRenderer>();

					if (spr != null)
					{
						spr.color = ObstacleColor;
					}
				}
			}
		}
	}
}
