using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button with a text label (a UnityEngine.UI.Text on the same GameObject, added when missing).
/// </summary>
public class BSTextButton : BSButton
{
	protected Text __label;

	/// <summary>
	/// The label, added to this GameObject on first need.
	/// </summary>
	protected Text getLabel()
	{
		if (__label == null) {
			__label = GetComponentInChildren<Text>(true);
			if (__label == null) {
				__label = gameObject.AddComponent<Text>();
			}
		}
		return __label;
	}

	/// <summary>
	/// Shows the label, localized as a key when _localize is set.
	/// </summary>
	public void setText(string _txt, bool _localize = true)
	{
		string _value = (_txt == null) ? "" : _txt;
		if (_localize) {
			_value = ISLocalization.Localize(_value);
		}
		getLabel().text = _value;
	}
}
