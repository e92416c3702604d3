// Stand-in for the Unity engine: UnityEngine.UI.Dropdown (holds options and the selected index).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	/// <summary>
	/// A list of options with a selected index. Setting value clamps it to the options and fires
	/// onValueChanged when it changes; with no options the set is ignored (as in Unity).
	/// RefreshShownValue writes the selected option's text into captionText (when one is set).
	/// </summary>
	public class Dropdown : Selectable
	{
		public class OptionData
		{
			public OptionData(string text)
			{
				this.text = text;
			}

			public string text { get; set; }
		}

		public class DropdownEvent : UnityEvent<int>
		{
		}

		List<OptionData> __options = new List<OptionData>();
		int __value;
		Text __captionText;
		DropdownEvent __onValueChanged = new DropdownEvent();

		public List<OptionData> options
		{
			get { return __options; }
		}

		public Text captionText
		{
			get { return __captionText; }
			set { __captionText = value; RefreshShownValue(); }
		}

		public DropdownEvent onValueChanged
		{
			get { return __onValueChanged; }
		}

		public int value
		{
			get { return __value; }
			set
			{
				if (value == __value || __options.Count == 0)
					return;
				int v = value < 0 ? 0 : (value > __options.Count - 1 ? __options.Count - 1 : value);
				__value = v;
				RefreshShownValue();
				__onValueChanged.Invoke(v);
			}
		}

		public void RefreshShownValue()
		{
			if (__captionText == null)
				return;
			if (__options != null && __value >= 0 && __value < __options.Count)
				__captionText.text = __options[__value].text;
			else
				__captionText.text = "";
		}
	}
}
