using UnityEngine;

namespace Assets.Classes.Core.Effects
{
    /// <summary>
    /// The game's effects host; the effect components sit on it or under it.
    /// </summary>
    public class GameEffectsImplementationBase<T> : MonoBehaviour where T : GameEffectsImplementationBase<T>
    {
        private static T implementationInstance;

        /// <summary>
        /// Set on wake; found in the scene when unset or destroyed.
        /// </summary>
        public static T ImplementationInstance
        {
            get
            {
                if (implementationInstance == null)
                {
                    implementationInstance = FindObjectOfType<T>();
                }
                return implementationInstance;
            }
        }

        public E GetEffect<E>() where E : Component
        {
            return GetComponentInChildren<E>();
        }

        protected virtual void Awake()
        {
            implementationInstance = (T)this;
        }
    }
}
