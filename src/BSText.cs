using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Text label widget: wraps the UnityEngine.UI.Text of its own GameObject (added when the object
/// has none), with localization and named styles.
/// </summary>
public class BSText : MonoBehaviour
{
	protected Text __text;

	protected void Awake()
	{
		getText();
	}

	/// <summary>
	/// The wrapped Text, added to this GameObject on first need.
	/// </summary>
	protected Text getText()
	{
		if (__text == null) {
			__text = GetComponent<Text>();
			if (__text == null) {
				__text = gameObject.AddComponent<Text>();
			}
		}
		return __text;
	}

	/// <summary>
	/// Shows the text, localized as a key when _localize is set.
	/// </summary>
	public void setText(string _txt, bool _localize = true)
	{
		string _value = (_txt == null) ? "" : _txt;
		if (_localize) {
			_value = ISLocalization.Localize(_value);
		}
		getText().text = _value;
	}

	/// <summary>
	/// Shows the localized key with "%v" replaced by _value.
	/// </summary>
	public void setTextAndReplace(string _key, string _value)
	{
		getText().text = ISLocalization.LocalizeAndReplace(_key, _value, "%v");
	}

	/// <summary>
	/// Applies a named style of the stylesheet ("txt_error", "txt_info") as the text colour.
	/// </summary>
	public void setStyle(string _style)
	{
		if (ISStylesheet.HasColor(_style)) {
			getText().color = ISStylesheet.GetColor(_style);
		}
	}

	public void empty()
	{
		getText().text = "";
	}
}
