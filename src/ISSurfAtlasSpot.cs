using System;
using System.Collections.Generic;

/// <summary>
/// A location (spot) of the spot directory: integer id and name, read from its JSON.
/// </summary>
public class ISSurfAtlasSpot
{
	protected int __id;
	protected string __name = "";

	/// <summary>
	/// Reads "id" (number or numeric text) and "name".
	/// </summary>
	public ISSurfAtlasSpot(JSONObject _json)
	{
		__id = ISAWS.GetValueFromJSONToInt(_json, "id");
		__name = ISAWS.GetValueFromJSON(_json, "name");
	}

	public int getId()
	{
		return __id;
	}

	public string getName()
	{
		return __name;
	}
}
