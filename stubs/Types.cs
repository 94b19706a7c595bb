// Stand-in for the smaller parts of UnityEngine that the scripts call: values, Random, Resources, Input,
// Debug, Screen, Canvas, audio and sprite assets, and the serialization attributes. Art and sound are blank.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Color
    {
        public float r, g, b, a;
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) { random = new System.Random(seed); }
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, List<Object>> paths = new Dictionary<string, List<Object>>();

        public static T[] LoadAll<T>(string path) where T : Object =>
            paths.TryGetValue(path, out List<Object> found) ? found.OfType<T>().ToArray() : new T[0];

        // Stand-in only: puts a prefab under a Resources path.
        public static void Add(string path, GameObject prefab)
        {
            Engine.Prefab(prefab);
            if (!paths.ContainsKey(path)) paths[path] = new List<Object>();
            paths[path].Add(prefab);
        }
    }

    public enum KeyCode { Mouse1 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => keys.Contains(key);

        // Stand-in only: presses or releases a key.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down) keys.Add(key); else keys.Remove(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        // The setter is stand-in only: the host's list of resolutions.
        public static Resolution[] resolutions { get; set; } = new Resolution[0];
        public static Resolution currentResolution { get; private set; }
        public static bool fullScreen { get; set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            currentResolution = new Resolution { width = width, height = height };
            fullScreen = fullscreen;
        }
    }

    public class Canvas : Component { }

    // Plays nothing: there is no sound here.
    public class AudioSource : Component
    {
        public AudioClip clip;
        public void Play() { }
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
