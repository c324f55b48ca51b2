// Plain stand-in for the Unity engine (namespace UnityEngine): vectors, quaternions, colours,
// Mathf, Random (seedable by the start), rays and layer masks.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Value types and static helpers with Unity's math names and formulas; Color equality and the
    /// random generator are places where this stub behaves differently from Unity.
    /// </summary>
    [Serializable]
    public struct Vector2
    {
        public float x, y;

        public Vector2(float _x, float _y)
        {
            x = _x;
            y = _y;
        }
    }

    [Serializable]
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float _x, float _y, float _z)
        {
            x = _x;
            y = _y;
            z = _z;
        }

        public Vector3(float _x, float _y) : this(_x, _y, 0)
        {
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public float sqrMagnitude { get { return x * x + y * y + z * z; } }

        public Vector3 normalized
        {
            get
            {
                float f = magnitude;
                return f > 1e-6f ? this / f : zero;
            }
        }

        public static Vector3 operator +(Vector3 _a, Vector3 _b) { return new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z); }
        public static Vector3 operator -(Vector3 _a, Vector3 _b) { return new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z); }
        public static Vector3 operator -(Vector3 _a) { return new Vector3(-_a.x, -_a.y, -_a.z); }
        public static Vector3 operator *(Vector3 _a, float _f) { return new Vector3(_a.x * _f, _a.y * _f, _a.z * _f); }
        public static Vector3 operator *(float _f, Vector3 _a) { return _a * _f; }
        public static Vector3 operator /(Vector3 _a, float _f) { return new Vector3(_a.x / _f, _a.y / _f, _a.z / _f); }
        public static bool operator ==(Vector3 _a, Vector3 _b) { return (_a - _b).sqrMagnitude < 1e-10f; }
        public static bool operator !=(Vector3 _a, Vector3 _b) { return !(_a == _b); }

        public static Vector3 Scale(Vector3 _a, Vector3 _b) { return new Vector3(_a.x * _b.x, _a.y * _b.y, _a.z * _b.z); }

        public static Vector3 Cross(Vector3 _a, Vector3 _b)
        {
            return new Vector3(_a.y * _b.z - _a.z * _b.y, _a.z * _b.x - _a.x * _b.z, _a.x * _b.y - _a.y * _b.x);
        }

        public static Vector3 Lerp(Vector3 _a, Vector3 _b, float _t)
        {
            _t = Mathf.Clamp01(_t);
            return _a + (_b - _a) * _t;
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    [Serializable]
    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float _x, float _y, float _z, float _w)
        {
            x = _x;
            y = _y;
            z = _z;
            w = _w;
        }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        public static Quaternion operator *(Quaternion _a, Quaternion _b)
        {
            return new Quaternion(
                _a.w * _b.x + _a.x * _b.w + _a.y * _b.z - _a.z * _b.y,
                _a.w * _b.y - _a.x * _b.z + _a.y * _b.w + _a.z * _b.x,
                _a.w * _b.z + _a.x * _b.y - _a.y * _b.x + _a.z * _b.w,
                _a.w * _b.w - _a.x * _b.x - _a.y * _b.y - _a.z * _b.z);
        }

        public static Vector3 operator *(Quaternion _q, Vector3 _v)
        {
            Vector3 vU = new Vector3(_q.x, _q.y, _q.z);
            Vector3 vT = 2f * Vector3.Cross(vU, _v);
            return _v + _q.w * vT + Vector3.Cross(vU, vT);
        }

        public static Quaternion Inverse(Quaternion _q)
        {
            return new Quaternion(-_q.x, -_q.y, -_q.z, _q.w);
        }

        public static Quaternion AngleAxis(float _fAngle, Vector3 _vAxis)
        {
            float fHalf = _fAngle * Mathf.Deg2Rad / 2f;
            Vector3 v = _vAxis.normalized * (float)Math.Sin(fHalf);
            return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(fHalf));
        }

        public static Quaternion LookRotation(Vector3 _vForward, Vector3 _vUp)
        {
            Vector3 vF = _vForward.normalized;
            if (vF == Vector3.zero)
                return identity;
            Vector3 vR = Vector3.Cross(_vUp, vF).normalized;
            if (vR == Vector3.zero)
                vR = Vector3.right;
            Vector3 vU = Vector3.Cross(vF, vR);
            float fTrace = vR.x + vU.y + vF.z;
            if (fTrace > 0)
            {
                float s = (float)Math.Sqrt(fTrace + 1f) * 2f;
                return new Quaternion((vU.z - vF.y) / s, (vF.x - vR.z) / s, (vR.y - vU.x) / s, 0.25f * s);
            }
            if (vR.x > vU.y && vR.x > vF.z)
            {
                float s = (float)Math.Sqrt(1f + vR.x - vU.y - vF.z) * 2f;
                return new Quaternion(0.25f * s, (vU.x + vR.y) / s, (vF.x + vR.z) / s, (vU.z - vF.y) / s);
            }
            if (vU.y > vF.z)
            {
                float s = (float)Math.Sqrt(1f + vU.y - vR.x - vF.z) * 2f;
                return new Quaternion((vU.x + vR.y) / s, 0.25f * s, (vF.y + vU.z) / s, (vF.x - vR.z) / s);
            }
            float s2 = (float)Math.Sqrt(1f + vF.z - vR.x - vU.y) * 2f;
            return new Quaternion((vF.x + vR.z) / s2, (vF.y + vU.z) / s2, 0.25f * s2, (vR.y - vU.x) / s2);
        }
    }

    [Serializable]
    public struct Color
    {
        public float r, g, b, a;

        public Color(float _r, float _g, float _b, float _a = 1f)
        {
            r = _r;
            g = _g;
            b = _b;
            a = _a;
        }

        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }

        /// <summary>
        /// Every channel is compared exactly here, whereas Unity's Color equality treats colours
        /// whose difference is tiny as equal, so colours that differ only by rounding compare
        /// unequal here.
        /// </summary>
        public static bool operator ==(Color _a, Color _b) { return _a.r == _b.r && _a.g == _b.g && _a.b == _b.b && _a.a == _b.a; }
        public static bool operator !=(Color _a, Color _b) { return !(_a == _b); }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 _vOrigin, Vector3 _vDirection)
        {
            origin = _vOrigin;
            direction = _vDirection.normalized;
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask _mask) { return _mask.value; }
        public static implicit operator LayerMask(int _i) { return new LayerMask { value = _i }; }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180.0);
        public const float Rad2Deg = (float)(180.0 / Math.PI);

        public static float Abs(float _f) { return Math.Abs(_f); }
        public static int FloorToInt(float _f) { return (int)Math.Floor(_f); }
        public static int CeilToInt(float _f) { return (int)Math.Ceiling(_f); }
        public static int RoundToInt(float _f) { return (int)Math.Round(_f, MidpointRounding.ToEven); }
        public static float Sqrt(float _f) { return (float)Math.Sqrt(_f); }
        public static float Pow(float _f, float _p) { return (float)Math.Pow(_f, _p); }
        public static float Sign(float _f) { return _f >= 0f ? 1f : -1f; }
        public static float Max(float _a, float _b) { return Math.Max(_a, _b); }
        public static int Max(int _a, int _b) { return Math.Max(_a, _b); }
        public static float Min(float _a, float _b) { return Math.Min(_a, _b); }
        public static int Min(int _a, int _b) { return Math.Min(_a, _b); }
        public static float Clamp(float _f, float _min, float _max) { return _f < _min ? _min : (_f > _max ? _max : _f); }
        public static int Clamp(int _i, int _min, int _max) { return _i < _min ? _min : (_i > _max ? _max : _i); }
        public static float Clamp01(float _f) { return Clamp(_f, 0f, 1f); }
        public static float Lerp(float _a, float _b, float _t) { return _a + (_b - _a) * Clamp01(_t); }
        public static float Tan(float _f) { return (float)Math.Tan(_f); }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();

        public static int seed
        {
            // Numbers come from System.Random, so a given seed yields a different sequence than
            // the same seed gives in Unity. This property can only be set, whereas Unity's
            // Random.seed can also be read.
            set { rng = new System.Random(value); }
        }

        /// <summary>Excludes max.</summary>
        public static int Range(int _iMin, int _iMax)
        {
            return _iMax <= _iMin ? _iMin : rng.Next(_iMin, _iMax);
        }

        /// <summary>Includes max.</summary>
        public static float Range(float _fMin, float _fMax)
        {
            return _fMin + (_fMax - _fMin) * (float)Math.Min(1.0, rng.Next() / (double)(int.MaxValue - 1));
        }
    }
}
