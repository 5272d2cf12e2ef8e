// Stand-in for the Unity engine's runtime services and value types that src/ uses: Vector3, Time,
// PlayerPrefs (kept in a file in the working folder), Debug, Application, Resources, WaitForSeconds
// and the IMGUI types. Not the engine itself: only what lets the scripts run here.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float magnitude { get { return (float)System.Math.Sqrt(x * x + y * y + z * z); } }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime, unscaledDeltaTime, time;
    }

    /// <summary>
    /// Only int values; Unity's PlayerPrefs also holds floats and strings.
    /// </summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static readonly Dictionary<string, int> ints = Load();

        static Dictionary<string, int> Load()
        {
            var prefs = new Dictionary<string, int>();
            if (System.IO.File.Exists(FileName))
                foreach (string line in System.IO.File.ReadAllLines(FileName))
                {
                    string[] kv = line.Split('=');
                    prefs[kv[0]] = int.Parse(kv[1]);
                }
            return prefs;
        }

        public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
        public static IEnumerable<KeyValuePair<string, int>> All { get { return ints; } }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (var kv in ints) lines.Add(kv.Key + "=" + kv.Value);
            System.IO.File.WriteAllLines(FileName, lines);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { System.Console.WriteLine(message); }
    }

    public static class Application
    {
        public static int loadedLevel;
        /// <summary>
        /// Only logs the address; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
        public static void LoadLevel(int index) { Engine.LoadLevel(index); }
    }

    public static class Resources
    {
        // The art is missing: a blank placeholder object of that name, outside the scene.
        public static Object Load(string path) { return new GameObject(path, false); }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class HideInInspector : System.Attribute { }

    public struct Color
    {
        /// <summary>
        /// The default all-zero color, where Unity's white is (1, 1, 1, 1).
        /// </summary>
        public static readonly Color white = new Color();
    }

    public class Font : Object { }

    public class Texture2D : Object
    {
        /// <summary>
        /// Width and height are ignored here.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class GUIContent
    {
        /// <summary>
        /// The text is ignored.
        /// </summary>
        public GUIContent(string text) { }
    }

    public class GUIStyleState
    {
        public Color textColor;
        public Texture2D background;
    }

    public class RectOffset
    {
        public int left, right, top, bottom;
    }

    public class GUIStyle
    {
        public Font font;
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), onHover = new GUIStyleState();
        public RectOffset padding = new RectOffset();
    }
}

namespace UnityEngine.AI { }
namespace UnityEngine.UI { }
