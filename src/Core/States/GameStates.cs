/*
 * Drives the game's state objects: at Start it enables the one state class marked with
 * EntryStateAttribute, each Update forwards to the current state, and EnableState switches states.
 * Between leaving one state and entering the next, CurrentState is null, so no state is updated
 * while a translation plays; the model waits in pendingModel until RegisterTranslationComplete.
 */
using System.Linq;
using UnityEngine;

namespace Assets.Classes.Core.States
{
    /// <summary>
    /// Keeps one state enabled. A change leaves the current state and enters the next with the
    /// model; when a GameStateTranslation of the scene matches the pair, the next state is entered
    /// only once that translation reports complete.
    /// </summary>
    public class GameStates : SingletonEntity<GameStates>
    {
        private GameStateTranslation pendingTranslation;
        private object pendingModel;

        public GameStateBase CurrentState { get; private set; }

        public GameStateBase PreviousState { get; private set; }

        public void EnableState<T>(object model = null) where T : GameState<T>
        {
            EnableState(GameState<T>.Instance, model);
        }

        public void RegisterTranslationComplete(GameStateTranslation translation)
        {
            // Reports from any translation other than the pending one are ignored.
            if (translation != pendingTranslation)
            {
                return;
            }

            pendingTranslation = null;
            Enter(translation.NextState, pendingModel);
        }

        private void EnableState(GameStateBase next, object model)
        {
            if (CurrentState != null)
            {
                CurrentState.IsEnabled = false;
                CurrentState.OnGameStateLeave();
            }
            PreviousState = CurrentState;
            CurrentState = null;

            // A translation matches on both the state being left and the state being entered; with
            // several matches the first found is used.
            var translation = FindObjectsOfType<GameStateTranslation>()
                .FirstOrDefault(t => t.PreviousState == PreviousState && t.NextState == next);
            if (translation == null)
            {
                Enter(next, model);
                return;
            }

            pendingTranslation = translation;
            pendingModel = model;
            translation.OnTranslationBegin(model);
        }

        private void Enter(GameStateBase state, object model)
        {
            CurrentState = state;
            state.IsEnabled = true;
            state.OnGameStateEnter(model);
        }

        private void Start()
        {
            // First throws when no state carries the attribute, and IsDefined without inheritance
            // needs it on the concrete class. Start runs after every Awake of the scene.
            var entry = FindObjectsOfType<GameStateBase>()
                .First(s => s.GetType().IsDefined(typeof(EntryStateAttribute), false));
            EnableState(entry, null);
        }

        private void Update()
        {
            if (CurrentState != null)
            {
                CurrentState.OnGameStateUpdate();
            }
        }
    }
}
