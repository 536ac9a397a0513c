// Stand-in for UnityEngine.Debug and ILogger: messages go to the console; drawing calls do nothing.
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
        public static void Log(object message, Object context) => Log(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => unityLogger.Log(LogType.Warning, message);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
        public static void LogError(object message) => unityLogger.Log(LogType.Error, message);
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogException(Exception exception) => unityLogger.Log(LogType.Exception, exception);
        public static void LogException(Exception exception, Object context) => LogException(exception);

        public static void Assert(bool condition, object message = null)
        {
            if (!condition)
            {
                unityLogger.Log(LogType.Assert, message ?? "Assertion failed");
            }
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f)
        {
        }
    }
}
