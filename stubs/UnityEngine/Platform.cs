/*
 * Stand-in for the Unity engine's view of the phone: game time, the accelerometer and back key
 * that the host sets, the application, logging, PlayerPrefs kept in the PLAYER_PREFS file and the
 * Resources folder of placeholders.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => 0.02f;

        public static float time => Engine.frame * deltaTime;
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        /// <summary>At rest until the host sets it: gravity along -z.</summary>
        public static Vector3 acceleration { get; set; } = new Vector3(0f, 0f, -1f);

        public static bool GetKeyUp(KeyCode key) => Engine.keyUp == key;
    }

    public enum SystemLanguage
    {
        English,
        Russian
    }

    public enum RuntimePlatform
    {
        Android,
        IPhonePlayer,
        OSXPlayer
    }

    public static class Application
    {
        public static SystemLanguage systemLanguage =>
            CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian : SystemLanguage.English;

        public static RuntimePlatform platform => RuntimePlatform.Android;

        public static void OpenURL(string url) => Console.WriteLine("url: " + url);

        /// <summary>At the end of the frame every script gets OnApplicationQuit and the host ends.</summary>
        public static void Quit() => Engine.quitRequested = true;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
    }

    public static class Debug
    {
        public static bool isDebugBuild => false;

        public static void Log(object message) => Console.WriteLine("log: " + message);

        public static void Log(object message, Object context) => Log(message);

        public static void LogWarning(object message) => Console.WriteLine("warning: " + message);

        public static void LogWarning(object message, Object context) => LogWarning(message);

        public static void LogError(object message) => Console.WriteLine("error: " + message);

        public static void LogError(object message, Object context) => LogError(message);

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest)
        {
        }
    }

    /// <summary>Ints kept as key=value lines in the file that PLAYER_PREFS names.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> values;

        private static string FileName => Environment.GetEnvironmentVariable("PLAYER_PREFS") is { Length: > 0 } name ? name : "PlayerPrefs.txt";

        private static Dictionary<string, int> Values => values ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.LastIndexOf('=')), l => int.Parse(l.Substring(l.LastIndexOf('=') + 1)))
            : new Dictionary<string, int>();

        public static void SetInt(string key, int value) => Values[key] = value;

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int value) ? value : defaultValue;

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void DeleteAll() => Values.Clear();

        public static void Save() => File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value));
    }

    /// <summary>Loads the placeholder under the program's Resources folder, or null.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new()
        {
            var folder = new DirectoryInfo(Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path)));
            var file = folder.Exists ? folder.GetFiles(Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null)
                return null;
            var asset = new T { name = Path.GetFileName(path) };
            if (asset is AudioClip clip)
            {
                // A WAV file: its data after the 44-byte header, at the byte rate that the header gives.
                byte[] wav = File.ReadAllBytes(file.FullName);
                clip.length = (wav.Length - 44) / (float)BitConverter.ToInt32(wav, 28);
            }
            return asset;
        }
    }
}
