// Stand-in for the Unity engine's static services the scripts use: Time, Input, PlayerPrefs,
// Application, Screen, QualitySettings, RenderSettings, Resources, AudioListener and Debug. Not
// Unity itself. The members marked "host" are not Unity API: an example or a test uses them to
// give input and read what the scripts did.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double clock;
        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; private set; }
        public static float smoothDeltaTime => deltaTime;
        public static float time => (float)clock;

        internal static void Advance(float seconds) { deltaTime = seconds * timeScale; clock += deltaTime; }
        internal static void Reset() { clock = 0; deltaTime = 0; timeScale = 1; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None, Escape, Space, Return }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static Touch[] touches = new Touch[0];

        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0;
        public static bool GetButton(string name) => held.Contains(name);
        public static bool GetButtonDown(string name) => down.Contains(name);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];

        /// <summary>Host: holds an axis at a value until set again.</summary>
        public static void SetAxis(string name, float value) => axes[name] = value;
        /// <summary>Host: presses or releases a button; a press counts as down in the next frame only.</summary>
        public static void SetButton(string name, bool pressed)
        {
            if (pressed && held.Add(name)) down.Add(name);
            if (!pressed) held.Remove(name);
        }
        /// <summary>Host: a key that goes down in the next frame.</summary>
        public static void PressKey(KeyCode key) => keysDown.Add(key);
        /// <summary>Host: the touches of the next frame.</summary>
        public static void SetTouches(params Touch[] now) => touches = now;

        internal static void EndFrame() { down.Clear(); keysDown.Clear(); touches = new Touch[0]; }
        internal static void Reset() { axes.Clear(); held.Clear(); EndFrame(); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> saved = new Dictionary<string, object>();
        public static int GetInt(string key) => saved.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => saved[key] = value;
        public static string GetString(string key) => saved.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetString(string key, string value) => saved[key] = value;
        public static bool HasKey(string key) => saved.ContainsKey(key);
        public static void DeleteAll() => saved.Clear();
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; } = "";
        public static int targetFrameRate { get; set; } = -1;
        public static void LoadLevel(string name) => Engine.Load(name);
        public static void LoadLevel(int index) => Engine.Load(index);
        public static void LoadLevelAsync(string name) => Engine.Load(name);
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class QualitySettings
    {
        /// <summary>The project's quality levels, one name a line in QualitySettings.txt beside the program.</summary>
        public static string[] names => File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "QualitySettings.txt"))
            .Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
        internal static int current;
        public static int GetQualityLevel() => current;
        public static void SetQualityLevel(int index) => current = index;
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; }
        public static float fogDensity { get; set; }
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; }
        public static Color ambientLight { get; set; }
    }

    public static class Resources
    {
        public static void UnloadUnusedAssets() { }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }
}
