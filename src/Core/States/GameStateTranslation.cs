using System;
using Assets.Classes.Foundation.Extensions;
using UnityEngine;

namespace Assets.Classes.Core.States
{
    /// <summary>
    /// Class to make translations between game states such as Menu and Gameplay
    /// </summary>
    public class GameStateTranslation : MonoBehaviour
    {
        public GameStateBase PreviousState { get; set; }

        public GameStateBase NextState { get; set; }

        /// <summary>
        /// Derived translations call this when they finish, so the GameStates singleton can
        /// register this translation as complete.
        /// </summary>
        protected virtual void OnTranslationComplete()
        {
            GameStates.Instance.RegisterTranslationComplete(this);
        }

        /// <summary>
        /// Receives the model for the state change; the base does nothing with it.
        /// </summary>
        public virtual void OnTranslationBegin(object model)
        {
        }
    }

    public class EntryStateAttribute : Attribute
    {
    }
}
