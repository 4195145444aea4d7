// Stand-in for UnityEngine (Unity 4): value types (Vector2/3/4, Quaternion, Color, Bounds, Rect), Mathf and Random.
using System;
using System.Globalization;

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

    public static Vector2 zero { get { return new Vector2(0f, 0f); } }
    public static Vector2 one { get { return new Vector2(1f, 1f); } }

    public float sqrMagnitude { get { return x * x + y * y; } }

    public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { t = Mathf.Clamp01(t); return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t); }

    public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }

    public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
    public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

    public override bool Equals(object other) { return other is Vector2 && Equals((Vector2)other); }
    public bool Equals(Vector2 other) { return x.Equals(other.x) && y.Equals(other.y); }
    public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
    public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y); }
  }

  public struct Vector3
  {
    public const float kEpsilon = 1E-05f;

    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z)
    {
      this.x = x;
      this.y = y;
      this.z = z;
    }

    public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
    public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
    public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
    public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
    public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
    public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

    public float sqrMagnitude { get { return x * x + y * y + z * z; } }
    public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
    public Vector3 normalized { get { return Normalize(this); } }

    public static Vector3 Normalize(Vector3 v)
    {
      float m = v.magnitude;
      return m > kEpsilon ? v / m : zero;
    }

    public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
    public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
    public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
    public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
    public static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)); }
    public static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)); }
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return LerpUnclamped(a, b, Mathf.Clamp01(t)); }
    public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t) { return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t); }

    public static Vector3 ClampMagnitude(Vector3 v, float maxLength)
    {
      return v.sqrMagnitude > maxLength * maxLength ? v.normalized * maxLength : v;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
    public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
    public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

    public override bool Equals(object other) { return other is Vector3 && Equals((Vector3)other); }
    public bool Equals(Vector3 other) { return x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z); }
    public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
    public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
  }

  public struct Vector4
  {
    public float x;
    public float y;
    public float z;
    public float w;

    public Vector4(float x, float y, float z, float w)
    {
      this.x = x;
      this.y = y;
      this.z = z;
      this.w = w;
    }

    public float sqrMagnitude { get { return x * x + y * y + z * z + w * w; } }

    public static Vector4 operator -(Vector4 a, Vector4 b) { return new Vector4(a.x - b.x, a.y - b.y, a.z - b.z, a.w - b.w); }
    public static bool operator ==(Vector4 a, Vector4 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
    public static bool operator !=(Vector4 a, Vector4 b) { return !(a == b); }

    /// <summary>
    /// Equals here goes through the approximate == (squared difference below 9.99999944E-11),
    /// unlike Unity, whose Vector4.Equals compares each component exactly, so two vectors that
    /// differ slightly are Equal here but not in Unity.
    /// </summary>
    public override bool Equals(object other) { return other is Vector4 && this == (Vector4)other; }
    public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }
    public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
  }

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

    public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

    // Unity applies euler angles in Z, X, Y order: q = Ry * Rx * Rz.
    public static Quaternion Euler(float x, float y, float z)
    {
      return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
    }

    public static Quaternion Euler(Vector3 euler)
    {
      return Euler(euler.x, euler.y, euler.z);
    }

    public static Quaternion AngleAxis(float angle, Vector3 axis)
    {
      Vector3 n = axis.normalized;
      if (n.sqrMagnitude < 1e-12f) return identity;
      double half = angle * Mathf.Deg2Rad * 0.5;
      float s = (float)Math.Sin(half);
      return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
    }

    public static Quaternion Inverse(Quaternion q)
    {
      float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
      if (n < 1e-12f) return identity;
      return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
    }

    public static float Dot(Quaternion a, Quaternion b)
    {
      return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
    }

    public static Quaternion FromToRotation(Vector3 from, Vector3 to)
    {
      Vector3 a = from.normalized;
      Vector3 b = to.normalized;
      float d = Vector3.Dot(a, b);
      if (d > 0.999999f) return identity;
      if (d < -0.999999f)
      {
        Vector3 axis = Vector3.Cross(Vector3.right, a);
        if (axis.sqrMagnitude < 1e-6f) axis = Vector3.Cross(Vector3.up, a);
        return AngleAxis(180f, axis);
      }
      Vector3 c = Vector3.Cross(a, b);
      return Normalize(new Quaternion(c.x, c.y, c.z, 1f + d));
    }

    private static Quaternion Normalize(Quaternion q)
    {
      float m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
      if (m < 1e-12f) return identity;
      return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
    }

    public static Quaternion operator *(Quaternion a, Quaternion b)
    {
      return new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
        a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
      // v' = v + 2w (q x v) + 2 q x (q x v), with q the vector part.
      Vector3 u = new Vector3(q.x, q.y, q.z);
      Vector3 t = 2f * Vector3.Cross(u, v);
      return v + q.w * t + Vector3.Cross(u, t);
    }

    public static bool operator ==(Quaternion a, Quaternion b) { return Dot(a, b) > 0.999999f; }
    public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }

    /// <summary>
    /// Equals here uses the dot-product test of ==, so two nearly identical rotations count as
    /// equal, unlike Unity, whose Quaternion.Equals compares x, y, z and w exactly.
    /// </summary>
    public override bool Equals(object other) { return other is Quaternion && this == (Quaternion)other; }
    public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }
    public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
  }

  public struct Color
  {
    public float r;
    public float g;
    public float b;
    public float a;

    public Color(float r, float g, float b, float a)
    {
      this.r = r;
      this.g = g;
      this.b = b;
      this.a = a;
    }

    public Color(float r, float g, float b)
    {
      this.r = r;
      this.g = g;
      this.b = b;
      a = 1f;
    }

    public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
    public static Color yellow { get { return new Color(1f, 0.92156863f, 0.015686275f, 1f); } }
    public static Color magenta { get { return new Color(1f, 0f, 1f, 1f); } }

    public static Color Lerp(Color a, Color b, float t)
    {
      t = Mathf.Clamp01(t);
      return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
    }

    public static bool operator ==(Color a, Color b) { return (Vector4)a == (Vector4)b; }
    public static bool operator !=(Color a, Color b) { return !(a == b); }
    public static implicit operator Vector4(Color c) { return new Vector4(c.r, c.g, c.b, c.a); }

    /// <summary>
    /// Equals here goes through the approximate Vector4 ==, unlike Unity, whose Color.Equals
    /// compares r, g, b and a exactly.
    /// </summary>
    public override bool Equals(object other) { return other is Color && this == (Color)other; }
    public override int GetHashCode() { return ((Vector4)this).GetHashCode(); }
    public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
  }

  public struct Bounds
  {
    private Vector3 _mCenter;
    private Vector3 _mExtents;

    public Bounds(Vector3 center, Vector3 size)
    {
      _mCenter = center;
      _mExtents = size * 0.5f;
    }

    public Vector3 center { get { return _mCenter; } set { _mCenter = value; } }
    public Vector3 extents { get { return _mExtents; } set { _mExtents = value; } }
    public Vector3 size { get { return _mExtents * 2f; } set { _mExtents = value * 0.5f; } }
    public Vector3 min { get { return _mCenter - _mExtents; } set { SetMinMax(value, max); } }
    public Vector3 max { get { return _mCenter + _mExtents; } set { SetMinMax(min, value); } }

    public void SetMinMax(Vector3 min, Vector3 max)
    {
      _mExtents = (max - min) * 0.5f;
      _mCenter = min + _mExtents;
    }

    public void Encapsulate(Vector3 point)
    {
      SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point));
    }

    public void Encapsulate(Bounds bounds)
    {
      Encapsulate(bounds.center - bounds.extents);
      Encapsulate(bounds.center + bounds.extents);
    }

    public bool Contains(Vector3 point)
    {
      Vector3 lo = min;
      Vector3 hi = max;
      return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y && point.z >= lo.z && point.z <= hi.z;
    }

    public bool Intersects(Bounds other)
    {
      Vector3 lo = min;
      Vector3 hi = max;
      Vector3 olo = other.min;
      Vector3 ohi = other.max;
      return lo.x <= ohi.x && hi.x >= olo.x && lo.y <= ohi.y && hi.y >= olo.y && lo.z <= ohi.z && hi.z >= olo.z;
    }

    public Vector3 ClosestPoint(Vector3 point)
    {
      return Vector3.Min(Vector3.Max(point, min), max);
    }

    public float SqrDistance(Vector3 point)
    {
      return (ClosestPoint(point) - point).sqrMagnitude;
    }

    public static bool operator ==(Bounds a, Bounds b) { return a.center == b.center && a.extents == b.extents; }
    public static bool operator !=(Bounds a, Bounds b) { return !(a == b); }
    /// <summary>
    /// Equals goes through ==, which compares center and extents with the approximate Vector3 ==,
    /// unlike Unity, whose Bounds.Equals compares them exactly.
    /// </summary>
    public override bool Equals(object other) { return other is Bounds && this == (Bounds)other; }
    public override int GetHashCode() { return _mCenter.GetHashCode() ^ (_mExtents.GetHashCode() << 2); }
    public override string ToString() { return "Center: " + _mCenter + ", Extents: " + _mExtents; }
  }

  public struct Rect
  {
    public float x;
    public float y;
    public float width;
    public float height;

    public static bool operator ==(Rect a, Rect b) { return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }
    public static bool operator !=(Rect a, Rect b) { return !(a == b); }
    public override bool Equals(object other) { return other is Rect && this == (Rect)other; }
    public override int GetHashCode() { return x.GetHashCode() ^ (width.GetHashCode() << 2) ^ (y.GetHashCode() >> 2) ^ (height.GetHashCode() >> 1); }

    public override string ToString()
    {
      return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
    }
  }

  public static class Mathf
  {
    public const float PI = (float)Math.PI;
    public const float Deg2Rad = (float)(Math.PI / 180.0);
    public const float Rad2Deg = (float)(180.0 / Math.PI);
    public static readonly float Epsilon = float.Epsilon;

    public static float Abs(float f) { return Math.Abs(f); }
    public static float Sin(float f) { return (float)Math.Sin(f); }
    public static float Acos(float f) { return (float)Math.Acos(f); }
    public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
    public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
    public static float Floor(float f) { return (float)Math.Floor(f); }
    public static float Round(float f) { return (float)Math.Round(f); }
    public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
    public static int RoundToInt(float f) { return (int)Math.Round(f); }
    public static float Sign(float f) { return f >= 0f ? 1f : -1f; }

    public static float Clamp(float value, float min, float max)
    {
      if (value < min) return min;
      if (value > max) return max;
      return value;
    }

    public static int Clamp(int value, int min, int max)
    {
      if (value < min) return min;
      if (value > max) return max;
      return value;
    }

    public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }

    public static float Min(float a, float b) { return a < b ? a : b; }
    public static float Max(float a, float b) { return a > b ? a : b; }

    public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

    public static bool Approximately(float a, float b)
    {
      return Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), Epsilon * 8f);
    }

    public static float Repeat(float t, float length)
    {
      return Clamp(t - Floor(t / length) * length, 0f, length);
    }

    public static float PingPong(float t, float length)
    {
      t = Repeat(t, length * 2f);
      return length - Math.Abs(t - length);
    }
  }

  public static class Random
  {
    private static int sSeed = Environment.TickCount;
    /// <summary>
    /// Numbers come from System.Random, so a given seed yields a different sequence in this stub
    /// than in Unity, whose own generator is not System.Random.
    /// </summary>
    private static System.Random sRandom = new System.Random(sSeed);

    public static int seed
    {
      get { return sSeed; }
      set
      {
        sSeed = value;
        sRandom = new System.Random(value);
      }
    }

    // A float in [0, 1], both ends included as in Unity.
    public static float value
    {
      get { return sRandom.Next(0, 0x1000001) / (float)0x1000000; }
    }

    public static float Range(float min, float max)
    {
      return min + (max - min) * value;
    }

    public static int Range(int min, int max)
    {
      if (min == max) return min;
      if (min < max) return sRandom.Next(min, max);
      return max + 1 + sRandom.Next(0, min - max);
    }
  }
}
