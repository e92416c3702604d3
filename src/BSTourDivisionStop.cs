/*
 * Stores a stop as three ids: the tour division it belongs to, the event, and the event division.
 * It converts them between JSON, a string dictionary and the fields under the keys
 * id_tour_division, id_event and id_division. Only the tour division id can be given at
 * construction or read back; the event and division ids arrive through initFromJSON or setValues.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// A stop of a tour division: an event division whose results count for the tour division.
/// </summary>
public class BSTourDivisionStop : BSEntity
{
	public const string OBJECT_TYPE = "TourDivisionStop";

	protected string __idTourDivision = "";
	protected string __idEvent = "";
	protected string __idDivision = "";

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSTourDivisionStop(string _idTourDivision)
	{
		// The event and division ids stay empty until setValues or initFromJSON fills them.
		__idTourDivision = _idTourDivision;
	}

	public BSTourDivisionStop(JSONObject _json) : base(_json)
	{
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	override public void initFromJSON(JSONObject _json)
	{
		base.initFromJSON(_json);
		__idTourDivision = ISAWS.GetValueFromJSON(_json, "id_tour_division");
		__idEvent = ISAWS.GetValueFromJSON(_json, "id_event");
		__idDivision = ISAWS.GetValueFromJSON(_json, "id_division");
	}

	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		json.AddField("id_tour_division", __idTourDivision);
		json.AddField("id_event", __idEvent);
		json.AddField("id_division", __idDivision);
		return json;
	}

	override public Dictionary<string, string> getValues()
	{
		Dictionary<string, string> _values = base.getValues();
		_values.Add("id_tour_division", __idTourDivision);
		_values.Add("id_event", __idEvent);
		_values.Add("id_division", __idDivision);
		return _values;
	}

	override public void setValues(Dictionary<string, string> _values)
	{
		base.setValues(_values);
		// A key absent from _values leaves its field unchanged, so a partial dictionary edits only
		// the ids it names.
		if (_values.ContainsKey("id_tour_division")) __idTourDivision = _values["id_tour_division"];
		if (_values.ContainsKey("id_event")) __idEvent = _values["id_event"];
		if (_values.ContainsKey("id_division")) __idDivision = _values["id_division"];
	}

	public string getIdTourDivision()
	{
		return __idTourDivision;
	}
}
