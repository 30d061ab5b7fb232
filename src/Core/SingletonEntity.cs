using UnityEngine;

namespace Assets.Classes.Core
{
    /// <summary>
    /// A scene component reached through a static Instance. The instance is cached, and found
    /// again once the cached object is destroyed (a reloaded scene brings a new one).
    /// </summary>
    public class SingletonEntity<T> : MonoBehaviour where T : SingletonEntity<T>
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                }
                return instance;
            }
        }

        public static bool IsExist
        {
            get { return Instance != null; }
        }

        /// <summary>
        /// Whether the scene holds an active object of this type right now.
        /// </summary>
        public static bool IsInScene
        {
            get { return FindObjectOfType<T>() != null; }
        }
    }
}
