/*
 * At Start, picks one theme from the current skin and paints every listed sprite with its
 * BackgroundColor2, so the group shares one color. Calling Colorize again makes a new pick.
 */
using System.Collections.Generic;
using Assets.Classes.Core;
using Assets.Classes.Foundation.Extensions;
using UnityEngine;

namespace Assets.Classes.Game
{
	public class ColorGroup : MonoBehaviour
	{
		public List<SpriteRenderer> Sprites;

		private void Start()
		{
			Colorize();
		}

		public void Colorize()
		{
			Color color = ColorThemes.Instance.CurrentSkin.Themes.NonRecurringRandom().BackgroundColor2;

			foreach (SpriteRenderer sprite in Sprites)
			{
				sprite.color = color;
			}
		}
	}
}
