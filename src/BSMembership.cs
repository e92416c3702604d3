using System;
using System.Collections.Generic;

/// <summary>
/// A membership of an organization (e.g. a season), valid from date_start to date_end; its
/// membership types are what members take.
/// </summary>
public class BSMembership : BSEntity
{
	public const string OBJECT_TYPE = "Membership";

	protected string __idOrganization = "";
	protected string __dateStart = "";
	protected string __dateEnd = "";

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSMembership(string _idOrganization)
	{
		__idOrganization = _idOrganization;
	}

	public BSMembership(JSONObject _json) : base(_json)
	{
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	override public void initFromJSON(JSONObject _json)
	{
		base.initFromJSON(_json);
		__idOrganization = ISAWS.GetValueFromJSON(_json, "id_organization");
		__dateStart = ISAWS.GetValueFromJSON(_json, "date_start");
		__dateEnd = ISAWS.GetValueFromJSON(_json, "date_end");
	}

	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		json.AddField("id_organization", __idOrganization);
		json.AddField("date_start", __dateStart);
		json.AddField("date_end", __dateEnd);
		return json;
	}

	override public Dictionary<string, string> getValues()
	{
		Dictionary<string, string> _values = base.getValues();
		_values.Add("id_organization", __idOrganization);
		_values.Add("date_start", __dateStart);
		_values.Add("date_end", __dateEnd);
		return _values;
	}

	override public void setValues(Dictionary<string, string> _values)
	{
		base.setValues(_values);
		if (_values.ContainsKey("id_organization")) __idOrganization = _values["id_organization"];
		if (_values.ContainsKey("date_start")) __dateStart = _values["date_start"];
		if (_values.ContainsKey("date_end")) __dateEnd = _values["date_end"];
	}

	/// <summary>
	/// Most recent first: by start date descending, then by name. Undated memberships come last; a
	/// null membership sorts last.
	/// </summary>
	public int CompareTo(BSMembership _other)
	{
		if (_other == null) {
			return -1;
		}
		DateTime start = BSDateTime.ParseDay(__dateStart);
		DateTime otherStart = BSDateTime.ParseDay(_other.__dateStart);
		if (start != otherStart) {
			return otherStart.CompareTo(start);
		}
		return string.Compare(__name, _other.__name, StringComparison.OrdinalIgnoreCase);
	}
}
