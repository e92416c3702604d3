// Stand-in for the "JSONObject" plug-in: a JSON tree with parse and print, built on System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

/// <summary>
/// A JSON value: null, string, number, bool, object (keys + list) or array (list).
/// </summary>
public class JSONObject {
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type = Type.NULL;
	/// <summary>Values of an array, or the values of an object in the order of <see cref="keys"/>.</summary>
	public List<JSONObject> list;
	/// <summary>Keys of an object.</summary>
	public List<string> keys;
	public string str;
	public double n;
	public bool b;

	public JSONObject() {
		type = Type.OBJECT;
		list = new List<JSONObject>();
		keys = new List<string>();
	}

	public JSONObject(Type _type) {
		type = _type;
		if (_type == Type.OBJECT || _type == Type.ARRAY) {
			list = new List<JSONObject>();
			if (_type == Type.OBJECT) keys = new List<string>();
		}
	}

	/// <summary>Parses a JSON text; an empty or invalid text gives a NULL value.</summary>
	public JSONObject(string _text) {
		if (string.IsNullOrEmpty(_text)) return;
		try {
			using (JsonDocument doc = JsonDocument.Parse(_text)) {
				copyFrom(FromElement(doc.RootElement));
			}
		} catch (JsonException) {
			type = Type.NULL;
		}
	}

	static JSONObject CreateStringObject(string _s) {
		JSONObject o = new JSONObject(Type.STRING);
		o.str = _s;
		return o;
	}

	public static JSONObject Create(double _n) {
		JSONObject o = new JSONObject(Type.NUMBER);
		o.n = _n;
		return o;
	}

	static JSONObject Create(bool _b) {
		JSONObject o = new JSONObject(Type.BOOL);
		o.b = _b;
		return o;
	}

	void copyFrom(JSONObject _o) {
		type = _o.type; list = _o.list; keys = _o.keys; str = _o.str; n = _o.n; b = _o.b;
	}

	static JSONObject FromElement(JsonElement _e) {
		switch (_e.ValueKind) {
			case JsonValueKind.Object:
				JSONObject o = new JSONObject();
				foreach (JsonProperty p in _e.EnumerateObject()) o.AddField(p.Name, FromElement(p.Value));
				return o;
			case JsonValueKind.Array:
				JSONObject a = new JSONObject(Type.ARRAY);
				foreach (JsonElement item in _e.EnumerateArray()) a.Add(FromElement(item));
				return a;
			case JsonValueKind.String: return CreateStringObject(_e.GetString());
			case JsonValueKind.Number: return Create(_e.GetDouble());
			case JsonValueKind.True: return Create(true);
			case JsonValueKind.False: return Create(false);
			default: return new JSONObject(Type.NULL);
		}
	}

	public int Count { get { return list == null ? 0 : list.Count; } }

	public bool HasField(string _name) {
		return keys != null && keys.Contains(_name);
	}

	/// <summary>The value under that key, or null.</summary>
	public JSONObject GetField(string _name) {
		if (keys == null) return null;
		int index = keys.IndexOf(_name);
		return index < 0 ? null : list[index];
	}

	public JSONObject this[string _name] { get { return GetField(_name); } }
	public JSONObject this[int _index] { get { return list[_index]; } }

	/// <summary>Adds or replaces a field (an array or null value becomes an object first).</summary>
	public void AddField(string _name, JSONObject _value) {
		if (type != Type.OBJECT) {
			type = Type.OBJECT;
			list = new List<JSONObject>();
			keys = new List<string>();
		}
		if (_value == null) _value = new JSONObject(Type.NULL);
		int index = keys.IndexOf(_name);
		if (index >= 0) {
			list[index] = _value;
		} else {
			keys.Add(_name);
			list.Add(_value);
		}
	}

	public void Add(string _value) { Add(CreateStringObject(_value)); }

	public void AddField(string _name, string _value) {
		AddField(_name, _value == null ? new JSONObject(Type.NULL) : CreateStringObject(_value));
	}

	public void AddField(string _name, int _value) { AddField(_name, Create(_value)); }
	public void AddField(string _name, float _value) { AddField(_name, Create(_value)); }
	public void AddField(string _name, bool _value) { AddField(_name, Create(_value)); }

	public void RemoveField(string _name) {
		if (keys == null) return;
		int index = keys.IndexOf(_name);
		if (index < 0) return;
		keys.RemoveAt(index);
		list.RemoveAt(index);
	}

	/// <summary>Appends to an array (a null value becomes an array first).</summary>
	public void Add(JSONObject _value) {
		if (type == Type.NULL) {
			type = Type.ARRAY;
			list = new List<JSONObject>();
		}
		list.Add(_value == null ? new JSONObject(Type.NULL) : _value);
	}

	/// <summary>The JSON text of this value.</summary>
	public string Print() {
		StringBuilder sb = new StringBuilder();
		print(sb);
		return sb.ToString();
	}

	void print(StringBuilder _sb) {
		switch (type) {
			case Type.STRING: _sb.Append(JsonSerializer.Serialize(str)); break;
			case Type.NUMBER: _sb.Append(n.ToString("R", CultureInfo.InvariantCulture)); break;
			case Type.BOOL: _sb.Append(b ? "true" : "false"); break;
			case Type.ARRAY:
				_sb.Append('[');
				for (int k = 0; k < list.Count; k++) {
					if (k > 0) _sb.Append(',');
					list[k].print(_sb);
				}
				_sb.Append(']');
				break;
			case Type.OBJECT:
				_sb.Append('{');
				for (int k = 0; k < list.Count; k++) {
					if (k > 0) _sb.Append(',');
					_sb.Append(JsonSerializer.Serialize(keys[k])).Append(':');
					list[k].print(_sb);
				}
				_sb.Append('}');
				break;
			default: _sb.Append("null"); break;
		}
	}

	public override string ToString() {
		return Print();
	}
}
