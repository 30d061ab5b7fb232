using UnityEngine;

namespace Start
{
    /// <summary>
    /// Part of the scene's art: besides their events, the game over screen's clips switch its
    /// panels on and off (Unity animates the objects' active flag; the stand-in Animator only fires
    /// events, so the clips carry these events instead).
    /// </summary>
    public class GameOverPanels : MonoBehaviour
    {
        public GameObject NewSkin;
        public GameObject Copyright;
        public GameObject RWFinish;

        private void HidePanels()
        {
            NewSkin.SetActive(false);
            Copyright.SetActive(false);
            RWFinish.SetActive(false);
        }

        private void RevealNewSkin()
        {
            NewSkin.SetActive(true);
        }

        private void OpenCopyright()
        {
            Copyright.SetActive(true);
        }

        private void CloseCopyright()
        {
            Copyright.SetActive(false);
        }

        private void OpenRWFinish()
        {
            RWFinish.SetActive(true);
        }

        private void CloseRWFinish()
        {
            RWFinish.SetActive(false);
        }
    }
}
