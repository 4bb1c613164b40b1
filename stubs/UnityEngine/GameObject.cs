// Stand-in for Unity's GameObject: the hierarchy's nodes, their active state, tags, components and
// messages.
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		/// <summary>Objects built as prefabs or data assets are not in the scene and get no messages.</summary>
		internal readonly bool isAsset;

		private bool active = true;

		public string tag { get; set; } = "Untagged";

		/// <summary>The physics layer, which a Raycast's layer mask filters.</summary>
		public int layer { get; set; }

		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			isAsset = Engine.BuildingAsset;
			bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
			transform = rect ? new RectTransform() : new Transform();
			transform.gameObject = this;
			this.components.Add(transform);
			Engine.AddRoot(this);
			foreach (Type type in components)
			{
				if (!typeof(Transform).IsAssignableFrom(type))
				{
					AddComponent(type);
				}
			}
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>In the scene, active in its hierarchy and not destroyed: the state in which its behaviours run.</summary>
		internal bool Live
		{
			get { return !isAsset && !destroyed && activeInHierarchy; }
		}

		public void SetActive(bool value)
		{
			if (active == value)
			{
				return;
			}
			bool wasLive = Live;
			active = value;
			if (Live != wasLive)
			{
				Engine.LiveChanged(this);
			}
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		/// <summary>An active object of the scene with the tag, or null.</summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject root in Engine.Roots)
			{
				GameObject found = root.FindWithTagInChildren(tag);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			return FindGameObjectWithTag(tag);
		}

		private GameObject FindWithTagInChildren(string tag)
		{
			if (!active)
			{
				return null;
			}
			if (CompareTag(tag))
			{
				return this;
			}
			foreach (Transform child in transform.children)
			{
				GameObject found = child.gameObject.FindWithTagInChildren(tag);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>Calls the method on every MonoBehaviour of the object that has it.</summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour)
				{
					received |= value == null ? Engine.Send(c, methodName) : Engine.Send(c, methodName, new object[] { value });
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>Adds the component, after the components that its RequireComponent attributes name and the object lacks.</summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type required in require.types)
				{
					if (!typeof(Transform).IsAssignableFrom(required) && GetComponent(required) == null)
					{
						AddComponent(required);
					}
				}
			}
			Component component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			if (Live)
			{
				Engine.Awaken(component);
			}
			return component;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.Find(c => type.IsInstanceOfType(c) && !c.destroyed);
		}

		public T[] GetComponents<T>()
		{
			List<T> result = new List<T>();
			foreach (Component c in components)
			{
				if (c is T && !c.destroyed)
				{
					result.Add((T)(object)c);
				}
			}
			return result.ToArray();
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null)
				{
					return found;
				}
			}
			return default(T);
		}

		/// <summary>The first such component on this active object or its active children, depth first.</summary>
		public T GetComponentInChildren<T>()
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> result = new List<T>();
			CollectInChildren(result, includeInactive);
			return result.ToArray();
		}

		private void CollectInChildren<T>(List<T> result, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
			{
				return;
			}
			result.AddRange(GetComponents<T>());
			foreach (Transform child in transform.children)
			{
				child.gameObject.CollectInChildren(result, includeInactive);
			}
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}
}
