
/// <summary>
/// Display preferences of the head-judge screens (pushed by BSApp.refreshUIConfig from the cache).
/// </summary>
public static class BSAppUIConfig
{
	static int __displayNameType = (int)BSPlayConfiguration.DisplayNameType.Abbreviation;
	static bool __hideName = false;

	public static void SetConfig(int _displayNameType, bool _hideName)
	{
		__displayNameType = _displayNameType;
		__hideName = _hideName;
	}

	/// <summary>
	/// Hidden names give ""; FirstName keeps the first word; Abbreviation gives "J. Smith" for
	/// "John Smith". A single word stays as it is.
	/// </summary>
	public static string FormatName(string _name)
	{
		if (__hideName || string.IsNullOrEmpty(_name))
		{
			return "";
		}
		string[] _words = _name.Trim().Split(' ');
		if (_words.Length < 2)
		{
			return _name;
		}
		if (__displayNameType == (int)BSPlayConfiguration.DisplayNameType.FirstName)
		{
			return _words[0];
		}
		string _rest = "";
		for (int _i = 1; _i < _words.Length; _i++)
		{
			_rest += (_i > 1 ? " " : "") + _words[_i];
		}
		return _words[0].Substring(0, 1) + ". " + _rest;
	}
}
