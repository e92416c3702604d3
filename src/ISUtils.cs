using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// General helpers: dictionaries, arrays, files and CSV files.
/// </summary>
public static class ISUtils
{
	// ------------------------------------------------------------------------
	// Collections
	// ------------------------------------------------------------------------

	/// <summary>
	/// A new dictionary with the same entries (null for null).
	/// </summary>
	public static Dictionary<K, V> CopyDictionnary<K, V>(Dictionary<K, V> _dico)
	{
		if (_dico == null) {
			return null;
		}
		return new Dictionary<K, V>(_dico);
	}

	/// <summary>
	/// The KEY at that index in the dictionary's order; "" when the index is out of range.
	/// </summary>
	public static string GetAt(Dictionary<string, string> _dico, int _index)
	{
		if (_dico == null || _index < 0) {
			return "";
		}
		int i = 0;
		foreach (KeyValuePair<string, string> _pair in _dico) {
			if (i == _index) {
				return _pair.Key;
			}
			i++;
		}
		return "";
	}

	/// <summary>
	/// An array of _size empty strings.
	/// </summary>
	public static string[] CreateArray(int _size)
	{
		string[] _array = new string[Math.Max(0, _size)];
		for (int i = 0; i < _array.Length; i++) {
			_array[i] = "";
		}
		return _array;
	}

	/// <summary>
	/// 1 + 2 + … + _n (0 for _n &lt;= 0), as a float so a caller's division keeps its fraction.
	/// </summary>
	public static float CalculateSumToNumber(int _n)
	{
		if (_n <= 0) {
			return 0f;
		}
		return (float)_n * (_n + 1) / 2f;
	}

	/// <summary>
	/// The index of _value in the list, -1 when it is not there.
	/// </summary>
	public static int FindInArray(List<string> _list, string _value)
	{
		if (_list == null) {
			return -1;
		}
		return _list.IndexOf(_value);
	}

	// ------------------------------------------------------------------------
	// Files
	// ------------------------------------------------------------------------

	/// <summary>
	/// Creates the folder that will hold the file, if missing.
	/// </summary>
	public static void EnsureFilePathExists(string _filePath)
	{
		if (string.IsNullOrEmpty(_filePath)) {
			return;
		}
		string _dir = Path.GetDirectoryName(_filePath);
		if (!string.IsNullOrEmpty(_dir)) {
			Directory.CreateDirectory(_dir);
		}
	}

	/// <summary>
	/// Appends the text to the file (created with its folder when missing).
	/// </summary>
	public static void AppendText(string _filePath, string _txt)
	{
		if (string.IsNullOrEmpty(_filePath)) {
			return;
		}
		EnsureFilePathExists(_filePath);
		File.AppendAllText(_filePath, _txt);
	}

	/// <summary>
	/// The folder part of a file path ("" when there is none).
	/// </summary>
	public static string ExtractPath(string _fullPath)
	{
		if (string.IsNullOrEmpty(_fullPath)) {
			return "";
		}
		string _dir = Path.GetDirectoryName(_fullPath);
		return (_dir == null) ? "" : _dir;
	}

	/// <summary>
	/// A text usable as a file name: characters a file system refuses, and white space, become "_".
	/// </summary>
	public static string MakePathSafe(string _name)
	{
		if (string.IsNullOrEmpty(_name)) {
			return "";
		}
		char[] _invalid = Path.GetInvalidFileNameChars();
		StringBuilder _sb = new StringBuilder();
		for (int i = 0; i < _name.Length; i++) {
			char c = _name[i];
			bool _bad = char.IsWhiteSpace(c) || c == '/' || c == '\\' || c == ':' || c == '*' || c == '?'
				|| c == '"' || c == '<' || c == '>' || c == '|' || Array.IndexOf(_invalid, c) >= 0;
			_sb.Append(_bad ? '_' : c);
		}
		return _sb.ToString();
	}

	/// <summary>
	/// The bytes of a file; null when it cannot be read.
	/// </summary>
	public static byte[] FileToByteArray(string _filePath)
	{
		if (string.IsNullOrEmpty(_filePath) || !File.Exists(_filePath)) {
			return null;
		}
		try {
			return File.ReadAllBytes(_filePath);
		} catch (Exception _e) {
			Debug.LogError("FileToByteArray: " + _filePath + ": " + _e.Message);
			return null;
		}
	}

	// ------------------------------------------------------------------------
	// CSV
	// ------------------------------------------------------------------------

