/*
 * Holds a tour's organization id, test flag, start and end dates and its divisions, and moves them
 * between JSON, a flat string dictionary and the fields. initFromJSON rebuilds the division list
 * from the "divisions" array, while exportToJSON and getValues write only the header fields, so
 * divisions reach an object only through JSON.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// A tour (a series of events of an organization) and its divisions (filled by the app under
/// "divisions").
/// </summary>
public class BSTour : BSEntity
{
	public const string OBJECT_TYPE = "Tour";

	protected string __idOrganization = "";
	protected bool __isTest;
	protected string __dateStart = "";
	protected string __dateEnd = "";
	/// <summary>
	/// Filled only by initFromJSON, with one BSTourDivision per element of "divisions"; setValues
	/// never touches it.
	/// </summary>
	protected List<BSTourDivision> __divisions = new List<BSTourDivision>();

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSTour(string _idOrganization, bool _isTest)
	{
		// The dates and the division list stay empty until setValues or initFromJSON fills them.
		__idOrganization = _idOrganization;
		__isTest = _isTest;
	}

	public BSTour(JSONObject _json) : base(_json)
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
		__isTest = ReadBool(_json, "is_test");
		__dateStart = ISAWS.GetValueFromJSON(_json, "date_start");
		__dateEnd = ISAWS.GetValueFromJSON(_json, "date_end");
		// Cleared first so that a second initFromJSON replaces the divisions instead of appending
		// to them; a list taken earlier from getDivisions is this same object and sees the new
		// contents.
		__divisions.Clear();
		List<JSONObject> darr = ReadArray(_json, "divisions");
		for (int i = 0; i < darr.Count; ++i) {
			__divisions.Add(new BSTourDivision(darr[i]));
		}
	}

	/// <summary>
	/// The tour header; its divisions are stored on their own and are not exported.
	/// </summary>
	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		json.AddField("id_organization", __idOrganization);
		json.AddField("is_test", BoolToString(__isTest));
		json.AddField("date_start", __dateStart);
		json.AddField("date_end", __dateEnd);
		return json;
	}

	override public Dictionary<string, string> getValues()
	{
		Dictionary<string, string> _values = base.getValues();
		_values.Add("id_organization", __idOrganization);
		_values.Add("is_test", BoolToString(__isTest));
		_values.Add("date_start", __dateStart);
		_values.Add("date_end", __dateEnd);
		return _values;
	}

	/// <summary>
	/// A missing id is made from the name.
	/// </summary>
	override public void setValues(Dictionary<string, string> _values)
	{
		base.setValues(_values);
		if (_values.ContainsKey("id_organization")) __idOrganization = _values["id_organization"];
		if (_values.ContainsKey("is_test")) __isTest = ParseBool(_values["is_test"]);
		if (_values.ContainsKey("date_start")) __dateStart = _values["date_start"];
		if (_values.ContainsKey("date_end")) __dateEnd = _values["date_end"];
		// Runs after the keys are applied, so a name given in the same dictionary already counts;
		// an id that is already non-empty is kept.
		if (ISString.IsEmpty(__id) && !ISString.IsEmpty(__name)) {
			__id = BSUser.GenerateUserIdFromName(__name);
		}
	}

	public string getOrganizationId()
	{
		return __idOrganization;
	}

	public List<BSTourDivision> getDivisions()
	{
		// The stored list itself, not a copy: adding to it or removing from it changes the tour.
		return __divisions;
	}
}
