using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Dropdown whose options carry a key: the shown labels come from a key-to-label dictionary and
/// the value is read and set by key. Setting the value fires onValueChanged as Dropdown does.
/// </summary>
public class ISDropdown : Dropdown
{
	protected List<string> __keys = new List<string>();

	/// <summary>
	/// The caption showing the selected option: a Text on a child "caption", made when the
	/// dropdown has none.
	/// </summary>
	protected void ensureCaption()
	{
		if (captionText != null) {
			return;
		}
		GameObject _go = new GameObject("caption");
		_go.transform.SetParent(transform, false);
		captionText = _go.AddComponent<Text>();
	}

	/// <summary>
	/// Replaces the options by the dictionary's entries, in order; labels are localized when
	/// _localize is set (callers pass false for labels that are already text).
	/// </summary>
	public void initOptions(Dictionary<string, string> _options, bool _localize = true)
	{
		ensureCaption();
		__keys.Clear();
		options.Clear();
		if (_options != null) {
			foreach (KeyValuePair<string, string> _pair in _options) {
				__keys.Add(_pair.Key);
				options.Add(new Dropdown.OptionData(_localize ? ISLocalization.Localize(_pair.Value) : _pair.Value));
			}
		}
		if (value >= options.Count) {
			value = 0;
		}
		RefreshShownValue();
	}

	/// <summary>
	/// One option per integer from _min to _max included, key and label the number's text.
	/// </summary>
	public void initOptionsForInterval(int _min, int _max)
	{
		Dictionary<string, string> _options = new Dictionary<string, string>();
		for (int i = _min; i <= _max; i++) {
			_options[i.ToString()] = i.ToString();
		}
		initOptions(_options, false);
	}

	/// <summary>
	/// Selects the option of that key; an unknown key leaves the selection as it is.
	/// </summary>
	public void setValue(string _key)
	{
		int _index = __keys.IndexOf(_key);
		if (_index < 0) {
			return;
		}
		value = _index;
		RefreshShownValue();
	}

	/// <summary>
	/// The options' keys, in order.
	/// </summary>
	public List<string> getKeys()
	{
		return __keys;
	}

	/// <summary>
	/// The key of the selected option ("" when there is none).
	/// </summary>
	public string getValue()
	{
		if (value < 0 || value >= __keys.Count) {
			return "";
		}
		return __keys[value];
	}
}
