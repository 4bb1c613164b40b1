// Stand-in for Unity's UnityEvent: persistent listeners (those the editor wires, which survive
// Instantiate) are called first, then the listeners added at run time.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public abstract class UnityEventBase
	{
		internal readonly List<Delegate> persistent = new List<Delegate>();

		protected readonly List<Delegate> runtime = new List<Delegate>();

		/// <summary>Removes the listeners added at run time; persistent ones stay, as in Unity.</summary>
		public void RemoveAllListeners()
		{
			runtime.Clear();
		}

		protected List<Delegate> Listeners()
		{
			List<Delegate> all = new List<Delegate>(persistent);
			all.AddRange(runtime);
			return all;
		}

		internal UnityEventBase Copy(Func<Object, Object> repoint)
		{
			UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
			foreach (Delegate call in persistent)
			{
				ArgumentCall argumentCall = call.Target as ArgumentCall;
				if (argumentCall != null)
				{
					copy.persistent.Add(copy.Bind(argumentCall.Copy(repoint)));
					continue;
				}
				Object target = call.Target as Object;
				copy.persistent.Add(ReferenceEquals(target, null) ? call : Delegate.CreateDelegate(call.GetType(), repoint(target), call.Method));
			}
			return copy;
		}

		/// <summary>Adds a persistent listener with the argument the editor gave it.</summary>
		internal void AddArgumentCall(Delegate call, object argument)
		{
			persistent.Add(Bind(new ArgumentCall(call, argument)));
		}

		internal abstract Delegate Bind(ArgumentCall call);

		/// <summary>A persistent listener with a fixed argument: it gets that argument, whatever the event passes.</summary>
		internal sealed class ArgumentCall
		{
			private readonly Delegate call;
			private readonly object argument;

			internal ArgumentCall(Delegate call, object argument)
			{
				this.call = call;
				this.argument = argument;
			}

			internal void Invoke()
			{
				call.Method.Invoke(call.Target, new[] { argument });
			}

			internal void Invoke<T0>(T0 eventArgument)
			{
				Invoke();
			}

			internal ArgumentCall Copy(Func<Object, Object> repoint)
			{
				Object target = call.Target as Object;
				Object objectArgument = argument as Object;
				return new ArgumentCall(ReferenceEquals(target, null) ? call : Delegate.CreateDelegate(call.GetType(), repoint(target), call.Method),
					ReferenceEquals(objectArgument, null) ? argument : repoint(objectArgument));
			}
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call)
		{
			runtime.Add(call);
		}

		/// <summary>Removes a listener added at run time; persistent ones stay, as in Unity.</summary>
		public void RemoveListener(UnityAction call)
		{
			runtime.Remove(call);
		}

		public void Invoke()
		{
			foreach (Delegate call in Listeners())
			{
				((UnityAction)call)();
			}
		}

		internal override Delegate Bind(ArgumentCall call)
		{
			return new UnityAction(call.Invoke);
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call)
		{
			runtime.Add(call);
		}

		/// <summary>Removes a listener added at run time; persistent ones stay, as in Unity.</summary>
		public void RemoveListener(UnityAction<T0> call)
		{
			runtime.Remove(call);
		}

		public void Invoke(T0 arg0)
		{
			foreach (Delegate call in Listeners())
			{
				((UnityAction<T0>)call)(arg0);
			}
		}

		internal override Delegate Bind(ArgumentCall call)
		{
			return new UnityAction<T0>(call.Invoke<T0>);
		}
	}
}
