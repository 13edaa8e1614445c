// Stand-in for the Unity engine: value types and the static services the scripts call.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Gives the scripts Unity's value types and static services, backed by Engine's shared state;
    /// Input.Begin compares Engine's keys, button and pointer with their values at its previous
    /// call to give this frame's presses and movement.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    /// <summary>Kept, never applied: the stand-in draws nothing.</summary>
    public struct Quaternion
    {
        public float x, y, z;
        /// <summary>
        /// Every field is zero here and there is no w, whereas Unity's identity is (0, 0, 0, 1).
        /// </summary>
        public static Quaternion identity { get { return new Quaternion(); } }
        /// <summary>
        /// The angles are stored as given, not turned into a rotation as in Unity.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z) { return new Quaternion { x = x, y = y, z = z }; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents { get { return size * 0.5f; } }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int seed { set { random = new System.Random(value); } }
        public static float value { get { return (float)random.NextDouble(); } }
    }

    /// <summary>A fixed step of 1/60 s a frame.</summary>
    public static class Time
    {
        public static float time { get { return (float)Engine.time; } }
    }

    public static class Screen
    {
        public static int width { get { return 1600; } }
        public static int height { get { return 1000; } }
        public static bool lockCursor;
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static Material skybox;
    }

    public static class Application
    {
        public static void LoadLevel(int index) { Engine.loadLevel = Engine.levels[index]; }
        public static void LoadLevelAdditive(string name) { Engine.additive.Add(Engine.levels[name]); }
        public static void Quit() { Engine.quit = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public static class Resources
    {
        /// <summary>Finds a file of that path, any extension, under Resources/ in the build output.</summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (!Directory.Exists(Path.GetDirectoryName(file)) || Directory.GetFiles(Path.GetDirectoryName(file), Path.GetFileName(file) + ".*").Length == 0)
                return null;
            // Only the name is set and nothing in the file is read, unlike Unity, which loads the
            // asset.
            return new T { name = Path.GetFileName(path) };
        }
    }

    public enum KeyCode { Escape, Mouse0 }

    /// <summary>Reads the state that Engine's driver sets: pointer in screen pixels, left button, keys by name.</summary>
    public static class Input
    {
        static string[] lastKeys = new string[0];
        static string[] keysDown = new string[0];
        static bool lastButton;
        static Vector3 lastPointer, delta;
        internal static bool pressed, released;

        internal static void Begin()
        {
            keysDown = Array.FindAll(Engine.keys.ToArray(), k => Array.IndexOf(lastKeys, k) < 0);
            lastKeys = Engine.keys.ToArray();
            pressed = Engine.leftButton && !lastButton;
            released = !Engine.leftButton && lastButton;
            lastButton = Engine.leftButton;
            delta = Engine.pointer - lastPointer;
            lastPointer = Engine.pointer;
        }

        public static Vector3 mousePosition { get { return Engine.pointer; } }
        public static bool GetKey(string name) { return Engine.keys.Contains(name); }
        public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Mouse0 ? pressed : Array.IndexOf(keysDown, key.ToString().ToLower()) >= 0; }
        public static bool GetMouseButton(int button) { return button == 0 && Engine.leftButton; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && pressed; }

        /// <summary>Mouse X/Y: pointer movement this frame times Unity's default sensitivity 0.1.</summary>
        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                case "Mouse X": return delta.x * 0.1f;
                case "Mouse Y": return delta.y * 0.1f;
                case "Mouse ScrollWheel": return Engine.scroll;
                // Keys give 0 or 1 at once, without the smoothing Unity applies to these axes.
                case "Horizontal": return Key("d", "right") - Key("a", "left");
                case "Vertical": return Key("w", "up") - Key("s", "down");
            }
            return 0;
        }

        static float Key(string key, string arrow) { return GetKey(key) || GetKey(arrow) ? 1 : 0; }
    }
}
