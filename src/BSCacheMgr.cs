/*
 * Keeps string values by key in memory and rewrites the whole JSON file after each set, so the
 * file always matches the map. Ints, floats and flags are stored as text: they are written and
 * parsed with the invariant culture, so a value saved under one locale reads back the same under
 * another. init has to run first; until then every getter returns its default.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Local preferences of the app: string values by key, saved as a JSON file under
/// Application.persistentDataPath on every change, so they survive a restart. On the first run the
/// file is missing and resetValues() writes the defaults.
/// </summary>
public class BSCacheMgr
{
	public const string CACHE_FILE = "cache.json";

	public const string CACHE_KEY_AUTH_EMAIL = "auth_email";
	public const string CACHE_KEY_AUTH_PASSWORD = "auth_password";
	public const string CACHE_KEY_AUTH_REMEMBER = "auth_remember";
	public const string CACHE_KEY_SELECTED_SPORT = "selected_sport";
	public const string CACHE_KEY_FORM_INPUT = "form_input_";
	public const string CACHE_KEY_JUDGE_SPREAD = "judge_spread";
	public const string CACHE_KEY_JUDGE_DISPLAY_NAME = "judge_display_name";
	public const string CACHE_KEY_JUDGE_HIDE_NAME = "judge_hide_name";

	protected Dictionary<string, string> __values = new Dictionary<string, string>();

	/// <summary>
	/// Loads the saved values, or writes the defaults when nothing was saved yet.
	/// </summary>
	public void init()
	{
		// Clearing first makes init a full reload rather than a merge with values already in
		// memory.
		__values.Clear();
		string _path = getFilePath();
		if (!File.Exists(_path))
		{
			resetValues();
			return;
		}
		// If the top level of the file is not a JSON object, the map stays empty and every getter
		// falls back to its default.
		JSONObject _json = new JSONObject(File.ReadAllText(_path));
		if (_json.type == JSONObject.Type.OBJECT)
		{
			for (int _i = 0; _i < _json.keys.Count; _i++)
			{
				// keys and list run in parallel, so index _i pairs each name with its value.
				__values[_json.keys[_i]] = _json.list[_i].str;
			}
		}
	}

	/// <summary>
	/// Each setString saves, so the first run writes the file once per default. A subclass can
	/// override this to add its own defaults.
	/// </summary>
	protected virtual void resetValues()
	{
		setString(CACHE_KEY_AUTH_EMAIL, "");
		setString(CACHE_KEY_AUTH_PASSWORD, "");
		setInt(CACHE_KEY_AUTH_REMEMBER, 0);
	}

	protected string getFilePath()
	{
		return Path.Combine(Application.persistentDataPath, CACHE_FILE);
	}

	protected void save()
	{
		JSONObject _json = new JSONObject();
		foreach (KeyValuePair<string, string> _pair in __values)
		{
			_json.AddField(_pair.Key, _pair.Value);
		}
		string _path = getFilePath();
		// Makes sure the folder exists before the write; it does nothing when the folder is
		// already there.
		Directory.CreateDirectory(Path.GetDirectoryName(_path));
		File.WriteAllText(_path, _json.Print());
	}

	public string getString(string _key, string _default)
	{
		// A key that holds null returns _default, the same as a missing key.
		if (__values.ContainsKey(_key) && __values[_key] != null)
		{
			return __values[_key];
		}
		return _default;
	}

	public void setString(string _key, string _value)
	{
		// A null value is stored as "", so getString then returns "" and not the caller's default.
		__values[_key] = _value == null ? "" : _value;
		save();
	}

	public int getInt(string _key, int _default)
	{
		int _value;
		// Text that does not parse gives _default, for example "abc" or "1.5"; "3" gives 3.
		if (__values.ContainsKey(_key) && int.TryParse(__values[_key], NumberStyles.Integer, CultureInfo.InvariantCulture, out _value))
		{
			return _value;
		}
		return _default;
	}

	public void setInt(string _key, int _value)
	{
		// Invariant text such as "-2", the same form that getInt parses back.
		setString(_key, _value.ToString(CultureInfo.InvariantCulture));
	}

	public float getFloat(string _key, float _default)
	{
		float _value;
		if (__values.ContainsKey(_key) && float.TryParse(__values[_key], NumberStyles.Float, CultureInfo.InvariantCulture, out _value))
		{
			return _value;
		}
		return _default;
	}

	public void setFloat(string _key, float _value)
	{
		// Written as "0.5" even on locales that use a decimal comma, which keeps it readable by
		// getFloat.
		setString(_key, _value.ToString(CultureInfo.InvariantCulture));
	}

	//_____ Auth _____

	public string getAuthEmail() { return getString(CACHE_KEY_AUTH_EMAIL, ""); }
	public string getAuthPassword() { return getString(CACHE_KEY_AUTH_PASSWORD, ""); }
	/// <summary>
	/// Only a stored 1 counts as true; 0, a missing key or unparsable text gives false.
	/// </summary>
	public bool getAuthRemember() { return getInt(CACHE_KEY_AUTH_REMEMBER, 0) == 1; }

	/// <summary>
	/// The password is kept only when remember is on.
	/// </summary>
	public void setAuth(string _email, string _password, bool _remember)
	{
		setString(CACHE_KEY_AUTH_EMAIL, _email);
		// For example, setAuth("x", "pw", false) stores an empty password and a remember value of
		// "0".
		setString(CACHE_KEY_AUTH_PASSWORD, _remember ? _password : "");
		setInt(CACHE_KEY_AUTH_REMEMBER, _remember ? 1 : 0);
	}

	//_____ UI _____

	public string getSelectedSport() { return getString(CACHE_KEY_SELECTED_SPORT, ""); }
	public void setSelectedSport(string _sport) { setString(CACHE_KEY_SELECTED_SPORT, _sport); }

	/// <summary>
	/// The key is the prefix plus the field name: field "city" is stored under "form_input_city".
	/// </summary>
	public string getFormInputValue(string _field) { return getString(CACHE_KEY_FORM_INPUT + _field, ""); }
	public void setFormInputValue(string _field, string _value) { setString(CACHE_KEY_FORM_INPUT + _field, _value); }

	//_____ Judge display _____

	public float getJudgeSpread() { return getFloat(CACHE_KEY_JUDGE_SPREAD, 0f); }
	public void setJudgeSpread(float _value) { setFloat(CACHE_KEY_JUDGE_SPREAD, _value); }

	/// <summary>
	/// Abbreviation is used until a value has been saved.
	/// </summary>
	public int getJudgeDisplayName() { return getInt(CACHE_KEY_JUDGE_DISPLAY_NAME, (int)BSPlayConfiguration.DisplayNameType.Abbreviation); }
	public void setJudgeDisplayName(int _value) { setInt(CACHE_KEY_JUDGE_DISPLAY_NAME, _value); }

	public bool getJudgeHideName() { return getInt(CACHE_KEY_JUDGE_HIDE_NAME, 0) == 1; }
	public void setJudgeHideName(bool _value) { setInt(CACHE_KEY_JUDGE_HIDE_NAME, _value ? 1 : 0); }
}
