using System;
using System.Collections.Generic;

/// <summary>
/// An overall ranking of an event: the points of each user summed over the listed divisions
/// (item of the event's "overall_rankings" array).
/// </summary>
public class BSEventOverallRanking : BSEntity
{
	public const string OBJECT_TYPE = "EventOverallRanking";

	protected List<string> __divisionIds = new List<string>();

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSEventOverallRanking(JSONObject _json) : base(_json)
	{
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	override public void initFromJSON(JSONObject _json)
	{
		base.initFromJSON(_json);
		__divisionIds = ReadStringList(_json, "id_divisions");
	}

	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		json.AddField("id_divisions", ExportStringList(__divisionIds));
		return json;
	}

	/// <summary>
	/// The divisions whose results are summed; empty means every division of the event.
	/// </summary>
	public List<string> getDivisionIds()
	{
		return __divisionIds;
	}
}
