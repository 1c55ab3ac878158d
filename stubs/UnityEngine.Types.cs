// Stand-in for the Unity engine, continued: the components, values and static services that the
// game's scripts call. Audio is a device here: sources keep their state and nothing is heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public class AudioClip : Object { }

    public class Texture2D : Object { }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public Vector3 velocity;
    }

    /// <summary>
    /// An orthographic view of a 640 x 960 pixel phone screen, 2 * orthographicSize world units high.
    /// </summary>
    public class Camera : Component
    {
        public float orthographicSize = 4;
        public int pixelWidth = 640, pixelHeight = 960;

        public static Camera main
        {
            get
            {
                GameObject o = GameObject.FindGameObjectWithTag("MainCamera");
                return o == null ? null : o.GetComponent<Camera>();
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2 * orthographicSize / pixelHeight;
            return transform.position + new Vector3((position.x - pixelWidth / 2f) * unit, (position.y - pixelHeight / 2f) * unit, position.z);
        }
    }

    public class AudioSource : Component
    {
        public bool playOnAwake = true, loop;
        public float volume = 1;
        public AudioClip clip;
        // The stand-in's own: the clip last played once, for reading what was played.
        public AudioClip lastOneShot;
        double playedFrom;

        public bool isPlaying { get; private set; }

        // Seconds since Play; a pause is not taken off.
        public float time { get { return (float)(World.realTime - playedFrom); } }

        public void Play()
        {
            isPlaying = true;
            playedFrom = World.realTime;
        }

        public void Pause() { isPlaying = false; }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime { get { return World.step * timeScale; } }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        // The maximum is left out.
        public static int Range(int min, int max) { return generator.Next(min, max); }

        public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
    }

    public static class Input
    {
        // The pointer in screen pixels; the player moves it.
        public static Vector3 mousePosition = new Vector3(320, 480, 0);
    }

    /// <summary>
    /// Kept in a plain text file in the working directory, a "key=value" line each: read when the
    /// player starts and written when it quits.
    /// </summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static int GetInt(string key)
        {
            int value;
            return values.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value) { values[key] = value; }

        public static void Save() { File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value)); }

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                int at = line.LastIndexOf('=');
                values[line.Substring(0, at)] = int.Parse(line.Substring(at + 1));
            }
        }
    }

    public static class Resources
    {
        // An AudioClip when a file of that name lies in the Resources folder beside the program.
        public static Object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            return Directory.Exists(folder) && Directory.EnumerateFiles(folder, path + ".*").Any() ? new AudioClip { name = path } : null;
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get { return World.scene; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class GUI
    {
        internal static string tapped;
        internal static bool hit;

        // True in the OnGUI pass that follows a tap on the button with this label.
        public static bool Button(Rect position, string text)
        {
            if (text != tapped) return false;
            hit = true;
            return true;
        }
    }
}
