// Stand-in for the Unity engine's physics (not the engine itself): bodies under gravity, drag and
// forces, axis-aligned box colliders, rays, sphere overlaps, contacts and the character controller.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	/// <summary>
	/// Only the three rotation flags are defined, whereas Unity also has position and combined
	/// flags; Simulate never reads constraints or angularVelocity and turns no body.
	/// </summary>
	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64 }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal Vector3 Center => transform.TransformPoint(center);
		/// <summary>
		/// Every collider is an axis-aligned box sized by scale alone, so a rotated transform does
		/// not turn it the way Unity's BoxCollider turns.
		/// </summary>
		internal virtual Vector3 Extents => Abs(Vector3.Scale(transform.lossyScale, size)) * 0.5f;
		static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
		internal bool Usable => enabled && gameObject.activeInHierarchy;
	}

	public class BoxCollider : Collider { }

	public struct Ray { public Vector3 origin, direction; }

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform => collider ? collider.transform : null;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public class ControllerColliderHit
	{
		public Collider collider;
		public Vector3 normal, point, moveDirection;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, drag;
		public bool useGravity = true, isKinematic;
		public RigidbodyConstraints constraints;
		internal Vector3 force;
		internal HashSet<Collider> touching = new HashSet<Collider>();
		internal override void Reset(GameObject go) { base.Reset(go); touching = new HashSet<Collider>(); force = Vector3.zero; }

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
		{
			switch (mode)
			{
				case ForceMode.Force: force += f / mass; break;
				case ForceMode.Acceleration: force += f; break;
				case ForceMode.Impulse: velocity += f / mass; break;
				default: velocity += f; break;
			}
		}
	}

	public class CharacterController : Collider
	{
		public float height = 2f, radius = 0.5f;
		public Vector3 velocity { get; private set; }
		public bool isGrounded { get; private set; }
		/// <summary>
		/// The controller is a box of the capsule's radius and half-height, not Unity's capsule.
		/// </summary>
		internal override Vector3 Extents => Vector3.Scale(new Vector3(radius, height / 2f, radius), transform.lossyScale);

		/// <summary>Moves by the motion, stopping at colliders axis by axis so that the body slides
		/// along them; grounded when the downward part was stopped.</summary>
		public void Move(Vector3 motion)
		{
			// Returns nothing, whereas Unity's Move returns collision flags.
			if (!enabled) return;
			Vector3 start = transform.position;
			var hits = new List<Collider>();
			var colliders = Physics.Usable();
			bool grounded = false;
			for (int axis = 0; axis < 3; axis++)
			{
				var hit = Physics.Slide(this, axis, motion[axis], colliders);
				if (hit != null) { hits.Add(hit); if (axis == 1 && motion.y <= 0) grounded = true; }
			}
			isGrounded = grounded;
			velocity = Time.deltaTime > 0 ? (transform.position - start) / Time.deltaTime : Vector3.zero;
			// The hit point given is the collider's centre and its normal stays zero, whereas
			// Unity reports the contact point and the surface normal.
			foreach (var h in hits)
				gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = h, moveDirection = motion.normalized, point = h.Center });
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		const float Skin = 0.001f;

		/// <summary>Every collider and body, in the order they were made.</summary>
		internal static readonly List<Component> parts = new List<Component>();
		internal static List<Collider> Usable() => parts.OfType<Collider>().Where(c => c.Usable).ToList();

		static bool Inside(Collider c, Vector3 p)
		{
			Vector3 d = p - c.Center, e = c.Extents;
			return Math.Abs(d.x) < e.x && Math.Abs(d.y) < e.y && Math.Abs(d.z) < e.z;
		}

		/// <summary>The nearest collider on the ray; colliders that hold the origin are not seen.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = default;
			Vector3 dir = direction.normalized;
			float best = maxDistance;
			foreach (var c in Usable())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || Inside(c, origin)) continue;
				Vector3 lo = c.Center - c.Extents, hi = c.Center + c.Extents;
				float tmin = 0, tmax = float.PositiveInfinity;
				int axisHit = -1;
				bool miss = false;
				for (int a = 0; a < 3 && !miss; a++)
				{
					if (Math.Abs(dir[a]) < 1e-8f) { miss = origin[a] < lo[a] || origin[a] > hi[a]; continue; }
					float t1 = (lo[a] - origin[a]) / dir[a], t2 = (hi[a] - origin[a]) / dir[a];
					if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
					if (t1 > tmin) { tmin = t1; axisHit = a; }
					tmax = Math.Min(tmax, t2);
					miss = tmin > tmax;
				}
				if (miss || tmin > best) continue;
				best = tmin;
				Vector3 n = Vector3.zero;
				if (axisHit >= 0) n[axisHit] = -Math.Sign(dir[axisHit]);
				hitInfo = new RaycastHit { collider = c, distance = tmin, point = origin + dir * tmin, normal = n };
			}
			return hitInfo.collider != null;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
		{
			return Usable().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0).Where(c =>
			{
				Vector3 lo = c.Center - c.Extents, hi = c.Center + c.Extents, q = Vector3.zero;
				for (int a = 0; a < 3; a++) q[a] = Mathf.Clamp(position[a], lo[a], hi[a]);
				return (q - position).sqrMagnitude <= radius * radius;
			}).ToArray();
		}

		static bool Own(Collider self, Collider other)
		{
			for (var t = other.transform; t != null; t = t.parent) if (t == self.transform) return true;
			return false;
		}

		/// <summary>Moves the box of self along one axis by up to d; the first of the colliders in its
		/// way stops it there and is returned. Triggers never stop it; boxes already overlapped are
		/// passed.</summary>
		internal static Collider Slide(Collider self, int axis, float d, List<Collider> colliders)
		{
			Collider stop = null;
			bool up = d >= 0;
			Vector3 c = self.Center, e = self.Extents;
			foreach (var o in colliders)
			{
				if (o == self || o.isTrigger || Own(self, o)) continue;
				Vector3 oc = o.Center, oe = o.Extents;
				bool apart = false;
				for (int a = 0; a < 3; a++) if (a != axis && Math.Abs(c[a] - oc[a]) >= e[a] + oe[a] - Skin) apart = true;
				if (apart) continue;
				float gap = up ? (oc[axis] - oe[axis]) - (c[axis] + e[axis]) : (c[axis] - e[axis]) - (oc[axis] + oe[axis]);
				if (gap < -Skin || gap > Math.Abs(d) + Skin) continue;
				d = (up ? 1 : -1) * Math.Max(0f, gap);
				stop = o;
			}
			if (d != 0) { Vector3 step = Vector3.zero; step[axis] = d; self.transform.position += step; }
			return stop;
		}

		internal static void Simulate(float dt)
		{
			var bodies = parts.OfType<Rigidbody>().Where(b => b.gameObject.activeInHierarchy && !b.isKinematic).ToList();
			var colliders = Usable();
			// A contact pair is reported once per step, whichever of its bodies moved into the other.
			var reported = new HashSet<(Collider, Collider)>();
			foreach (var b in bodies)
			{
				if (b.useGravity) b.velocity += gravity * dt;
				b.velocity += b.force * dt;
				b.force = Vector3.zero;
				b.velocity *= Mathf.Clamp01(1f - b.drag * dt);
				var self = b.GetComponent<Collider>();
				var now = new HashSet<Collider>();
				Vector3 from = self != null ? self.Center : Vector3.zero;
				if (self == null || !self.Usable || self.isTrigger) b.transform.position += b.velocity * dt;
				else
					for (int axis = 0; axis < 3; axis++)
					{
						var hit = Slide(self, axis, b.velocity[axis] * dt, colliders);
						// A blocked axis loses its velocity outright, with no bounce and no push
						// on the other body whatever the masses, unlike Unity's solver.
						if (hit != null) { now.Add(hit); Vector3 v = b.velocity; v[axis] = 0; b.velocity = v; }
					}
				if (self != null && self.Usable)
					foreach (var o in colliders)
						if ((o.isTrigger || self.isTrigger) && o != self && !Own(self, o) && Overlap(from, self, o)) now.Add(o);
				// Only entering is reported; Unity's Stay and Exit messages for collisions and
				// triggers are never sent.
				foreach (var o in now.Where(o => !b.touching.Contains(o) && !reported.Contains((o, self))).ToList())
				{
					reported.Add((self, o));
					if (o.isTrigger || self.isTrigger)
					{
						b.gameObject.SendMessage("OnTriggerEnter", o);
						o.gameObject.SendMessage("OnTriggerEnter", self);
					}
					else
					{
						b.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = o });
						if (o) o.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = self });
					}
				}
				b.touching = now;
			}
		}

		/// <summary>Whether the box of a, swept from the centre it had at from to where it is now, meets b.</summary>
		static bool Overlap(Vector3 from, Collider a, Collider b)
		{
			Vector3 to = a.Center, e = a.Extents, oc = b.Center, oe = b.Extents;
			for (int i = 0; i < 3; i++)
				if (Math.Max(from[i], to[i]) + e[i] <= oc[i] - oe[i] || Math.Min(from[i], to[i]) - e[i] >= oc[i] + oe[i]) return false;
			return true;
		}
	}
}
