// Stand-in for the Unity engine: UnityEngine.UI.Toggle (holds isOn; fires onValueChanged on a change).
using UnityEngine.Events;

namespace UnityEngine.UI
{
	/// <summary>A check box. Setting isOn to a new value fires onValueChanged, as in Unity.</summary>
	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		bool __isOn = true;
		ToggleEvent __onValueChanged = new ToggleEvent();

		public ToggleEvent onValueChanged
		{
			get { return __onValueChanged; }
		}

		public bool isOn
		{
			get { return __isOn; }
			set
			{
				if (__isOn == value)
					return;
				__isOn = value;
				__onValueChanged.Invoke(value);
			}
		}
	}
}
