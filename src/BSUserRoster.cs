using System;
using System.Collections.Generic;

/// <summary>
/// A player of a team roster: the team, the user, the shirt number and the playing position. On
/// top of these a game line-up can override the number, the position and the game status; the
/// getters answer the override when one is set. The overrides travel as the text of
/// exportOverrideData (a JSON object with "number", "position", "game_status"), which is the
/// value of a line-up map (user id to text) read back by BSPlayConfiguration.BuildFinalLineup.
/// </summary>
public class BSUserRoster : BSEntity
{
	public const string OBJECT_TYPE = "UserRoster";

	public const int NUMBER_NONE = -1;

	public enum GameStatus
	{
		Starter = 0,
		Substitute = 1,
		NotPlaying = 2
	}

	protected string __idTeam = "";
	protected string __idUser = "";
	protected int __number = NUMBER_NONE;
	protected string __position = "";
	protected bool __isActive = true;

	protected bool __hasNumberOverride;
	protected int __numberOverride = NUMBER_NONE;
	protected bool __hasPositionOverride;
	protected string __positionOverride = "";
	protected int __gameStatus = (int)GameStatus.Starter;

	// ======================================================
	// CONSTRUCT
	// ======================================================

	/// <summary>
	/// A player of the team; _number -1 means none.
	/// </summary>
	public BSUserRoster(string _idTeam, string _idUser, int _number)
	{
		__idTeam = _idTeam;
		__idUser = _idUser;
		__number = _number;
	}

	/// <summary>
	/// A copy, overrides included.
	/// </summary>
	public BSUserRoster(BSUserRoster _other)
	{
		__id = _other.__id;
		__name = _other.__name;
		__shortName = _other.__shortName;
		__idTeam = _other.__idTeam;
		__idUser = _other.__idUser;
		__number = _other.__number;
		__position = _other.__position;
		__isActive = _other.__isActive;
		__hasNumberOverride = _other.__hasNumberOverride;
		__numberOverride = _other.__numberOverride;
		__hasPositionOverride = _other.__hasPositionOverride;
		__positionOverride = _other.__positionOverride;
		__gameStatus = _other.__gameStatus;
	}

	public BSUserRoster(JSONObject _json) : base(_json)
	{
	}

	/// <summary>
	/// A placeholder player "#n" of the team (id made by BSUser.CreatePlaceholderId).
	/// </summary>
	public static BSUserRoster CreateForPlaceholder(string _idTeam, int _number, bool _isTest)
	{
		BSUserRoster roster = new BSUserRoster(_idTeam, BSUser.CreatePlaceholderId(_number, _isTest), _number);
		roster.setName(BSUser.BuildPlaceholderName(_number));
		return roster;
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	override public void initFromJSON(JSONObject _json)
	{
		base.initFromJSON(_json);
		__idTeam = ISAWS.GetValueFromJSON(_json, "id_team");
		__idUser = ISAWS.GetValueFromJSON(_json, "id_user");
		__number = ISAWS.GetValueFromJSONToInt(_json, "number", NUMBER_NONE);
		__position = ISAWS.GetValueFromJSON(_json, "position");
		__isActive = ReadBool(_json, "is_active", true);
		clearOverride();
	}

	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		json.AddField("id_team", __idTeam);
		json.AddField("id_user", __idUser);
		json.AddField("number", __number.ToString());
		json.AddField("position", __position);
		json.AddField("is_active", BoolToString(__isActive));
		return json;
	}

	override public Dictionary<string, string> getValues()
	{
		Dictionary<string, string> _values = base.getValues();
		_values.Add("id_team", __idTeam);
		_values.Add("id_user", __idUser);
		_values.Add("number", __number.ToString());
		_values.Add("position", __position);
		_values.Add("is_active", BoolToString(__isActive));
		return _values;
	}

	override public void setValues(Dictionary<string, string> _values)
	{
		base.setValues(_values);
		if (_values.ContainsKey("id_team")) __idTeam = _values["id_team"];
		if (_values.ContainsKey("id_user")) __idUser = _values["id_user"];
		if (_values.ContainsKey("number")) __number = ISString.ParseInt(_values["number"], NUMBER_NONE);
		if (_values.ContainsKey("position")) __position = _values["position"];
		if (_values.ContainsKey("is_active")) __isActive = ParseBool(_values["is_active"]);
	}

	// ======================================================
	// OVERRIDES
	// ======================================================

	/// <summary>
	/// Drops the number, position and game-status overrides (status back to starter).
	/// </summary>
	public void clearOverride()
	{
		__hasNumberOverride = false;
		__numberOverride = NUMBER_NONE;
		__hasPositionOverride = false;
		__positionOverride = "";
		__gameStatus = (int)GameStatus.Starter;
	}

	/// <summary>
	/// The overrides as text, e.g. {"game_status":"1","number":"7"}; only the set overrides are
	/// written, the game status always.
	/// </summary>
	public string exportOverrideData()
	{
		JSONObject json = new JSONObject();
		json.AddField("game_status", __gameStatus.ToString());
		if (__hasNumberOverride) {
			json.AddField("number", __numberOverride.ToString());
		}
		if (__hasPositionOverride) {
			json.AddField("position", __positionOverride);
		}
		return json.Print();
	}

	/// <summary>
	/// Applies overrides written by exportOverrideData; an empty or unreadable text clears them.
	/// </summary>
	public void importOverrideData(string _data)
	{
		clearOverride();
		if (ISString.IsEmpty(_data)) {
			return;
		}
		JSONObject json = new JSONObject(_data);
		if (json.type != JSONObject.Type.OBJECT) {
			return;
		}
		__gameStatus = ISAWS.GetValueFromJSONToInt(json, "game_status", (int)GameStatus.Starter);
		if (json.HasField("number")) {
			setNumberOverride(ISAWS.GetValueFromJSONToInt(json, "number", NUMBER_NONE));
		}
		if (json.HasField("position")) {
			setPositionOverride(ISAWS.GetValueFromJSON(json, "position"));
		}
	}

	public void setNumberOverride(int _number)
	{
		__hasNumberOverride = true;
		__numberOverride = _number;
	}

	public void setPositionOverride(string _position)
	{
		__hasPositionOverride = true;
		__positionOverride = (_position == null) ? "" : _position;
	}

	// ======================================================
	// ACCESSORS
	// ======================================================

	public string getIdUser()
	{
		return __idUser;
	}

	/// <summary>
	/// The override number when set, else the roster number (-1 none).
	/// </summary>
	public int getNumber()
	{
		if (__hasNumberOverride) {
			return __numberOverride;
		}
		return __number;
	}

	public void setNumber(int _number)
	{
		__number = _number;
	}

	/// <summary>
	/// The override position when set, else the roster position (a position id of BSSports).
	/// </summary>
	public string getPosition()
	{
		if (__hasPositionOverride) {
			return __positionOverride;
		}
		return __position;
	}

	public void setPosition(string _position)
	{
		__position = (_position == null) ? "" : _position;
	}

	/// <summary>
	/// The game status (a GameStatus value) of the line-up.
	/// </summary>
	public int getGameStatus()
	{
		return __gameStatus;
	}

	public void setGameStatus(int _gameStatus)
	{
		__gameStatus = _gameStatus;
	}

	public bool isPlaceholder()
	{
		return BSUser.IsPlaceholder(__idUser);
	}

	public bool isActive()
	{
		return __isActive;
	}
}
