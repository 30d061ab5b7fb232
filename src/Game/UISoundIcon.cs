using Assets.Classes.Core;
using Assets.Classes.Core.Events;
using Assets.Classes.Game.Sound;
using UnityEngine;

namespace Assets.Classes.Game
{
    /// <summary>
    /// Shows OnIcon while sound plays and OffIcon while it is muted; refreshed when enabled and
    /// when the mute state changes.
    /// </summary>
    public class UISoundIcon : MonoBehaviour
    {
        public GameObject OnIcon;
        public GameObject OffIcon;

        public static void RefreshStatesGlobal()
        {
            foreach (var icon in FindObjectsOfType<UISoundIcon>())
            {
                icon.RefreshState();
            }
        }

        public void RefreshState()
        {
            var muted = SoundManager.Instance.IsMuted;
            OnIcon.SetActive(!muted);
            OffIcon.SetActive(muted);
        }

        private void Awake()
        {
            GameMessenger.AddListener(SoundManager.MuteStateChangedEN, RefreshState);
        }

        private void OnEnable()
        {
            RefreshState();
        }
    }
}
