using System;
using System.Collections.Generic;

/// <summary>
/// A user's saved statistics filters (the user's "filters" object). No screen of this program
/// reads them (see BSApp.SetObjectFilters), so the values are not kept.
/// </summary>
public class BSStatsFilterValues
{
	public BSStatsFilterValues(JSONObject _json)
	{
	}
}
