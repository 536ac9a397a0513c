// Stand-in for UnityEngine.Debug and ILogger: messages go to the console.
using System;

namespace UnityEngine
{
    public interface ILogger
    {
        bool logEnabled { get; set; }
        void Log(LogType logType, object message);
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public class Logger : ILogger
    {
        public bool logEnabled { get; set; } = true;

        /// <summary>
        /// Prints straight to the console; Unity's Logger instead checks filterLogType and passes
        /// messages to its logHandler, and neither exists here.
        /// </summary>
        public void Log(LogType logType, object message)
        {
            if (!logEnabled)
            {
                return;
            }
            string text = message == null ? "Null" : message.ToString();
            if (logType == LogType.Log)
            {
                Console.WriteLine(text);
            }
            else
            {
                Console.WriteLine(logType + ": " + text);
            }
        }
    }

    public static class Debug
    {
        public static ILogger unityLogger { get; } = new Logger();

        public static void Log(object message) => unityLogger.Log(LogType.Log, message);
        public static void LogWarning(object message) => unityLogger.Log(LogType.Warning, message);
        public static void LogError(object message) => unityLogger.Log(LogType.Error, message);
        public static void LogException(Exception exception) => unityLogger.Log(LogType.Exception, exception);
    }
}
