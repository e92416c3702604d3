// Stand-in for the Unity engine: UnityEngine.Events.UnityEventBase (the listener list of UnityEvents).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	/// <summary>Holds the listeners in the order added; Invoke calls a snapshot of them (exceptions propagate).</summary>
	public abstract class UnityEventBase
	{
		internal List<Delegate> __listeners = new List<Delegate>();

		internal void addListener(Delegate _d)
		{
			if (_d != null)
				__listeners.Add(_d);
		}

		/// <summary>For Instantiate: a new event of the same type with the listeners passed through _remap.</summary>
		internal UnityEventBase cloneWith(Func<Delegate, Delegate> _remap)
		{
			UnityEventBase c = (UnityEventBase)Activator.CreateInstance(GetType(), true);
			for (int i = 0; i < __listeners.Count; i++)
				c.__listeners.Add(_remap(__listeners[i]));
			return c;
		}
	}
}
