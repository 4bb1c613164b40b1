// Stand-in for the Unity player's own loop, which the host (Play) drives: the scene's roots,
// Unity's messages in their order, fixed steps, coroutines and invokes, end-of-frame destroys,
// scene loads, and the touch and keys of this frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
	public static class Engine
	{
		private static readonly List<GameObject> roots = new List<GameObject>();
		private static readonly List<Behaviour> behaviours = new List<Behaviour>();
		private static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		private static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<Invocation> invocations = new List<Invocation>();
		private static readonly Dictionary<KeyCode, int> keyDownFrames = new Dictionary<KeyCode, int>();
		private static bool sceneLoadDue;

		internal static int loading;
		private static int buildingAsset;

		internal static int mouseDownFrame = -1;

		/// <summary>Builds the scene that SceneManager.LoadScene loads; the host sets it.</summary>
		public static Action SceneLoader;

		internal static bool BuildingAsset
		{
			get { return buildingAsset > 0; }
		}

		/// <summary>The active roots of the scene, in the order they were made.</summary>
		public static IEnumerable<GameObject> Roots
		{
			get { return roots.FindAll(r => r.activeSelf); }
		}

		/// <summary>
		/// Builds a scene: its objects are made and wired first, and then each gets Awake and
		/// OnEnable, as when Unity loads a scene.
		/// </summary>
		public static void LoadScene(Action build)
		{
			loading++;
			try
			{
				build();
			}
			finally
			{
				loading--;
			}
			foreach (GameObject root in roots.ToArray())
			{
				LiveChanged(root);
			}
		}

		/// <summary>Builds a prefab or data asset: its objects stay out of the scene.</summary>
		public static T BuildAsset<T>(Func<T> build)
		{
			buildingAsset++;
			try
			{
				return build();
			}
			finally
			{
				buildingAsset--;
			}
		}

		/// <summary>Unloads the scene: every object is destroyed, and time and input start again.</summary>
		public static void Reset()
		{
			UnloadScene();
			Time.Reset();
			mouseDownFrame = -1;
			keyDownFrames.Clear();
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.Reset();
			sceneLoadDue = false;
			PlayerPrefs.Reload();
		}

		private static void UnloadScene()
		{
			foreach (GameObject root in roots.ToArray())
			{
				DestroyNow(root);
			}
			destroys.Clear();
		}

		/// <summary>A touch on the screen, seen by Input in the next frame.</summary>
		public static void Touch()
		{
			mouseDownFrame = Time.frameCount + 1;
		}

		/// <summary>A key pressed on the keyboard, seen by Input in the next frame.</summary>
		public static void PressKey(KeyCode key)
		{
			keyDownFrames[key] = Time.frameCount + 1;
		}

		internal static bool KeyDown(KeyCode key)
		{
			int frame;
			return keyDownFrames.TryGetValue(key, out frame) && frame == Time.frameCount;
		}

		/// <summary>
		/// One frame: Start where due; the fixed steps that scaled time has reached (FixedUpdate, physics,
		/// WaitForFixedUpdate); Update, invokes and coroutines; LateUpdate; WaitForEndOfFrame; then the
		/// destroys that are due and a scene load that was asked for.
		/// </summary>
		public static void Frame(float deltaTime)
		{
			Time.Advance(deltaTime);
			Behaviour[] snapshot = behaviours.ToArray();
			foreach (Behaviour b in snapshot)
			{
				if (b.isActiveAndEnabled && !b.started)
				{
					b.started = true;
					Send(b, "Start");
				}
			}
			while (Time.BeginFixedStep())
			{
				SendAll(snapshot, "FixedUpdate");
				PhysicsWorld.Step(Time.fixedDeltaTime);
				RunCoroutines(Coroutine.Phase.FixedUpdate);
				Time.EndFixedStep();
			}
			SendAll(snapshot, "Update");
			RunInvocations();
			RunCoroutines(Coroutine.Phase.Update);
			SendAll(snapshot, "LateUpdate");
			RunCoroutines(Coroutine.Phase.EndOfFrame);
			foreach (KeyValuePair<Object, float> due in destroys.FindAll(d => d.Value <= Time.time))
			{
				destroys.Remove(due);
				DestroyNow(due.Key);
			}
			if (sceneLoadDue)
			{
				sceneLoadDue = false;
				UnloadScene();
				LoadScene(SceneLoader);
			}
		}

		private static void SendAll(Behaviour[] snapshot, string message)
		{
			foreach (Behaviour b in snapshot)
			{
				if (b.started && b.isActiveAndEnabled)
				{
					Send(b, message);
				}
			}
		}

		/// <summary>Asks for the scene to be built again at the end of this frame.</summary>
		internal static void LoadSceneLater()
		{
			if (SceneLoader == null)
			{
				Debug.LogError("No scene loader is set: the scene can't be loaded.");
				return;
			}
			sceneLoadDue = true;
		}

		/// <summary>Runs a new coroutine up to its first yield; it goes on while its object stays active.</summary>
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.Live)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine(owner, routine);
			coroutines.Add(coroutine);
			coroutine.Step();
			if (coroutine.done)
			{
				coroutines.Remove(coroutine);
			}
			return coroutine;
		}

		internal static void StopCoroutine(Coroutine coroutine)
		{
			coroutine.done = true;
			coroutines.Remove(coroutine);
		}

		private static void StopCoroutines(Predicate<Coroutine> match)
		{
			foreach (Coroutine c in coroutines.FindAll(match))
			{
				StopCoroutine(c);
			}
		}

		private static void RunCoroutines(Coroutine.Phase phase)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.done && c.Due(phase))
				{
					c.Step();
					if (c.done)
					{
						coroutines.Remove(c);
					}
				}
			}
		}

		private sealed class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float time;
			internal float repeatRate;
		}

		/// <summary>Calls the method after delay seconds of game time, and then every repeatRate seconds if that is above 0.</summary>
		internal static void Invoke(MonoBehaviour owner, string method, float delay, float repeatRate)
		{
			invocations.Add(new Invocation { owner = owner, method = method, time = Time.time + delay, repeatRate = repeatRate });
		}

		private static void RunInvocations()
		{
			foreach (Invocation i in invocations.ToArray())
			{
				if (i.time > Time.time || !invocations.Contains(i))
				{
					continue;
				}
				if (i.repeatRate > 0f)
				{
					i.time += i.repeatRate;
				}
				else
				{
					invocations.Remove(i);
				}
				if (!Send(i.owner, i.method))
				{
					Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
				}
			}
		}

		internal static void AddRoot(GameObject go)
		{
			if (!go.isAsset)
			{
				roots.Add(go);
			}
		}

		internal static void RemoveRoot(GameObject go)
		{
			roots.Remove(go);
		}

		/// <summary>
		/// Sends Awake, OnEnable or OnDisable, parents first, wherever a behaviour's running state in
		/// this hierarchy differs from what its messages last told it.
		/// </summary>
		internal static void LiveChanged(GameObject go)
		{
			if (loading > 0)
			{
				return;
			}
			if (!go.Live)
			{
				StopCoroutines(c => ReferenceEquals(c.owner.gameObject, go));
			}
			foreach (Component c in go.components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b != null)
				{
					EnabledChanged(b);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				LiveChanged(child.gameObject);
			}
		}

		internal static void Awaken(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || loading > 0 || b.destroyed)
			{
				return;
			}
			if (!b.awoken)
			{
				b.awoken = true;
				behaviours.Add(b);
				Send(b, "Awake");
			}
			EnabledChanged(b);
		}

		/// <summary>Sends OnEnable or OnDisable where the behaviour's running state has changed.</summary>
		internal static void EnabledChanged(Behaviour b)
		{
			if (!b.awoken)
			{
				if (b.gameObject.Live)
				{
					Awaken(b);
				}
				return;
			}
			bool running = b.isActiveAndEnabled && !b.destroyed;
			if (running && !b.onEnabled)
			{
				b.onEnabled = true;
				Send(b, "OnEnable");
			}
			else if (!running && b.onEnabled)
			{
				b.onEnabled = false;
				Send(b, "OnDisable");
			}
		}

		internal static void DestroyLater(Object obj, float delay)
		{
			destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		private static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
			{
				return;
			}
			GameObject go = obj as GameObject;
			if (go == null)
			{
				// An asset or a plain object made with new, such as a ScriptableObject, is only marked.
				if (obj is Component)
				{
					DestroyComponent((Component)obj);
				}
				obj.destroyed = true;
				return;
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				DestroyNow(child.gameObject);
			}
			// As in Unity, a component's OnDestroy still finds its siblings; they go once all have had theirs.
			Component[] components = go.components.ToArray();
			foreach (Component c in components)
			{
				DestroyComponent(c, false);
			}
			foreach (Component c in components)
			{
				c.destroyed = true;
				go.components.Remove(c);
			}
			go.destroyed = true;
			if (go.transform.parent != null)
			{
				go.transform.parent.children.Remove(go.transform);
			}
			roots.Remove(go);
		}

		private static void DestroyComponent(Component c, bool detach = true)
		{
			Behaviour b = c as Behaviour;
			if (b != null)
			{
				if (b.onEnabled)
				{
					b.onEnabled = false;
					Send(b, "OnDisable");
				}
				if (b.awoken)
				{
					Send(b, "OnDestroy");
				}
				behaviours.Remove(b);
				StopCoroutines(co => ReferenceEquals(co.owner, b));
				invocations.RemoveAll(i => ReferenceEquals(i.owner, b));
			}
			if (detach)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		/// <summary>
		/// Calls a Unity message by name, if the behaviour has one, and tells whether it had; as in Unity,
		/// an exception is logged and the loop goes on.
		/// </summary>
		internal static bool Send(Object target, string message, params object[] args)
		{
			MethodInfo method = FindMessage(target.GetType(), message, args.Length);
			if (method == null)
			{
				return false;
			}
			try
			{
				method.Invoke(target, args.Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		internal static MethodInfo FindMessage(Type type, string message, int argCount)
		{
			string key = type.FullName + "." + message + "/" + argCount;
			MethodInfo found;
			if (!messages.TryGetValue(key, out found))
			{
				for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == message && m.GetParameters().Length == argCount)
						{
							found = m;
							break;
						}
					}
				}
				messages[key] = found;
			}
			return found;
		}
	}
}
