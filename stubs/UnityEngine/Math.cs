// Stand-in for the Unity engine (the engine itself is not rebuilt): vectors, turns, colours and numbers.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        float length => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => length > 1e-5f ? this * (1 / length) : zero;
        public static float Distance(Vector3 a, Vector3 b) => (a - b).length;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }

    /// <summary>A turn about the vertical axis, the only one the game turns about.</summary>
    public struct Quaternion
    {
        float yaw;

        public static Quaternion identity => new Quaternion();
        /// <summary>
        /// Keeps only the heading about the vertical axis; Unity's LookRotation also tilts up or
        /// down to follow the y part of forward.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward) => new Quaternion { yaw = MathF.Atan2(forward.x, forward.z) };
        internal static Quaternion Inverse(Quaternion q) => new Quaternion { yaw = -q.yaw };

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { yaw = a.yaw + b.yaw };

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            float cos = MathF.Cos(q.yaw), sin = MathF.Sin(q.yaw);
            return new Vector3(v.x * cos + v.z * sin, v.y, v.z * cos - v.x * sin);
        }
    }

    public struct Color
    {
        public float r, g, b;
        /// <summary>
        /// Unlike Unity's Color, this one has no alpha channel.
        /// </summary>
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }
    }

    public static class Mathf
    {
        public static int Min(int a, int b) => Math.Min(a, b);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>From min up to, not including, max.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }
}
