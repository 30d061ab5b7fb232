using UnityEngine;
using UnityEngine.UI;

namespace Assets.Classes.Game
{
    /// <summary>
    /// A text showing the player's diamonds; it is refreshed whenever it is enabled and by RefreshAll.
    /// </summary>
    public class UIDiamonds : MonoBehaviour
    {
        public Text Text;

        public static void RefreshAll()
        {
            foreach (var diamonds in FindObjectsOfType<UIDiamonds>())
            {
                diamonds.Refresh();
            }
        }

        public void Refresh()
        {
            Text.text = TelbetorGame.Instance.Diamonds.ToString();
        }

        private void OnEnable()
        {
            Refresh();
        }
    }
}
