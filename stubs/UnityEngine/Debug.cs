// Plain engine stand-in (not Unity's code): the log, printed to standard output.
using System;

namespace UnityEngine
{
    /// <summary>
    /// No context-object overloads, Assert or DrawLine here, unlike Unity's Debug.
    /// </summary>
    public static class Debug
    {
        private static void Write(LogType type, string message)
        {
            string prefix = type == LogType.Log ? string.Empty : type + ": ";
            Console.WriteLine(prefix + message);
            // Handlers of Application.logMessageReceived get an empty stack trace here, even for
            // an exception, whose trace Unity passes.
            Application.Report(message, type);
        }

        public static void Log(object message)
        {
            Write(LogType.Log, message?.ToString() ?? "Null");
        }

        public static void LogFormat(string format, params object[] args)
        {
            Write(LogType.Log, string.Format(format, args));
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, message?.ToString() ?? "Null");
        }

        public static void LogWarningFormat(string format, params object[] args)
        {
            Write(LogType.Warning, string.Format(format, args));
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message?.ToString() ?? "Null");
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            Write(LogType.Error, string.Format(format, args));
        }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception.ToString());
        }
    }

    public static class StackTraceUtility
    {
        public static string ExtractStackTrace()
        {
            return Environment.StackTrace;
        }
    }
}
