// Stand-in for Unity's coroutines (UnityEngine): Coroutine, YieldInstruction, WaitForSeconds in
// game time, CustomYieldInstruction, and nested IEnumerators. StandIn.Frame steps them.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public void Reset()
		{
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		int resumeFrame;
		float resumeTime;
		Coroutine waitingFor;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		internal void Stop()
		{
			done = true;
			owner.coroutines.Remove(this);
		}

		/// <summary>Runs the routine until it next waits, unless what it waits for is not over yet.</summary>
		internal void Step()
		{
			if (done || Time.frameCount < resumeFrame || Time.time < resumeTime - 0.0001f) return;
			if (waitingFor != null && !waitingFor.done) return;
			waitingFor = null;
			while (!done)
			{
				var top = stack.Peek();
				if (!top.MoveNext())
				{
					stack.Pop();
					if (stack.Count == 0) Stop();
					continue;
				}
				switch (top.Current)
				{
					case WaitForSeconds wait:
						resumeTime = Time.time + wait.seconds;
						resumeFrame = Time.frameCount + 1;
						return;
					case Coroutine other:
						if (other.done) continue;
						waitingFor = other;
						return;
					case CustomYieldInstruction custom:
						// As in Unity, keepWaiting is first asked on the next frame.
						stack.Push(custom);
						resumeFrame = Time.frameCount + 1;
						return;
					case IEnumerator nested:
						stack.Push(nested);
						continue;
					default:
						// null or anything else: wait for the next frame.
						resumeFrame = Time.frameCount + 1;
						return;
				}
			}
		}
	}
}
