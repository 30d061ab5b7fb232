/*
 * Provides the static Godmode flag that Gameplay checks before ending a run on an obstacle,
 * reported here as off; the two methods toggle this object's active state.
 */
namespace Assets.Classes.Game
{
    using Assets.Classes.Core;
    using UnityEngine;

    public class Godmode : SingletonEntity<Godmode>
    {
        public static bool IsEnabled
        {
            get
            {
                return false;
            }
        }

        public void EnableGodmode()
        {
            gameObject.SetActive(false);
        }
        
        public void DisableGodmode()
        {
            gameObject.SetActive(true);
        }
    }
}
