// Stand-in for the Unity engine: UnityEngine.Coroutine (a running iterator stepped by the player loop).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A started coroutine. Yield null (or anything unknown) = next frame; WaitForSeconds = virtual time;
	/// WWW / AsyncOperation = until isDone; Coroutine = until it ends; IEnumerator = run nested now.
	/// An exception in a step is logged and ends the coroutine.
	/// </summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour __owner;
		readonly List<IEnumerator> __stack = new List<IEnumerator>();
		object __waitFor;
		int __waitFrame;
		double __waitUntil;
		internal bool __done;

		internal Coroutine(MonoBehaviour _owner, IEnumerator _routine)
		{
			__owner = _owner;
			__stack.Add(_routine);
		}

		internal void stop()
		{
			__done = true;
			__stack.Clear();
			__waitFor = null;
		}

		/// <summary>Runs the iterator until it yields something to wait for, or ends.</summary>
		internal void step()
		{
			while (!__done)
			{
				if (__stack.Count == 0)
				{
					__done = true;
					return;
				}
				IEnumerator e = __stack[__stack.Count - 1];
				bool moved;
				try
				{
					moved = e.MoveNext();
				}
				catch (Exception ex)
				{
					Debug.LogException(ex);
					stop();
					return;
				}
				if (!moved)
				{
					__stack.RemoveAt(__stack.Count - 1);
					continue;
				}
				object y = e.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null)
				{
					__stack.Add(nested);
					continue;
				}
				__waitFor = y;
				__waitFrame = EngineLoop.__frame;
				WaitForSeconds w = y as WaitForSeconds;
				if (w != null)
					__waitUntil = EngineLoop.__time + w.__seconds;
				return;
			}
		}

		/// <summary>True when the awaited thing is over (never in the frame it was yielded).</summary>
		internal bool isReady()
		{
			if (__done || EngineLoop.__frame <= __waitFrame)
				return false;
			object w = __waitFor;
			if (w == null)
				return true;
			if (w is WaitForSeconds)
				return EngineLoop.__time >= __waitUntil - 1e-9;
			if (w is WWW)
				return ((WWW)w).isDone;
			if (w is AsyncOperation)
				return ((AsyncOperation)w).isDone;
			if (w is Coroutine)
				return ((Coroutine)w).__done;
			return true;
		}

		/// <summary>For the idle test: 0 = waits on another coroutine, 1 = needs a frame, 2 = timer, 3 = HTTP in flight.</summary>
		internal int waitKind(out double _due)
		{
			_due = 0;
			object w = __waitFor;
			if (w is WaitForSeconds)
			{
				_due = __waitUntil;
				return 2;
			}
			if (w is WWW)
				return ((WWW)w).isDone ? 1 : 3;
			if (w is Networking.UnityWebRequestAsyncOperation)
				return ((AsyncOperation)w).isDone ? 1 : 3;
			if (w is Coroutine)
				return ((Coroutine)w).__done ? 1 : 0;
			return 1;
		}
	}
}
