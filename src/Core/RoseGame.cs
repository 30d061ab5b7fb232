using Assets.Classes.Core.Storage;

namespace Assets.Classes.Core
{
    /// <summary>
    /// The game root: owns the database, counts the session on wake and reports the game
    /// initialized once every object of the scene is awake.
    /// </summary>
    public class RoseGame : SingletonEntity<RoseGame>
    {
        public IGameDatabase Database { get; private set; } = new PlayerPrefsGameDatabase();

        protected virtual void OnGameInitialized()
        {
        }

        protected virtual void Awake()
        {
            GameSessions.RegisterSession(Database);
        }

        protected virtual void Start()
        {
            OnGameInitialized();
        }
    }
}
