// Stands in for the Unity engine: the application, game time, input set by the host, PlayerPrefs kept in
// a file, and the local social platform that the engine uses where no game service is.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate = -1;

        // At the end of the frame, the scene is destroyed and level `index` is built.
        public static void LoadLevel(int index) { Engine.Load(index, false); }

        // At the end of the frame, level `index` is built beside what is there.
        public static void LoadLevelAdditive(int index) { Engine.Load(index, true); }

        // There is no browser here: the address is printed.
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

        public static void Quit() { Engine.Quit(); }
    }

    public static class Resources
    {
        // Nothing is loaded here, so there is nothing to free.
        public static void UnloadUnusedAssets()
        {
        }
    }

    public static class WWW
    {
        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        // The fixed step inside FixedUpdate, the frame's time elsewhere.
        public static float deltaTime { get; internal set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None, DownArrow, Escape }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    // The host sets each frame's input; what it holds is kept until it changes it.
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static bool mouseButton;
        public static Vector3 mousePosition;
        public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
        public static readonly HashSet<string> pressedButtons = new HashSet<string>();
        static bool mouseButtonBefore;
        static readonly HashSet<KeyCode> keysBefore = new HashSet<KeyCode>();

        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseButton && !mouseButtonBefore; }
        public static bool GetKey(KeyCode key) { return heldKeys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return heldKeys.Contains(key) && !keysBefore.Contains(key); }
        public static bool GetButtonDown(string buttonName) { return pressedButtons.Contains(buttonName); }

        internal static void EndFrame()
        {
            mouseButtonBefore = mouseButton;
            keysBefore.Clear();
            keysBefore.UnionWith(heldKeys);
            pressedButtons.Clear();
        }
    }

    // Kept in a file as key, type and value, a line each, so a hiscore outlives the program.
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d", "playerprefs.txt");

        static Dictionary<string, string> Read()
        {
            return !File.Exists(path) ? new Dictionary<string, string>()
                : File.ReadAllLines(path).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]);
        }

        static void Write(string key, string value)
        {
            Dictionary<string, string> prefs = Read();
            if (value == null)
                prefs.Remove(key);
            else
                prefs[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, prefs.Select(p => p.Key + "\t" + p.Value));
        }

        static string Get(string key, string type)
        {
            return Read().TryGetValue(key, out string v) && v.StartsWith(type) ? v.Substring(type.Length) : null;
        }

        public static int GetInt(string key) { return int.TryParse(Get(key, "int\t"), out int v) ? v : 0; }
        public static void SetInt(string key, int value) { Write(key, "int\t" + value); }
        public static string GetString(string key) { return Get(key, "string\t") ?? ""; }
        public static void SetString(string key, string value) { Write(key, "string\t" + value); }
        public static void DeleteKey(string key) { Write(key, null); }
    }

    public static class Social
    {
        static readonly LocalUser user = new LocalUser();
        static readonly SortedDictionary<string, long> scores = new SortedDictionary<string, long>();
        static readonly SortedDictionary<string, double> achievements = new SortedDictionary<string, double>();

        public static ILocalUser localUser { get { return user; } }

        // A board keeps the local user's best score.
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated)
                scores[board] = Math.Max(score, scores.GetValueOrDefault(board, long.MinValue));
            callback(user.authenticated);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (user.authenticated)
                achievements[achievementID] = Math.Max(progress, achievements.GetValueOrDefault(achievementID));
            callback(user.authenticated);
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("Leaderboards: " + string.Join(", ", scores.Select(s => s.Key + " " + s.Value)));
        }

        public static void ShowAchievementsUI()
        {
            Console.WriteLine("Achievements: " + string.Join(", ", achievements.Select(a => a.Key + " " + a.Value + "%")));
        }

        // A new start of the host signs in anew, with nothing reported.
        internal static void Clear()
        {
            user.authenticated = false;
            scores.Clear();
            achievements.Clear();
        }

        sealed class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }

            public void Authenticate(Action<bool> callback)
            {
                if (!authenticated)
                    Console.WriteLine("Social: local user signed in");
                authenticated = true;
                callback(true);
            }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}
