using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named colours of the app: plain colour names, the rashguard (jersey) colours as "jersey_" +
/// name, and the text styles ("txt_error", "txt_info"). Names are case-insensitive.
/// </summary>
public static class ISStylesheet
{
	static Dictionary<string, Color> __colors;

	/// <summary>
	/// The colour table, built on first use.
	/// </summary>
	static Dictionary<string, Color> GetColors()
	{
		if (__colors != null) {
			return __colors;
		}
		__colors = new Dictionary<string, Color>(StringComparer.OrdinalIgnoreCase);
		AddColor("red", 220, 40, 40);
		AddColor("white", 255, 255, 255);
		AddColor("yellow", 250, 215, 30);
		AddColor("blue", 30, 100, 220);
		AddColor("black", 0, 0, 0);
		AddColor("green", 40, 170, 70);
		AddColor("pink", 240, 110, 180);
		AddColor("orange", 245, 140, 30);
		AddColor("teal", 0, 150, 150);
		AddColor("gold", 212, 175, 55);
		AddColor("grey", 140, 140, 140);
		// Rashguard colours share the values of the plain names.
		List<string> _names = new List<string>(__colors.Keys);
		for (int i = 0; i < _names.Count; i++) {
			__colors["jersey_" + _names[i]] = __colors[_names[i]];
		}
		__colors["txt_info"] = ISUnityUtils.ColorFromRGB(50, 50, 50);
		__colors["txt_error"] = __colors["red"];
		return __colors;
	}

	static void AddColor(string _name, int _r, int _g, int _b)
	{
		__colors[_name] = ISUnityUtils.ColorFromRGB(_r, _g, _b);
	}

	public static bool HasColor(string _name)
	{
		return !string.IsNullOrEmpty(_name) && GetColors().ContainsKey(_name);
	}

	/// <summary>
	/// The named colour; white for an unknown name.
	/// </summary>
	public static Color GetColor(string _name)
	{
		Color _c;
		if (!string.IsNullOrEmpty(_name) && GetColors().TryGetValue(_name, out _c)) {
			return _c;
		}
		return Color.white;
	}
}
