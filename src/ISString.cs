using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// String helpers: parsing with defaults, dates in the app's "yyyy-MM-dd HH:mm:ss" form, list
/// (de)serialization as separated text, and text clean-up.
/// </summary>
public static class ISString
{
	/// <summary>Date forms tried by the date parsers, most specific first.</summary>
	static readonly string[] DATE_FORMATS = new string[] {
		"yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd'T'HH:mm:ss", "yyyy-MM-dd'T'HH:mm:ss'Z'", "yyyy-MM-dd'T'HH:mm:ss.fff'Z'",
		"yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyy/MM/dd HH:mm:ss", "yyyy/MM/dd",
		"dd/MM/yyyy HH:mm:ss", "dd/MM/yyyy HH:mm", "dd/MM/yyyy", "d/M/yyyy",
		"dd-MM-yyyy", "d-M-yyyy", "dd.MM.yyyy", "d.M.yyyy"
	};

	public static bool IsEmpty(string _s)
	{
		return string.IsNullOrEmpty(_s);
	}

	// ------------------------------------------------------------------------
	// Numbers
	// ------------------------------------------------------------------------

	/// <summary>
	/// Parses an integer (a decimal text is truncated); _default when the text is not a number.
	/// _logError logs a text that is not empty and does not parse.
	/// </summary>
	public static int ParseInt(string _s, int _default = 0, bool _logError = true)
	{
		if (IsEmpty(_s)) {
			return _default;
		}
		string _t = _s.Trim();
		int _i;
		if (int.TryParse(_t, NumberStyles.Integer, CultureInfo.InvariantCulture, out _i)) {
			return _i;
		}
		double _d;
		if (double.TryParse(_t.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out _d)
			&& _d >= int.MinValue && _d <= int.MaxValue) {
			return (int)_d;
		}
		if (_logError) {
			Debug.LogWarning("ISString.ParseInt: not a number: '" + _s + "'");
		}
		return _default;
	}

	/// <summary>
	/// Parses a decimal number ("." or "," as decimal mark); _default when it does not parse.
	/// </summary>
	public static float ParseFloat(string _s, float _default = 0f)
	{
		if (IsEmpty(_s)) {
			return _default;
		}
		float _f;
		if (float.TryParse(_s.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out _f)) {
			return _f;
		}
		return _default;
	}

	// ------------------------------------------------------------------------
	// Dates
	// ------------------------------------------------------------------------

	/// <summary>
	/// Parses a stored date ("yyyy-MM-dd[ HH:mm:ss]" and the other known forms) as UTC;
	/// default(DateTime) when it does not parse (e.g. "0000-00-00 00:00:00").
	/// </summary>
	public static DateTime ParseUtcDate(string _s)
	{
		DateTime _d = ParseDate(_s, default(DateTime));
		if (_d == default(DateTime)) {
			return _d;
		}
		return DateTime.SpecifyKind(_d, DateTimeKind.Utc);
	}

	/// <summary>
	/// Parses a date in one of the known forms (ISO, day/month/year …); _default when it does not.
	/// </summary>
	public static DateTime ParseDate(string _s, DateTime _default)
	{
		if (IsEmpty(_s)) {
			return _default;
		}
		string _t = _s.Trim();
		DateTime _d;
		if (DateTime.TryParseExact(_t, DATE_FORMATS, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out _d)) {
			return _d;
		}
		return _default;
	}

