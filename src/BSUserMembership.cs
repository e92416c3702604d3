/*
 * Records which user holds which membership of which organization, and of which membership type,
 * as four id strings. It moves them between JSON, a string dictionary and the fields. It can only
 * be built from JSON; setValues then changes the fields one key at a time. Only the membership and
 * membership type ids can be read back.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// A membership as held by a user: the user, the membership and its type.
/// </summary>
public class BSUserMembership : BSEntity
{
	public const string OBJECT_TYPE = "UserMembership";

	protected string __idUser = "";
	protected string __idOrganization = "";
	protected string __idMembership = "";
	protected string __idMembershipType = "";

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSUserMembership(JSONObject _json) : base(_json)
	{
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	override public void initFromJSON(JSONObject _json)
	{
		// The base fields are read first, then each id from its own key.
		base.initFromJSON(_json);
		__idUser = ISAWS.GetValueFromJSON(_json, "id_user");
		__idOrganization = ISAWS.GetValueFromJSON(_json, "id_organization");
		__idMembership = ISAWS.GetValueFromJSON(_json, "id_membership");
		__idMembershipType = ISAWS.GetValueFromJSON(_json, "id_membership_type");
	}

	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		json.AddField("id_user", __idUser);
		json.AddField("id_organization", __idOrganization);
		json.AddField("id_membership", __idMembership);
		json.AddField("id_membership_type", __idMembershipType);
		return json;
	}

	override public Dictionary<string, string> getValues()
	{
		Dictionary<string, string> _values = base.getValues();
		// These are the same keys that setValues and initFromJSON read, so passing the result of
		// getValues to setValues leaves the four ids unchanged.
		_values.Add("id_user", __idUser);
		_values.Add("id_organization", __idOrganization);
		_values.Add("id_membership", __idMembership);
		_values.Add("id_membership_type", __idMembershipType);
		return _values;
	}

	override public void setValues(Dictionary<string, string> _values)
	{
		base.setValues(_values);
		// A key missing from _values keeps that field's current value, so a dictionary naming only
		// some ids edits only those.
		if (_values.ContainsKey("id_user")) __idUser = _values["id_user"];
		if (_values.ContainsKey("id_organization")) __idOrganization = _values["id_organization"];
		if (_values.ContainsKey("id_membership")) __idMembership = _values["id_membership"];
		if (_values.ContainsKey("id_membership_type")) __idMembershipType = _values["id_membership_type"];
	}

	public string getIdMembership()
	{
		return __idMembership;
	}

	public string getIdMembershipType()
	{
		return __idMembershipType;
	}
}
