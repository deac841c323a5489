// Plain engine stand-in (not Unity's code): what the application knows of itself and the device.
// The host chooses the data folder, the device language and the version; Quit and OpenURL are
// recorded and logged.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        Android = 11,
        IPhonePlayer = 8
    }

    public enum LogType
    {
        Error = 0,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static string persistentDataPath { get; private set; }

        /// <summary>
        /// Set by the host: the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage { get; set; }

        public static string version { get; set; }

        public static string identifier => "com.example.policegame";

        public static RuntimePlatform platform => RuntimePlatform.Android;

        public static bool quitRequested { get; private set; }

        public static readonly List<string> openedURLs = new List<string>();

        internal static void Reset(string dataPath)
        {
            persistentDataPath = dataPath;
            systemLanguage = SystemLanguage.English;
            version = "1.0";
            quitRequested = false;
            openedURLs.Clear();
        }

        public static void Quit()
        {
            Debug.Log("[Engine] Application.Quit");
            quitRequested = true;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("[Engine] Application.OpenURL " + url);
            openedURLs.Add(url);
        }

        internal static void Report(string condition, LogType type)
        {
            logMessageReceived?.Invoke(condition, string.Empty, type);
        }
    }
}
