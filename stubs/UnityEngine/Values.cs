// Stand-in for UnityEngine (Unity 4): value types (Vector2/3/4, Quaternion, Color, Color32, Bounds, Rect, Ray), Mathf and Random.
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

    public float this[int index]
    {
      get
      {
        if (index == 0) return x;
        if (index == 1) return y;
        throw new IndexOutOfRangeException("Invalid Vector2 index");
      }
      set
      {
        if (index == 0) x = value;
        else if (index == 1) y = value;
        else throw new IndexOutOfRangeException("Invalid Vector2 index");
      }
    }

    public static Vector2 zero { get { return new Vector2(0f, 0f); } }
    public static Vector2 one { get { return new Vector2(1f, 1f); } }
    public static Vector2 up { get { return new Vector2(0f, 1f); } }
    public static Vector2 down { get { return new Vector2(0f, -1f); } }
    public static Vector2 right { get { return new Vector2(1f, 0f); } }
    public static Vector2 left { get { return new Vector2(-1f, 0f); } }

    public float sqrMagnitude { get { return x * x + y * y; } }
    public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

    public Vector2 normalized
    {
      get
      {
        float m = magnitude;
        return m > 1e-5f ? new Vector2(x / m, y / m) : zero;
      }
    }

    public void Normalize()
    {
      this = normalized;
    }

    public void Set(float newX, float newY)
    {
      x = newX;
      y = newY;
    }

    public static float Distance(Vector2 a, Vector2 b) { return (a - b).magnitude; }
    public static float Dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }
    public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { t = Mathf.Clamp01(t); return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t); }
    public static Vector2 Scale(Vector2 a, Vector2 b) { return new Vector2(a.x * b.x, a.y * b.y); }
    public static Vector2 Min(Vector2 a, Vector2 b) { return new Vector2(Math.Min(a.x, b.x), Math.Min(a.y, b.y)); }
    public static Vector2 Max(Vector2 a, Vector2 b) { return new Vector2(Math.Max(a.x, b.x), Math.Max(a.y, b.y)); }

    public static float Angle(Vector2 from, Vector2 to)
    {
      float d = Mathf.Clamp(Dot(from.normalized, to.normalized), -1f, 1f);
      return (float)Math.Acos(d) * Mathf.Rad2Deg;
    }

    public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
    {
      Vector2 d = target - current;
      float m = d.magnitude;
      if (m <= maxDistanceDelta || m == 0f) return target;
      return current + d / m * maxDistanceDelta;
    }

    public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
    public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
    public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
    public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
    public static Vector2 operator *(float d, Vector2 a) { return new Vector2(a.x * d, a.y * d); }
    public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
    public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
    public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }

    public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
    public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

    public override bool Equals(object other) { return other is Vector2 && Equals((Vector2)other); }
    public bool Equals(Vector2 other) { return x.Equals(other.x) && y.Equals(other.y); }
    public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
    public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y); }
    public string ToString(string format) { return "(" + x.ToString(format, CultureInfo.InvariantCulture) + ", " + y.ToString(format, CultureInfo.InvariantCulture) + ")"; }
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

    public Vector3(float x, float y)
    {
      this.x = x;
      this.y = y;
      z = 0f;
    }

    public float this[int index]
    {
      get
      {
        if (index == 0) return x;
        if (index == 1) return y;
        if (index == 2) return z;
        throw new IndexOutOfRangeException("Invalid Vector3 index");
      }
      set
      {
        if (index == 0) x = value;
        else if (index == 1) y = value;
        else if (index == 2) z = value;
        else throw new IndexOutOfRangeException("Invalid Vector3 index");
      }
    }

    public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
    public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
    public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
    public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
    public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
    public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
    public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
    public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }

    public float sqrMagnitude { get { return x * x + y * y + z * z; } }
    public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
    public Vector3 normalized { get { return Normalize(this); } }

    public void Normalize()
    {
      this = Normalize(this);
    }

    public void Set(float newX, float newY, float newZ)
    {
      x = newX;
      y = newY;
      z = newZ;
    }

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
    public static float Magnitude(Vector3 v) { return v.magnitude; }
    public static float SqrMagnitude(Vector3 v) { return v.sqrMagnitude; }

    public static Vector3 Project(Vector3 vector, Vector3 onNormal)
    {
      float d = Dot(onNormal, onNormal);
      return d < float.Epsilon ? zero : onNormal * (Dot(vector, onNormal) / d);
    }

    public static Vector3 Reflect(Vector3 direction, Vector3 normal)
    {
      return direction - 2f * Dot(normal, direction) * normal;
    }

    public static Vector3 ClampMagnitude(Vector3 v, float maxLength)
    {
      return v.sqrMagnitude > maxLength * maxLength ? v.normalized * maxLength : v;
    }

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
      Vector3 d = target - current;
      float m = d.magnitude;
      if (m <= maxDistanceDelta || m < float.Epsilon) return target;
      return current + d / m * maxDistanceDelta;
    }

    public static float Angle(Vector3 from, Vector3 to)
    {
      float d = Mathf.Clamp(Dot(from.normalized, to.normalized), -1f, 1f);
      return (float)Math.Acos(d) * Mathf.Rad2Deg;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
    public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
    public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
    public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

    public override bool Equals(object other) { return other is Vector3 && Equals((Vector3)other); }
    public bool Equals(Vector3 other) { return x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z); }
    public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
    public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }

    public string ToString(string format)
    {
      return "(" + x.ToString(format, CultureInfo.InvariantCulture) + ", " + y.ToString(format, CultureInfo.InvariantCulture) + ", "
        + z.ToString(format, CultureInfo.InvariantCulture) + ")";
    }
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

    public static Vector4 zero { get { return new Vector4(0f, 0f, 0f, 0f); } }
    public static Vector4 one { get { return new Vector4(1f, 1f, 1f, 1f); } }
    public float sqrMagnitude { get { return x * x + y * y + z * z + w * w; } }
    public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }

    public static Vector4 operator +(Vector4 a, Vector4 b) { return new Vector4(a.x + b.x, a.y + b.y, a.z + b.z, a.w + b.w); }
    public static Vector4 operator -(Vector4 a, Vector4 b) { return new Vector4(a.x - b.x, a.y - b.y, a.z - b.z, a.w - b.w); }
    public static Vector4 operator *(Vector4 a, float d) { return new Vector4(a.x * d, a.y * d, a.z * d, a.w * d); }
    public static Vector4 operator /(Vector4 a, float d) { return new Vector4(a.x / d, a.y / d, a.z / d, a.w / d); }
    public static bool operator ==(Vector4 a, Vector4 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
    public static bool operator !=(Vector4 a, Vector4 b) { return !(a == b); }
    public static implicit operator Vector4(Vector3 v) { return new Vector4(v.x, v.y, v.z, 0f); }
    public static implicit operator Vector3(Vector4 v) { return new Vector3(v.x, v.y, v.z); }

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

    public Vector3 eulerAngles
    {
      get
      {
        // Rotation matrix terms for R = Ry * Rx * Rz.
        double m02 = 2.0 * (x * z + w * y);
        double m22 = 1.0 - 2.0 * (x * x + y * y);
        double m10 = 2.0 * (x * y + w * z);
        double m11 = 1.0 - 2.0 * (x * x + z * z);
        double m12 = 2.0 * (y * z - w * x);
        double m00 = 1.0 - 2.0 * (y * y + z * z);
        double m20 = 2.0 * (x * z - w * y);
        double sx = Math.Max(-1.0, Math.Min(1.0, -m12));
        double ex = Math.Asin(sx);
        double ey;
        double ez;
        if (Math.Abs(sx) < 0.9999999)
        {
          ey = Math.Atan2(m02, m22);
          ez = Math.Atan2(m10, m11);
        }
        else
        {
          ey = Math.Atan2(-m20, m00);
          ez = 0.0;
        }
        return new Vector3(WrapDegrees(ex), WrapDegrees(ey), WrapDegrees(ez));
      }
      set
      {
        this = Euler(value);
      }
    }

    private static float WrapDegrees(double radians)
    {
      double d = radians * 180.0 / Math.PI;
      d %= 360.0;
      if (d < 0.0) d += 360.0;
      if (d >= 359.99995) d = 0.0;
      return (float)d;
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

    public static float Angle(Quaternion a, Quaternion b)
    {
      float d = Math.Min(Math.Abs(Dot(a, b)), 1f);
      return d > 0.999999f ? 0f : (float)(Math.Acos(d) * 2.0 * 180.0 / Math.PI);
    }

    public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
    {
      return LerpUnclamped(a, b, Mathf.Clamp01(t));
    }

    public static Quaternion LerpUnclamped(Quaternion a, Quaternion b, float t)
    {
      if (Dot(a, b) < 0f) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
      Quaternion r = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
      return Normalize(r);
    }

    public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
    {
      t = Mathf.Clamp01(t);
      float d = Dot(a, b);
      if (d < 0f)
      {
        b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
        d = -d;
      }
      if (d > 0.9995f) return LerpUnclamped(a, b, t);
      double theta = Math.Acos(d);
      double s = Math.Sin(theta);
      float wa = (float)(Math.Sin((1.0 - t) * theta) / s);
      float wb = (float)(Math.Sin(t * theta) / s);
      return new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
    }

    public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
    {
      float angle = Angle(from, to);
      if (angle == 0f) return to;
      return Slerp(from, to, Math.Min(1f, maxDegreesDelta / angle));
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
    public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
    public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
    public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
    public static Color blue { get { return new Color(0f, 0f, 1f, 1f); } }
    public static Color yellow { get { return new Color(1f, 0.92156863f, 0.015686275f, 1f); } }
    public static Color magenta { get { return new Color(1f, 0f, 1f, 1f); } }
    public static Color cyan { get { return new Color(0f, 1f, 1f, 1f); } }
    public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
    public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
    public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }

    public float grayscale { get { return 0.299f * r + 0.587f * g + 0.114f * b; } }

    public static Color Lerp(Color a, Color b, float t)
    {
      t = Mathf.Clamp01(t);
      return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
    }

    public static Color operator +(Color a, Color b) { return new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a); }
    public static Color operator -(Color a, Color b) { return new Color(a.r - b.r, a.g - b.g, a.b - b.b, a.a - b.a); }
    public static Color operator *(Color a, Color b) { return new Color(a.r * b.r, a.g * b.g, a.b * b.b, a.a * b.a); }
    public static Color operator *(Color a, float d) { return new Color(a.r * d, a.g * d, a.b * d, a.a * d); }
    public static Color operator *(float d, Color a) { return new Color(a.r * d, a.g * d, a.b * d, a.a * d); }
    public static Color operator /(Color a, float d) { return new Color(a.r / d, a.g / d, a.b / d, a.a / d); }
    public static bool operator ==(Color a, Color b) { return (Vector4)a == (Vector4)b; }
    public static bool operator !=(Color a, Color b) { return !(a == b); }
    public static implicit operator Vector4(Color c) { return new Vector4(c.r, c.g, c.b, c.a); }
    public static implicit operator Color(Vector4 v) { return new Color(v.x, v.y, v.z, v.w); }

    public override bool Equals(object other) { return other is Color && this == (Color)other; }
    public override int GetHashCode() { return ((Vector4)this).GetHashCode(); }
    public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
  }

  public struct Color32
  {
    public byte r;
    public byte g;
    public byte b;
    public byte a;

    public Color32(byte r, byte g, byte b, byte a)
    {
      this.r = r;
      this.g = g;
      this.b = b;
      this.a = a;
    }

    public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }

    public static implicit operator Color32(Color c)
    {
      return new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));
    }

    private static byte ToByte(float f)
    {
      return (byte)Math.Round(Mathf.Clamp01(f) * 255f);
    }

    public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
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

    public void Expand(float amount)
    {
      _mExtents += new Vector3(amount, amount, amount) * 0.5f;
    }

    public void Expand(Vector3 amount)
    {
      _mExtents += amount * 0.5f;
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

    public Rect(float x, float y, float width, float height)
    {
      this.x = x;
      this.y = y;
      this.width = width;
      this.height = height;
    }

    public Rect(Vector2 position, Vector2 size)
    {
      x = position.x;
      y = position.y;
      width = size.x;
      height = size.y;
    }

    public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax)
    {
      return new Rect(xmin, ymin, xmax - xmin, ymax - ymin);
    }

    public float xMin { get { return x; } set { float oldMax = xMax; x = value; width = oldMax - x; } }
    public float yMin { get { return y; } set { float oldMax = yMax; y = value; height = oldMax - y; } }
    public float xMax { get { return x + width; } set { width = value - x; } }
    public float yMax { get { return y + height; } set { height = value - y; } }
    public Vector2 position { get { return new Vector2(x, y); } set { x = value.x; y = value.y; } }
    public Vector2 size { get { return new Vector2(width, height); } set { width = value.x; height = value.y; } }
    public Vector2 center { get { return new Vector2(x + width / 2f, y + height / 2f); } set { x = value.x - width / 2f; y = value.y - height / 2f; } }
    public Vector2 min { get { return new Vector2(xMin, yMin); } }
    public Vector2 max { get { return new Vector2(xMax, yMax); } }

    public bool Contains(Vector2 point)
    {
      return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
    }

    public bool Contains(Vector3 point)
    {
      return Contains(new Vector2(point.x, point.y));
    }

    public bool Overlaps(Rect other)
    {
      return other.xMax > xMin && other.xMin < xMax && other.yMax > yMin && other.yMin < yMax;
    }

    public static bool operator ==(Rect a, Rect b) { return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }
    public static bool operator !=(Rect a, Rect b) { return !(a == b); }
    public override bool Equals(object other) { return other is Rect && this == (Rect)other; }
    public override int GetHashCode() { return x.GetHashCode() ^ (width.GetHashCode() << 2) ^ (y.GetHashCode() >> 2) ^ (height.GetHashCode() >> 1); }

    public override string ToString()
    {
      return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
    }
  }

  public struct Ray
  {
    private Vector3 _mOrigin;
    private Vector3 _mDirection;

    public Ray(Vector3 origin, Vector3 direction)
    {
      _mOrigin = origin;
      _mDirection = direction.normalized;
    }

    public Vector3 origin { get { return _mOrigin; } set { _mOrigin = value; } }
    public Vector3 direction { get { return _mDirection; } set { _mDirection = value.normalized; } }
    public Vector3 GetPoint(float distance) { return _mOrigin + _mDirection * distance; }
    public override string ToString() { return "Origin: " + _mOrigin + ", Dir: " + _mDirection; }
  }

  public static class Mathf
  {
    public const float PI = (float)Math.PI;
    public const float Infinity = float.PositiveInfinity;
    public const float NegativeInfinity = float.NegativeInfinity;
    public const float Deg2Rad = (float)(Math.PI / 180.0);
    public const float Rad2Deg = (float)(180.0 / Math.PI);
    public static readonly float Epsilon = float.Epsilon;

    public static float Abs(float f) { return Math.Abs(f); }
    public static int Abs(int value) { return Math.Abs(value); }
    public static float Sin(float f) { return (float)Math.Sin(f); }
    public static float Cos(float f) { return (float)Math.Cos(f); }
    public static float Tan(float f) { return (float)Math.Tan(f); }
    public static float Asin(float f) { return (float)Math.Asin(f); }
    public static float Acos(float f) { return (float)Math.Acos(f); }
    public static float Atan(float f) { return (float)Math.Atan(f); }
    public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
    public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
    public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
    public static float Exp(float power) { return (float)Math.Exp(power); }
    public static float Log(float f) { return (float)Math.Log(f); }
    public static float Log(float f, float p) { return (float)Math.Log(f, p); }
    public static float Log10(float f) { return (float)Math.Log10(f); }
    public static float Floor(float f) { return (float)Math.Floor(f); }
    public static float Ceil(float f) { return (float)Math.Ceiling(f); }
    public static float Round(float f) { return (float)Math.Round(f); }
    public static int FloorToInt(float f) { return (int)Math.Floor(f); }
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
    public static int Min(int a, int b) { return a < b ? a : b; }
    public static float Max(float a, float b) { return a > b ? a : b; }
    public static int Max(int a, int b) { return a > b ? a : b; }

    public static float Min(params float[] values)
    {
      if (values.Length == 0) return 0f;
      float m = values[0];
      for (int i = 1; i < values.Length; i++) if (values[i] < m) m = values[i];
      return m;
    }

    public static int Min(params int[] values)
    {
      if (values.Length == 0) return 0;
      int m = values[0];
      for (int i = 1; i < values.Length; i++) if (values[i] < m) m = values[i];
      return m;
    }

    public static float Max(params float[] values)
    {
      if (values.Length == 0) return 0f;
      float m = values[0];
      for (int i = 1; i < values.Length; i++) if (values[i] > m) m = values[i];
      return m;
    }

    public static int Max(params int[] values)
    {
      if (values.Length == 0) return 0;
      int m = values[0];
      for (int i = 1; i < values.Length; i++) if (values[i] > m) m = values[i];
      return m;
    }

    public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
    public static float LerpUnclamped(float a, float b, float t) { return a + (b - a) * t; }
    public static float InverseLerp(float a, float b, float value) { return a != b ? Clamp01((value - a) / (b - a)) : 0f; }

    public static bool Approximately(float a, float b)
    {
      return Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), Epsilon * 8f);
    }

    public static float MoveTowards(float current, float target, float maxDelta)
    {
      if (Math.Abs(target - current) <= maxDelta) return target;
      return current + Sign(target - current) * maxDelta;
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

    public static float SmoothStep(float from, float to, float t)
    {
      t = Clamp01(t);
      t = -2f * t * t * t + 3f * t * t;
      return to * t + from * (1f - t);
    }

    public static float DeltaAngle(float current, float target)
    {
      float d = Repeat(target - current, 360f);
      if (d > 180f) d -= 360f;
      return d;
    }

    public static float LerpAngle(float a, float b, float t)
    {
      return a + DeltaAngle(a, b) * Clamp01(t);
    }

    public static bool IsPowerOfTwo(int value) { return value > 0 && (value & (value - 1)) == 0; }
  }

  public static class Random
  {
    private static int sSeed = Environment.TickCount;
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

    public static Vector2 insideUnitCircle
    {
      get
      {
        while (true)
        {
          Vector2 p = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
          if (p.sqrMagnitude <= 1f) return p;
        }
      }
    }

    public static Vector3 insideUnitSphere
    {
      get
      {
        while (true)
        {
          Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
          if (p.sqrMagnitude <= 1f) return p;
        }
      }
    }

    public static Vector3 onUnitSphere
    {
      get
      {
        while (true)
        {
          Vector3 p = insideUnitSphere;
          if (p.sqrMagnitude > 1e-6f) return p.normalized;
        }
      }
    }

    public static Quaternion rotation
    {
      get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); }
    }
  }
}
