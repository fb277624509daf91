// Stand-in for Unity's runtime services: Time, Input, Screen, Debug, PlayerPrefs (in memory),
// LayerMask (built-in layers plus ProjectSettings/TagManager.asset), Shader globals, Resources.
// The host sets the frame's delta time and input; the scripts read them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        static float frameDelta = 0.02f;

        // Set by the host for the coming frames.
        public static float deltaTime { get { return frameDelta; } set { frameDelta = value; } }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            time += deltaTime;
            // Advances by the set frame time, not by the wall clock as in Unity.
            realtimeSinceStartup += frameDelta;
        }

        internal static void Reset()
        {
            frameDelta = 0.02f; time = 0f; realtimeSinceStartup = 0f; frameCount = 0;
        }
    }

    public enum KeyCode { None = 0, Space = 32 }

    public static class Input
    {
        // Set by the host: the pointer in screen pixels, buttons and keys held, axis values.
        public static Vector3 mousePosition;
        static readonly HashSet<string> held = new HashSet<string>(), heldLastFrame = new HashSet<string>();
        static readonly HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static void SetMouseButton(int button, bool pressed) { Set("mouse" + button, pressed); }
        public static void SetKey(KeyCode key, bool pressed) { Set("key" + key, pressed); }
        public static void SetButton(string buttonName, bool pressed) { Set("button" + buttonName, pressed); }
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        static void Set(string id, bool pressed) { if (pressed) held.Add(id); else held.Remove(id); }

        // A press or release counts as "down" or "up" in the first frame that sees it.
        internal static void NextFrame()
        {
            down.Clear(); up.Clear();
            foreach (string id in held) if (!heldLastFrame.Contains(id)) down.Add(id);
            foreach (string id in heldLastFrame) if (!held.Contains(id)) up.Add(id);
            heldLastFrame.Clear();
            heldLastFrame.UnionWith(held);
        }

        internal static void Reset()
        {
            mousePosition = Vector3.zero; held.Clear(); heldLastFrame.Clear(); down.Clear(); up.Clear(); axes.Clear();
        }

        public static bool GetMouseButtonDown(int button) { return down.Contains("mouse" + button); }
        public static bool GetMouseButtonUp(int button) { return up.Contains("mouse" + button); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains("key" + key); }
        public static bool GetButton(string buttonName) { return held.Contains("button" + buttonName); }
        public static bool GetButtonDown(string buttonName) { return down.Contains("button" + buttonName); }
        public static bool GetButtonUp(string buttonName) { return up.Contains("button" + buttonName); }
        /// <summary>
        /// An unset axis gives 0 here, while Unity raises an error for a name not set up as an
        /// input axis.
        /// </summary>
        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
        /// <summary>
        /// Rounds to the sign, so 0.3 gives 1; Unity's GetAxisRaw returns a joystick's value
        /// unrounded.
        /// </summary>
        public static float GetAxisRaw(string axisName) { float v = GetAxis(axisName); return v > 0f ? 1f : v < 0f ? -1f : 0f; }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> store = new Dictionary<string, object>();

        public static void SetFloat(string key, float value) { store[key] = value; }
        public static void SetString(string key, string value) { store[key] = value; }
        public static float GetFloat(string key, float defaultValue = 0f) { object v; return store.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { object v; return store.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static void DeleteAll() { store.Clear(); }
        /// <summary>
        /// Nothing is written: values live only in memory, while Unity's PlayerPrefs persist
        /// between runs.
        /// </summary>
        public static void Save() { }
    }

    public struct LayerMask
    {
        static string[] layers;
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int intVal) { LayerMask m; m.value = intVal; return m; }

        // Unity's built-in layers, then the user layers of ProjectSettings/TagManager.asset.
        public static int NameToLayer(string layerName)
        {
            if (layers == null) layers = Load();
            return Array.IndexOf(layers, layerName);
        }

        static string[] Load()
        {
            string[] names = new string[32];
            names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
            string file = FindSettings(AppContext.BaseDirectory) ?? FindSettings(Directory.GetCurrentDirectory());
            if (file == null) return names;
            bool inLayers = false;
            int index = 0;
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line == "layers:") { inLayers = true; continue; }
                if (!inLayers) continue;
                if (!line.StartsWith("-")) break;
                string n = line.Substring(1).Trim();
                if (index >= 8 && index < 32 && n.Length > 0) names[index] = n;
                index++;
            }
            return names;
        }

        static string FindSettings(string dir)
        {
            for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
            {
                string f = Path.Combine(d.FullName, "ProjectSettings", "TagManager.asset");
                if (File.Exists(f)) return f;
            }
            return null;
        }
    }

    public static class Shader
    {
        static readonly List<string> ids = new List<string>();
        static readonly Dictionary<int, float> globals = new Dictionary<int, float>();

        public static int PropertyToID(string name)
        {
            if (!ids.Contains(name)) ids.Add(name);
            return ids.IndexOf(name) + 1;
        }
        public static void SetGlobalFloat(int nameID, float value) { globals[nameID] = value; }
        public static float GetGlobalFloat(string name) { float v; return globals.TryGetValue(PropertyToID(name), out v) ? v : 0f; }
        internal static void Reset() { globals.Clear(); }
    }

    public class AsyncOperation : YieldInstruction { }

    public static class Resources
    {
        /// <summary>
        /// Unloads nothing, while Unity frees unreferenced assets.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }
}
