using Assets.Classes.Core.Storage;

namespace Assets.Classes.Core
{
    /// <summary>
    /// Counts app launches in the database; RoseGame registers each one.
    /// </summary>
    public static class GameSessions
    {
        private const string SessionsKey = "Sessions";

        public static int SessionsCount { get; private set; }

        public static bool IsFirstSession
        {
            get { return SessionsCount == 1; }
        }

        public static void RegisterSession(IGameDatabase db)
        {
            SessionsCount = db.GetInt(SessionsKey) + 1;
            db.SetInt(SessionsKey, SessionsCount);
        }
    }
}
