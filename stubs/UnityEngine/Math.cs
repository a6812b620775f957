// A stand-in for the Unity engine: vectors, rotations, colours, bounds and random numbers by
// Unity's conventions (left-handed, y up, angles in degrees).
using System;
using System.Globalization;

namespace UnityEngine
{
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

        public static Vector3 zero => new Vector3(0, 0, 0);

        internal float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        internal static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        internal static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        internal float x;
        internal float y;
        internal float z;
        internal float w;

        Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /// <summary>
        /// Turns z degrees about forward, then x about right, then y about up.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return Turn(new Vector3(0, 1, 0), y) * Turn(new Vector3(1, 0, 0), x) * Turn(new Vector3(0, 0, 1), z);
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return Euler(euler.x, euler.y, euler.z);
        }

        /// <summary>
        /// Faces forward with y up; a zero direction gives the identity.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            // A zero direction gives the identity silently in this stub. Unity also returns the
            // identity but logs that the look rotation viewing vector is zero.
            if (forward.magnitude == 0)
            {
                return identity;
            }

            return Euler(-MathF.Asin(forward.y / forward.magnitude) * Degrees, MathF.Atan2(forward.x, forward.z) * Degrees, 0);
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0, 1);

            float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;

            if (dot < 0)
            {
                b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
                dot = -dot;
            }

            float weightA = 1 - t;
            float weightB = t;

            if (dot < 0.9995f)
            {
                float angle = MathF.Acos(dot);

                weightA = MathF.Sin((1 - t) * angle) / MathF.Sin(angle);
                weightB = MathF.Sin(t * angle) / MathF.Sin(angle);
            }

            Quaternion q = new Quaternion(weightA * a.x + weightB * b.x, weightA * a.y + weightB * b.y, weightA * a.z + weightB * b.z, weightA * a.w + weightB * b.w);
            float length = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);

            return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
        }

        /// <summary>
        /// The angles that Euler takes to give this rotation, each in [0, 360).
        /// </summary>
        public Vector3 eulerAngles
        {
            get
            {
                Vector3 forward = this * new Vector3(0, 0, 1);
                Vector3 right = this * new Vector3(1, 0, 0);
                Vector3 up = this * new Vector3(0, 1, 0);

                return new Vector3(Angle(MathF.Asin(Math.Clamp(-forward.y, -1, 1))), Angle(MathF.Atan2(forward.x, forward.z)), Angle(MathF.Atan2(right.y, up.y)));
            }
        }

        internal Quaternion Inverse()
        {
            return new Quaternion(-x, -y, -z, w);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 axis = new Vector3(q.x, q.y, q.z);
            Vector3 twice = Vector3.Cross(axis, v) * 2;

            return v + twice * q.w + Vector3.Cross(axis, twice);
        }

        const float Degrees = 180 / MathF.PI;

        static Quaternion Turn(Vector3 axis, float degrees)
        {
            float half = degrees / Degrees / 2;

            return new Quaternion(axis.x * MathF.Sin(half), axis.y * MathF.Sin(half), axis.z * MathF.Sin(half), MathF.Cos(half));
        }

        static float Angle(float radians)
        {
            float degrees = radians * Degrees % 360;

            return degrees < 0 ? degrees + 360 : degrees;
        }
    }

    public struct Color
    {
        internal float r;
        internal float g;
        internal float b;
        internal float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1, 1);
        public static Color red => new Color(1, 0, 0, 1);
        public static Color blue => new Color(0, 0, 1, 1);
        public static Color cyan => new Color(0, 1, 1, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f, 1);

        public static Color operator *(Color c, float d) => new Color(c.r * d, c.g * d, c.b * d, c.a * d);
    }

    /// <summary>
    /// An axis-aligned box.
    /// </summary>
    public struct Bounds
    {
        internal Vector3 center;
        internal Vector3 extents;

        internal Bounds(Vector3 center, Vector3 extents)
        {
            this.center = center;
            this.extents = extents;
        }

        public Vector3 ClosestPoint(Vector3 point)
        {
            return new Vector3(
                Math.Clamp(point.x, center.x - extents.x, center.x + extents.x),
                Math.Clamp(point.y, center.y - extents.y, center.y + extents.y),
                Math.Clamp(point.z, center.z - extents.z, center.z + extents.z));
        }

        internal bool Intersects(Bounds other)
        {
            return Math.Abs(center.x - other.center.x) <= extents.x + other.extents.x
                && Math.Abs(center.y - other.center.y) <= extents.y + other.extents.y
                && Math.Abs(center.z - other.center.z) <= extents.z + other.extents.z;
        }
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max)
        {
            return Math.Clamp(value, min, max);
        }

        public static float Floor(float f)
        {
            return MathF.Floor(f);
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        /// <summary>
        /// An int from min up to max, max excluded.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return generator.Next(minInclusive, maxExclusive);
        }

        public static void InitState(int seed)
        {
            // This reseeds .NET's generator, so a given seed yields other numbers than Unity's
            // Random gives for the same seed.
            generator = new System.Random(seed);
        }
    }
}
