// Stand-in for Unity's coroutines and their yield instructions. A coroutine runs to its first yield
// at once; StandIn.Engine resumes it in the part of the frame that its yield waits for.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Phase
		{
			FixedUpdate,
			Update,
			EndOfFrame
		}

		internal readonly MonoBehaviour owner;

		/// <summary>The routine and the enumerators it yielded, innermost on top.</summary>
		private readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();

		internal bool done;

		private Phase phase;
		private int waitFrame;
		private float waitUntil;
		private Coroutine waitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			routines.Push(routine);
		}

		/// <summary>Whether what it yielded is over, in this part of the frame.</summary>
		internal bool Due(Phase now)
		{
			if (now != phase)
			{
				return false;
			}
			if (waitFor != null)
			{
				return waitFor.done;
			}
			return phase != Phase.Update || (Time.frameCount > waitFrame && Time.time >= waitUntil);
		}

		/// <summary>Runs to the next yield; a yielded enumerator (a CustomYieldInstruction too) runs inside it.</summary>
		internal void Step()
		{
			while (routines.Count > 0 && !done)
			{
				IEnumerator top = routines.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (System.Exception e)
				{
					Debug.LogException(e);
					break;
				}
				if (!more)
				{
					routines.Pop();
					continue;
				}
				IEnumerator nested = top.Current as IEnumerator;
				if (nested != null)
				{
					routines.Push(nested);
					continue;
				}
				Wait(top.Current);
				return;
			}
			done = true;
		}

		private void Wait(object instruction)
		{
			waitFrame = Time.frameCount;
			waitUntil = 0f;
			waitFor = instruction as Coroutine;
			phase = waitFor != null ? Phase.Update
				: instruction is WaitForFixedUpdate ? Phase.FixedUpdate
				: instruction is WaitForEndOfFrame ? Phase.EndOfFrame
				: Phase.Update;
			WaitForSeconds seconds = instruction as WaitForSeconds;
			if (seconds != null)
			{
				waitUntil = Time.time + seconds.seconds;
			}
		}
	}

	/// <summary>Waits in game time, which timeScale scales.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	/// <summary>A yield that keeps its coroutine waiting while keepWaiting is true, asked once a frame.</summary>
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return keepWaiting;
		}

		public void Reset()
		{
		}
	}

	/// <summary>Waits in unscaled time; the wait starts when it is yielded, so one instance can be yielded again.</summary>
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		private readonly float waitTime;
		private float waitUntil = -1f;

		public WaitForSecondsRealtime(float time)
		{
			waitTime = time;
		}

		public override bool keepWaiting
		{
			get
			{
				if (waitUntil < 0f)
				{
					waitUntil = Time.unscaledTime + waitTime;
				}
				bool wait = Time.unscaledTime < waitUntil;
				if (!wait)
				{
					waitUntil = -1f;
				}
				return wait;
			}
		}
	}
}
