// Stand-in for Unity's vectors, Mathf and Random (part of the engine, which can't be had here).
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 back => new Vector3(0, 0, -1);

        public float magnitude => Mathf.Sqrt(x * x + y * y + z * z);

        /// <summary>
        /// The angle between two directions in degrees, 0 to 180.
        /// </summary>
        public static float Angle(Vector3 from, Vector3 to)
        {
            float lengths = from.magnitude * to.magnitude;
            if (lengths == 0)
                return 0;
            float cos = (from.x * to.x + from.y * to.y + from.z * to.z) / lengths;
            return (float)Math.Acos(Math.Clamp(cos, -1f, 1f)) * Mathf.Rad2Deg;
        }

        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180;
        public const float Rad2Deg = 180 / PI;

        public static float Sin(float f) => (float)Math.Sin(f);

        public static float Cos(float f) => (float)Math.Cos(f);

        public static float Sqrt(float f) => (float)Math.Sqrt(f);

        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// An int from min up to but not including max.
        /// </summary>
        public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
    }
}
