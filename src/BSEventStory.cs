/*
 * Holds one past event of a user, read from and written back to JSON under the keys id_event,
 * id_division, date and rank, on top of the fields the base entity handles.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// A past event of a user (item of the user's "stories" array): the event, the division and the
/// result.
/// </summary>
public class BSEventStory : BSEntity
{
	public const string OBJECT_TYPE = "EventStory";

	protected string __idEvent = "";
	protected string __idDivision = "";
	protected string __date = "";
	protected int __rank;

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSEventStory(JSONObject _json) : base(_json)
	{
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	override public void initFromJSON(JSONObject _json)
	{
		base.initFromJSON(_json);
		__idEvent = ISAWS.GetValueFromJSON(_json, "id_event");
		__idDivision = ISAWS.GetValueFromJSON(_json, "id_division");
		__date = ISAWS.GetValueFromJSON(_json, "date");
		__rank = ISAWS.GetValueFromJSONToInt(_json, "rank");
	}

	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		// These keys match the ones initFromJSON reads, so an exported story can be read back by
		// it.
		json.AddField("id_event", __idEvent);
		json.AddField("id_division", __idDivision);
		json.AddField("date", __date);
		json.AddField("rank", __rank);
		return json;
	}
}
