/*
 * Check deactivates the game object this component is attached to.
 */
using UnityEngine;

namespace Assets.Classes.Game.External
{
    public class HZTest : MonoBehaviour
    {
        public void Check()
        {
            if (Application.version != "99")
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
}
