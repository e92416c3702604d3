// Stand-in for the app's backend server: the generic JSON store.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

/// <summary>
/// Named collections of JSON objects keyed by "id", one file per collection (&lt;folder&gt;/&lt;type&gt;.json),
/// loaded at start and written on each change. Callers hold Lock while they use the store.
/// </summary>
public class BSServerStore
{
	/// <summary>The private collection of the accounts: never served by get/list/create/update/delete.</summary>
	public const string ACCOUNTS = "accounts";

	public readonly object Lock = new object();

	protected string __folder;
	protected Dictionary<string, List<JsonObject>> __collections = new Dictionary<string, List<JsonObject>>();

	public BSServerStore(string _folder)
	{
		__folder = _folder;
		Directory.CreateDirectory(__folder);
		foreach (string _file in Directory.GetFiles(__folder, "*.json"))
		{
			List<JsonObject> _items = new List<JsonObject>();
			foreach (JsonNode _node in JsonNode.Parse(File.ReadAllText(_file)).AsArray())
			{
				_items.Add(_node.DeepClone().AsObject());
			}
			__collections[Path.GetFileNameWithoutExtension(_file)] = _items;
		}
	}

	// ======================================================
	// actions

	/// <summary>get {type, id} → the object; -1 if missing.</summary>
	public int get(JsonObject _params, out JsonNode _data)
	{
		_data = null;
		string _type = Text(_params["type"]);
		JsonObject _item = IsPublicType(_type) ? find(_type, Text(_params["id"])) : null;
		if (_item == null)
		{
			return -1;
		}
		_data = _item.DeepClone();
		return 0;
	}

	/// <summary>list {type, where?, q?, q_fields?} → {items, total}.</summary>
	public int list(JsonObject _params, out JsonNode _data)
	{
		_data = null;
		string _type = Text(_params["type"]);
		if (!IsPublicType(_type))
		{
			return -1;
		}
		JsonObject _where = _params["where"] as JsonObject;
		string _q = Text(_params["q"]);
		JsonArray _qFields = _params["q_fields"] as JsonArray;
		JsonArray _items = new JsonArray();
		foreach (JsonObject _item in items(_type))
		{
			if (matchesWhere(_item, _where) && matchesQuery(_item, _q, _qFields))
			{
				_items.Add(_item.DeepClone());
			}
		}
		JsonObject _result = new JsonObject();
		_result["items"] = _items;
		_result["total"] = _items.Count;
		_data = _result;
		return 0;
	}

	/// <summary>create {type, values} → the stored object; an id is assigned when absent; -2 duplicate.</summary>
	public int create(JsonObject _params, out JsonNode _data)
	{
		_data = null;
		string _type = Text(_params["type"]);
		JsonObject _values = _params["values"] as JsonObject;
		if (!IsPublicType(_type) || _values == null)
		{
			return -1;
		}
		JsonObject _item = _values.DeepClone().AsObject();
		string _id = Text(_item["id"]);
		if (_id == "")
		{
			_item["id"] = newId(_type);
		}
		else if (find(_type, _id) != null)
		{
			return -2;
		}
		if (breaksUniqueKey(_type, _item, null))
		{
			return -2;
		}
		add(_type, _item);
		_data = _item.DeepClone();
		return 0;
	}

	/// <summary>update {type, id, values, upsert?} → the merged object; -1 if missing (unless upsert).</summary>
	public int update(JsonObject _params, out JsonNode _data)
	{
		_data = null;
		string _type = Text(_params["type"]);
		string _id = Text(_params["id"]);
		JsonObject _values = _params["values"] as JsonObject;
		if (!IsPublicType(_type) || _id == "" || _values == null)
		{
			return -1;
		}
		JsonObject _old = find(_type, _id);
		if (_old == null && !IsTrue(_params["upsert"]))
		{
			return -1;
		}
		JsonObject _item = new JsonObject();
		if (_old != null)
		{
			_item = _old.DeepClone().AsObject();
		}
		else
		{
			_item["id"] = _id;
		}
		foreach (KeyValuePair<string, JsonNode> _pair in _values)
		{
			if (_pair.Key != "id")
			{
				_item[_pair.Key] = _pair.Value == null ? null : _pair.Value.DeepClone();
			}
		}
		if (breaksUniqueKey(_type, _item, _old))
		{
			return -2;
		}
		List<JsonObject> _items = collection(_type);
		if (_old == null)
		{
			_items.Add(_item);
		}
		else
		{
			_items[_items.IndexOf(_old)] = _item;
		}
		save(_type);
		_data = _item.DeepClone();
		return 0;
	}

