using UnityEngine;

namespace ZensaRix.Util
{
    /// <summary>
    /// Math helpers of the battle and UI code. Angles passed in are degrees unless named
    /// otherwise; ACos gives radians.
    /// </summary>
    public static class MathUtil
    {
        public static readonly Vector3 Vector3zero = Vector3.zero;

        /// <summary>
        /// A quarter turn about the vertical axis.
        /// </summary>
        public static readonly Quaternion RightAngleQua = Quaternion.Euler(0f, 90f, 0f);

        /// <summary>
        /// OneDivIndex[n] is 1/n, so an average is a sum times OneDivIndex[count]; [0] is 0, so
        /// the average of nothing is zero.
        /// </summary>
        public static readonly float[] OneDivIndex = BuildOneDivIndex(256);

        private const float FLOAT_EPSILON = 0.000001f;

        private static float[] BuildOneDivIndex(int size)
        {
            float[] table = new float[size];
            for (int i = 1; i < size; i++)
            {
                table[i] = 1f / i;
            }
            return table;
        }

        public static bool FloatEqual(float a, float b)
        {
            return System.Math.Abs(a - b) < FLOAT_EPSILON;
        }

        /// <summary>
        /// Acos with the argument clamped to [-1, 1], so rounding just past 1 gives 0 rather than
        /// NaN.
        /// </summary>
        public static float ACos(float cos)
        {
            return (float)System.Math.Acos(System.Math.Max(-1.0, System.Math.Min(1.0, cos)));
        }

        public static float GetUnityTime()
        {
            return UnityEngine.Time.time;
        }

        /// <summary>
        /// Snaps the yaw (y) of the Euler angles to the nearest multiple of 90 degrees.
        /// </summary>
        public static void GetNearRotate(ref Vector3 eulerAngles)
        {
            eulerAngles.y = (float)System.Math.Round(eulerAngles.y / 90.0) * 90f;
        }

        /// <summary>
        /// The nearest of the four ground directions of dir (x/z plane): 0 for +x, 1 for +z, 2 for
        /// -x, 3 for -z and 4 for +x reached from below (angles from 315 degrees up). The corner
        /// between direction k-1 and k is corner k of the square (1 = +x+z, 2 = -x+z, 3 = -x-z,
        /// 4 = +x-z).
        /// </summary>
        public static void GetNearRotate(Vector3 dir, out int index)
        {
            double angle = System.Math.Atan2(dir.z, dir.x) * 180.0 / System.Math.PI;
            if (angle < 0.0)
            {
                angle += 360.0;
            }
            index = (int)System.Math.Round(angle / 90.0);
        }

        /// <summary>
        /// Where segment a-b crosses segment p-q on the ground (x/z), as the square corner of
        /// that quarter: 1 = +x+z, 2 = -x+z, 3 = -x-z, 4 = +x-z. -1 when they do not cross.
        /// </summary>
        public static int Intersect2(Vector3 a, Vector3 b, Vector3 p, Vector3 q)
        {
            float rx = b.x - a.x, rz = b.z - a.z;
            float sx = q.x - p.x, sz = q.z - p.z;
            float denom = rx * sz - rz * sx;
            if (FloatEqual(0f, denom))
            {
                return -1;
            }
            float t = ((p.x - a.x) * sz - (p.z - a.z) * sx) / denom;
            float u = ((p.x - a.x) * rz - (p.z - a.z) * rx) / denom;
            if (t < 0f || t > 1f || u < 0f || u > 1f)
            {
                return -1;
            }
            float x = a.x + t * rx;
            float z = a.z + t * rz;
            if (x >= 0f)
            {
                return z >= 0f ? 1 : 4;
            }
            return z >= 0f ? 2 : 3;
        }

        /// <summary>
        /// Turns v about axis by angle degrees, as Quaternion.AngleAxis(angle, axis) * v does:
        /// about Vector3.up, 90 takes (1, 0, 0) to (0, 0, -1).
        /// </summary>
        public static void RotateAroundLocal(ref Vector3 v, Vector3 axis, float angle)
        {
            double len = System.Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            if (len < FLOAT_EPSILON)
            {
                return;
            }
            double kx = axis.x / len, ky = axis.y / len, kz = axis.z / len;
            double rad = angle * System.Math.PI / 180.0;
            double c = System.Math.Cos(rad), s = System.Math.Sin(rad);
            double dot = kx * v.x + ky * v.y + kz * v.z;
            double cx = ky * v.z - kz * v.y, cy = kz * v.x - kx * v.z, cz = kx * v.y - ky * v.x;
            v = new Vector3(
                (float)(v.x * c + cx * s + kx * dot * (1 - c)),
                (float)(v.y * c + cy * s + ky * dot * (1 - c)),
                (float)(v.z * c + cz * s + kz * dot * (1 - c)));
        }

        /// <summary>
        /// Rounds value up to its first digits significant digits and stores it back:
        /// 12345 with 2 gives 13000; values with no more digits than that stay as they are.
        /// </summary>
        public static int RoundUp(ref int value, int digits)
        {
            int len = System.Math.Abs((long)value).ToString().Length;
            if (len > digits)
            {
                int unit = 1;
                for (int i = digits; i < len; i++)
                {
                    unit *= 10;
                }
                int rest = value % unit;
                if (rest > 0)
                {
                    value += unit - rest;
                }
                else if (rest < 0)
                {
                    value -= rest;
                }
            }
            return value;
        }

        /// <summary>
        /// The point of the ground plane (y = 0) under a screen point, seen through Camera.main.
        /// False, with pos zero, when there is no main camera or the ray never meets the ground.
        /// </summary>
        public static bool ScreenPos2GroundPos(Vector3 screenPos, out Vector3 pos)
        {
            pos = Vector3.zero;
            Camera cam = Camera.main;
            if (null == cam)
            {
                return false;
            }
            Ray ray = cam.ScreenPointToRay(screenPos);
            if (FloatEqual(0f, ray.direction.y))
            {
                return false;
            }
            float t = -ray.origin.y / ray.direction.y;
            if (t < 0f)
            {
                return false;
            }
            pos = ray.origin + ray.direction * t;
            return true;
        }
    }
}
