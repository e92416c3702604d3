// Stand-in for the Unity engine: UnityEngine.Events.UnityEvent and UnityEvent<T0>.
using System;

namespace UnityEngine.Events
{
	/// <summary>An event without argument (Button.onClick).</summary>
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call)
		{
			addListener(call);
		}

		public void Invoke()
		{
			Delegate[] calls = __listeners.ToArray();
			for (int i = 0; i < calls.Length; i++)
				((UnityAction)calls[i])();
		}
	}

	/// <summary>An event with one argument (onValueChanged of Toggle, InputField, Dropdown).</summary>
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call)
		{
			addListener(call);
		}

		public void Invoke(T0 arg0)
		{
			Delegate[] calls = __listeners.ToArray();
			for (int i = 0; i < calls.Length; i++)
				((UnityAction<T0>)calls[i])(arg0);
		}
	}
}
