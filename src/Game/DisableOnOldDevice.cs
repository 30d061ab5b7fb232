/*
 * Deactivates or destroys its game object on wake, as chosen by Method, but only when IsOldDevice
 * reports true.
 */
using Assets.Classes.Core;
using UnityEngine;
using Object = System.Object;

namespace Assets.Classes.Game
{
    public class DisableOnOldDevice : MonoBehaviour
    {
        public enum DisableMethod
        {
            Disable, Destroy
        }

        public DisableMethod Method;

        public bool IsOldDevice()
        {
            return false;
        }

        private void Awake()
        {
            if (IsOldDevice())
            {
                // The two checks are separate, but Method holds a single enum value, so at most
                // one of them applies.
                if (Method == DisableMethod.Disable)
                {
                    gameObject.SetActive(false);
                }

                if (Method == DisableMethod.Destroy)
                {
                    Destroy(gameObject);
                }
            }
        }
    }
}
