// Stand-in for the Unity engine's physics: colliders, rigidbodies, joints, contacts and raycasts
// against the enabled colliders' shapes. Nothing is simulated: bodies move only when a script or
// the host moves them, and the host delivers trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		/// <summary>Distance along the ray to the shape, or null; a ray starting inside misses.</summary>
		internal virtual float? Intersect(Ray ray, out Vector3 normal) { normal = Vector3.zero; return null; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override float? Intersect(Ray ray, out Vector3 normal)
		{
			normal = Vector3.zero;
			Quaternion inv = Quaternion.Inverse(transform.rotation);
			Vector3 s = transform.lossyScale, c = transform.TransformPoint(center);
			Vector3 o = inv * (ray.origin - c), d = inv * ray.direction;
			float[] lo = { o.x / s.x, o.y / s.y, o.z / s.z }, ld = { d.x / s.x, d.y / s.y, d.z / s.z };
			float[] half = { size.x / 2, size.y / 2, size.z / 2 };
			if (Enumerable.Range(0, 3).All(i => Math.Abs(lo[i]) <= half[i])) return null;
			float tmin = 0, tmax = float.MaxValue;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ld[i]) < 1e-9f)
				{
					if (Math.Abs(lo[i]) > half[i]) return null;
					continue;
				}
				float t1 = (-half[i] - lo[i]) / ld[i], t2 = (half[i] - lo[i]) / ld[i];
				if (t1 > t2) (t1, t2) = (t2, t1);
				if (t1 > tmin) { tmin = t1; axis = i; }
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return null;
			}
			if (axis < 0) return null;
			Vector3 n = Vector3.zero;
			float sign = ld[axis] > 0 ? -1 : 1;
			if (axis == 0) n.x = sign; else if (axis == 1) n.y = sign; else n.z = sign;
			normal = transform.rotation * n;
			return tmin;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override float? Intersect(Ray ray, out Vector3 normal)
		{
			normal = Vector3.zero;
			Vector3 s = transform.lossyScale, c = transform.TransformPoint(center);
			float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			Vector3 oc = ray.origin - c;
			if (oc.sqrMagnitude <= r * r) return null;
			float b = Vector3.Dot(oc, ray.direction), disc = b * b - (oc.sqrMagnitude - r * r);
			if (disc < 0) return null;
			float t = -b - (float)Math.Sqrt(disc);
			if (t < 0) return null;
			normal = (ray.GetPoint(t) - c).normalized;
			return t;
		}
	}

	/// <summary>
	/// No mass is kept, so AddForce adds force times fixedDeltaTime straight to velocity as if
	/// every body had mass 1, whereas Unity divides by the body's mass.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic;

		public Vector3 position { get => transform.position; set => transform.position = value; }
		/// <summary>A force applied for one physics step of Time.fixedDeltaTime.</summary>
		public void AddForce(Vector3 force) => velocity += force * Time.fixedDeltaTime;
		/// <summary>Nothing is simulated, so a body never falls asleep.</summary>
		public void WakeUp() { }
		public bool IsSleeping() => false;
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody;
	}

	public class SpringJoint : Joint { }

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public ContactPoint(Vector3 point, Vector3 normal) { this.point = point; this.normal = normal; }
	}

	public class Collision
	{
		/// <summary>Made by the host when it delivers a contact with the other collider; an exit carries no contacts.</summary>
		public Collision(Collider other, params ContactPoint[] contacts)
		{
			collider = other;
			this.contacts = contacts;
		}
		public Collider collider { get; }
		public ContactPoint[] contacts { get; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
		public Rigidbody rigidbody => collider.rigidbody;
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
	}

	public struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null };
		/// <summary>
		/// An unknown name is appended to the list and gets the next index in this stub, whereas
		/// Unity's NameToLayer returns -1 for a layer that is not defined.
		/// </summary>
		public static int NameToLayer(string name)
		{
			int i = names.IndexOf(name);
			if (i >= 0) return i;
			names.Add(name);
			return names.Count - 1;
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

		public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
		{
			if (a == null || b == null) return;
			if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
			else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
		}
		public static bool GetIgnoreCollision(Collider a, Collider b) => ignored.Contains((a, b));
		internal static void Reset() => ignored.Clear();

		/// <summary>
		/// Hits come back sorted nearest first in this stub, whereas Unity's RaycastAll gives them
		/// in no set order.
		/// </summary>
		public static RaycastHit[] RaycastAll(Ray ray, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			var hits = new List<RaycastHit>();
			foreach (var c in World.SceneObjects().OfType<Collider>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0))
			{
				float? t = c.Intersect(ray, out Vector3 n);
				if (t.HasValue && t.Value <= distance)
					hits.Add(new RaycastHit { point = ray.GetPoint(t.Value), normal = n, distance = t.Value, collider = c });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask = DefaultRaycastLayers)
		{
			var hits = RaycastAll(ray, distance, layerMask);
			hitInfo = hits.FirstOrDefault();
			return hits.Length > 0;
		}
	}
}
