/*
 * Adds the name and short name to the BSObject fields along each path: reading JSON, exporting
 * JSON, listing the flat form values and applying them. Every override calls the base first, so
 * subclasses stack their own keys on top of these.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// A named object of the backend store: adds the name and the short name to BSObject.
/// </summary>
public class BSEntity : BSObject
{
	protected string __name = "";
	protected string __shortName = "";

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSEntity()
	{
	}

	public BSEntity(JSONObject _json) : base(_json)
	{
	}

	override public string getObjectType()
	{
		return "Entity";
	}

	override public void initFromJSON(JSONObject _json)
	{
		base.initFromJSON(_json);
		__name = ISAWS.GetValueFromJSON(_json, "name");
		__shortName = ISAWS.GetValueFromJSON(_json, "short_name");
	}

	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		json.AddField("name", __name);
		json.AddField("short_name", __shortName);
		return json;
	}

	override public Dictionary<string, string> getValues()
	{
		Dictionary<string, string> _values = base.getValues();
		_values.Add("name", __name);
		_values.Add("short_name", __shortName);
		return _values;
	}

	override public void setValues(Dictionary<string, string> _values)
	{
		base.setValues(_values);
		// Only the keys that are present are applied, so a partial form leaves the other name
		// untouched.
		if (_values.ContainsKey("name")) __name = _values["name"];
		if (_values.ContainsKey("short_name")) __shortName = _values["short_name"];
	}

	public string getName()
	{
		return __name;
	}

	public void setName(string _name)
	{
		// A null argument is stored as "", so setName never stores null.
		__name = (_name == null) ? "" : _name;
	}
}
