using UnityEngine;

namespace Assets.Classes.Core.States
{
    /// <summary>
    /// A game state; GameStates enables one at a time and calls these hooks.
    /// </summary>
    public class GameStateBase : MonoBehaviour
    {
        public bool IsEnabled { get; internal set; }

        public virtual void OnGameStateEnter(object model)
        {
        }

        public virtual void OnGameStateUpdate()
        {
        }

        public virtual void OnGameStateLeave()
        {
        }
    }
}
