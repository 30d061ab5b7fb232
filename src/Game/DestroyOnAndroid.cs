using Assets.Classes.Core;
using UnityEngine;

namespace Assets.Classes.Game
{
    /// <summary>
    /// Removes its GameObject as soon as it wakes; the code does no platform check, so this happens
    /// on every platform.
    /// </summary>
    public class DestroyOnAndroid : MonoBehaviour
    {
        private void Awake()
        {
            Destroy(gameObject);
        }
    }
}
