// Part of the stand-in for the Unity engine: time, application, debug log, screen, saved preferences and coroutine waits.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        // The player's frame loop advances these by a fixed 1/60 s a frame.
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = 1f / 60f;
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static bool isDebugBuild { get { return false; } }
        public static void Log(object message) { Write(message, LogType.Log); }
        public static void LogWarning(object message) { Write(message, LogType.Warning); }
        public static void LogError(object message) { Write(message, LogType.Error); }
        public static void LogException(Exception exception) { Write(exception, LogType.Exception); }
        static void Write(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(text);
            Application.logCallback?.Invoke(text, "", type);
        }
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, Unknown
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        internal static LogCallback logCallback;
        public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }

        // Folders are settings: APP_PERSISTENT_DATA_PATH, APP_TEMPORARY_CACHE_PATH (default: folders under the working directory).
        public static string persistentDataPath { get { return Folder("APP_PERSISTENT_DATA_PATH", "PersistentData"); } }
        public static string temporaryCachePath { get { return Folder("APP_TEMPORARY_CACHE_PATH", "TemporaryCache"); } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        static string Folder(string variable, string fallback)
        {
            var path = Environment.GetEnvironmentVariable(variable);
            if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), fallback);
            Directory.CreateDirectory(path);
            return path;
        }

        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

        // Scene loading is done by the player: it takes the requested level and completes the operation.
        public static string loadedLevelName { get; internal set; } = "";
        internal static readonly Queue<LevelLoad> levelLoads = new Queue<LevelLoad>();
        internal sealed class LevelLoad { public string name; public bool additive; public AsyncOperation operation; }
        public static AsyncOperation LoadLevelAsync(string name) { return RequestLevel(name, false); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return RequestLevel(name, true); }
        static AsyncOperation RequestLevel(string name, bool additive)
        {
            var op = new AsyncOperation();
            levelLoads.Enqueue(new LevelLoad { name = name, additive = additive, operation = op });
            return op;
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int SystemSetting = -2;
    }

    // Kept in memory for now; the file under persistentDataPath comes with the player.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> strings = new Dictionary<string, string>();
        public static string GetString(string key) { return strings.TryGetValue(key, out var v) ? v : ""; }
        public static void SetString(string key, string value) { strings[key] = value; }
        public static void DeleteKey(string key) { strings.Remove(key); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly IEnumerator routine;
        internal string methodName;
        internal Coroutine(IEnumerator routine) { this.routine = routine; }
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
