using System;
using System.Collections.Generic;

/// <summary>
/// An event: its header (organization, dates, status, visibility, location, registration), its
/// divisions (filled by the app under "divisions") and its overall rankings. Type 0 is a normal
/// event, type 1 a single game (two teams, one division).
/// </summary>
public class BSEvent : BSOrganizationEvent
{
	public new const string OBJECT_TYPE = "Event";

	public const int TYPE_NORMAL = 0;
	public const int TYPE_SINGLE_GAME = 1;

	protected string __idOrganization = "";
	protected bool __isTest;
	protected bool __isPrivate = true;
	protected int __type = TYPE_NORMAL;
	protected Status __status = Status.upcoming;
	protected SubStatus __subStatus = SubStatus.none;
	protected string __statusContent = "";
	protected bool __isValidated;
	protected string __dateStart = "";
	protected string __dateEnd = "";
	protected int __spotId;
	protected string __locationName = "";
	protected BSDelegationRegistrationRules.RegistrationStatus __registrationStatus = BSDelegationRegistrationRules.RegistrationStatus.Disabled;
	protected BSApp.Sport __singleGameSport;
	protected string __singleGameAgeClass = "";
	protected List<BSEventDivision> __divisions = new List<BSEventDivision>();
	protected List<BSEventOverallRanking> __overallRankings = new List<BSEventOverallRanking>();

	// ======================================================
	// CONSTRUCT
	// ======================================================

	/// <summary>
	/// A new event of an organization; _type 0 normal, 1 single game.
	/// </summary>
	public BSEvent(string _idOrganization, bool _isTest, int _type)
	{
		__idOrganization = _idOrganization;
		__isTest = _isTest;
		__type = _type;
	}

	public BSEvent(JSONObject _json) : base(_json)
	{
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	override public void initFromJSON(JSONObject _json)
	{
		base.initFromJSON(_json);

		__idOrganization = ISAWS.GetValueFromJSON(_json, "id_organization");
		__isTest = ReadBool(_json, "is_test");
		__isPrivate = ReadBool(_json, "is_private", true);
		__type = ISAWS.GetValueFromJSONToInt(_json, "event_type", TYPE_NORMAL);
		__status = IntToEnum(ISAWS.GetValueFromJSONToInt(_json, "status"), Status.upcoming);
		__subStatus = IntToEnum(ISAWS.GetValueFromJSONToInt(_json, "status_sub"), SubStatus.none);
		__statusContent = ISAWS.GetValueFromJSON(_json, "status_content");
		__isValidated = ReadBool(_json, "is_validated");
		__dateStart = ISAWS.GetValueFromJSON(_json, "date_start");
		__dateEnd = ISAWS.GetValueFromJSON(_json, "date_end");
		__spotId = ISAWS.GetValueFromJSONToInt(_json, "spot_id");
		__locationName = ISAWS.GetValueFromJSON(_json, "location_name");
		__registrationStatus = BSDelegationRegistrationRules.StringToRegistrationStatus(ISAWS.GetValueFromJSON(_json, "registration_status"));
		__singleGameSport = BSApp.StringToSport(ISAWS.GetValueFromJSON(_json, "single_game_sport"));
		__singleGameAgeClass = ISAWS.GetValueFromJSON(_json, "single_game_ageclass");

		__divisions.Clear();
		List<JSONObject> darr = ReadArray(_json, "divisions");
		for (int i = 0; i < darr.Count; ++i) {
			__divisions.Add(new BSEventDivision(darr[i]));
		}

		__overallRankings.Clear();
		List<JSONObject> rarr = ReadArray(_json, "overall_rankings");
		for (int i = 0; i < rarr.Count; ++i) {
			__overallRankings.Add(new BSEventOverallRanking(rarr[i]));
		}
	}

	/// <summary>
	/// The event header and its overall rankings; the divisions are stored on their own and are
	/// not exported.
	/// </summary>
	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		foreach (KeyValuePair<string, string> pair in getHeaderValues()) {
			json.AddField(pair.Key, pair.Value);
		}
		JSONObject rankings = new JSONObject(JSONObject.Type.ARRAY);
		for (int i = 0; i < __overallRankings.Count; ++i) {
			rankings.Add(__overallRankings[i].exportToJSON());
		}
		json.AddField("overall_rankings", rankings);
		return json;
	}

	override public Dictionary<string, string> getValues()
	{
		Dictionary<string, string> _values = base.getValues();
		foreach (KeyValuePair<string, string> pair in getHeaderValues()) {
			_values.Add(pair.Key, pair.Value);
		}
		return _values;
	}

	protected Dictionary<string, string> getHeaderValues()
	{
		Dictionary<string, string> values = new Dictionary<string, string>();
		values.Add("id_organization", __idOrganization);
		values.Add("is_test", BoolToString(__isTest));
		values.Add("is_private", BoolToString(__isPrivate));
		values.Add("event_type", __type.ToString());
		values.Add("status", ((int)__status).ToString());
		values.Add("status_sub", ((int)__subStatus).ToString());
		values.Add("status_content", __statusContent);
		values.Add("is_validated", BoolToString(__isValidated));
		values.Add("date_start", __dateStart);
		values.Add("date_end", __dateEnd);
		values.Add("spot_id", __spotId.ToString());
		values.Add("location_name", __locationName);
		values.Add("registration_status", __registrationStatus.ToString());
		values.Add("single_game_sport", __singleGameSport.ToString());
		values.Add("single_game_ageclass", __singleGameAgeClass);
		return values;
	}

