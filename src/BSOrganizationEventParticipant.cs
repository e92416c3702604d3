using System;
using System.Collections.Generic;

/// <summary>
/// An entrant of an event division: a user (or team) with its seed, its list (main or waiting
/// list), its registration state, its bib number and, after the event, its prize money and tour
/// points per tour division. The stored "user" object, when present, is the entrant's user.
/// </summary>
public class BSOrganizationEventParticipant : BSEntity
{
	public const string OBJECT_TYPE = "OrganizationEventParticipant";

	/// <summary>
	/// main: entered; waitinglist: on the waiting list (seeded after the seeding capacity).
	/// </summary>
	public enum Label
	{
		main = 0,
		waitinglist = 1
	}

	/// <summary>
	/// confirmed: entry valid (default of entries made by hand); notconfirmed: a registration
	/// waiting for the organizer's confirmation.
	/// </summary>
	public enum Registration
	{
		confirmed = 0,
		notconfirmed = 1
	}

	protected string __idUser = "";
	protected string __idDivision = "";
	protected string __idEvent = "";
	protected BSUser __user;
	protected bool __isTeam;
	protected int __seed;
	protected Label __label = Label.main;
	protected Registration __registrationStatus = Registration.confirmed;
	protected string __idOrder = "";
	protected string __bib = "";
	protected int __prizeMoney;
	protected Dictionary<string, int> __tourPoints = new Dictionary<string, int>();

	// ======================================================
	// CONSTRUCT
	// ======================================================

	/// <summary>
	/// A new entrant; _user may be null (an empty slot when _idUser is empty too).
	/// </summary>
	public BSOrganizationEventParticipant(string _idUser, string _idDivision, BSUser _user, bool _isTeam, int _seed)
	{
		__idUser = (_idUser == null) ? "" : _idUser;
		__idDivision = _idDivision;
		__user = _user;
		__isTeam = _isTeam;
		__seed = _seed;
		if (_user != null) {
			__name = _user.getName();
		}
	}

	public BSOrganizationEventParticipant(JSONObject _json) : base(_json)
	{
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	override public void initFromJSON(JSONObject _json)
	{
		base.initFromJSON(_json);
		__idUser = ISAWS.GetValueFromJSON(_json, "id_user");
		__idDivision = ISAWS.GetValueFromJSON(_json, "id_division");
		__idEvent = ISAWS.GetValueFromJSON(_json, "id_event");
		__isTeam = ReadBool(_json, "is_team");
		__seed = ISAWS.GetValueFromJSONToInt(_json, "seed");
		__label = ParseEnum(ISAWS.GetValueFromJSON(_json, "label"), Label.main);
		__registrationStatus = ParseEnum(ISAWS.GetValueFromJSON(_json, "registration_status"), Registration.confirmed);
		__idOrder = ISAWS.GetValueFromJSON(_json, "id_order");
		__bib = ISAWS.GetValueFromJSON(_json, "bib");
		__prizeMoney = ISAWS.GetValueFromJSONToInt(_json, "prize_money");
		__tourPoints = ISString.DeserializeDictionaryToInt(ISAWS.GetValueFromJSON(_json, "tour_points"));
		__user = null;
		if (_json.HasField("user")) {
			JSONObject userJson = _json.GetField("user");
			if (userJson != null && userJson.type == JSONObject.Type.OBJECT) {
				__user = new BSUser(userJson);
				if (ISString.IsEmpty(__name)) {
					__name = __user.getName();
				}
			}
		}
	}

	/// <summary>
	/// The stored entrant; the user object is not exported (it is stored on its own).
	/// </summary>
	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		foreach (KeyValuePair<string, string> pair in getParticipantValues()) {
			json.AddField(pair.Key, pair.Value);
		}
		json.AddField("tour_points", exportTourPoints());
		return json;
	}

	/// <summary>
	/// "tour_points" is written as the JSON text of the map here (flat values).
	/// </summary>
	override public Dictionary<string, string> getValues()
	{
		Dictionary<string, string> _values = base.getValues();
		foreach (KeyValuePair<string, string> pair in getParticipantValues()) {
			_values.Add(pair.Key, pair.Value);
		}
		_values.Add("tour_points", exportTourPoints().Print());
		return _values;
	}

	/// <summary>
	/// The tour points as a JSON object: tour division id to points.
	/// </summary>
	protected JSONObject exportTourPoints()
	{
		JSONObject points = new JSONObject();
		foreach (KeyValuePair<string, int> pair in __tourPoints) {
			points.AddField(pair.Key, pair.Value);
		}
		return points;
	}

	protected Dictionary<string, string> getParticipantValues()
	{
		Dictionary<string, string> values = new Dictionary<string, string>();
		values.Add("id_user", __idUser);
		values.Add("id_division", __idDivision);
		values.Add("id_event", __idEvent);
		values.Add("is_team", BoolToString(__isTeam));
		values.Add("seed", __seed.ToString());
		values.Add("label", __label.ToString());
		values.Add("registration_status", __registrationStatus.ToString());
		values.Add("id_order", __idOrder);
		values.Add("bib", __bib);
		values.Add("prize_money", __prizeMoney.ToString());
		return values;
	}

