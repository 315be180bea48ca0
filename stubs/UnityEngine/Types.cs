// Stand-in for the Unity engine's small types: Time, Mathf, Random, Vector3, Quaternion, Color,
// SendMessageOptions, RequireComponent, Texture, AudioClip, Resources and Application.
// Not the engine; just enough for the game's scripts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime { get; internal set; }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }

        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        /// <summary>An int from min up to, not including, max; min when they are equal; swapped when max is below min.</summary>
        public static int Range(int min, int max)
        {
            if (max < min) return generator.Next(max, min);
            return min == max ? min : generator.Next(min, max);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public static readonly Vector3 zero = new Vector3(0, 0, 0);
        public static readonly Vector3 one = new Vector3(1, 1, 1);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString()
        {
            return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ", " + z.ToString("0.##") + ")";
        }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static readonly Quaternion identity = new Quaternion();

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public static readonly Color red = new Color { r = 1, a = 1 };
        public static readonly Color white = new Color { r = 1, g = 1, b = 1, a = 1 };
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }

    /// <summary>A picture with a name and no data: the art is not here.</summary>
    public class Texture : Object
    {
    }

    /// <summary>A sound with a name and no data: the audio is not here.</summary>
    public class AudioClip : Object
    {
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>Missing art is a blank placeholder named after the path's last part, the same object for the same path.</summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            if (!loaded.TryGetValue(path, out Object found))
                loaded[path] = found = new T { name = path.Substring(path.LastIndexOf('/') + 1) };
            return (T)found;
        }
    }

    public static class Application
    {
        /// <summary>There is no browser or store here: the address is printed.</summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("open url: " + url);
        }
    }
}