	/// <summary>
	/// Besides the stored keys, a single game takes its sport and age class from the form's
	/// division fields ("division_id_sport", "division_ageclass_gender", "division_ageclass_age_min",
	/// "division_ageclass_age_max"). A missing id is made from the name.
	/// </summary>
	override public void setValues(Dictionary<string, string> _values)
	{
		base.setValues(_values);

		if (_values.ContainsKey("id_organization")) __idOrganization = _values["id_organization"];
		if (_values.ContainsKey("is_test")) __isTest = ParseBool(_values["is_test"]);
		if (_values.ContainsKey("is_private")) __isPrivate = ParseBool(_values["is_private"]);
		if (_values.ContainsKey("event_type")) __type = ISString.ParseInt(_values["event_type"], TYPE_NORMAL);
		if (_values.ContainsKey("status")) __status = IntToEnum(ISString.ParseInt(_values["status"]), Status.upcoming);
		if (_values.ContainsKey("status_sub")) __subStatus = IntToEnum(ISString.ParseInt(_values["status_sub"]), SubStatus.none);
		if (_values.ContainsKey("status_content")) __statusContent = _values["status_content"];
		if (_values.ContainsKey("is_validated")) __isValidated = ParseBool(_values["is_validated"]);
		if (_values.ContainsKey("date_start")) __dateStart = _values["date_start"];
		if (_values.ContainsKey("date_end")) __dateEnd = _values["date_end"];
		if (_values.ContainsKey("spot_id")) __spotId = ISString.ParseInt(_values["spot_id"]);
		if (_values.ContainsKey("location_name")) __locationName = _values["location_name"];
		if (_values.ContainsKey("registration_status")) __registrationStatus = BSDelegationRegistrationRules.StringToRegistrationStatus(_values["registration_status"]);
		if (_values.ContainsKey("single_game_sport")) __singleGameSport = BSApp.StringToSport(_values["single_game_sport"]);
		if (_values.ContainsKey("single_game_ageclass")) __singleGameAgeClass = _values["single_game_ageclass"];

		if (_values.ContainsKey("division_id_sport")) __singleGameSport = BSApp.StringToSport(_values["division_id_sport"]);
		string ageClass = BSAgeClass.CreateCodeFromValues(_values, "division_ageclass_");
		if (ageClass != null) __singleGameAgeClass = ageClass;

		if (ISString.IsEmpty(__id) && !ISString.IsEmpty(__name)) {
			__id = BSUser.GenerateUserIdFromName(__name);
		}
	}

	// ======================================================
	// STATUS
	// ======================================================

	/// <summary>
	/// The status the event really has: a stored "over" is kept; an upcoming, live or on-hold event
	/// whose end date (or start date when it has no end date) is before today is over.
	/// </summary>
	public Status getRealStatus()
	{
		if (__status == Status.over) {
			return __status;
		}
		DateTime lastDay = BSDateTime.ParseDay(__dateEnd);
		if (lastDay == default(DateTime)) {
			lastDay = BSDateTime.ParseDay(__dateStart);
		}
		if (lastDay != default(DateTime) && BSAppConfig.Now().Date > lastDay) {
			return Status.over;
		}
		return __status;
	}

	/// <summary>
	/// Live, running or on hold.
	/// </summary>
	public bool isRunningOrOnHold()
	{
		return getRealStatus() == Status.live;
	}

	/// <summary>
	/// Live and paused.
	/// </summary>
	public bool isOnHold()
	{
		return isRunningOrOnHold() && __subStatus == SubStatus.onhold;
	}

	/// <summary>
	/// Over, with results not validated yet.
	/// </summary>
	public bool isPendingValidation()
	{
		return (getRealStatus() == Status.over) && !__isValidated;
	}

	/// <summary>
	/// Over, with results validated.
	/// </summary>
	public bool isFinishedAndValidated()
	{
		return (getRealStatus() == Status.over) && __isValidated;
	}

	// ======================================================
	// ACCESSORS
	// ======================================================

	public string getOrganizationId()
	{
		return __idOrganization;
	}

	public bool getIsTest()
	{
		return __isTest;
	}

	public bool getIsPrivate()
	{
		return __isPrivate;
	}

	public bool isSingleGame()
	{
		return __type == TYPE_SINGLE_GAME;
	}

	public BSApp.Sport getSingleGameSport()
	{
		return __singleGameSport;
	}

	/// <summary>
	/// Age-class code (BSAgeClass.CreateCode) of a single game's teams.
	/// </summary>
	public string getSingleGameAgeClassId()
	{
		return __singleGameAgeClass;
	}

	public string getDateStart()
	{
		return __dateStart;
	}

	public string getDateEnd()
	{
		return __dateEnd;
	}

	public int getSpotId()
	{
		return __spotId;
	}

	public string getLocationName()
	{
		return __locationName;
	}

	public BSDelegationRegistrationRules.RegistrationStatus getRegistrationStatus()
	{
		return __registrationStatus;
	}

	public bool isRegistrationActivated()
	{
		return __registrationStatus != BSDelegationRegistrationRules.RegistrationStatus.Disabled;
	}

	public List<BSEventDivision> getDivisions()
	{
		return __divisions;
	}

	public int getNbDivisions()
	{
		return __divisions.Count;
	}

	/// <summary>
	/// The division at that index, null when out of range.
	/// </summary>
	public BSEventDivision getDivisionAt(int _index)
	{
		if (_index < 0 || _index >= __divisions.Count) {
			return null;
		}
		return __divisions[_index];
	}

	public bool hasOverallRankings()
	{
		return __overallRankings.Count > 0;
	}

	/// <summary>
	/// The overall ranking at that index, null when out of range.
	/// </summary>
	public BSEventOverallRanking getOverallRankingAt(int _index)
	{
		if (_index < 0 || _index >= __overallRankings.Count) {
			return null;
		}
		return __overallRankings[_index];
	}
}
