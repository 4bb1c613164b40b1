// Stand-in for Unity's Instantiate: copies a GameObject hierarchy with its components. Serialized
// fields are deep-copied, references into the copied hierarchy are pointed at the copies, other
// references are kept, and a UnityEvent's persistent listeners are kept and re-pointed likewise.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;

namespace StandIn
{
	internal static class Cloner
	{
		/// <summary>A copy placed at the world position and rotation, under the parent.</summary>
		internal static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original, parent, instantiateInWorldSpace);
			Transform transform = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
			transform.position = position;
			transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// A copy under the parent: in world space it keeps the original's world position, rotation and
		/// scale, otherwise its local ones.
		/// </summary>
		internal static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace = false)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> sources = new List<Component>();
			GameObject copy;
			Engine.loading++;
			try
			{
				copy = CopyTree(source, map, sources);
				foreach (Component c in sources)
				{
					CopyFields(c, map[c], map);
				}
				copy.name = source.name + "(Clone)";
				copy.transform.SetParent(parent, instantiateInWorldSpace);
			}
			finally
			{
				Engine.loading--;
			}
			Engine.LiveChanged(copy);
			return map[original];
		}

		private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, List<Component> sources)
		{
			GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
			copy.SetActive(source.activeSelf);
			copy.tag = source.tag;
			copy.layer = source.layer;
			map[source] = copy;
			map[source.transform] = copy.transform;
			sources.Add(source.transform);
			foreach (Component c in source.components)
			{
				if (!(c is Transform))
				{
					map[c] = copy.AddComponent(c.GetType());
					sources.Add(c);
				}
			}
			foreach (Transform child in source.transform.children)
			{
				CopyTree(child.gameObject, map, sources).transform.SetParent(copy.transform);
			}
			return copy;
		}

		private static void CopyFields(object source, object copy, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializable(f.FieldType))
					{
						f.SetValue(copy, CopyValue(f.GetValue(source), map));
					}
				}
			}
		}

		/// <summary>The kinds of field that Unity serializes.</summary>
		private static bool IsSerializable(Type t)
		{
			if (t.IsArray)
			{
				return IsSerializable(t.GetElementType());
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				return IsSerializable(t.GetGenericArguments()[0]);
			}
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t)
				|| (t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t));
		}

		private static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType)
			{
				return value;
			}
			if (value is Object)
			{
				Object copy;
				return map.TryGetValue((Object)value, out copy) ? copy : value;
			}
			UnityEventBase unityEvent = value as UnityEventBase;
			if (unityEvent != null)
			{
				return unityEvent.Copy(target => { Object copy; return map.TryGetValue(target, out copy) ? copy : target; });
			}
			Array array = value as Array;
			if (array != null)
			{
				Array arrayCopy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					arrayCopy.SetValue(CopyValue(array.GetValue(i), map), i);
				}
				return arrayCopy;
			}
			IList list = value as IList;
			if (list != null)
			{
				IList listCopy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
				{
					listCopy.Add(CopyValue(item, map));
				}
				return listCopy;
			}
			object instance = Activator.CreateInstance(value.GetType(), true);
			CopyFields(value, instance, map);
			return instance;
		}
	}
}
