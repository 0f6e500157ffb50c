// Stand-in for the Unity engine (not Unity itself): time, input, saved preferences, screen, cursor,
// GUI drawing and logging. The host sets a frame's input; the scripts read it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        // The frame's time times timeScale, so 0 while paused.
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode { Escape, F1, F2, F3, F7, F8, F11, F12, Mouse2, Mouse3, Mouse4 }

    public static class Input
    {
        static HashSet<string> held = new HashSet<string>(), heldBefore = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; set; }

        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetKey(KeyCode key) => held.Contains(Name(key));
        // True on the frame of the press only.
        public static bool GetKeyDown(string name) => held.Contains(name) && !heldBefore.Contains(name);
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(Name(key));
        public static bool GetMouseButtonDown(int button) => GetKeyDown("mouse" + button);
        static string Name(KeyCode key) => key.ToString().ToLowerInvariant();

        // The host's side: keys by Unity's names ("space", "1", "escape", "f12"), mouse buttons as "mouse0".
        public static void SetKey(string name, bool down)
        {
            if (down)
                held.Add(name);
            else
            {
                // A release ends the hold, so the next press is a new one.
                held.Remove(name);
                heldBefore.Remove(name);
            }
        }

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        internal static void EndFrame() => heldBefore = new HashSet<string>(held);

        internal static void Clear()
        {
            held.Clear();
            heldBefore.Clear();
            axes.Clear();
            mousePosition = default;
        }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, float> values = new Dictionary<string, float>();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static float GetFloat(string key) => values.GetValueOrDefault(key);
        public static void SetFloat(string key, float value) => values[key] = value;
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class Application
    {
        public static bool isFocused { get; set; } = true;
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum ScaleMode { ScaleToFit }

    public static class GUI
    {
        // What OnGUI drew, in order.
        public static readonly List<(Rect position, Texture image)> drawn = new List<(Rect, Texture)>();
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) => drawn.Add((position, image));
    }
}
