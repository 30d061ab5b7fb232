/*
 * Shows the name of the applied speed preset; SpeedPreset.Apply calls Refresh after each switch.
 */
using Assets.Classes.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Classes.DevTools
{
    public class UICurrentPreset : SingletonEntity<UICurrentPreset>
    {
        public Text Text;

        public void Refresh()
        {
            Text.text = SpeedPreset.Current.gameObject.name;
        }
    }
}
