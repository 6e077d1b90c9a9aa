// Stand-in for Unity's value types: Vector2, Vector3, Quaternion, Color, Rect, Bounds.
namespace UnityEngine {

/// <summary>
/// Plain value structs with only the members the game uses; the vectors add, subtract and print to
/// one decimal.
/// </summary>
public struct Vector2 {
	public float x, y;
	public Vector2 (float x, float y) { this.x = x; this.y = y; }
	public override string ToString () { return string.Format("({0:F1}, {1:F1})", x, y); }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public Vector3 (float x, float y) : this(x, y, 0f) {}
	public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static implicit operator Vector2 (Vector3 v) { return new Vector2(v.x, v.y); }
	public override string ToString () { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
}

public struct Quaternion {
	public float x, y, z, w;
	public static Quaternion identity { get { return new Quaternion { w = 1f }; } }
}

public struct Color {
	public float r, g, b, a;
	public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
}

public struct Rect {
	public float x, y, width, height;
	public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

public struct Bounds {
	public Bounds (Vector3 size) { this.size = size; }
	public Vector3 size { get; }
}

}
