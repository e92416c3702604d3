/*
 * Holds one organization's fields and converts them between three forms: JSON read by
 * initFromJSON, JSON written by exportToJSON, and a flat string map used by getValues and
 * setValues. getOrganizationValues is the shared list of flat fields for both exports, so a field
 * added there appears in both. Admins are handled apart, as a JSON list in one export and a
 * serialized string in the map. setValues changes only the keys that are present, while
 * initFromJSON assigns every field.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// An organization (organizer). It may have a parent (a child organization of a root one); its
/// flags say which features it uses. "admins" holds the ids of the users who manage it.
/// </summary>
public class BSOrganization : BSEntity
{
	public const string OBJECT_TYPE = "Organization";

	protected string __idParent = "";
	protected string __idRoot = "";
	protected string __email = "";
	protected string __phoneNumber = "";
	protected string __website = "";
	protected string __sportGroup = "";
	protected string __paymentCurrency = "";
	protected string __stripeId = "";
	protected bool __isLight;
	protected bool __isValidated;
	protected bool __useRegistration;
	protected bool __useTours;
	protected bool __useMemberships;
	/// <summary>
	/// Ids of the managing users; initFromJSON and setValues replace the whole list rather than
	/// merging into it.
	/// </summary>
	protected List<string> __admins = new List<string>();

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSOrganization(JSONObject _json) : base(_json)
	{
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	override public void initFromJSON(JSONObject _json)
	{
		base.initFromJSON(_json);
		__idParent = ISAWS.GetValueFromJSON(_json, "id_parent");
		__idRoot = ISAWS.GetValueFromJSON(_json, "id_root");
		__email = ISAWS.GetValueFromJSON(_json, "email");
		__phoneNumber = ISAWS.GetValueFromJSON(_json, "phone_number");
		__website = ISAWS.GetValueFromJSON(_json, "website");
		__sportGroup = ISAWS.GetValueFromJSON(_json, "sport_group");
		__paymentCurrency = ISAWS.GetValueFromJSON(_json, "payment_currency");
		__stripeId = ISAWS.GetValueFromJSON(_json, "stripe_id");
		__isLight = ReadBool(_json, "is_light");
		__isValidated = ReadBool(_json, "is_validated");
		__useRegistration = ReadBool(_json, "use_registration");
		__useTours = ReadBool(_json, "use_tours");
		__useMemberships = ReadBool(_json, "use_memberships");
		__admins = ReadStringList(_json, "admins");
	}

	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		// The flat fields come from getOrganizationValues, so the JSON export and the map export
		// list the same keys.
		foreach (KeyValuePair<string, string> pair in getOrganizationValues()) {
			json.AddField(pair.Key, pair.Value);
		}
		// Admins are added after the loop as a JSON list, not as a string.
		json.AddField("admins", ExportStringList(__admins));
		return json;
	}

	/// <summary>
	/// "admins" is written comma-separated here (flat values).
	/// </summary>
	override public Dictionary<string, string> getValues()
	{
		Dictionary<string, string> _values = base.getValues();
		foreach (KeyValuePair<string, string> pair in getOrganizationValues()) {
			// Dictionary.Add throws on a duplicate key, so base.getValues must not already hold
			// any of the organization keys.
			_values.Add(pair.Key, pair.Value);
		}
		_values.Add("admins", ISString.Serialize(__admins));
		return _values;
	}

	protected Dictionary<string, string> getOrganizationValues()
	{
		Dictionary<string, string> values = new Dictionary<string, string>();
		values.Add("id_parent", __idParent);
		values.Add("id_root", __idRoot);
		values.Add("email", __email);
		values.Add("phone_number", __phoneNumber);
		values.Add("website", __website);
		values.Add("sport_group", __sportGroup);
		values.Add("payment_currency", __paymentCurrency);
		values.Add("stripe_id", __stripeId);
		// Flags are stored as strings through BoolToString, and setValues reads them back with
		// ParseBool.
		values.Add("is_light", BoolToString(__isLight));
		values.Add("is_validated", BoolToString(__isValidated));
		values.Add("use_registration", BoolToString(__useRegistration));
		values.Add("use_tours", BoolToString(__useTours));
		values.Add("use_memberships", BoolToString(__useMemberships));
		return values;
	}

	override public void setValues(Dictionary<string, string> _values)
	{
		// Base fields are set first, then each key only when it is present. A partial map such as
		// {"email": "x"} changes only the email and leaves every other field as it was.
		base.setValues(_values);
		if (_values.ContainsKey("id_parent")) __idParent = _values["id_parent"];
		if (_values.ContainsKey("id_root")) __idRoot = _values["id_root"];
		if (_values.ContainsKey("email")) __email = _values["email"];
		if (_values.ContainsKey("phone_number")) __phoneNumber = _values["phone_number"];
		if (_values.ContainsKey("website")) __website = _values["website"];
		if (_values.ContainsKey("sport_group")) __sportGroup = _values["sport_group"];
		if (_values.ContainsKey("payment_currency")) __paymentCurrency = _values["payment_currency"];
		if (_values.ContainsKey("stripe_id")) __stripeId = _values["stripe_id"];
		if (_values.ContainsKey("is_light")) __isLight = ParseBool(_values["is_light"]);
		if (_values.ContainsKey("is_validated")) __isValidated = ParseBool(_values["is_validated"]);
		if (_values.ContainsKey("use_registration")) __useRegistration = ParseBool(_values["use_registration"]);
		if (_values.ContainsKey("use_tours")) __useTours = ParseBool(_values["use_tours"]);
		if (_values.ContainsKey("use_memberships")) __useMemberships = ParseBool(_values["use_memberships"]);
		// Admins are read with ISString.DeserializeList from the string that getValues writes with
		// ISString.Serialize.
		if (_values.ContainsKey("admins")) __admins = ISString.DeserializeList(_values["admins"]);
	}

	/// <summary>
	/// Case-insensitive: the text is found in the name, the short name or the id. An empty text
	/// matches every organization.
	/// </summary>
	public bool matchesSearch(string _search)
	{
		if (ISString.IsEmpty(_search)) {
			return true;
		}
		// The text is trimmed and lower-cased once; " Abc " becomes "abc" and so matches a name of
		// "ABC Club".
		string search = _search.Trim().ToLower();
		// A null name, short name or id is skipped rather than matched.
		if (__name != null && __name.ToLower().Contains(search)) {
			return true;
		}
		if (__shortName != null && __shortName.ToLower().Contains(search)) {
			return true;
		}
		return (__id != null && __id.ToLower().Contains(search));
	}
}
