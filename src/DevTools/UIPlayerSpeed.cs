/*
 * Shows the Player's horizontal speed, its upward and downward vertical offsets and its vertical
 * limit, once on start and again after each SpeedPreset.Apply.
 */
using Assets.Classes.Core;
using Assets.Classes.Game;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Classes.DevTools
{
    public class UIPlayerSpeed : SingletonEntity<UIPlayerSpeed>
    {
        public Text Text;

        public void Refresh()
        {
            Player player = Player.Instance;
            // The two vertical offsets are printed as up/down, for example "Vertical: 3/5".
            string str = "Horizontal: {0}\nVertical: {1}/{2}\nVertical Limit: {3}";
            Text.text = string.Format(str, player.UserInputXTranslation, player.UserInputYOffsetUp, player.UserInputYOffsetDown, player.YOffsetLimit);
        }

        void Start()
        {
            Refresh();
        }
    }
}
