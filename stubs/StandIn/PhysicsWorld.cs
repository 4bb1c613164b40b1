// Stand-in for Unity's physics simulation, which Engine runs at each fixed step: bodies move by
// their velocity and are pushed out of solid colliders, and trigger and collision messages are
// sent when two colliders' shapes start or stop touching.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace StandIn
{
	internal static class PhysicsWorld
	{
		private static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		/// <summary>The touching pairs of the last step, which have had their Enter message.</summary>
		private static HashSet<Pair> touching = new HashSet<Pair>();

		/// <summary>The enabled colliders on the scene's active objects.</summary>
		internal static List<Collider> Colliders()
		{
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject root in Engine.Roots)
			{
				colliders.AddRange(Array.FindAll(root.GetComponentsInChildren<Collider>(), c => c.enabled));
			}
			return colliders;
		}

		internal static void Step(float dt)
		{
			List<Collider> colliders = Colliders();
			foreach (GameObject root in Engine.Roots)
			{
				foreach (Rigidbody body in root.GetComponentsInChildren<Rigidbody>())
				{
					if (!body.isKinematic)
					{
						Move(body, colliders, dt);
					}
				}
			}
			HashSet<Pair> now = new HashSet<Pair>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					Rigidbody ra = a.Body, rb = b.Body;
					bool trigger = a.IsTrigger || b.IsTrigger;
					// As in Unity: a pair needs a body; solid pairs need one that is not kinematic.
					if (ra == rb || (trigger ? ra == null && rb == null : !Dynamic(ra) && !Dynamic(rb)) || !Touch(a, b))
					{
						continue;
					}
					Pair pair = new Pair(a, b);
					now.Add(pair);
					if (!touching.Contains(pair))
					{
						Notify(pair, "Enter");
					}
				}
			}
			foreach (Pair pair in touching)
			{
				// A collider that was disabled, deactivated or destroyed leaves without a message.
				if (!now.Contains(pair) && Live(pair.a) && Live(pair.b))
				{
					Notify(pair, "Exit");
				}
			}
			touching = now;
		}

		/// <summary>Moves the body by its velocity and out of the solid colliders it then overlaps, stopping it against them.</summary>
		private static void Move(Rigidbody body, List<Collider> colliders, float dt)
		{
			if (body.useGravity)
			{
				body.velocity += gravity * dt;
			}
			body.transform.position += body.velocity * dt;
			foreach (Collider own in colliders.FindAll(c => !c.IsTrigger && c.Body == body))
			{
				foreach (Collider other in colliders)
				{
					if (other.IsTrigger || other.Body == body || !Touch(own, other))
					{
						continue;
					}
					Vector3 aMin, aMax, bMin, bMax;
					own.GetBounds(out aMin, out aMax);
					other.GetBounds(out bMin, out bMax);
					// The push out of the other's bounds along the axis of least overlap.
					float[] push = { bMax.x - aMin.x, bMin.x - aMax.x, bMax.y - aMin.y, bMin.y - aMax.y, bMax.z - aMin.z, bMin.z - aMax.z };
					int best = 0;
					for (int k = 1; k < push.Length; k++)
					{
						if (Math.Abs(push[k]) < Math.Abs(push[best]))
						{
							best = k;
						}
					}
					float[] axis = new float[3];
					axis[best / 2] = push[best];
					body.transform.position += new Vector3(axis[0], axis[1], axis[2]);
					Vector3 v = body.velocity;
					float[] vs = { v.x, v.y, v.z };
					if (vs[best / 2] * push[best] < 0f)
					{
						vs[best / 2] = 0f;
					}
					body.velocity = new Vector3(vs[0], vs[1], vs[2]);
				}
			}
		}

		/// <summary>
		/// Whether the shapes overlap or touch: alternate projections onto the two convex cores (a box
		/// itself, a sphere's or capsule's segment) come within the radii around them. Projecting onto
		/// the cores, not the round shapes, settles quickly on a tangent contact, such as a body pushed
		/// out against a wall.
		/// </summary>
		private static bool Touch(Collider a, Collider b)
		{
			Vector3 aMin, aMax, bMin, bMax;
			a.GetBounds(out aMin, out aMax);
			b.GetBounds(out bMin, out bMax);
			const float skin = 1e-3f;
			if (aMin.x > bMax.x + skin || bMin.x > aMax.x + skin || aMin.y > bMax.y + skin || bMin.y > aMax.y + skin || aMin.z > bMax.z + skin || bMin.z > aMax.z + skin)
			{
				return false;
			}
			float ra, rb;
			Vector3 p = Core(a, b.transform.position, out ra);
			Vector3 q = Core(b, p, out rb);
			for (int i = 0; i < 64 && (q - p).magnitude > ra + rb + skin; i++)
			{
				Vector3 next = Core(a, q, out ra);
				if ((next - p).magnitude < 1e-6f)
				{
					break;
				}
				p = next;
				q = Core(b, p, out rb);
			}
			return (q - p).magnitude <= ra + rb + skin;
		}

		/// <summary>The point of the collider's core nearest to the point, and the radius around the core.</summary>
		private static Vector3 Core(Collider c, Vector3 point, out float radius)
		{
			if (c is BoxCollider)
			{
				radius = 0f;
				return c.ClosestPoint(point);
			}
			Vector3 s0, s1;
			c.GetSegment(out s0, out s1, out radius);
			return OnSegment(point, s0, s1);
		}

		/// <summary>The distance along the ray to the collider's surface by sphere tracing, if within maxDistance.</summary>
		internal static bool Cast(Collider c, Vector3 origin, Vector3 direction, float maxDistance, out float distance)
		{
			distance = 0f;
			if (c.Distance(origin) <= 0f)
			{
				return false;
			}
			for (int i = 0; i < 256 && distance <= maxDistance; i++)
			{
				float step = c.Distance(origin + direction * distance);
				if (step < 1e-4f)
				{
					return true;
				}
				distance += step;
			}
			return false;
		}

		private static void Notify(Pair pair, string phase)
		{
			if (!Live(pair.a) || !Live(pair.b))
			{
				return;
			}
			bool trigger = pair.a.IsTrigger || pair.b.IsTrigger;
			Send(pair.a, pair.b, trigger, phase);
			Send(pair.b, pair.a, trigger, phase);
		}

		/// <summary>Sends the message to the behaviours, disabled ones too as in Unity, of the collider's object and of its body's object.</summary>
		private static void Send(Collider self, Collider other, bool trigger, string phase)
		{
			object arg = trigger ? (object)other : new Collision { collider = other };
			List<GameObject> targets = new List<GameObject> { self.gameObject };
			Rigidbody body = self.Body;
			if (body != null && body.gameObject != self.gameObject)
			{
				targets.Add(body.gameObject);
			}
			foreach (GameObject target in targets)
			{
				foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour>())
				{
					Engine.Send(b, (trigger ? "OnTrigger" : "OnCollision") + phase, arg);
				}
			}
		}

		private static bool Live(Collider c)
		{
			return c != null && c.enabled && c.gameObject.activeInHierarchy;
		}

		private static bool Dynamic(Rigidbody body)
		{
			return body != null && !body.isKinematic;
		}

		internal static float Dot(Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		/// <summary>The point of segment ab nearest to p.</summary>
		internal static Vector3 OnSegment(Vector3 p, Vector3 a, Vector3 b)
		{
			Vector3 ab = b - a;
			float length = Dot(ab, ab);
			return length == 0f ? a : a + ab * Math.Clamp(Dot(p - a, ab) / length, 0f, 1f);
		}

		/// <summary>Two colliders, the same whichever comes first, compared by reference.</summary>
		private struct Pair : IEquatable<Pair>
		{
			internal readonly Collider a;
			internal readonly Collider b;

			internal Pair(Collider a, Collider b)
			{
				this.a = a;
				this.b = b;
			}

			public bool Equals(Pair other)
			{
				return (ReferenceEquals(a, other.a) && ReferenceEquals(b, other.b)) || (ReferenceEquals(a, other.b) && ReferenceEquals(b, other.a));
			}

			public override int GetHashCode()
			{
				return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b);
			}
		}
	}
}