	/// <summary>delete {type, id} → {}; -1 if missing, -3/-4 while other objects refer to it.</summary>
	public int delete(JsonObject _params, out JsonNode _data)
	{
		_data = null;
		string _type = Text(_params["type"]);
		string _id = Text(_params["id"]);
		JsonObject _item = IsPublicType(_type) ? find(_type, _id) : null;
		if (_item == null)
		{
			return -1;
		}
		int _error = deleteGuard(_type, _id);
		if (_error != 0)
		{
			return _error;
		}
		collection(_type).Remove(_item);
		save(_type);
		_data = new JsonObject();
		return 0;
	}

	/// <summary>batch {ops: [{op: create|update, type, id?, values?, upsert?}]} → [results]; stops at the first error and answers it.</summary>
	public int batch(JsonObject _params, out JsonNode _data)
	{
		_data = null;
		JsonArray _ops = _params["ops"] as JsonArray;
		if (_ops == null)
		{
			return -1;
		}
		JsonArray _results = new JsonArray();
		foreach (JsonNode _node in _ops)
		{
			JsonObject _op = _node as JsonObject;
			if (_op == null)
			{
				return -1;
			}
			string _kind = Text(_op["op"]);
			JsonNode _result = null;
			int _error = -1;
			if (_kind == "create")
			{
				_error = create(_op, out _result);
			}
			else if (_kind == "update")
			{
				_error = update(_op, out _result);
			}
			if (_error != 0)
			{
				return _error;
			}
			_results.Add(_result);
		}
		_data = _results;
		return 0;
	}

	// ======================================================
	// rules

	/// <summary>Unique keys: participants (id_division + id_user), rosters (id_team + id_user).</summary>
	protected bool breaksUniqueKey(string _type, JsonObject _item, JsonObject _self)
	{
		string _owner = _type == "participants" ? "id_division" : _type == "rosters" ? "id_team" : null;
		if (_owner == null)
		{
			return false;
		}
		foreach (JsonObject _other in items(_type))
		{
			if (_other != _self && Text(_other[_owner]) == Text(_item[_owner]) &&
				Text(_other["id_user"]) == Text(_item["id_user"]))
			{
				return true;
			}
		}
		return false;
	}

	protected int deleteGuard(string _type, string _id)
	{
		if (_type == "events" && isReferenced("divisions", "id_event", _id))
		{
			return -3;
		}
		if (_type == "membership_types" && isReferenced("members", "id_membership_type", _id))
		{
			return -3;
		}
		if (_type == "rewards" && isReferenced("divisions", "id_reward", _id))
		{
			return -3;
		}
		if (_type == "tour_divisions" && isReferenced("tour_stops", "id_tour_division", _id))
		{
			return -4;
		}
		return 0;
	}

	protected bool isReferenced(string _type, string _field, string _id)
	{
		foreach (JsonObject _item in items(_type))
		{
			if (fieldMatches(_item[_field], _id))
			{
				return true;
			}
		}
		return false;
	}

	// ======================================================
	// matching

