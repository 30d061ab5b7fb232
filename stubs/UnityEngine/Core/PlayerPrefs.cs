// Stand-in for UnityEngine's PlayerPrefs (Unity engine is not served by any registry): int, float and string values kept in a
// text file (one `type<TAB>key<TAB>value` a line), written on each change; the file's path is settable.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static string filePath = "playerprefs.prefs";
        private static Dictionary<string, object> values;

        // Setting the path (even to the same file) makes the next access read the file again.
        public static string FilePath
        {
            get { return filePath; }
            set
            {
                filePath = value;
                values = null;
            }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(filePath))
                    {
                        foreach (string line in File.ReadAllLines(filePath))
                        {
                            string[] parts = line.Split('\t');
                            if (parts.Length != 3)
                            {
                                continue;
                            }
                            string key = Unescape(parts[1]);
                            string value = Unescape(parts[2]);
                            if (parts[0] == "i")
                            {
                                values[key] = int.Parse(value, CultureInfo.InvariantCulture);
                            }
                            else if (parts[0] == "f")
                            {
                                values[key] = float.Parse(value, CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                values[key] = value;
                            }
                        }
                    }
                }
                return values;
            }
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static string GetString(string key) { return GetString(key, ""); }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        /// <summary>
        /// Private here, unlike Unity's public PlayerPrefs.Save, so callers cannot flush on demand.
        /// Unity holds changes in memory until Save is called or the application quits, while this
        /// stub rewrites the whole file after every Set, DeleteKey or DeleteAll.
        /// </summary>
        private static void Save()
        {
            StringBuilder builder = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                string type = pair.Value is int ? "i" : (pair.Value is float ? "f" : "s");
                string value = pair.Value is float ? ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                builder.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(value)).Append('\n');
            }
            File.WriteAllText(filePath, builder.ToString());
        }

        private static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    i++;
                    b.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i] == 'r' ? '\r' : s[i]);
                }
                else
                {
                    b.Append(s[i]);
                }
            }
            return b.ToString();
        }
    }
}
