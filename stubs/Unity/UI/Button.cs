// Stand-in for the Unity engine: UnityEngine.UI.Button (holds its onClick event).
using UnityEngine.Events;

namespace UnityEngine.UI
{
	/// <summary>A button; a click is onClick.Invoke().</summary>
	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		ButtonClickedEvent __onClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return __onClick; }
		}
	}
}
