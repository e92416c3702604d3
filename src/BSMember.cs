/*
 * A member record that carries six string fields between the backend JSON, the flat form values
 * and the getters. initFromJSON reads the same six keys that getMemberValues writes. exportToJSON
 * and getValues both append that one dictionary after the base entries, so a key added there
 * reaches both outputs.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// A member of an organization: a person who took a membership type (with a race number).
/// </summary>
public class BSMember : BSEntity
{
	public const string OBJECT_TYPE = "Member";

	/// <summary>
	/// Every field starts as "" so getters and exports give empty strings before any JSON or values
	/// are applied.
	/// </summary>
	protected string __idOrganization = "";
	protected string __idMembership = "";
	protected string __idMembershipType = "";
	protected string __idUser = "";
	protected string __email = "";
	protected string __raceNumber = "";

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSMember(JSONObject _json) : base(_json)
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
		__idMembership = ISAWS.GetValueFromJSON(_json, "id_membership");
		__idMembershipType = ISAWS.GetValueFromJSON(_json, "id_membership_type");
		__idUser = ISAWS.GetValueFromJSON(_json, "id_user");
		__email = ISAWS.GetValueFromJSON(_json, "email");
		// The race number stays the raw text; BSMemberRaceNumberController turns it into an int, 0
		// when unreadable, only to prefill its input popup.
		__raceNumber = ISAWS.GetValueFromJSON(_json, "race_number");
	}

	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		Dictionary<string, string> values = getMemberValues();
		foreach (KeyValuePair<string, string> pair in values) {
			json.AddField(pair.Key, pair.Value);
		}
		return json;
	}

	override public Dictionary<string, string> getValues()
	{
		Dictionary<string, string> _values = base.getValues();
		Dictionary<string, string> values = getMemberValues();
		foreach (KeyValuePair<string, string> pair in values) {
			// Dictionary.Add throws on an existing key, so base.getValues must hold none of the
			// six member keys.
			_values.Add(pair.Key, pair.Value);
		}
		return _values;
	}

	/// <summary>
	/// Shared by exportToJSON and getValues so that both write the same keys.
	/// </summary>
	protected Dictionary<string, string> getMemberValues()
	{
		Dictionary<string, string> values = new Dictionary<string, string>();
		values.Add("id_organization", __idOrganization);
		values.Add("id_membership", __idMembership);
		values.Add("id_membership_type", __idMembershipType);
		values.Add("id_user", __idUser);
		values.Add("email", __email);
		values.Add("race_number", __raceNumber);
		return values;
	}

	override public void setValues(Dictionary<string, string> _values)
	{
		base.setValues(_values);
		// Only keys present are copied, so a form sending just race_number leaves the ids and
		// email as they were.
		if (_values.ContainsKey("id_organization")) __idOrganization = _values["id_organization"];
		if (_values.ContainsKey("id_membership")) __idMembership = _values["id_membership"];
		if (_values.ContainsKey("id_membership_type")) __idMembershipType = _values["id_membership_type"];
		if (_values.ContainsKey("id_user")) __idUser = _values["id_user"];
		if (_values.ContainsKey("email")) __email = _values["email"];
		if (_values.ContainsKey("race_number")) __raceNumber = _values["race_number"];
	}

	public string getIdOrganization()
	{
		return __idOrganization;
	}

	public string getIdMembership()
	{
		return __idMembership;
	}

	public string getRaceNumber()
	{
		return __raceNumber;
	}

	public string getIdUser()
	{
		return __idUser;
	}
}
