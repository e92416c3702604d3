/*
 * A membership type holding its membership id, organization id and an integer price, carried
 * between JSON, form values and getters. The price is the only field that is not a string. It is
 * read with GetValueFromJSONToInt, parsed from form text with ISString.ParseInt and written back
 * as its decimal text.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// A type of a membership (e.g. adult, junior) with its price.
/// </summary>
public class BSMembershipType : BSEntity
{
	public const string OBJECT_TYPE = "MembershipType";

	protected string __idMembership = "";
	protected string __idOrganization = "";
	protected int __price;

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSMembershipType(string _idMembership)
	{
		// A type built this way is tied only to its membership; the organization id stays "" and
		// the price 0 until values are set.
		__idMembership = _idMembership;
	}

	public BSMembershipType(JSONObject _json) : base(_json)
	{
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	override public void initFromJSON(JSONObject _json)
	{
		base.initFromJSON(_json);
		__idMembership = ISAWS.GetValueFromJSON(_json, "id_membership");
		__idOrganization = ISAWS.GetValueFromJSON(_json, "id_organization");
		__price = ISAWS.GetValueFromJSONToInt(_json, "price");
	}

	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		json.AddField("id_membership", __idMembership);
		json.AddField("id_organization", __idOrganization);
		json.AddField("price", __price.ToString());
		return json;
	}

	override public Dictionary<string, string> getValues()
	{
		Dictionary<string, string> _values = base.getValues();
		_values.Add("id_membership", __idMembership);
		_values.Add("id_organization", __idOrganization);
		_values.Add("price", __price.ToString());
		return _values;
	}

	override public void setValues(Dictionary<string, string> _values)
	{
		base.setValues(_values);
		if (_values.ContainsKey("id_membership")) __idMembership = _values["id_membership"];
		if (_values.ContainsKey("id_organization")) __idOrganization = _values["id_organization"];
		// When the price key is present, it replaces the stored price with whatever
		// ISString.ParseInt reads from the form text.
		if (_values.ContainsKey("price")) __price = ISString.ParseInt(_values["price"]);
	}

	public string getIdMembership()
	{
		return __idMembership;
	}
}
