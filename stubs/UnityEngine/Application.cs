// Stand-in for the Unity engine: Application (level loading through Engine.SceneBuilder, platform, data folder).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        private static string dataPath;

        // Destroys every root not kept by DontDestroyOnLoad (after the current frame when called inside one),
        // then asks Engine.SceneBuilder to build the level.
        public static void LoadLevel(string name)
        {
            Engine.LoadLevel(name);
        }

        public static string loadedLevelName { get; internal set; } = string.Empty;

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static SystemLanguage systemLanguage
        {
            get { return SystemLanguage.English; }
        }

        public static int targetFrameRate { get; set; } = -1;

        // $GAME_DATA_DIR, or ./userdata; created on first use.
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                    if (string.IsNullOrEmpty(dir))
                    {
                        dir = "userdata";
                    }
                    dataPath = Path.GetFullPath(dir);
                    Directory.CreateDirectory(dataPath);
                }
                return dataPath;
            }
        }

        internal static void ResetState()
        {
            dataPath = null;
            loadedLevelName = string.Empty;
        }
    }
}
