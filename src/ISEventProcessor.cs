using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

/// <summary>
/// Main-thread event queue. QueueEvent may be called from any thread; the queued calls run later,
/// outside the current call, when the pump (a component the UI controller adds to its object)
/// drains the queue: on Update, and on a zero-delay Invoke that the pump schedules when a call is
/// queued on the main thread (so the player loop sees work pending).
/// </summary>
public class ISEventProcessor : MonoBehaviour
{
	protected static readonly object Lock = new object();
	protected static List<Action> Queue = new List<Action>();
	protected static ISEventProcessor Pump;
	protected static int MainThreadId = -1;

	public static void QueueEvent(Action _action)
	{
		if (_action == null)
		{
			return;
		}
		lock (Lock)
		{
			Queue.Add(_action);
		}
		ScheduleDrain();
	}

	public static void QueueEvent<T>(Action<T> _action, T _param)
	{
		if (_action == null)
		{
			return;
		}
		QueueEvent(delegate () { _action(_param); });
	}

	public static void QueueEvent<T1, T2>(Action<T1, T2> _action, T1 _param1, T2 _param2)
	{
		if (_action == null)
		{
			return;
		}
		QueueEvent(delegate () { _action(_param1, _param2); });
	}

	public static void QueueEvent<T1, T2, T3>(Action<T1, T2, T3> _action, T1 _param1, T2 _param2, T3 _param3)
	{
		if (_action == null)
		{
			return;
		}
		QueueEvent(delegate () { _action(_param1, _param2, _param3); });
	}

	/// <summary>
	/// The (bool, T) form, so that a call such as QueueEvent&lt;X&gt;(cb, false, null) names only T.
	/// </summary>
	public static void QueueEvent<T>(Action<bool, T> _action, bool _ok, T _param)
	{
		if (_action == null)
		{
			return;
		}
		QueueEvent(delegate () { _action(_ok, _param); });
	}

	/// <summary>
	/// On the main thread, asks the pump for a drain on the next frame.
	/// </summary>
	protected static void ScheduleDrain()
	{
		ISEventProcessor pump = Pump;
		if (pump == null || Thread.CurrentThread.ManagedThreadId != MainThreadId)
		{
			return;
		}
		if (!pump.IsInvoking())
		{
			pump.Invoke("processQueue", 0f);
		}
	}

	protected void Awake()
	{
		Pump = this;
		MainThreadId = Thread.CurrentThread.ManagedThreadId;
	}

	protected void Update()
	{
		processQueue();
	}

	protected void OnDestroy()
	{
		if (Pump == this)
		{
			Pump = null;
			lock (Lock)
			{
				Queue.Clear();
			}
		}
	}

	/// <summary>
	/// Runs the calls queued so far; calls queued while they run wait for the next drain. A call
	/// that throws is logged and the others still run.
	/// </summary>
	public void processQueue()
	{
		List<Action> toRun;
		lock (Lock)
		{
			if (Queue.Count == 0)
			{
				return;
			}
			toRun = Queue;
			Queue = new List<Action>();
		}
		for (int i = 0; i < toRun.Count; i++)
		{
			try
			{
				toRun[i]();
			}
			catch (Exception _e)
			{
				Debug.LogError("[ISEventProcessor] " + _e.ToString());
			}
		}
	}
}
