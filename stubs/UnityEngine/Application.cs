// Stand-in for the Unity engine: UnityEngine.Application, RuntimePlatform, Screen, SleepTimeout, SystemInfo: values the
// host sets. Application.Quit() only raises Application.QuitRequested for the host to read.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static bool isPlaying = true;
        public static int targetFrameRate = -1;
        public static string version = "1.0";
        public static bool QuitRequested;
        public static void Quit() { QuitRequested = true; Debug.Log("Application.Quit"); EngineHost.Quit(); }

        static string streaming;
        // 仓库的 src/Assets/StreamingAssets（环境变量 STREAMING_ASSETS_PATH 可改）
        public static string streamingAssetsPath
        {
            get
            {
                if (streaming != null) return streaming;
                string env = Environment.GetEnvironmentVariable("STREAMING_ASSETS_PATH");
                if (!string.IsNullOrEmpty(env)) return streaming = Path.GetFullPath(env);
                foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
                    for (string d = Path.GetFullPath(start); d != null; d = Path.GetDirectoryName(d.TrimEnd(Path.DirectorySeparatorChar)))
                        if (Directory.Exists(Path.Combine(d, "src", "Assets"))) return streaming = Path.Combine(d, "src", "Assets", "StreamingAssets");
                return streaming = Path.GetFullPath("StreamingAssets");
            }
            // Unity's Application.streamingAssetsPath is read-only and points into the player's
            // data. This stub can be assigned, and it caches the first path it finds for later
            // reads.
            set { streaming = value; }
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier = "stand-in-device-0001";
        public static bool supportsImageEffects = true;
    }

    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

    public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8, Used = 12, Ignore = 11 }
}