	/// <summary>
	/// "yyyy-MM-dd", plus " HH:mm" with _withTime and ":ss" with _withSeconds; _fileSafe uses
	/// "_" and "-" only ("yyyy-MM-dd_HH-mm-ss") so the text can name a file.
	/// </summary>
	public static string DateToString(DateTime _date, bool _withTime, bool _withSeconds, bool _fileSafe)
	{
		string _format = "yyyy-MM-dd";
		if (_withTime) {
			_format += _fileSafe ? "_HH-mm" : " HH:mm";
			if (_withSeconds) {
				_format += _fileSafe ? "-ss" : ":ss";
			}
		}
		return _date.ToString(_format, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The local current time through DateToString.
	/// </summary>
	public static string NowToString(bool _withTime, bool _withSeconds, bool _fileSafe)
	{
		return DateToString(DateTime.Now, _withTime, _withSeconds, _fileSafe);
	}

	public static bool IsValidDate(string _s)
	{
		return ParseDate(_s, default(DateTime)) != default(DateTime);
	}

	public static bool IsValidEmail(string _s)
	{
		if (IsEmpty(_s)) {
			return false;
		}
		return Regex.IsMatch(_s.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s\.]{2,}$");
	}

	// ------------------------------------------------------------------------
	// Lists
	// ------------------------------------------------------------------------

	/// <summary>
	/// Joins the items' texts with _separator; _skipEmpty leaves out empty texts.
	/// </summary>
	public static string Serialize<T>(IEnumerable<T> _list, string _separator = ",", bool _skipEmpty = false)
	{
		if (_list == null) {
			return "";
		}
		StringBuilder _sb = new StringBuilder();
		bool _first = true;
		foreach (T _item in _list) {
			string _txt = (_item == null) ? "" : Convert.ToString(_item, CultureInfo.InvariantCulture);
			if (_skipEmpty && IsEmpty(_txt)) {
				continue;
			}
			if (!_first) {
				_sb.Append(_separator);
			}
			_sb.Append(_txt);
			_first = false;
		}
		return _sb.ToString();
	}

	/// <summary>
	/// Splits a serialized list; each item is trimmed; an empty text gives an empty list.
	/// </summary>
	public static List<string> DeserializeList(string _s, char _separator = ',')
	{
		List<string> _list = new List<string>();
		if (IsEmpty(_s)) {
			return _list;
		}
		string[] _parts = _s.Split(_separator);
		for (int i = 0; i < _parts.Length; i++) {
			_list.Add(_parts[i].Trim());
		}
		return _list;
	}

	/// <summary>
	/// Splits a comma-separated list of integers; items that are not numbers are skipped.
	/// </summary>
	public static List<int> DeserializeListToInt(string _s)
	{
		List<int> _list = new List<int>();
		List<string> _parts = DeserializeList(_s, ',');
		for (int i = 0; i < _parts.Count; i++) {
			int _v;
			if (int.TryParse(_parts[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out _v)) {
				_list.Add(_v);
			}
		}
		return _list;
	}

	/// <summary>
	/// Reads "key:value" pairs separated by commas, or the same as a JSON object text
	/// ({"key":1,...}); pairs whose value is not an integer are skipped.
	/// </summary>
	public static Dictionary<string, int> DeserializeDictionaryToInt(string _s)
	{
		Dictionary<string, int> _dico = new Dictionary<string, int>();
		if (IsEmpty(_s)) {
			return _dico;
		}
		string _t = _s.Trim();
		if (_t.StartsWith("{") && _t.EndsWith("}")) {
			_t = _t.Substring(1, _t.Length - 2);
		}
		string[] _pairs = _t.Split(',');
		for (int i = 0; i < _pairs.Length; i++) {
			int _sep = _pairs[i].LastIndexOf(':');
			if (_sep <= 0) {
				continue;
			}
			string _key = _pairs[i].Substring(0, _sep).Trim().Trim('"');
			string _value = _pairs[i].Substring(_sep + 1).Trim().Trim('"');
			int _v;
			if (_key.Length > 0 && int.TryParse(_value, NumberStyles.Integer, CultureInfo.InvariantCulture, out _v)) {
				_dico[_key] = _v;
			}
		}
		return _dico;
	}

	/// <summary>
	/// One option per value of the enum: key = the value's name, label = _keyPrefix + name
	/// (localized when asked).
	/// </summary>
	public static Dictionary<string, string> EnumToOptions<E>(string _keyPrefix, bool _localize)
	{
		Dictionary<string, string> _options = new Dictionary<string, string>();
		string[] _names = Enum.GetNames(typeof(E));
		for (int i = 0; i < _names.Length; i++) {
			string _label = _keyPrefix + _names[i];
			_options[_names[i]] = _localize ? ISLocalization.Localize(_label) : _label;
		}
		return _options;
	}

	// ------------------------------------------------------------------------
	// Text
	// ------------------------------------------------------------------------

	/// <summary>
	/// The words of a text (split on white space, no empty words).
	/// </summary>
	public static string[] GetWords(string _s)
	{
		if (IsEmpty(_s)) {
			return new string[0];
		}
		return _s.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
	}

	/// <summary>
	/// Splits on a character, keeping empty parts; null gives no part.
	/// </summary>
	public static string[] Split(string _s, char _separator)
	{
		if (_s == null) {
			return new string[0];
		}
		return _s.Split(_separator);
	}

	/// <summary>
	/// Replaces every match of the regular expression by _replacement.
	/// </summary>
	public static string CleanString(string _s, string _regex, string _replacement)
	{
		if (IsEmpty(_s)) {
			return "";
		}
		return Regex.Replace(_s, _regex, _replacement);
	}

	/// <summary>
	/// Keeps the digits only.
	/// </summary>
	public static string CleanStringFromNonDigit(string _s)
	{
		return CleanString(_s, @"[^0-9]", "");
	}

	/// <summary>
	/// Removes accents and other combining marks ("Éléonore" gives "Eleonore").
	/// </summary>
	public static string RemoveDiacritics(string _s)
	{
		if (IsEmpty(_s)) {
			return "";
		}
		string _decomposed = _s.Normalize(NormalizationForm.FormD);
		StringBuilder _sb = new StringBuilder();
		for (int i = 0; i < _decomposed.Length; i++) {
			if (CharUnicodeInfo.GetUnicodeCategory(_decomposed[i]) != UnicodeCategory.NonSpacingMark) {
				_sb.Append(_decomposed[i]);
			}
		}
		return _sb.ToString().Normalize(NormalizationForm.FormC);
	}

	/// <summary>
	/// Replaces each line break (\r\n, \n or \r) by _replacement.
	/// </summary>
	public static string RemoveLineFeed(string _s, string _replacement)
	{
		if (IsEmpty(_s)) {
			return "";
		}
		return _s.Replace("\r\n", _replacement).Replace("\n", _replacement).Replace("\r", _replacement);
	}

	/// <summary>
	/// The number of single-character insertions, deletions and substitutions from _a to _b.
	/// </summary>
	public static int LevenshteinDistance(string _a, string _b)
	{
		if (_a == null) _a = "";
		if (_b == null) _b = "";
		int[] _prev = new int[_b.Length + 1];
		int[] _cur = new int[_b.Length + 1];
		for (int j = 0; j <= _b.Length; j++) {
			_prev[j] = j;
		}
		for (int i = 1; i <= _a.Length; i++) {
			_cur[0] = i;
			for (int j = 1; j <= _b.Length; j++) {
				int _cost = (_a[i - 1] == _b[j - 1]) ? 0 : 1;
				_cur[j] = Math.Min(Math.Min(_cur[j - 1] + 1, _prev[j] + 1), _prev[j - 1] + _cost);
			}
			int[] _swap = _prev;
			_prev = _cur;
			_cur = _swap;
		}
		return _prev[_b.Length];
	}
}
