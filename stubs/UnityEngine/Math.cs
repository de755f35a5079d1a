// Stand-in for the Unity engine's math types (Vector2, Vector3, Quaternion, Mathf, Random) and its
// ray-cast results.
using System.Globalization;

namespace UnityEngine {

public struct Vector2 {

	public float x, y;

	public Vector2 (float x, float y)
	{
		this.x = x;
		this.y = y;
	}

	public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
	public static Vector2 operator * (Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
	public static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x, v.y, 0); }
	public static implicit operator Vector2 (Vector3 v) { return new Vector2(v.x, v.y); }

	public override string ToString ()
	{
		return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
	}
}

public struct Vector3 {

	public float x, y, z;

	public Vector3 (float x, float y, float z = 0)
	{
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

	public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

	public static Vector3 Normalize (Vector3 v)
	{
		float length = (float)System.Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
		return length > 1e-5f ? v * (1 / length) : zero;
	}

	public override string ToString ()
	{
		return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
	}
}

// Only turns about the axes are kept, as Euler angles in degrees.
public struct Quaternion {

	public Vector3 eulerAngles;

	public static Quaternion identity { get { return new Quaternion(); } }

	/// <summary>
	/// Prints the stored Euler angles, where Unity prints the four quaternion components.
	/// </summary>
	public override string ToString ()
	{
		return eulerAngles.ToString();
	}
}

public struct RaycastHit { }

public struct RaycastHit2D {

	public Collider2D collider;

	public static implicit operator bool (RaycastHit2D hit)
	{
		return hit.collider != null;
	}
}

public static class Mathf {

	public static float Abs (float f)
	{
		return System.Math.Abs(f);
	}
}

public static class Random {

	static System.Random generator = new System.Random();

	// max is excluded.
	public static int Range (int min, int max)
	{
		return generator.Next(min, max);
	}

	/// <summary>
	/// Unlike Unity's float Range, which can return max, this gives values in [min, max), since
	/// NextDouble stays below 1.
	/// </summary>
	public static float Range (float min, float max)
	{
		return min + (float)generator.NextDouble() * (max - min);
	}
}

}
