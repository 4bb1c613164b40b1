// Stand-in for Unity's Transform and RectTransform: the parent and children of the hierarchy.
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();

		private Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value); }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetParent(Transform newParent)
		{
			if (parentTransform == newParent)
			{
				return;
			}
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
			if (gameObject.Live != wasLive)
			{
				Engine.LiveChanged(gameObject);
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

	public class RectTransform : Transform
	{
	}
}
