// Stand-in for Unity's Collider, BoxCollider, SphereCollider and CapsuleCollider: simple shapes in
// world space, placed by their transform, that StandIn.PhysicsWorld and Physics test.
using System;
using StandIn;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		[SerializeField]
		private bool m_Enabled = true;

		[SerializeField]
		private bool m_IsTrigger;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		/// <summary>
		/// Unity's Collider has a public isTrigger that scripts can read and set, but this stub
		/// exposes only this internal getter over the serialized field.
		/// </summary>
		internal bool IsTrigger
		{
			get { return m_IsTrigger; }
		}

		/// <summary>The Rigidbody on this object or the nearest parent, which this collider moves with.</summary>
		internal Rigidbody Body
		{
			get { return GetComponentInParent<Rigidbody>(); }
		}

		/// <summary>Spheres and capsules are the points within a radius of a segment.</summary>
		internal virtual void GetSegment(out Vector3 a, out Vector3 b, out float radius)
		{
			a = b = transform.position;
			radius = 0f;
		}

		/// <summary>The signed distance from the point to the shape's surface, negative inside.</summary>
		internal virtual float Distance(Vector3 point)
		{
			Vector3 a, b;
			float radius;
			GetSegment(out a, out b, out radius);
			return (point - PhysicsWorld.OnSegment(point, a, b)).magnitude - radius;
		}

		/// <summary>The point of the shape nearest to the point; the point itself when inside.</summary>
		internal virtual Vector3 ClosestPoint(Vector3 point)
		{
			Vector3 a, b;
			float radius;
			GetSegment(out a, out b, out radius);
			Vector3 core = PhysicsWorld.OnSegment(point, a, b);
			Vector3 d = point - core;
			return d.magnitude <= radius ? point : core + d.normalized * radius;
		}

		/// <summary>The world-space box that holds the shape.</summary>
		internal virtual void GetBounds(out Vector3 min, out Vector3 max)
		{
			Vector3 a, b;
			float r;
			GetSegment(out a, out b, out r);
			min = new Vector3(Math.Min(a.x, b.x) - r, Math.Min(a.y, b.y) - r, Math.Min(a.z, b.z) - r);
			max = new Vector3(Math.Max(a.x, b.x) + r, Math.Max(a.y, b.y) + r, Math.Max(a.z, b.z) + r);
		}
	}

	/// <summary>
	/// Unity's BoxCollider has public center and size properties, but this stub has none, so only
	/// the serialized fields set the box.
	/// </summary>
	public class BoxCollider : Collider
	{
		[SerializeField]
		private Vector3 m_Center = Vector3.zero;

		[SerializeField]
		private Vector3 m_Size = Vector3.one;

		internal override float Distance(Vector3 point)
		{
			Vector3 q = Local(point);
			Vector3 h = HalfSize();
			float ex = Math.Abs(q.x) - h.x, ey = Math.Abs(q.y) - h.y, ez = Math.Abs(q.z) - h.z;
			float outside = new Vector3(Math.Max(ex, 0f), Math.Max(ey, 0f), Math.Max(ez, 0f)).magnitude;
			return outside + Math.Min(Math.Max(ex, Math.Max(ey, ez)), 0f);
		}

		internal override Vector3 ClosestPoint(Vector3 point)
		{
			Vector3 q = Local(point);
			Vector3 h = HalfSize();
			return transform.TransformPoint(m_Center) + transform.TransformDirection(Vector3.right) * Math.Clamp(q.x, -h.x, h.x)
				+ transform.TransformDirection(Vector3.up) * Math.Clamp(q.y, -h.y, h.y) + transform.TransformDirection(Vector3.forward) * Math.Clamp(q.z, -h.z, h.z);
		}

		internal override void GetBounds(out Vector3 min, out Vector3 max)
		{
			Vector3 h = HalfSize();
			Vector3 ax = transform.TransformDirection(Vector3.right), ay = transform.TransformDirection(Vector3.up), az = transform.TransformDirection(Vector3.forward);
			Vector3 extent = new Vector3(Math.Abs(ax.x) * h.x + Math.Abs(ay.x) * h.y + Math.Abs(az.x) * h.z,
				Math.Abs(ax.y) * h.x + Math.Abs(ay.y) * h.y + Math.Abs(az.y) * h.z,
				Math.Abs(ax.z) * h.x + Math.Abs(ay.z) * h.y + Math.Abs(az.z) * h.z);
			Vector3 center = transform.TransformPoint(m_Center);
			min = center - extent;
			max = center + extent;
		}

		/// <summary>The point along the box's own axes from its center, in world units.</summary>
		private Vector3 Local(Vector3 point)
		{
			Vector3 d = point - transform.TransformPoint(m_Center);
			return new Vector3(PhysicsWorld.Dot(d, transform.TransformDirection(Vector3.right)), PhysicsWorld.Dot(d, transform.TransformDirection(Vector3.up)),
				PhysicsWorld.Dot(d, transform.TransformDirection(Vector3.forward)));
		}

		private Vector3 HalfSize()
		{
			Vector3 s = transform.lossyScale;
			return new Vector3(Math.Abs(m_Size.x * s.x), Math.Abs(m_Size.y * s.y), Math.Abs(m_Size.z * s.z)) * 0.5f;
		}
	}

	/// <summary>
	/// Unity's SphereCollider has public center and radius properties, but this stub has none, so
	/// only the serialized fields set the sphere.
	/// </summary>
	public class SphereCollider : Collider
	{
		[SerializeField]
		private Vector3 m_Center = Vector3.zero;

		[SerializeField]
		private float m_Radius = 0.5f;

		internal override void GetSegment(out Vector3 a, out Vector3 b, out float radius)
		{
			Vector3 s = transform.lossyScale;
			a = b = transform.TransformPoint(m_Center);
			radius = m_Radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
		}
	}

	/// <summary>A capsule along the object's up axis.</summary>
	public class CapsuleCollider : Collider
	{
		[SerializeField]
		private Vector3 m_Center = Vector3.zero;

		[SerializeField]
		private float m_Radius = 0.5f;

		[SerializeField]
		private float m_Height = 2f;

		public Vector3 center
		{
			get { return m_Center; }
			set { m_Center = value; }
		}

		public float radius
		{
			get { return m_Radius; }
			set { m_Radius = value; }
		}

		public float height
		{
			get { return m_Height; }
			set { m_Height = value; }
		}

		/// <summary>
		/// Unity's CapsuleCollider can lie along x, y or z through its direction property, but here
		/// the axis is always the object's up axis.
		/// </summary>
		internal override void GetSegment(out Vector3 a, out Vector3 b, out float radius)
		{
			Vector3 s = transform.lossyScale;
			radius = m_Radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z));
			float half = Math.Max(m_Height * Math.Abs(s.y) * 0.5f - radius, 0f);
			Vector3 center = transform.TransformPoint(m_Center);
			Vector3 up = transform.TransformDirection(Vector3.up);
			a = center - up * half;
			b = center + up * half;
		}
	}
}