	override public void setValues(Dictionary<string, string> _values)
	{
		base.setValues(_values);
		if (_values.ContainsKey("id_user")) __idUser = _values["id_user"];
		if (_values.ContainsKey("id_division")) __idDivision = _values["id_division"];
		if (_values.ContainsKey("id_event")) __idEvent = _values["id_event"];
		if (_values.ContainsKey("is_team")) __isTeam = ParseBool(_values["is_team"]);
		if (_values.ContainsKey("seed")) __seed = ISString.ParseInt(_values["seed"]);
		if (_values.ContainsKey("label")) __label = ParseEnum(_values["label"], Label.main);
		if (_values.ContainsKey("registration_status")) __registrationStatus = ParseEnum(_values["registration_status"], Registration.confirmed);
		if (_values.ContainsKey("id_order")) __idOrder = _values["id_order"];
		if (_values.ContainsKey("bib")) __bib = _values["bib"];
		if (_values.ContainsKey("prize_money")) __prizeMoney = ISString.ParseInt(_values["prize_money"]);
		if (_values.ContainsKey("tour_points")) __tourPoints = ISString.DeserializeDictionaryToInt(_values["tour_points"]);
	}

	// ======================================================
	// SEEDS
	// ======================================================

	/// <summary>
	/// Seed order: main entrants before the waiting list (unless _ignoreLabel), then by seed, with
	/// seeds below 1 (not seeded) last, then by name. A null entrant sorts last.
	/// </summary>
	public int SeedCompareTo(BSOrganizationEventParticipant _other, bool _ignoreLabel)
	{
		if (_other == null) {
			return -1;
		}
		if (!_ignoreLabel && (isWaitingList() != _other.isWaitingList())) {
			return isWaitingList() ? 1 : -1;
		}
		bool seeded = (__seed > 0);
		bool otherSeeded = (_other.__seed > 0);
		if (seeded != otherSeeded) {
			return seeded ? -1 : 1;
		}
		if (__seed != _other.__seed) {
			return __seed.CompareTo(_other.__seed);
		}
		return string.Compare(getName(), _other.getName(), StringComparison.OrdinalIgnoreCase);
	}

	public int getSeed()
	{
		return __seed;
	}

	/// <summary>
	/// Sets the seed; answers true when it changed.
	/// </summary>
	public bool setSeed(int _seed)
	{
		if (__seed == _seed) {
			return false;
		}
		__seed = _seed;
		return true;
	}

	public Label getLabel()
	{
		return __label;
	}

	public bool isWaitingList()
	{
		return __label == Label.waitinglist;
	}

	// ======================================================
	// ACCESSORS
	// ======================================================

	/// <summary>
	/// The user's name when the user is loaded, else the stored name.
	/// </summary>
	public new string getName()
	{
		if (__user != null && !ISString.IsEmpty(__user.getName())) {
			return __user.getName();
		}
		return __name;
	}

	public string getIdUser()
	{
		return __idUser;
	}

	public string getIdDivision()
	{
		return __idDivision;
	}

	public BSUser getUser()
	{
		return __user;
	}

	/// <summary>
	/// An empty slot: no user.
	/// </summary>
	public bool isUserEmpty()
	{
		return ISString.IsEmpty(__idUser);
	}

	public bool isTeam()
	{
		return __isTeam;
	}

	/// <summary>
	/// The user is linked to an account.
	/// </summary>
	public bool isClaimed()
	{
		return (__user != null) && __user.isVerified();
	}

	public bool mustVerify()
	{
		return (__user != null) && __user.mustVerify();
	}

	/// <summary>
	/// The bib number given by a third party (the federation or the timing company).
	/// </summary>
	public string get3rdPartyId()
	{
		return __bib;
	}

	/// <summary>
	/// The participant list's check result ("ok", "not_claimed", "bib_empty" ...): the list does
	/// not show it, so it is not kept.
	/// </summary>
	public void setError(string _error)
	{
	}

	public bool isLinkedToOrder()
	{
		return !ISString.IsEmpty(__idOrder);
	}

	public Registration getRegistrationStatus()
	{
		return __registrationStatus;
	}

	public void setRegistrationStatus(Registration _status)
	{
		__registrationStatus = _status;
	}

	/// <summary>
	/// The organization owning the team, "" when unknown.
	/// </summary>
	public string getTeamIdOrganization()
	{
		if (__user != null) {
			return __user.getTeamIdOrganization();
		}
		return "";
	}

	public int getPrizeMoney()
	{
		return __prizeMoney;
	}

	public void setPrizeMoney(int _prizeMoney)
	{
		__prizeMoney = _prizeMoney;
	}

	/// <summary>
	/// The points given for that tour division, 0 when none.
	/// </summary>
	public int getTourPoints(string _idTourDivision)
	{
		if (_idTourDivision != null && __tourPoints.ContainsKey(_idTourDivision)) {
			return __tourPoints[_idTourDivision];
		}
		return 0;
	}

	public void setTourPoints(string _idTourDivision, int _points)
	{
		if (ISString.IsEmpty(_idTourDivision)) {
			return;
		}
		__tourPoints[_idTourDivision] = _points;
	}
}
