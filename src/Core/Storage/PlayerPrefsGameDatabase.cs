/*
 * Maps each IGameDatabase call straight onto Unity PlayerPrefs, storing bools as the ints 0 or 1
 * and returning false or an empty string when a bool or string key is absent.
 */
using UnityEngine;

namespace Assets.Classes.Core.Storage
{
    /// <summary>
    /// Implements IGameDatabase interface to work with PlayerPrefs
    /// </summary>
    public class PlayerPrefsGameDatabase : IGameDatabase
    {
        public void SetFloat(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
        }
        public float GetFloat(string key)
        {
            // PlayerPrefs gives 0 for an absent key, so a missing float and a stored zero look the
            // same; GetInt behaves the same way.
            return PlayerPrefs.GetFloat(key);
        }
        public void SetBool(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value == false ? 0 : 1);
        }
        public bool GetBool(string key)
        {
            if (!PlayerPrefs.HasKey(key))
            {
                return false;
            }
            return PlayerPrefs.GetInt(key) != 0;
        }
        public void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }
        public string GetString(string key)
        {
            // The key check goes through the database held by RoseGame.Instance rather than this
            // object, so RoseGame must be set up before strings are read.
            if (!RoseGame.Instance.Database.ContainsKey(key))
            {
                return string.Empty;
            }
            return PlayerPrefs.GetString(key, string.Empty);
        }
        public void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }
        public int GetInt(string key)
        {
            return PlayerPrefs.GetInt(key);
        }

        public bool ContainsKey(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        public void RemoveKey(string key)
        {
            PlayerPrefs.DeleteKey(key);    
        }
    }
}
