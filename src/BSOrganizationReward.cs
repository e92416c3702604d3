/*
 * Keeps the organization a reward belongs to and its integer amount, and carries both through JSON
 * reading, JSON export and the string dictionary of getValues and setValues, each time after the
 * base entity's own fields.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// A reward of an organization (e.g. prize money of a place), referenced by divisions.
/// </summary>
public class BSOrganizationReward : BSEntity
{
	public const string OBJECT_TYPE = "OrganizationReward";

	protected string __idOrganization = "";
	protected int __amount;

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSOrganizationReward(string _idOrganization)
	{
		// A reward made in code starts with only its organization id; its amount stays 0 until
		// setValues gives one.
		__idOrganization = _idOrganization;
	}

	public BSOrganizationReward(JSONObject _json) : base(_json)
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
		__amount = ISAWS.GetValueFromJSONToInt(_json, "amount");
	}

	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		json.AddField("id_organization", __idOrganization);
		// The amount is written as text; initFromJSON reads it back with GetValueFromJSONToInt.
		json.AddField("amount", __amount.ToString());
		return json;
	}

	override public Dictionary<string, string> getValues()
	{
		Dictionary<string, string> _values = base.getValues();
		_values.Add("id_organization", __idOrganization);
		_values.Add("amount", __amount.ToString());
		return _values;
	}

	override public void setValues(Dictionary<string, string> _values)
	{
		base.setValues(_values);
		if (_values.ContainsKey("id_organization")) __idOrganization = _values["id_organization"];
		// Only keys present in the dictionary overwrite a field, so a partial dictionary leaves
		// the other values as they were.
		if (_values.ContainsKey("amount")) __amount = ISString.ParseInt(_values["amount"]);
	}

	/// <summary>
	/// Used to make a copy belong to another organization.
	/// </summary>
	public void setIdOrganization(string _idOrganization)
	{
		__idOrganization = _idOrganization;
	}
}
