// Stands in for the Unity engine: its vector, rotation, rectangle, colour and random types, and the raycast.
using System;

namespace UnityEngine {

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 right { get { return new Vector3(1, 0, 0); } }
	public static Vector3 up { get { return new Vector3(0, 1, 0); } }
	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
	public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
	public float sqrMagnitude { get { return Dot(this, this); } }
	public override string ToString() { return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
}

public struct Quaternion {
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
	public static Quaternion AngleAxis(float angle, Vector3 axis) {
		double half = angle * Math.PI / 360;
		float s = (float)(Math.Sin(half) / Math.Sqrt(axis.sqrMagnitude));
		return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
	}
	/// <summary>Turns by z, then x, then y degrees.</summary>
	public static Quaternion Euler(float x, float y, float z) {
		return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
	}
	public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
	public static Quaternion operator *(Quaternion a, Quaternion b) {
		return new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}
	public static Vector3 operator *(Quaternion q, Vector3 v) {
		Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
		return new Vector3(r.x, r.y, r.z);
	}
	public override string ToString() { return string.Format("({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", x, y, z, w); }
}

public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	public bool Contains(Vector3 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
	public override string ToString() { return string.Format("({0:0.#}, {1:0.#}, {2:0.#}x{3:0.#})", x, y, width, height); }
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static Color white { get { return new Color(1, 1, 1, 1); } }
	public static Color red { get { return new Color(1, 0, 0, 1); } }
	public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
	public static Color green { get { return new Color(0, 1, 0, 1); } }
	public override string ToString() { return string.Format("rgba({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r, g, b, a); }
}

public static class Mathf {
	public static float Abs(float f) { return Math.Abs(f); }
	public static float Clamp01(float f) { return Math.Clamp(f, 0, 1); }
	public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
}

public static class Random {
	static System.Random random = new System.Random();
	/// <summary>The maximum is excluded.</summary>
	public static int Range(int min, int max) { return random.Next(min, max); }
	/// <summary>
	/// The maximum is never returned here, because NextDouble is below 1. Unity's float Range can
	/// return its maximum.
	/// </summary>
	public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
}

public struct Ray {
	public Vector3 origin, direction;
	/// <summary>
	/// The direction is stored as given, unlike Unity's Ray, which normalizes it.
	/// </summary>
	public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
}

public struct RaycastHit {
	public Collider collider;
}

/// <summary>A sphere around the object's position.</summary>
public class Collider : Component {
	public Vector3 center;
	public float radius = 1;
}

public static class Physics {
	public static bool Raycast(Ray ray, out RaycastHit hit, float distance) {
		hit = new RaycastHit();
		foreach (Collider c in Object.FindObjectsOfType(typeof(Collider))) {
			Vector3 toCenter = c.transform.position + c.center - ray.origin;
			float along = Vector3.Dot(toCenter, ray.direction);
			// Every Collider is tested as a sphere of the given radius around its centre.
			// Distances are measured in units of the direction's length, so they match Unity only
			// for a unit direction.
			if (along >= 0 && along <= distance && toCenter.sqrMagnitude - along * along <= c.radius * c.radius) {
				distance = along;
				hit.collider = c;
			}
		}
		return hit.collider;
	}
}

/// <summary>An orthographic camera looking along its forward axis.</summary>
public class Camera : Behaviour {
	public float orthographicSize = 5;
	public static Camera main {
		get {
			GameObject go = GameObject.FindWithTag("MainCamera");
			return go ? (Camera)go.GetComponent(typeof(Camera)) : null;
		}
	}
	public Ray ScreenPointToRay(Vector3 point) {
		float unitsPerPixel = 2 * orthographicSize / Screen.height;
		Vector3 offset = new Vector3(point.x - Screen.width / 2f, point.y - Screen.height / 2f, 0) * unitsPerPixel;
		return new Ray(transform.position + transform.rotation * offset, transform.rotation * Vector3.forward);
	}
}
}
