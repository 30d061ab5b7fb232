// Stand-in for SA.Common.Pattern.Singleton<T> of the Android native plug-in (not served by any registry):
// one plain instance per type, made on first use.
namespace SA.Common.Pattern
{
    public abstract class Singleton<T> where T : Singleton<T>, new()
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new T();
                }

                return instance;
            }
        }
    }
}
