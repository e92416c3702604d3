using System.Collections.Generic;

/// <summary>
/// One entry of the screen history: the screen, the very params dictionary it was opened with (and
/// that it kept updating), the menu item highlighted at that time and a snapshot of the selected ids.
/// </summary>
public class ISUIScreenHit
{
	protected ISUIScreenController __screen;
	protected Dictionary<string, object> __params;
	protected string __extraParam = "";
	protected Dictionary<string, string> __selectedIds;

	public ISUIScreenHit(ISUIScreenController _screen, Dictionary<string, object> _params, string _extraParam = "", Dictionary<string, string> _selectedIds = null)
	{
		__screen = _screen;
		__params = (_params != null) ? _params : new Dictionary<string, object>();
		__extraParam = (_extraParam != null) ? _extraParam : "";
		__selectedIds = _selectedIds;
	}

	public ISUIScreenController getScreen()
	{
		return __screen;
	}

	public string getScreenCode()
	{
		return (__screen != null) ? __screen.getScreenCode() : "";
	}

	/// <summary>
	/// Never null.
	/// </summary>
	public Dictionary<string, object> getParams()
	{
		return __params;
	}

	public string getExtraParam()
	{
		return __extraParam;
	}

	/// <summary>
	/// Null when the entry saved no ids.
	/// </summary>
	public Dictionary<string, string> getSelectedIds()
	{
		return __selectedIds;
	}
}
