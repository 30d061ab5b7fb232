namespace Assets.Classes.Core.States
{
    public class GameState<T> : GameStateBase where T : GameState<T>
    {
        private static T instance;

        /// <summary>
        /// Cached, and found again once the cached state object is destroyed.
        /// </summary>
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
    }
}
