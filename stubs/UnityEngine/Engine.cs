// Stand-in for the Unity engine, written for this project: time, input, application, screen,
// console and layers.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale = 1;
        public static float time { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
    }

    public enum KeyCode
    {
        None,
        Escape,
        I,
        P,
        R,
        Pause,
        PageUp,
        PageDown,
        LeftControl
    }

    /// <summary>
    /// Fed by the host: a press is "down" for the frame it comes in, a release "up".
    /// </summary>
    public static class Input
    {
        internal class State<T>
        {
            public readonly HashSet<T> held = new HashSet<T>();
            public readonly HashSet<T> down = new HashSet<T>();
            public readonly HashSet<T> up = new HashSet<T>();
        }
        internal static readonly State<KeyCode> keys = new State<KeyCode>();
        internal static readonly State<int> mouse = new State<int>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKey(KeyCode key)
        {
            return keys.held.Contains(key);
        }
        public static bool GetKeyDown(KeyCode key)
        {
            return keys.down.Contains(key);
        }
        public static bool GetKeyDown(string name)
        {
            return GetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), name, true));
        }
        public static float GetAxisRaw(string axis)
        {
            return axes.TryGetValue(axis, out float value) ? value : 0;
        }
        public static bool GetMouseButtonDown(int button)
        {
            return mouse.down.Contains(button);
        }
        public static bool GetMouseButtonUp(int button)
        {
            return mouse.up.Contains(button);
        }

        internal static void Press<T>(State<T> state, T what, bool pressed)
        {
            if (pressed && state.held.Add(what))
            {
                state.down.Add(what);
            }
            if (!pressed && state.held.Remove(what))
            {
                state.up.Add(what);
            }
        }
        internal static void EndFrame()
        {
            keys.down.Clear();
            keys.up.Clear();
            mouse.down.Clear();
            mouse.up.Clear();
        }
        internal static void Reset()
        {
            EndFrame();
            keys.held.Clear();
            mouse.held.Clear();
            axes.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Application
    {
        internal static bool quitting;
        public static string dataPath { get; } = Path.Combine(AppContext.BaseDirectory, "Data");

        public static void Quit()
        {
            quitting = true;
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 800;
        public static int height { get; internal set; } = 600;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
        public static void LogException(Exception exception)
        {
            Host.exceptionsLogged++;
            Console.Error.WriteLine(exception);
        }
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }
        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }

        /// <summary>
        /// Unity's built-in layers only; -1 for any other name.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(new[] { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" }, layerName);
        }
    }
}
