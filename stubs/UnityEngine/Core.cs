// Part of the stand-in for the Unity engine: time, application, debug log, screen, saved preferences and coroutine waits.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        // EngineHost.Frame advances the frame count; the time is exactly 1/60 s a frame.
        internal static int frames;
        internal static double now { get { return frames / 60.0; } }
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        /// <summary>
        /// Game time is the frame count over 60 and deltaTime a fixed 1/60 s, unlike Unity, where
        /// both follow the real length of each frame.
        /// </summary>
        public static float time { get { return (float)now; } }
        public static float deltaTime { get { return 1f / 60f; } }
        public static int frameCount { get { return frames; } }
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        /// <summary>
        /// False here, unlike Unity, where it is true in the editor and in development builds.
        /// </summary>
        public static bool isDebugBuild { get { return false; } }
        public static void Log(object message) { Write(message, LogType.Log); }
        public static void LogWarning(object message) { Write(message, LogType.Warning); }
        public static void LogError(object message) { Write(message, LogType.Error); }
        // The type and message on one line, the stack on the lines after it.
        public static void LogException(Exception exception)
        {
            while (exception is System.Reflection.TargetInvocationException && exception.InnerException != null) exception = exception.InnerException;
            Write(exception.GetType().FullName + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
        }
        static void Write(object message, LogType type) { Write(message == null ? "Null" : message.ToString(), "", type); }
        static void Write(string text, string stackTrace, LogType type)
        {
            Console.WriteLine(stackTrace.Length == 0 ? text : text + Environment.NewLine + stackTrace);
            Application.logCallback?.Invoke(text, stackTrace, type);
        }
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, Unknown
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        internal static LogCallback logCallback;
        public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }

        // The setting UNITY_PERSISTENT_DATA_PATH (default .player-data under the working directory); the cache is a folder in it.
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                return Folder(string.IsNullOrEmpty(path) ? ".player-data" : path);
            }
        }
        public static string temporaryCachePath { get { return Folder(Path.Combine(persistentDataPath, "Cache")); } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        static string Folder(string path)
        {
            path = Path.GetFullPath(path);
            Directory.CreateDirectory(path);
            return path;
        }

        // English, unless the setting UNITY_SYSTEM_LANGUAGE names another.
        public static SystemLanguage systemLanguage
        {
            get { return Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE"), true, out SystemLanguage l) ? l : SystemLanguage.English; }
        }
        /// <summary>
        /// Fixed here, unlike Unity, which reports the device's actual connection.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        /// <summary>
        /// Only prints the link, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

        // A load takes effect at the start of the next frame (EngineHost.Frame), which completes its operation.
        public static string loadedLevelName { get; internal set; } = "";
        internal static readonly Queue<LevelLoad> levelLoads = new Queue<LevelLoad>();
        internal sealed class LevelLoad { public string name; public bool additive; public AsyncOperation operation; }
        public static AsyncOperation LoadLevelAsync(string name) { return RequestLevel(name, false); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return RequestLevel(name, true); }
        internal static AsyncOperation RequestLevel(string name, bool additive)
        {
            var op = new AsyncOperation();
            levelLoads.Enqueue(new LevelLoad { name = name, additive = additive, operation = op });
            return op;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// 1280 by 720 unless engine code sets them, unlike Unity, which reports the real screen.
        /// </summary>
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int SystemSetting = -2;
    }

    // Kept in persistentDataPath/PlayerPrefs.json: read on first use, written by Save (and at quit).
    public static class PlayerPrefs
    {
        static Dictionary<string, string> strings;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Dictionary<string, string> Strings
        {
            get
            {
                if (strings == null)
                    strings = File.Exists(FilePath) ? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                return strings;
            }
        }
        public static string GetString(string key) { return Strings.TryGetValue(key, out var v) ? v : ""; }
        public static void SetString(string key, string value) { Strings[key] = value ?? ""; }
        public static void DeleteKey(string key) { Strings.Remove(key); }
        public static void Save() { if (strings != null) File.WriteAllText(FilePath, System.Text.Json.JsonSerializer.Serialize(strings)); }
        internal static void Forget() { strings = null; }
    }

    public class YieldInstruction { }

    // Run by EngineHost: `wait` is what it yielded last (in frame `waitFrame`), `resumeAt` the end of a WaitForSeconds.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string methodName;
        internal bool done;
        internal object wait;
        internal int waitFrame;
        internal double resumeAt;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName) { this.owner = owner; this.routine = routine; this.methodName = methodName; }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
