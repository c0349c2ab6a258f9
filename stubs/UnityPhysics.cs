// Stand-in for the Unity engine (UnityEngine): plain box physics, only what Stupid Zombies calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public float mass = 1;
		internal bool sleeping;

		public void Sleep() { sleeping = true; }
		public void WakeUp() { sleeping = false; }

		public void AddForce(Vector3 force)
		{
			velocity += force * (0.02f / mass);
			sleeping = false;
		}

		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force); }

		/// <summary>
		/// upwards is ignored, unlike Unity, which lowers the explosion centre by it to lift
		/// bodies.
		/// </summary>
		public void AddExplosionForce(float power, Vector3 centre, float radius, float upwards)
		{
			Vector3 away = transform.position - centre;
			if (away.magnitude <= radius)
				AddForce(away.normalized * power * (1 - away.magnitude / radius));
		}
	}

	public class HingeJoint : Component { }

	public class Collider : Component
	{
		public bool isTrigger;

		public new Rigidbody rigidbody
		{
			get
			{
				for (Transform t = transform; t; t = t.parent)
					if (t.gameObject.rigidbody)
						return t.gameObject.rigidbody;
				return null;
			}
		}

		// half the box's extent on an axis
		internal float Half(int axis)
		{
			// Every non-box collider counts as a unit box and rotation is ignored, unlike Unity's
			// shaped, rotating colliders.
			float size = this is BoxCollider box ? box.size[axis] : 1;
			return Math.Abs(size * transform.localScale[axis]) / 2;
		}

		public Vector3 ClosestPointOnBounds(Vector3 point)
		{
			Vector3 centre = transform.position;
			for (int i = 0; i < 3; i++)
				point[i] = Math.Clamp(point[i], centre[i] - Half(i), centre[i] + Half(i));
			return point;
		}

		internal bool Overlaps(Collider other, int axis)
		{
			return Math.Abs(transform.position[axis] - other.transform.position[axis]) < Half(axis) + other.Half(axis);
		}

		internal bool Overlaps(Collider other) { return Overlaps(other, 0) && Overlaps(other, 1) && Overlaps(other, 2); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Step()
		{
			float dt = Time.deltaTime;
			List<Collider> colliders = Engine.All<Collider>();
			foreach (Rigidbody body in Engine.All<Rigidbody>().Where(b => !b.isKinematic && !b.sleeping))
			{
				if (!body || dt == 0)
					continue;
				Transform t = body.transform;
				Vector3 from = t.position;
				// No gravity is applied, unlike Unity, where it pulls every non-kinematic body by
				// default.
				t.position = from + body.velocity * dt;
				foreach (Collider own in colliders.Where(c => c && c.rigidbody == body))
					foreach (Collider other in colliders)
					{
						if (!own || !other || other.rigidbody == body)
							continue;
						(Collider, Collider) pair = own.id < other.id ? (own, other) : (other, own);
						if (!own.Overlaps(other))
						{
							touching.Remove(pair);
							continue;
						}
						if (!touching.Add(pair))
							continue;
						if (own.isTrigger || other.isTrigger)
						{
							own.gameObject.SendMessage("OnTriggerEnter", other);
							other.gameObject.SendMessage("OnTriggerEnter", own);
							continue;
						}
						t.position = from;
						Vector3 v = body.velocity;
						for (int i = 0; i < 3; i++)
							if (!own.Overlaps(other, i))
								v[i] = -v[i];
						body.velocity = v == body.velocity ? -v : v;
						own.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = other.gameObject });
						other.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = own.gameObject });
					}
			}
		}

		public static Collider[] OverlapSphere(Vector3 centre, float radius)
		{
			return Engine.All<Collider>().Where(c => Vector3.Distance(c.ClosestPointOnBounds(centre), centre) <= radius).ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			foreach (Collider c in Engine.All<Collider>())
			{
				float near = 0, far = distance;
				for (int i = 0; i < 3; i++)
				{
					float half = c.Half(i), o = ray.origin[i] - c.transform.position[i], d = ray.direction[i];
					if (Math.Abs(d) < 1e-6f)
					{
						if (Math.Abs(o) > half)
							far = -1;
						continue;
					}
					float a = (-half - o) / d, b = (half - o) / d;
					near = Math.Max(near, Math.Min(a, b));
					far = Math.Min(far, Math.Max(a, b));
				}
				if (near <= far && near < distance)
				{
					distance = near;
					hit.collider = c;
				}
			}
			return hit.collider;
		}
	}
}
