// Stand-in for the Unity engine: time, input, logging, application, JSON, coroutines and scene loading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Scaled time stops at 0.</summary>
        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)clock; } }
        internal static double clock;
        /// <summary>Real time, which runs on while timeScale is 0.</summary>
        internal static double unscaledClock;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public enum KeyCode { A, D, S, W, Q, Escape }

    /// <summary>Keys go by their lower-case names ("a", "escape"), buttons by theirs ("Fire1", "Fire2", "Jump").</summary>
    public static class Input
    {
        internal static HashSet<string> held = new HashSet<string>(), last = new HashSet<string>();
        /// <summary>Set by the host.</summary>
        public static Vector3 mousePosition { get; set; }

        static string Name(KeyCode key) { return key.ToString().ToLowerInvariant(); }
        static bool Down(string name) { return held.Contains(name) && !last.Contains(name); }
        static bool Up(string name) { return !held.Contains(name) && last.Contains(name); }

        public static bool GetKey(KeyCode key) { return held.Contains(Name(key)); }
        public static bool GetKey(string name) { return held.Contains(name); }
        public static bool GetKeyDown(KeyCode key) { return Down(Name(key)); }
        public static bool GetKeyUp(string name) { return Up(name); }
        public static bool GetButtonDown(string buttonName) { return Down(buttonName); }
        public static bool GetButtonUp(string buttonName) { return Up(buttonName); }

        /// <summary>"Horizontal" from a and d, "Vertical" from s and w.</summary>
        public static float GetAxisRaw(string axisName)
        {
            string plus = axisName == "Horizontal" ? "d" : "w", minus = axisName == "Horizontal" ? "a" : "s";
            return (held.Contains(plus) ? 1 : 0) - (held.Contains(minus) ? 1 : 0);
        }
    }

    public static class Application
    {
        static string path;
        /// <summary>A real folder; the host may point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get
            {
                path = path ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "dungeon-game");
                Directory.CreateDirectory(path);
                return path;
            }
            set { path = value; }
        }
        public static void Quit() { Host.quitRequested = true; }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj, bool prettyPrint)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions { IncludeFields = true, WriteIndented = prettyPrint });
        }
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal System.Collections.IEnumerator routine;
        internal double resumeAt;
        internal bool realtime;
        /// <summary>The clock this routine waits on.</summary>
        internal double clock { get { return realtime ? Time.unscaledClock : Time.clock; } }
        internal int frame;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Host.pendingScene = sceneName; }
    }
}
