// Stand-in for UnityEngine.MonoBehaviour and its coroutines (Unity's engine is not available
// here): StartCoroutine runs to the first yield at once, then the frame resumes each coroutine
// when what it waits for is over.
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal override void Reset(GameObject owner)
		{
			base.Reset(owner);
			started = false;
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine(this, routine);
			Engine.coroutines.Add(c);
			c.Step();
			return c;
		}
		public Coroutine StartCoroutine(string methodName, object value = null) =>
			StartCoroutine((IEnumerator)Engine.FindMessage(GetType(), methodName).Invoke(this, value == null ? null : new[] { value }));
		/// <summary>
		/// A null routine is ignored here, whereas Unity throws a NullReferenceException.
		/// </summary>
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		/// <summary>
		/// Stops every coroutine running this enumerator, whichever behaviour started it, whereas
		/// Unity stops only this behaviour's.
		/// </summary>
		public void StopCoroutine(IEnumerator routine) => Engine.coroutines.ForEach(c => c.done |= c.routine == routine);
		public void StopAllCoroutines() => Engine.StopCoroutines(null, this);
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal bool done, endOfFrame;
		int readyFrame;
		float resumeTime = float.NegativeInfinity;
		Coroutine nested;
		AsyncOperation operation;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Ready => Time.frameCount >= readyFrame && Time.time >= resumeTime
			&& (nested == null || nested.done) && (operation == null || operation.isDone) && !endOfFrame;

		internal void Step()
		{
			nested = null;
			operation = null;
			resumeTime = float.NegativeInfinity;
			readyFrame = Time.frameCount + 1;
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more) { done = true; return; }
			switch (routine.Current)
			{
				case WaitForSeconds w: resumeTime = Time.time + w.seconds; break;
				case WaitForEndOfFrame _: endOfFrame = true; break;
				case Coroutine c: nested = c; break;
				case AsyncOperation op: operation = op; break;
				case IEnumerator e:
					nested = new Coroutine(owner, e);
					Engine.coroutines.Add(nested);
					nested.Step();
					break;
			}
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public void Reset() { }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting => !predicate();
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting => predicate();
	}
}
