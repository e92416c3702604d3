// Stand-in for the Unity engine: UnityEngine.UI.InputField (holds its text and content type).
using UnityEngine.Events;

namespace UnityEngine.UI
{
	/// <summary>A text entry. Setting text to a new value fires onValueChanged, as in Unity.</summary>
	public class InputField : Selectable
	{
		public enum ContentType
		{
			Standard = 0,
			IntegerNumber = 2,
			DecimalNumber = 3,
			Alphanumeric = 4,
			Name = 5,
			EmailAddress = 6,
			Password = 7
		}

		public class OnChangeEvent : UnityEvent<string>
		{
		}

		string __text = "";
		ContentType __contentType = ContentType.Standard;
		OnChangeEvent __onValueChanged = new OnChangeEvent();

		public string text
		{
			get { return __text; }
			set
			{
				string v = value == null ? "" : value;
				if (v == __text)
					return;
				__text = v;
				__onValueChanged.Invoke(v);
			}
		}

		public ContentType contentType
		{
			get { return __contentType; }
			set { __contentType = value; }
		}

		public OnChangeEvent onValueChanged
		{
			get { return __onValueChanged; }
			set { __onValueChanged = value; }
		}
	}
}
