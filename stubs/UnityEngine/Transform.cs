// Stand-in for Unity's Transform and RectTransform: the parent and children of the hierarchy, local
// and world position, rotation and scale, and a UI element's rectangle.
using System.Collections;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();

		private Transform parentTransform;

		[SerializeField]
		private Vector3 m_LocalPosition;

		[SerializeField]
		private Quaternion m_LocalRotation = Quaternion.identity;

		[SerializeField]
		private Vector3 m_LocalScale = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value); }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		/// <summary>The topmost transform of this hierarchy.</summary>
		public Transform root
		{
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		public virtual Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set { m_LocalRotation = value.Normalized(); }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? m_LocalRotation : parentTransform.rotation * m_LocalRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return m_LocalRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		/// <summary>The world scale, exact when no rotated parent is scaled unevenly.</summary>
		public Vector3 lossyScale
		{
			get { return parentTransform == null ? m_LocalScale : Vector3.Scale(parentTransform.lossyScale, m_LocalScale); }
		}

		/// <summary>The blue axis in world space; setting it turns the transform to face along it.</summary>
		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value, Vector3.up); }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = m_LocalRotation * Vector3.Scale(m_LocalScale, point) + localPosition;
			return parentTransform == null ? p : parentTransform.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
			return Divide(Quaternion.Inverse(m_LocalRotation) * (p - localPosition), m_LocalScale);
		}

		/// <summary>A vector from local to world space, rotated and scaled but not moved.</summary>
		public Vector3 TransformVector(Vector3 vector)
		{
			Vector3 v = m_LocalRotation * Vector3.Scale(m_LocalScale, vector);
			return parentTransform == null ? v : parentTransform.TransformVector(v);
		}

		/// <summary>A direction from local to world space: rotated only.</summary>
		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		/// <summary>A direction from world to local space: unrotated only.</summary>
		public Vector3 InverseTransformDirection(Vector3 direction)
		{
			return Quaternion.Inverse(rotation) * direction;
		}

		/// <summary>A vector from world to local space, unrotated and unscaled.</summary>
		public Vector3 InverseTransformVector(Vector3 vector)
		{
			Vector3 v = parentTransform == null ? vector : parentTransform.InverseTransformVector(vector);
			return Divide(Quaternion.Inverse(m_LocalRotation) * v, m_LocalScale);
		}

		private static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
		}

		public void LookAt(Transform target)
		{
			LookAt(target, Vector3.up);
		}

		public void LookAt(Transform target, Vector3 worldUp)
		{
			rotation = Quaternion.LookRotation(target.position - position, worldUp);
		}

		/// <summary>Turns by Euler angles in degrees about the local axes.</summary>
		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRotation = m_LocalRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			if (relativeTo == Space.World)
			{
				rotation = Quaternion.AngleAxis(angle, axis) * rotation;
			}
			else
			{
				localRotation = m_LocalRotation * Quaternion.AngleAxis(angle, axis);
			}
		}

		/// <summary>Turns by angle degrees about the world axis through point, moving and turning the transform.</summary>
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		/// <summary>Moves along the local axes, regardless of scale.</summary>
		public void Translate(Vector3 translation)
		{
			position += rotation * translation;
		}

		/// <summary>Reparents keeping the world position, rotation and scale.</summary>
		public void SetParent(Transform newParent)
		{
			SetParent(newParent, true);
		}

		/// <summary>Reparents; with worldPositionStays the local values change so that the world ones stay.</summary>
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (parentTransform == newParent)
			{
				return;
			}
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = lossyScale;
			bool wasLive = gameObject.Live;
			if (parentTransform != null)
			{
				parentTransform.children.Remove(this);
			}
			else
			{
				Engine.RemoveRoot(gameObject);
			}
			parentTransform = newParent;
			if (newParent != null)
			{
				newParent.children.Add(this);
			}
			else
			{
				Engine.AddRoot(gameObject);
			}
			if (worldPositionStays)
			{
				m_LocalScale = newParent == null ? worldScale : Divide(worldScale, newParent.lossyScale);
				rotation = worldRotation;
				position = worldPosition;
			}
			if (gameObject.Live != wasLive)
			{
				Engine.LiveChanged(gameObject);
			}
		}

		/// <summary>Moves this transform to the end of its parent's children.</summary>
		public void SetAsLastSibling()
		{
			if (parentTransform != null)
			{
				parentTransform.children.Remove(this);
				parentTransform.children.Add(this);
			}
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>Enumerates the children by index, as Unity does, for foreach over a transform.</summary>
		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < children.Count; i++)
			{
				yield return children[i];
			}
		}

		/// <summary>Finds a child by name or by a path of names such as "Bar/Text"; inactive children count.</summary>
		public Transform Find(string path)
		{
			Transform current = this;
			foreach (string part in path.Split('/'))
			{
				current = current.children.Find(c => c.name == part);
				if (current == null)
				{
					return null;
				}
			}
			return current;
		}
	}

	/// <summary>
	/// A UI element's rectangle: its anchors in the parent's rectangle, its pivot, its size beyond the
	/// anchors (sizeDelta) and its pivot's offset from the anchors (anchoredPosition), from which its
	/// local position follows. Unity's defaults: anchors and pivot at the middle, 100 by 100.
	/// </summary>
	public class RectTransform : Transform
	{
		[SerializeField]
		private Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);

		[SerializeField]
		private Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);

		[SerializeField]
		private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

		[SerializeField]
		private Vector2 m_SizeDelta = new Vector2(100f, 100f);

		[SerializeField]
		private Vector2 m_AnchoredPosition;

		public Vector2 anchoredPosition
		{
			get { return m_AnchoredPosition; }
			set { m_AnchoredPosition = value; }
		}

		public Vector2 sizeDelta
		{
			get { return m_SizeDelta; }
			set { m_SizeDelta = value; }
		}

		public Vector2 anchorMin
		{
			get { return m_AnchorMin; }
			set { m_AnchorMin = value; }
		}

		public Vector2 anchorMax
		{
			get { return m_AnchorMax; }
			set { m_AnchorMax = value; }
		}

		public Vector2 pivot
		{
			get { return m_Pivot; }
			set { m_Pivot = value; }
		}

		/// <summary>The rectangle in local space, around the pivot.</summary>
		public Rect rect
		{
			get
			{
				RectTransform parentRect = parent as RectTransform;
				Vector2 size = m_SizeDelta;
				if (parentRect != null)
				{
					Rect p = parentRect.rect;
					size += Vector2.Scale(m_AnchorMax - m_AnchorMin, new Vector2(p.width, p.height));
				}
				return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
			}
		}

		/// <summary>Where anchoredPosition is measured from, in the parent's local space.</summary>
		private Vector2 AnchorReference
		{
			get
			{
				RectTransform parentRect = parent as RectTransform;
				if (parentRect == null)
				{
					return Vector2.zero;
				}
				Rect p = parentRect.rect;
				Vector2 anchor = m_AnchorMin + Vector2.Scale(m_AnchorMax - m_AnchorMin, m_Pivot);
				return new Vector2(p.xMin + anchor.x * p.width, p.yMin + anchor.y * p.height);
			}
		}

		public override Vector3 localPosition
		{
			get
			{
				Vector2 p = AnchorReference + m_AnchoredPosition;
				return new Vector3(p.x, p.y, base.localPosition.z);
			}
			set
			{
				m_AnchoredPosition = (Vector2)value - AnchorReference;
				base.localPosition = new Vector3(0f, 0f, value.z);
			}
		}

		/// <summary>Fills corners with the rectangle's world corners: lower left, upper left, upper right, lower right.</summary>
		public void GetWorldCorners(Vector3[] corners)
		{
			Rect r = rect;
			corners[0] = TransformPoint(new Vector3(r.xMin, r.yMin, 0f));
			corners[1] = TransformPoint(new Vector3(r.xMin, r.yMax, 0f));
			corners[2] = TransformPoint(new Vector3(r.xMax, r.yMax, 0f));
			corners[3] = TransformPoint(new Vector3(r.xMax, r.yMin, 0f));
		}
	}
}
