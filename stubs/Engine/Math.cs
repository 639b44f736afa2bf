// Stand-in for the Unity engine, not the engine: the plain 2-D/3-D value types and math helpers the game's
// scripts use (Vector2, Vector3, Rect, Mathf, Random), written from their callers.
using System;

namespace UnityEngine
{
  public struct Vector2
  {
    public float x;
    public float y;

    public Vector2(float x, float y) { this.x = x; this.y = y; }

    public float this[int index]
    {
      get { return index == 0 ? x : index == 1 ? y : throw new IndexOutOfRangeException("Invalid Vector2 index!"); }
      set { if (index == 0) x = value; else if (index == 1) y = value; else throw new IndexOutOfRangeException("Invalid Vector2 index!"); }
    }

    public static Vector2 zero { get { return new Vector2(0, 0); } }
    public static Vector2 up { get { return new Vector2(0, 1); } }

    public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
    public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
    public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
    public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
    public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
    /// <summary>
    /// Compares exactly, field by field, unlike Unity, where == also counts vectors as equal when
    /// they differ only by a tiny amount.
    /// </summary>
    public static bool operator ==(Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
    public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
    public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

    public override bool Equals(object other) { return other is Vector2 v && this == v; }
    public override int GetHashCode() { return HashCode.Combine(x, y); }
    public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
  }

  public struct Vector3
  {
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }

    public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
    public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
    /// <summary>
    /// Compares exactly, field by field, unlike Unity, where == also counts vectors as equal when
    /// they differ only by a tiny amount.
    /// </summary>
    public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
    public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

    public override bool Equals(object other) { return other is Vector3 v && this == v; }
    public override int GetHashCode() { return HashCode.Combine(x, y, z); }
    public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
  }

  /// <summary>An axis-aligned rectangle: (x, y) is its minimum corner.</summary>
  public struct Rect
  {
    public float x;
    public float y;
    public float width;
    public float height;

    public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y) { }

    public Vector2 position { get { return new Vector2(x, y); } set { x = value.x; y = value.y; } }
    public Vector2 size { get { return new Vector2(width, height); } set { width = value.x; height = value.y; } }
    public float xMin { get { return x; } }
    public float yMin { get { return y; } }
    public float xMax { get { return x + width; } }
    public float yMax { get { return y + height; } }

    /// <summary>True when the two rectangles share some area (touching edges do not count).</summary>
    public bool Overlaps(Rect other)
    {
      return other.xMax > xMin && other.xMin < xMax && other.yMax > yMin && other.yMin < yMax;
    }

    public override string ToString() { return string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height); }
  }

  public static class Mathf
  {
    public static int Min(int a, int b) { return a < b ? a : b; }
    public static float Min(float a, float b) { return a < b ? a : b; }
    public static int Max(int a, int b) { return a > b ? a : b; }
    public static float Max(float a, float b) { return a > b ? a : b; }
    public static float Abs(float f) { return Math.Abs(f); }
    public static int Abs(int i) { return Math.Abs(i); }
    public static int RoundToInt(float f) { return (int)Math.Round(f); }
    public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
    public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
    public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
  }

  /// <summary>Seedable random numbers: int ranges exclude the maximum, float ranges include it.</summary>
  public static class Random
  {
    private static System.Random s_Random = new System.Random();

    /// <summary>
    /// Seeds a System.Random, so a given seed gives a different sequence of numbers than Unity's
    /// own generator.
    /// </summary>
    public static void InitState(int seed) { s_Random = new System.Random(seed); }

    public static int Range(int minInclusive, int maxExclusive)
    {
      if (maxExclusive <= minInclusive) return minInclusive;
      return s_Random.Next(minInclusive, maxExclusive);
    }
  }
}
