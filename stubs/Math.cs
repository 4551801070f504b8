// A plain stand-in of the Unity engine (UnityEngine): the vector, quaternion and Mathf members
// that the game's scripts call, doing the real math. Not Unity's code.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A point or a direction in 3D space.
    /// </summary>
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

        public static Vector3 forward
        {
            get { return new Vector3(0, 0, 1); }
        }

        /// <summary>
        /// The component by index: 0 is x, 1 is y, 2 is z.
        /// </summary>
        public float this[int index]
        {
            get { return index == 0 ? x : index == 1 ? y : z; }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        /// <summary>
        /// The point the fraction t of the way from a to b, with t clamped to 0..1.
        /// </summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }
    }

    /// <summary>
    /// A rotation, as a unit quaternion.
    /// </summary>
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(0, 0, 0, 1); }
        }

        /// <summary>
        /// The rotation by angle degrees about axis; a positive angle turns anticlockwise as seen
        /// looking down the axis.
        /// </summary>
        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double length = Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            double half = angle * Math.PI / 360.0;
            double s = Math.Sin(half) / length;
            return new Quaternion((float)(axis.x * s), (float)(axis.y * s), (float)(axis.z * s), (float)Math.Cos(half));
        }

        public static Quaternion Inverse(Quaternion q)
        {
            return new Quaternion(-q.x, -q.y, -q.z, q.w);
        }

        /// <summary>
        /// Turns from towards to by the shorter way, by at most maxDegreesDelta degrees.
        /// </summary>
        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            double dot = from.x * to.x + from.y * to.y + from.z * to.z + from.w * to.w;
            if (dot < 0)
            {
                to = new Quaternion(-to.x, -to.y, -to.z, -to.w);
                dot = -dot;
            }
            double theta = Math.Acos(Math.Min(dot, 1.0));
            double step = maxDegreesDelta * Math.PI / 360.0;
            if (theta <= step)
            {
                return to;
            }
            double a = Math.Sin(theta - step) / Math.Sin(theta);
            double b = Math.Sin(step) / Math.Sin(theta);
            return new Quaternion((float)(a * from.x + b * to.x), (float)(a * from.y + b * to.y), (float)(a * from.z + b * to.z), (float)(a * from.w + b * to.w));
        }

        /// <summary>
        /// Rotates the vector.
        /// </summary>
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            float tx = 2 * (q.y * v.z - q.z * v.y);
            float ty = 2 * (q.z * v.x - q.x * v.z);
            float tz = 2 * (q.x * v.y - q.y * v.x);
            return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
        }

        /// <summary>
        /// The angles in degrees, each in 0..360, of the turns about z, then x, then y that make
        /// this rotation.
        /// </summary>
        public Vector3 eulerAngles
        {
            get
            {
                double ex = Math.Asin(Math.Clamp(2.0 * (w * x - y * z), -1.0, 1.0));
                double ey = Math.Atan2(2.0 * (x * z + w * y), 1 - 2.0 * (x * x + y * y));
                double ez = Math.Atan2(2.0 * (x * y + w * z), 1 - 2.0 * (x * x + z * z));
                return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
            }
        }

        static float Degrees(double radians)
        {
            float degrees = (float)(radians * 180.0 / Math.PI);
            degrees = degrees < 0 ? degrees + 360f : degrees;
            return degrees >= 360f ? degrees - 360f : degrees;
        }
    }

    /// <summary>
    /// The float math the scripts call.
    /// </summary>
    public static class Mathf
    {
        public const float Rad2Deg = (float)(180.0 / Math.PI);

        public static float Atan2(float y, float x)
        {
            return (float)Math.Atan2(y, x);
        }

        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }

        /// <summary>
        /// Rounds to the nearest whole number, and a half to the even one.
        /// </summary>
        public static float Round(float f)
        {
            return (float)Math.Round(f);
        }

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }
    }
}
