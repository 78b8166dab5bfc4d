// A stand-in for Unity's engine, written for this project from the calls in src/:
// vectors, rotations, time, random numbers and box-shaped physics.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Math.Clamp(t, 0f, 1f); return a + (b - a) * t; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		static Quaternion AngleAxis(float degrees, Vector3 axis)
		{
			double half = degrees * Math.PI / 360;
			Vector3 v = axis * (float)Math.Sin(half);
			return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
		}

		// Unity's order: around z, then x, then y.
		public static Quaternion Euler(Vector3 e) { return AngleAxis(e.y, Vector3.up) * AngleAxis(e.x, new Vector3(1, 0, 0)) * AngleAxis(e.z, Vector3.forward); }

		public static Quaternion LookRotation(Vector3 forward)
		{
			Vector3 f = forward.normalized;
			if (f.magnitude == 0) return identity;
			float yaw = (float)(Math.Atan2(f.x, f.z) * 180 / Math.PI);
			float pitch = (float)(-Math.Asin(Math.Clamp(f.y, -1f, 1f)) * 180 / Math.PI);
			return Euler(new Vector3(pitch, yaw, 0));
		}

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			float s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
			Quaternion q = new Quaternion(a.x + (s * b.x - a.x) * t, a.y + (s * b.y - a.y) * t, a.z + (s * b.z - a.z) * t, a.w + (s * b.w - a.w) * t);
			float m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
	}

	public static class Random
	{
		static readonly System.Random rng = new System.Random();

		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }

		// As Unity's: the int max is left out.
		public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public struct Bounds
	{
		public Vector3 center, size;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

		public Vector3 min { get { return center - size / 2; } }
		public Vector3 max { get { return center + size / 2; } }

		public bool Contains(Vector3 p) { return Intersects(new Bounds(p, Vector3.zero)); }

		public bool Intersects(Bounds b)
		{
			for (int i = 0; i < 3; i++)
				if (min[i] > b.max[i] || b.min[i] > max[i]) return false;
			return true;
		}
	}

	/// <summary>
	/// An axis-aligned box around its object's position; it does not turn with the object.
	/// </summary>
	public class Collider : Component
	{
		/// <summary>
		/// Unity keeps size and center on BoxCollider, not on Collider itself; here every collider
		/// is this box.
		/// </summary>
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public bool isTrigger;

		public Bounds bounds { get { return new Bounds(transform.position + center, size); } }
	}

	public class CharacterController : Collider
	{
		public bool isGrounded { get; private set; }

		// Moves, then stands on the top of any solid box that it sinks into from above.
		public void Move(Vector3 motion)
		{
			// Walls do not stop the move here, unlike Unity's controller, which collides with them
			// and slides along. Only a box sunk into from above lifts it back.
			transform.position += motion;
			isGrounded = false;
			foreach (Collider c in Host.Colliders())
			{
				Bounds me = bounds, b = c.bounds;
				if (c == this || c.isTrigger || !me.Intersects(b) || me.center.y <= b.max.y) continue;
				transform.position += new Vector3(0, b.max.y - me.min.y, 0);
				isGrounded = true;
			}
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity); }

		// The nearest box that the ray enters; boxes holding its start are passed over.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			Vector3 d = direction.normalized;
			hit = new RaycastHit();
			float best = maxDistance;
			foreach (Collider c in Host.Colliders())
			{
				Bounds b = c.bounds;
				if (b.Contains(origin)) continue;
				float near = 0, far = best;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					if (d[i] == 0) { if (origin[i] < b.min[i] || origin[i] > b.max[i]) far = -1; continue; }
					float t1 = (b.min[i] - origin[i]) / d[i], t2 = (b.max[i] - origin[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near > far || near >= best) continue;
				best = near;
				hit = new RaycastHit { point = origin + d * near, collider = c };
			}
			return hit.collider != null;
		}
	}
}
