/*
 * Stand-in for the Unity engine's math types, with their real results; System.Numerics does the
 * rotation and matrix work.
 */
using Num = System.Numerics;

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

        public static Vector3 zero => new Vector3(0f, 0f, 0f);

        public float sqrMagnitude => x * x + y * y + z * z;

        public Vector3 normalized
        {
            get
            {
                float magnitude = Mathf.Sqrt(sqrMagnitude);
                return magnitude > 1E-05f ? this * (1f / magnitude) : zero;
            }
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Mathf.Clamp01(t);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        internal Num.Vector3 ToNumerics() => new Num.Vector3(x, y, z);
    }

    public struct Quaternion
    {
        internal Num.Quaternion value;

        /// <summary>The shortest rotation that carries fromDirection onto toDirection.</summary>
        public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
        {
            var from = Num.Vector3.Normalize(fromDirection.ToNumerics());
            var to = Num.Vector3.Normalize(toDirection.ToNumerics());
            float dot = Num.Vector3.Dot(from, to);
            if (dot < -0.999999f)
            {
                var axis = Num.Vector3.Cross(Num.Vector3.UnitX, from);
                if (axis.LengthSquared() < 1E-06f)
                    axis = Num.Vector3.Cross(Num.Vector3.UnitY, from);
                return new Quaternion { value = Num.Quaternion.CreateFromAxisAngle(Num.Vector3.Normalize(axis), System.MathF.PI) };
            }
            var cross = Num.Vector3.Cross(from, to);
            return new Quaternion { value = Num.Quaternion.Normalize(new Num.Quaternion(cross, 1f + dot)) };
        }
    }

    public struct Matrix4x4
    {
        private Num.Matrix4x4 value;

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            return new Matrix4x4 { value = Num.Matrix4x4.CreateScale(s.ToNumerics()) * Num.Matrix4x4.CreateFromQuaternion(q.value) * Num.Matrix4x4.CreateTranslation(pos.ToNumerics()) };
        }

        public Matrix4x4 inverse
        {
            get
            {
                Num.Matrix4x4.Invert(value, out var result);
                return new Matrix4x4 { value = result };
            }
        }

        public Vector3 MultiplyVector(Vector3 vector)
        {
            var v = Num.Vector3.TransformNormal(vector.ToNumerics(), value);
            return new Vector3(v.X, v.Y, v.Z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
    }

    public static class Mathf
    {
        public static float Abs(float f) => System.Math.Abs(f);

        public static float Sqrt(float f) => System.MathF.Sqrt(f);

        public static int Min(int a, int b) => System.Math.Min(a, b);

        public static int Max(int a, int b) => System.Math.Max(a, b);

        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;

        public static float Clamp01(float value) => Clamp(value, 0f, 1f);
    }

    public static class Random
    {
        /// <summary>
        /// Seeded by the system at start-up, so these draws cannot be repeated; Unity's Random can
        /// be seeded with Random.InitState.
        /// </summary>
        private static readonly System.Random generator = new System.Random();

        /// <summary>The maximum is excluded.</summary>
        public static int Range(int min, int max) => min < max ? generator.Next(min, max) : min;
    }
}
