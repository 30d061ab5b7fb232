/*
 * Get and set pairs for float, bool, string and int values by string key, with a presence test and
 * removal.
 */
namespace Assets.Classes.Core.Storage
{
    /// <summary>
    /// Key-value store of the game's saved data.
    /// </summary>
    public interface IGameDatabase
    {
        void SetFloat(string key, float value);
        float GetFloat(string key);
        void SetBool(string key, bool value);
        bool GetBool(string key);
        void SetString(string key, string value);
        string GetString(string key);
        void SetInt(string key, int value);
        int GetInt(string key);
        /// <summary>
        /// NoAds uses this to test presence, whatever the stored value.
        /// </summary>
        bool ContainsKey(string key);
        void RemoveKey(string key);
    }
}
