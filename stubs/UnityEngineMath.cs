// Stand-in for Unity 4's UnityEngine value types and maths: only what src/ and the start program use.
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

        public static Vector2 zero { get { return new Vector2(0f, 0f); } }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static bool operator ==(Vector2 a, Vector2 b) { return (Vector3)a == (Vector3)b; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
        public override bool Equals(object other) { return other is Vector2 && this == (Vector2)other; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode(); }
        public override string ToString() { return "(" + x + ", " + y + ")"; }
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

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        /// <summary>
        /// Approximate, as in Unity: true when the squared distance is below 1e-10.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) { Vector3 d = a - b; return d.x * d.x + d.y * d.y + d.z * d.z < 9.99999944E-11f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object other) { return other is Vector3 && this == (Vector3)other; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }

        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

        static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }

        /// <summary>
        /// Turns a toward b along the arc between their directions while the length goes from a's
        /// to b's; t is clamped to 0..1. Opposite directions turn about the z axis.
        /// </summary>
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            float la = a.magnitude, lb = b.magnitude;
            if (la == 0f || lb == 0f)
                return a + (b - a) * t;
            Vector3 na = a / la, nb = b / lb;
            float dot = Math.Clamp(na.x * nb.x + na.y * nb.y + na.z * nb.z, -1f, 1f);
            float angle = (float)Math.Acos(dot);
            Vector3 side = nb - na * dot;
            if (side.magnitude < 1e-6f)
                side = Cross(new Vector3(0f, 0f, 1f), na).magnitude > 1e-6f ? Cross(new Vector3(0f, 0f, 1f), na) : new Vector3(1f, 0f, 0f);
            side = side / side.magnitude;
            Vector3 dir = na * (float)Math.Cos(angle * t) + side * (float)Math.Sin(angle * t);
            return dir * (la + (lb - la) * t);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity { get { return new Quaternion { w = 1f }; } }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        /// <summary>
        /// From min up to, not including, max.
        /// </summary>
        public static int Range(int min, int max) { return random.Next(min, max); }
    }
}
