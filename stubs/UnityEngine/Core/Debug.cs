// Stand-in for UnityEngine's Debug (Unity engine is not served by any registry): writes each message to Debug.Writer
// (Console.Out when null) as it happens, and raises Debug.MessageLogged so a test can capture the log.
using System;
using System.IO;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static class Debug
    {
        public static TextWriter Writer;
        public static event Action<LogType, string> MessageLogged;

        public static void Log(object message)
        {
            Write(LogType.Log, message);
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, message);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message);
        }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception);
        }

        private static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            string line = type == LogType.Log ? text : type + ": " + text;
            (Writer ?? Console.Out).WriteLine(line);
            Action<LogType, string> handler = MessageLogged;
            if (handler != null)
            {
                handler(type, text);
            }
        }
    }
}
