/*
 * Singleton exposing entry points for recording and sharing GIFs, all with empty bodies. Awake
 * sets IsSupported to false, and nothing in this class sets it to true.
 */
using Assets.Classes.Core;
using UnityEngine;

namespace Assets.Classes.Game
{
    public class ShareGif : SingletonEntity<ShareGif>
    {
        public bool IsSupported { get; private set; }

        public void StartRecIfNeeded()
        {
        }

        public void StopRecIfNeeded()
        {
        }

        public void SaveRecIfNeeded()
        {
        }

        public void ResetIfNeeded()
        {
        }

        public void Deploy()
        {
        }

        public void Despawn()
        {
        }

        private void Awake()
        {
            IsSupported = false;
        }

        private void Start()
        {
        }
    }
}
