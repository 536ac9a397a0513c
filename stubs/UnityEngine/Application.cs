// Stand-in for UnityEngine.Application: platform facts; Quit and OpenURL are recorded and logged, not acted on.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        private static string dataPath;

        /// <summary>UNITY_PERSISTENT_DATA_PATH if set, otherwise a folder under the temp directory.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    dataPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                    if (string.IsNullOrEmpty(dataPath))
                    {
                        dataPath = Path.Combine(Path.GetTempPath(), "unity-persistent-data");
                    }
                    Directory.CreateDirectory(dataPath);
                }
                return dataPath;
            }
        }

        public static bool isPlaying => true;

        /// <summary>Set by whoever drives the engine; English by default.</summary>
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        /// <summary>True once the game has called Quit.</summary>
        public static bool QuitRequested { get; set; }

        /// <summary>Every URL the game asked to open, in order.</summary>
        public static List<string> OpenedUrls { get; } = new List<string>();

        public static string LastOpenedUrl => OpenedUrls.Count > 0 ? OpenedUrls[OpenedUrls.Count - 1] : null;

        public static void Quit()
        {
            QuitRequested = true;
            Debug.Log("[Application] Quit requested");
        }

        public static void OpenURL(string url)
        {
            OpenedUrls.Add(url);
            Debug.Log("[Application] OpenURL " + url);
        }
    }
}
