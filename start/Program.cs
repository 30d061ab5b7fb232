using System;
using System.IO;

namespace Start
{
    /// <summary>
    /// The host: builds the scene, then reads one command a line from standard input and runs
    /// frames of 1/60 s. Scores and unlocks are kept in playerprefs.prefs in the working directory.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            SceneBuilder.Build(Path.Combine(Directory.GetCurrentDirectory(), SceneBuilder.PrefsFileName));

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!Commands.Execute(line, Console.Out))
                {
                    break;
                }
            }
        }
    }
}
