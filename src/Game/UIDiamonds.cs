using UnityEngine;
using UnityEngine.UI;

namespace Assets.Classes.Game
{
    /// <summary>
    /// A text showing the player's diamonds; it follows the count each frame, as GameplayDiamonds does,
    /// and is refreshed whenever it is enabled and by RefreshAll.
    /// </summary>
    public class UIDiamonds : MonoBehaviour
    {
        public Text Text;

        private int shownDiamonds;

        public static void RefreshAll()
        {
            foreach (var diamonds in FindObjectsOfType<UIDiamonds>())
            {
                diamonds.Refresh();
            }
        }

        public void Refresh()
        {
            shownDiamonds = TelbetorGame.Instance.Diamonds;
            Text.text = shownDiamonds.ToString();
        }

        private void Update()
        {
            if (shownDiamonds != TelbetorGame.Instance.Diamonds)
            {
                Refresh();
            }
        }

        private void OnEnable()
        {
            Refresh();
        }
    }
}