	/// <summary>
	/// Reads a CSV file into rows of cells, after skipping _nbLinesToSkip rows. The separator is
	/// the one among ',', ';' and tab found most often (outside quotes) in the first line; quoted
	/// cells may hold separators, doubled quotes and line breaks. Blank lines are left out. A file
	/// that cannot be read gives no row.
	/// </summary>
	public static List<List<string>> ReadCSV(string _filePath, int _nbLinesToSkip)
	{
		List<List<string>> _rows = new List<List<string>>();
		if (string.IsNullOrEmpty(_filePath) || !File.Exists(_filePath)) {
			Debug.LogError("ReadCSV: no file " + _filePath);
			return _rows;
		}
		string _text;
		try {
			_text = File.ReadAllText(_filePath);
		} catch (Exception _e) {
			Debug.LogError("ReadCSV: " + _filePath + ": " + _e.Message);
			return _rows;
		}

		char _sep = DetectCSVSeparator(_text);
		List<string> _row = new List<string>();
		StringBuilder _cell = new StringBuilder();
		bool _inQuotes = false;
		for (int i = 0; i < _text.Length; i++) {
			char c = _text[i];
			if (_inQuotes) {
				if (c == '"') {
					if (i + 1 < _text.Length && _text[i + 1] == '"') {
						_cell.Append('"');
						i++;
					} else {
						_inQuotes = false;
					}
				} else {
					_cell.Append(c);
				}
			} else if (c == '"') {
				_inQuotes = true;
			} else if (c == _sep) {
				_row.Add(_cell.ToString());
				_cell.Length = 0;
			} else if (c == '\r' || c == '\n') {
				if (c == '\r' && i + 1 < _text.Length && _text[i + 1] == '\n') {
					i++;
				}
				_row.Add(_cell.ToString());
				_cell.Length = 0;
				AddCSVRow(_rows, _row);
				_row = new List<string>();
			} else {
				_cell.Append(c);
			}
		}
		if (_cell.Length > 0 || _row.Count > 0) {
			_row.Add(_cell.ToString());
			AddCSVRow(_rows, _row);
		}

		if (_nbLinesToSkip > 0) {
			_rows.RemoveRange(0, Math.Min(_nbLinesToSkip, _rows.Count));
		}
		return _rows;
	}

	/// <summary>
	/// Writes the rows to a CSV file with the separator; cells holding the separator, a quote or a
	/// line break are quoted.
	/// </summary>
	public static void WriteCSV(string _filePath, List<List<string>> _rows, char _separator)
	{
		StringBuilder _sb = new StringBuilder();
		if (_rows != null) {
			for (int r = 0; r < _rows.Count; r++) {
				List<string> _row = _rows[r];
				for (int c = 0; c < _row.Count; c++) {
					if (c > 0) {
						_sb.Append(_separator);
					}
					string _cell = (_row[c] == null) ? "" : _row[c];
					if (_cell.IndexOf(_separator) >= 0 || _cell.IndexOf('"') >= 0 || _cell.IndexOf('\n') >= 0 || _cell.IndexOf('\r') >= 0) {
						_cell = "\"" + _cell.Replace("\"", "\"\"") + "\"";
					}
					_sb.Append(_cell);
				}
				_sb.Append("\r\n");
			}
		}
		EnsureFilePathExists(_filePath);
		File.WriteAllText(_filePath, _sb.ToString(), new UTF8Encoding(false));
	}

	/// <summary>
	/// The separator that occurs most often outside quotes in the first line (',' when none).
	/// </summary>
	static char DetectCSVSeparator(string _text)
	{
		int _comma = 0;
		int _semicolon = 0;
		int _tab = 0;
		bool _inQuotes = false;
		for (int i = 0; i < _text.Length; i++) {
			char c = _text[i];
			if (c == '"') {
				_inQuotes = !_inQuotes;
			} else if (!_inQuotes) {
				if (c == '\n' || c == '\r') break;
				if (c == ',') _comma++;
				else if (c == ';') _semicolon++;
				else if (c == '\t') _tab++;
			}
		}
		if (_semicolon > _comma && _semicolon >= _tab) return ';';
		if (_tab > _comma && _tab > _semicolon) return '\t';
		return ',';
	}

	/// <summary>
	/// Adds a row unless it is a blank line (a single empty cell).
	/// </summary>
	static void AddCSVRow(List<List<string>> _rows, List<string> _row)
	{
		if (_row.Count == 1 && _row[0].Trim().Length == 0) {
			return;
		}
		_rows.Add(_row);
	}
}
