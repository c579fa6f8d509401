// Stand-in for the Unity engine: values and the static services that the scripts call (see Objects.cs).
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public record struct Vector3(float x, float y, float z);

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color white => new Color(1, 1, 1, 1);
    }

    public record struct Rect(float x, float y, float width, float height);

    public record struct Quaternion(float x, float y, float z, float w)
    {
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        internal static Quaternion Axis(float degrees, float x, float y, float z)
        {
            double half = degrees * Math.PI / 360;
            float s = (float)Math.Sin(half);
            return new Quaternion(x * s, y * s, z * s, (float)Math.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.clock;
    }

    public static class Input
    {
        internal static bool held, wasHeld;
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && held && !wasHeld;
    }

    public static class Screen
    {
        public static int width => 960;
        public static int height => 640;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.IPhonePlayer;

        // Takes effect at the end of the frame.
        public static void LoadLevel(string name) => Engine.nextLevel = name;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static float Range(float min, float max) => min + (max - min) * random.Next((1 << 24) + 1) / (1 << 24);
        public static int Range(int min, int max) => min < max ? random.Next(min, max) : min;
    }

    // A prefab registered by the host, else an art file under the host's art folder, as a Texture named after it.
    public static class Resources
    {
        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object found = Engine.prefabs.TryGetValue(path, out var prefab) ? prefab : null;
            string folder = Path.Combine(Host.art, Path.GetDirectoryName(path));
            if (found == null && Directory.Exists(folder))
                found = Directory.GetFiles(folder, Path.GetFileName(path) + ".*").Select(TextureOf).FirstOrDefault();
            return systemTypeInstance.IsInstanceOfType(found) ? found : null;
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string folder = Path.Combine(Host.art, path);
            if (!Directory.Exists(folder)) return new Object[0];
            return Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal).Select(TextureOf).Where(systemTypeInstance.IsInstanceOfType).ToArray();
        }

        static Object TextureOf(string file) => new Texture { name = Path.GetFileNameWithoutExtension(file) };
    }
}
