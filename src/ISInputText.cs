using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Text input widget: wraps the UnityEngine.UI.InputField of its GameObject (or of a child; added
/// to its own GameObject when there is none).
/// </summary>
public class ISInputText : MonoBehaviour
{
	protected InputField __input;

	protected void Awake()
	{
		getInput();
	}

	/// <summary>
	/// The wrapped InputField, added to this GameObject on first need.
	/// </summary>
	protected InputField getInput()
	{
		if (__input == null) {
			__input = GetComponentInChildren<InputField>(true);
			if (__input == null) {
				__input = gameObject.AddComponent<InputField>();
			}
		}
		return __input;
	}

	/// <summary>
	/// Sets the text; _notify fires the field's onValueChanged, otherwise listeners are not told.
	/// </summary>
	public void setValue(string _value, bool _notify = true)
	{
		string _v = (_value == null) ? "" : _value;
		InputField _input = getInput();
		if (_notify) {
			_input.text = _v;
			return;
		}
		// The listeners are set aside while the text changes, so none is told.
		InputField.OnChangeEvent _listeners = _input.onValueChanged;
		_input.onValueChanged = new InputField.OnChangeEvent();
		_input.text = _v;
		_input.onValueChanged = _listeners;
	}

	public void setValue(int _value, bool _notify)
	{
		setValue(_value.ToString(), _notify);
	}

	public string getValue()
	{
		string _v = getInput().text;
		return (_v == null) ? "" : _v;
	}

	/// <summary>
	/// The text as an integer, 0 when it is not one.
	/// </summary>
	public int getValueToInt()
	{
		return ISString.ParseInt(getValue(), 0, false);
	}
}
