// Stands in for the Unity engine: its vectors, bounds, colour, Mathf and Random, as far as the
// scripts in src/ use them.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 down => new Vector2(0, -1);

        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator *(float d, Vector3 a) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;
    }

    public struct Color
    {
        /// <summary>
        /// Color here has no fields, so blue is an empty value, unlike Unity, whose blue is (0, 0,
        /// 1, 1).
        /// </summary>
        public static Color blue => new Color();
    }

    public static class Mathf
    {
        public static float Abs(float f) => System.MathF.Abs(f);
        public static float Floor(float f) => System.MathF.Floor(f);
        public static float Ceil(float f) => System.MathF.Ceiling(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static float value => (float)random.NextDouble();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }
}
