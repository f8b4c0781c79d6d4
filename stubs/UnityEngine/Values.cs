// A stand-in for the Unity engine, no part of the game: its values, time, chance and input, which
// whoever drives the frames sets.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Vector3 equality here is exact, field by field; Unity's == counts vectors within a tiny
    /// distance as equal.
    /// </summary>
    public record struct Vector3(float x, float y, float z)
    {
        public float magnitude => (float)System.Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public record struct Vector2(float x, float y);

    public record struct Quaternion(Vector3 eulerAngles)
    {
        public static Quaternion Euler(float x, float y, float z) => new Quaternion(new Vector3(x, y, z));
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color white => new Color(1, 1, 1, 1);
        public static Color red => new Color(1, 0, 0, 1);
    }

    public enum Space { World, Self }

    public enum KeyCode { UpArrow, DownArrow, RightArrow, LeftArrow }

    public class SpaceAttribute : System.Attribute { }

    public static class Mathf
    {
        public static float Max(float a, float b) => System.Math.Max(a, b);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static System.Random source = new System.Random();

        public static void InitState(int seed) => source = new System.Random(seed);

        public static float value => (float)source.NextDouble();

        /// <summary>
        /// Max is never returned here, as NextDouble stays below 1; Unity's float Range can return
        /// max.
        /// </summary>
        public static float Range(float min, float max) => min + value * (max - min);

        public static int Range(int min, int max) => source.Next(min, max);
    }

    public static class Input
    {
        public static Vector2 mouseScrollDelta;
        public static Vector3 mousePosition;
        public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
        public static readonly HashSet<int> heldButtons = new HashSet<int>();
        internal static HashSet<int> lastButtons = new HashSet<int>();

        public static bool GetKey(KeyCode key) => heldKeys.Contains(key);

        public static bool GetMouseButton(int button) => heldButtons.Contains(button);

        public static bool GetMouseButtonDown(int button) => heldButtons.Contains(button) && !lastButtons.Contains(button);
    }
}
