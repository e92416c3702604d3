using System;
using System.Collections.Generic;

/// <summary>
/// Root of every object shown in lists and edited in forms: an id, the object type, the JSON the
/// backend stores (initFromJSON/exportToJSON) and the flat form values (getValues/setValues).
/// getValues() and exportToJSON() write the same keys that initFromJSON() reads.
/// </summary>
public abstract class BSObject
{
	protected string __id = "";

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSObject()
	{
	}

	/// <summary>
	/// Reads the object from its JSON; derived field initialisers have run, so lists are ready.
	/// </summary>
	public BSObject(JSONObject _json)
	{
		if (_json != null) {
			initFromJSON(_json);
		}
	}

	public virtual string getObjectType()
	{
		return "Object";
	}

	public virtual void initFromJSON(JSONObject _json)
	{
		__id = ISAWS.GetValueFromJSON(_json, "id");
	}

	public virtual JSONObject exportToJSON()
	{
		JSONObject json = new JSONObject();
		json.AddField("id", __id);
		return json;
	}

	public virtual Dictionary<string, string> getValues()
	{
		Dictionary<string, string> _values = new Dictionary<string, string>();
		_values.Add("id", __id);
		return _values;
	}

	/// <summary>
	/// Partial update: only the keys present change the fields.
	/// </summary>
	public virtual void setValues(Dictionary<string, string> _values)
	{
		if (_values.ContainsKey("id")) __id = _values["id"];
	}

	public string getId()
	{
		return __id;
	}

	public void setId(string _id)
	{
		__id = (_id == null) ? "" : _id;
	}

	// ======================================================
	// JSON HELPERS
	// ======================================================

	/// <summary>
	/// A list of texts stored either as a JSON array or as a comma-separated text (the form of
	/// getValues).
	/// </summary>
	protected static List<string> ReadStringList(JSONObject _json, string _key)
	{
		List<string> list = new List<string>();
		if (_json == null || !_json.HasField(_key)) {
			return list;
		}
		JSONObject field = _json.GetField(_key);
		if (field != null && field.type == JSONObject.Type.ARRAY) {
			for (int i = 0; i < field.list.Count; ++i) {
				JSONObject item = field.list[i];
				if (item.type == JSONObject.Type.STRING) {
					list.Add(item.str);
				} else if (item.type == JSONObject.Type.NUMBER) {
					list.Add(item.n.ToString(System.Globalization.CultureInfo.InvariantCulture));
				}
			}
			return list;
		}
		return ISString.DeserializeList(ISAWS.GetValueFromJSON(_json, _key));
	}

	protected static JSONObject ExportStringList(List<string> _list)
	{
		JSONObject arr = new JSONObject(JSONObject.Type.ARRAY);
		for (int i = 0; i < _list.Count; ++i) {
			arr.Add(_list[i]);
		}
		return arr;
	}

	/// <summary>
	/// The items of a JSON array field, or an empty list.
	/// </summary>
	protected static List<JSONObject> ReadArray(JSONObject _json, string _key)
	{
		if (_json != null && _json.HasField(_key)) {
			JSONObject field = _json.GetField(_key);
			if (field != null && field.type == JSONObject.Type.ARRAY && field.list != null) {
				return field.list;
			}
		}
		return new List<JSONObject>();
	}

	protected static bool ReadBool(JSONObject _json, string _key, bool _default = false)
	{
		string value = ISAWS.GetValueFromJSON(_json, _key);
		if (ISString.IsEmpty(value)) {
			return _default;
		}
		return ParseBool(value);
	}

	protected static bool ParseBool(string _value)
	{
		return (_value == "1" || (_value != null && _value.ToLower() == "true"));
	}

	/// <summary>
	/// The enum value Enum.Parse reads in _value (a name or a number); _default when it reads none.
	/// </summary>
	protected static T ParseEnum<T>(string _value, T _default) where T : struct
	{
		try {
			return (T)Enum.Parse(typeof(T), _value);
		} catch {
			return _default;
		}
	}

	/// <summary>
	/// The enum value of that number; _default when the enum does not define it.
	/// </summary>
	protected static T IntToEnum<T>(int _value, T _default) where T : struct
	{
		if (Enum.IsDefined(typeof(T), _value)) {
			return (T)Enum.ToObject(typeof(T), _value);
		}
		return _default;
	}

	protected static string BoolToString(bool _value)
	{
		return _value ? "1" : "0";
	}

	protected static string FloatToString(float _value)
	{
		return _value.ToString(System.Globalization.CultureInfo.InvariantCulture);
	}
}
