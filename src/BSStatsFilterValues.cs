using System;
using System.Collections.Generic;

/// <summary>
/// A user's saved statistics filters (the user's "filters" object): filter name to value.
/// </summary>
public class BSStatsFilterValues
{
	protected Dictionary<string, string> __values = new Dictionary<string, string>();

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSStatsFilterValues(JSONObject _json)
	{
		if (_json == null || _json.keys == null) {
			return;
		}
		for (int i = 0; i < _json.keys.Count; ++i) {
			__values[_json.keys[i]] = ISAWS.GetValueFromJSON(_json, _json.keys[i]);
		}
	}
}
