/*
 * Shows the player's detected color mode once, when the label object starts.
 */
using Assets.Classes.Core;
using Assets.Classes.Game;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Classes.DevTools
{
    public class UICurrentPlayerColorModel:MonoBehaviour
    {
        public Text Text;

        void Start()
        {
            Text.text = "PlayerColorMode: "+Player.Instance.DetectColorMode();
        }
    }
}