	/// <summary>Each field of _where matches: a value by its text, an array of values as "one of".</summary>
	protected static bool matchesWhere(JsonObject _item, JsonObject _where)
	{
		if (_where == null)
		{
			return true;
		}
		foreach (KeyValuePair<string, JsonNode> _pair in _where)
		{
			bool _ok = false;
			JsonArray _choices = _pair.Value as JsonArray;
			if (_choices == null)
			{
				_ok = fieldMatches(_item[_pair.Key], Text(_pair.Value));
			}
			else
			{
				foreach (JsonNode _choice in _choices)
				{
					_ok = _ok || fieldMatches(_item[_pair.Key], Text(_choice));
				}
			}
			if (!_ok)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>The stored value equals _text as text; a stored array matches when it contains it.</summary>
	protected static bool fieldMatches(JsonNode _stored, string _text)
	{
		JsonArray _array = _stored as JsonArray;
		if (_array == null)
		{
			return Text(_stored) == _text;
		}
		foreach (JsonNode _element in _array)
		{
			if (Text(_element) == _text)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>Case-insensitive substring of _q in any of _fields (default ["name"]).</summary>
	protected static bool matchesQuery(JsonObject _item, string _q, JsonArray _fields)
	{
		if (_q == "")
		{
			return true;
		}
		if (_fields == null)
		{
			_fields = new JsonArray("name");
		}
		foreach (JsonNode _field in _fields)
		{
			if (Text(_item[Text(_field)]).IndexOf(_q, StringComparison.OrdinalIgnoreCase) >= 0)
			{
				return true;
			}
		}
		return false;
	}

	// ======================================================
	// collections (also used by the accounts)

	/// <summary>Collection names are file names: letters, digits, '_' and '-'; "accounts" is private.</summary>
	public static bool IsPublicType(string _type)
	{
		if (_type == "" || _type == ACCOUNTS)
		{
			return false;
		}
		foreach (char _c in _type)
		{
			if (!char.IsAsciiLetterOrDigit(_c) && _c != '_' && _c != '-')
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>The stored object (not a copy) whose id is _id as text, or null.</summary>
	public JsonObject find(string _type, string _id)
	{
		foreach (JsonObject _item in items(_type))
		{
			if (Text(_item["id"]) == _id)
			{
				return _item;
			}
		}
		return null;
	}

	/// <summary>The first stored object (not a copy) whose _field is _value as text, ignoring case; or null.</summary>
	public JsonObject findBy(string _type, string _field, string _value)
	{
		foreach (JsonObject _item in items(_type))
		{
			if (string.Equals(Text(_item[_field]), _value, StringComparison.OrdinalIgnoreCase))
			{
				return _item;
			}
		}
		return null;
	}

	/// <summary>A new id of 8 hex chars, unused in the collection.</summary>
	public string newId(string _type)
	{
		string _id = Guid.NewGuid().ToString("N").Substring(0, 8);
		while (find(_type, _id) != null)
		{
			_id = Guid.NewGuid().ToString("N").Substring(0, 8);
		}
		return _id;
	}

	/// <summary>Stores _item (kept as is) and writes the collection.</summary>
	public void add(string _type, JsonObject _item)
	{
		collection(_type).Add(_item);
		save(_type);
	}

	/// <summary>Writes the collection to &lt;folder&gt;/&lt;type&gt;.json (through a temporary file).</summary>
	public void save(string _type)
	{
		string _file = Path.Combine(__folder, _type + ".json");
		string _temp = _file + ".tmp";
		using (FileStream _stream = File.Create(_temp))
		using (Utf8JsonWriter _writer = new Utf8JsonWriter(_stream, new JsonWriterOptions { Indented = true }))
		{
			_writer.WriteStartArray();
			foreach (JsonObject _item in items(_type))
			{
				_item.WriteTo(_writer);
			}
			_writer.WriteEndArray();
		}
		File.Move(_temp, _file, true);
	}

	protected List<JsonObject> items(string _type)
	{
		List<JsonObject> _items;
		if (__collections.TryGetValue(_type, out _items))
		{
			return _items;
		}
		return new List<JsonObject>();
	}

	/// <summary>The collection, created on first write.</summary>
	protected List<JsonObject> collection(string _type)
	{
		if (!__collections.ContainsKey(_type))
		{
			__collections[_type] = new List<JsonObject>();
		}
		return __collections[_type];
	}

	// ======================================================
	// values

	/// <summary>A value as text: strings as they are, numbers in invariant form, bools "true"/"false", null "".</summary>
	public static string Text(JsonNode _node)
	{
		if (_node == null)
		{
			return "";
		}
		switch (_node.GetValueKind())
		{
			case JsonValueKind.String:
				return _node.GetValue<string>();
			case JsonValueKind.True:
				return "true";
			case JsonValueKind.False:
				return "false";
			case JsonValueKind.Number:
				string _raw = _node.ToJsonString();
				long _long;
				if (long.TryParse(_raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out _long))
				{
					return _long.ToString(CultureInfo.InvariantCulture);
				}
				return double.Parse(_raw, NumberStyles.Float, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
		}
		return _node.ToJsonString();
	}

	public static bool IsTrue(JsonNode _node)
	{
		string _text = Text(_node);
		return _text == "true" || _text == "1";
	}
}
