/*
 * A singleton that holds the current diamond sprite and whether diamonds should take their colour
 * from the theme. ChangeDiamondIcon applies both to every listed UI image and stores them, so
 * Diamond can read them when it spawns and on every frame.
 */
using System.Collections.Generic;
using Assets.Classes.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Classes.Game
{
    public class DiamondIconManager : SingletonEntity<DiamondIconManager>
    {
        public bool ShouldUpdateDiamondIconColor { get; private set; }
        public Sprite CurrentDiamondIcon { get; private set; }

        public List<Image> DiamonIcons;
        public Sprite DefaultDiamondIcon;

        public void ChangeDiamondIcon(Sprite icon, bool updateColor)
        {
            CurrentDiamondIcon = icon;
            ShouldUpdateDiamondIconColor = updateColor;

            // Each UI icon gets the new sprite. Its Chameleon component, if any, runs only while
            // colour updating is on; otherwise the tint is forced to white.
            foreach (Image image in DiamonIcons)
            {
                image.sprite = icon;

                Chameleon chameleon = image.GetComponent<Chameleon>();

                if (chameleon != null)
                {
                    chameleon.enabled = ShouldUpdateDiamondIconColor;
                }

                if (!ShouldUpdateDiamondIconColor)
                {
                    image.color = Color.white;
                }
            }
        }

        public void SetDefaultDiamondIcon()
        {
            // The default icon always comes with colour updating on.
            ChangeDiamondIcon(DefaultDiamondIcon, true);
        }

        private void Awake()
        {
            // Sets the icon on wake so CurrentDiamondIcon has a value from the start.
            SetDefaultDiamondIcon();
        }
    }
}
