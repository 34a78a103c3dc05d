// Stand-in for Unity's static services: Time (scaled game time), Input (set by the player),
// Screen, Application (Android; quits and opened URLs recorded), PlayerPrefs (kept in a file),
// Debug (raises Application.logMessageReceived) and Resources (the art is missing: a blank
// placeholder sprite named after the path).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime;
        public static float timeScale = 1;
    }

    public enum KeyCode { Escape }
    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>What the player's commands press this frame; cleared at the end of each frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        public static bool mouseHeld, mouseDown, mouseUp;
        public static List<Touch> touchList = new List<Touch>();

        public static void PressKey(KeyCode k) { keysDown.Add(k); }
        public static bool GetKeyDown(KeyCode k) { return keysDown.Contains(k); }
        /// <summary>
        /// Only button 0 ever reads as pressed in this stub, unlike Unity, which also reports the
        /// right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int b) { return b == 0 && mouseDown; }
        public static bool GetMouseButton(int b) { return b == 0 && (mouseHeld || mouseDown); }
        public static bool GetMouseButtonUp(int b) { return b == 0 && mouseUp; }
        public static int touchCount { get { return touchList.Count; } }
        public static Touch GetTouch(int i) { return touchList[i]; }
        public static Touch[] touches { get { return touchList.ToArray(); } }
        internal static void EndFrame() { keysDown.Clear(); mouseDown = mouseUp = false; touchList.Clear(); }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public enum RuntimePlatform { Android, IPhonePlayer }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        /// <summary>
        /// Fixed at Android unless something assigns it, unlike Unity, which reports the platform
        /// the game is actually running on.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>What the player reports: a quit asked for, the URLs opened.</summary>
        public static bool quitRequested;
        public static readonly List<string> openedURLs = new List<string>();

        public static void Quit() { quitRequested = true; }
        public static void OpenURL(string url) { openedURLs.Add(url); }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
        public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
        public static int loadedLevel { get { return SceneManagement.SceneManager.GetActiveScene().buildIndex; } }

        /// <summary>
        /// Listeners always get an empty stack trace here, unlike Unity, which passes one;
        /// LogException hands over only the exception's message.
        /// </summary>
        internal static void Log(string message, LogType type) { logMessageReceived?.Invoke(message, "", type); }
        internal static void Reset() { quitRequested = false; openedURLs.Clear(); internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; }
    }

    public static class Debug
    {
        public static void Log(object message) { Application.Log(message + "", LogType.Log); }
        public static void LogError(object message) { Application.Log(message + "", LogType.Error); }
        public static void LogException(Exception e) { Application.Log(e.Message, LogType.Exception); }
    }

    /// <summary>Kept in a file (tab-separated kind, key, value), read at first use and written by Save; ints and strings.</summary>
    public static class PlayerPrefs
    {
        /// <summary>The file; the player and the tests may point it elsewhere before first use.</summary>
        public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".cashier-playerprefs");
        static Dictionary<string, object> store;

        static Dictionary<string, object> Store
        {
            get
            {
                if (store != null) return store;
                store = new Dictionary<string, object>();
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length != 3) continue;
                        string key = Uri.UnescapeDataString(p[1]);
                        if (p[0] == "i") store[key] = int.Parse(p[2], CultureInfo.InvariantCulture);
                        else store[key] = Uri.UnescapeDataString(p[2]);
                    }
                return store;
            }
        }

        public static void SetInt(string key, int value) { Store[key] = value; }
        public static void SetString(string key, string value) { Store[key] = value; }
        public static int GetInt(string key, int def = 0) { return Store.TryGetValue(key, out object v) && v is int i ? i : def; }
        public static string GetString(string key, string def = "") { return Store.TryGetValue(key, out object v) && v is string s ? s : def; }
        public static bool HasKey(string key) { return Store.ContainsKey(key); }

        public static void Save()
        {
            File.WriteAllLines(path, Store.Select(p =>
                (p.Value is int ? "i" : "s") + "\t" + Uri.EscapeDataString(p.Key) + "\t" +
                (p.Value is string s ? Uri.EscapeDataString(s) : Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
        }

        /// <summary>Forgets what was read, so the next use reads the file again (a new launch).</summary>
        public static void Reload() { store = null; }
    }

    public class Texture : Object { public int width = 1, height = 1; }
    public class Texture2D : Texture
    {
        public byte[] data;
        public Texture2D(int w, int h) { width = w; height = h; }
        public Texture2D() { }
        /// <summary>
        /// Keeps the bytes without decoding them, leaves width and height as they were and always
        /// returns true, unlike Unity, which decodes PNG or JPG data, resizes the texture to the
        /// image and returns false on data it cannot read.
        /// </summary>
        public bool LoadImage(byte[] bytes) { data = bytes; return true; }
    }

    public class Sprite : Object
    {
        public Texture2D texture = new Texture2D();
        public Rect rect { get { return new Rect(0, 0, texture.width, texture.height); } }
        public Rect textureRect { get { return rect; } }
    }

    public static class Resources
    {
        public static Object Load(string path, Type type)
        {
            // Any path gives a new blank 1×1 sprite, even one with no asset behind it, unlike
            // Unity, which returns null for a missing asset; any type other than Sprite gives
            // null.
            return type == typeof(Sprite) ? new Sprite { name = path } : null;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public float progress;
        public bool isDone;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>The scenes in build order; the player sets them.</summary>
        public static string[] scenes = { "MainMenu", "LevelSelection", "StockItems", "GamePlay" };
        internal static AsyncOperation pending;
        static string pendingName;
        static int pendingFrames;

        public static Scene GetActiveScene() { return new Scene { name = Engine.loadedScene, buildIndex = Array.IndexOf(scenes, Engine.loadedScene) }; }
        public static void LoadScene(string name) { Engine.LoadScene(name); }
        public static void LoadScene(int index) { Engine.LoadScene(scenes[index]); }
        public static AsyncOperation LoadSceneAsync(int index) { return LoadSceneAsync(scenes[index]); }

        /// <summary>Loads over the next frames: progress 0, then 0.9, then the scene is built.</summary>
        public static AsyncOperation LoadSceneAsync(string name)
        {
            pending = new AsyncOperation();
            pendingName = name;
            pendingFrames = 2;
            return pending;
        }

        internal static void Tick()
        {
            if (pending == null) return;
            if (--pendingFrames > 0) { pending.progress = 0.9f; return; }
            AsyncOperation op = pending;
            pending = null;
            op.progress = 1;
            Engine.LoadScene(pendingName);
            op.isDone = true;
        }
    }
}
