using System;
using System.Collections.Generic;

/// <summary>
/// Key to text lookup. No string table is shipped with the app, so every key answers itself:
/// labels that are already text pass through unchanged and keys stay readable.
/// </summary>
public static class ISLocalization
{
	/// <summary>
	/// Selects the sport and context whose texts would override the common ones; with no string
	/// table there is nothing to select.
	/// </summary>
	public static void SetContext(string _sport, string _context)
	{
	}

	/// <summary>
	/// The text of a key; with no string table holding it, the key itself ("" for null).
	/// </summary>
	public static string Localize(string _key, string _ctx = "")
	{
		if (_key == null) {
			return "";
		}
		return _key;
	}

	/// <summary>
	/// Localizes the key and replaces _pattern (default "%v") with the value's text; a text without
	/// the pattern (a bare key) gets the value after it, so that the value stays visible.
	/// </summary>
	public static string LocalizeAndReplace(string _key, object _value, string _pattern = "%v")
	{
		string _txt = Localize(_key);
		string _v = (_value == null) ? "" : _value.ToString();
		if (!_txt.Contains(_pattern)) {
			return _txt + " " + _v;
		}
		return _txt.Replace(_pattern, _v);
	}
}
