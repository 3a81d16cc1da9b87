// Stand-in for the engine's (UnityEngine) services: Time, Random, PlayerPrefs, Debug, Application,
// Social (no signed-in user), RectTransformUtility, GUILayout, and the plain components Camera,
// Collider, Renderer, Material, Animator and ParticleSystem, which keep what they are given.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return 1f / 60f; } }
    }

    public static class Random
    {
        static System.Random generator = new System.Random(0);
        public static void InitState(int seed) { generator = new System.Random(seed); }
        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : generator.Next(minInclusive, maxExclusive);
        }
        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = generator.NextDouble() * 2 * Math.PI, radius = Math.Sqrt(generator.NextDouble());
                return new Vector2((float)(Math.Cos(angle) * radius), (float)(Math.Sin(angle) * radius));
            }
        }
    }

    // In memory, for the life of the process.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static float GetFloat(string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0f; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Debug
    {
        static string lastError;
        public static void Log(object message) { Console.WriteLine(message); }

        // A script's exception, once while it repeats frame after frame, as a collapsed console shows it.
        internal static void LogException(Exception e, string where)
        {
            string line = e.GetType().Name + ": " + e.Message + " (in " + where + ")";
            if (line != lastError) Log(line);
            lastError = line;
        }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
        // Set by the host: true when it stands in for a phone.
        public static bool isMobilePlatform { get; set; }
    }

    public static class Social
    {
        public static void ShowLeaderboardUI() { Debug.Log("Social: no signed-in user, the leaderboard UI is not shown"); }
    }

    public static class RectTransformUtility
    {
        // The canvas is a screen-space overlay: its positions are screen points.
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) { return new Vector2(worldPoint.x, worldPoint.y); }
    }

    // Immediate-mode GUI: each pass the scripts draw their lines and buttons again.
    public static class GUILayout
    {
        static List<string> drawing = new List<string>();
        static string click;
        public static IReadOnlyList<string> Shown { get; private set; } = new List<string>();

        // The host clicks the button with this label in the next GUI pass.
        public static void Click(string label) { click = label; }

        public static bool Button(string text)
        {
            drawing.Add("[" + text + "]");
            if (text != click) return false;
            click = null;
            return true;
        }

        public static void Label(string text) { drawing.Add(text); }

        internal static void BeginPass() { drawing = new List<string>(); }
        internal static void EndPass() { Shown = drawing; click = null; }
    }

    public class Camera : Component { }

    public class Collider : Component { }

    public class Renderer : Component
    {
        public Bounds bounds { get; set; }
    }

    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public void SetColor(string name, Color value) { colors[name] = value; }
        public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : Color.white; }
    }

    public class Animator : Component
    {
        public string lastTrigger { get; private set; }
        public void SetTrigger(string name) { lastTrigger = name; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }
}
