// Stand-in for the SmartLocalization plug-in's LanguageManager (not served by any registry):
// reads the language file that ships with the game, Resources/Localization/en.txt next to the running
// program, one "Key = Text" a line ('#' starts a comment line); an unknown key gives null.
using System;
using System.Collections.Generic;
using System.IO;

namespace SmartLocalization
{
    public class LanguageManager
    {
        public static readonly string FilePath = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization", "en.txt");

        private static LanguageManager instance;

        private readonly Dictionary<string, string> texts = new Dictionary<string, string>();

        public static LanguageManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LanguageManager();
                }

                return instance;
            }
        }

        private LanguageManager()
        {
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int separator = line.IndexOf('=');
                if (line.StartsWith("#") || separator < 0)
                {
                    continue;
                }

                texts[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
            }
        }

        public string GetTextValue(string key)
        {
            string text;
            return texts.TryGetValue(key, out text) ? text : null;
        }
    }
}
