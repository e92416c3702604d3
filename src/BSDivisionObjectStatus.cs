/*
 * Holds the division settings that event divisions, tour divisions and division templates share,
 * and moves them between a backend JSON object, a division template and the flat string dictionary
 * that forms read and write. exportToJSON and getValues both take their keys from
 * getDivisionValues, so the JSON and the form use the same key set. The age-class code and its
 * parsed BSAgeClass are always changed together through setDivisionId, on every path in this class
 * that sets the code. Each override calls the base first, so the BSEntity name keys come before
 * these.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// What event divisions, tour divisions and division templates share: the organization, the age
/// class (its code is the "id_division"), the sport, the team flag, the sport code that links a
/// template to imported divisions, and the judging and registration settings.
/// The form edits the age class through "gender", "age_min" and "age_max".
/// </summary>
public class BSDivisionObjectStatus : BSEntity
{
	protected string __idOrganization = "";
	/// <summary>
	/// Set only through setDivisionId, which also rebuilds __divisionInfo. Assigning this field on
	/// its own would let the code and the parsed age class disagree.
	/// </summary>
	protected string __idDivision = "";
	protected BSAgeClass __divisionInfo;
	protected string __divisionSportCode = "";
	protected BSApp.Sport __sport;
	protected bool __isTeam;
	/// <summary>
	/// Stays at the default until JSON, a template or the form sets it. It is also the fallback
	/// passed when "nb_judges" is read from JSON or parsed from the form.
	/// </summary>
	protected int __nbJudges = BSEventMgtScoringRules.NB_JUDGES_DEFAULT;
	protected BSEventMgtScoringRules.ScoringType __scoringType = BSEventMgtScoringRules.ScoringType.classic;
	protected int __registrationPrice;
	protected bool __bibRequired;

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSDivisionObjectStatus()
	{
	}

	public BSDivisionObjectStatus(JSONObject _json) : base(_json)
	{
	}

	override public string getObjectType()
	{
		return "DivisionObjectStatus";
	}

	/// <summary>
	/// Copies the template's division settings (not its id).
	/// </summary>
	protected void initFromTemplate(BSOrganizationTplDivision _template)
	{
		// A null template changes nothing, so every field keeps the value it had before the call.
		if (_template == null) {
			return;
		}
		__name = _template.getName();
		__shortName = _template.__shortName;
		__idOrganization = _template.getIdOrganization();
		// Goes through setDivisionId so the age class is parsed from the template's code as well.
		setDivisionId(_template.getDivisionId());
		__divisionSportCode = _template.getDivisionSportCode();
		__sport = _template.getSport();
		__isTeam = _template.isTeam();
		__nbJudges = _template.getNbJudges();
		__scoringType = _template.getPreferredScoringType();
		__registrationPrice = _template.getRegistrationPrice();
		__bibRequired = _template.bibNumberRequired();
	}

	override public void initFromJSON(JSONObject _json)
	{
		base.initFromJSON(_json);
		__idOrganization = ISAWS.GetValueFromJSON(_json, "id_organization");
		setDivisionId(ISAWS.GetValueFromJSON(_json, "id_division"));
		__divisionSportCode = ISAWS.GetValueFromJSON(_json, "division_sport_code");
		__sport = BSApp.StringToSport(ISAWS.GetValueFromJSON(_json, "sport"));
		__isTeam = ReadBool(_json, "is_team");
		__nbJudges = ISAWS.GetValueFromJSONToInt(_json, "nb_judges", BSEventMgtScoringRules.NB_JUDGES_DEFAULT);
		__scoringType = BSEventMgtScoringRules.StringToScoringType(ISAWS.GetValueFromJSON(_json, "scoring_type"));
		__registrationPrice = ISAWS.GetValueFromJSONToInt(_json, "registration_price");
		__bibRequired = ReadBool(_json, "bib_required");
	}

	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		foreach (KeyValuePair<string, string> pair in getDivisionValues()) {
			json.AddField(pair.Key, pair.Value);
		}
		return json;
	}

	override public Dictionary<string, string> getValues()
	{
		Dictionary<string, string> _values = base.getValues();
		foreach (KeyValuePair<string, string> pair in getDivisionValues()) {
			// Dictionary.Add throws on a key that is already present, so these keys must stay
			// distinct from the ones the base classes add.
			_values.Add(pair.Key, pair.Value);
		}
		return _values;
	}

	protected Dictionary<string, string> getDivisionValues()
	{
		Dictionary<string, string> values = new Dictionary<string, string>();
		values.Add("id_organization", __idOrganization);
		values.Add("id_division", __idDivision);
		values.Add("division_sport_code", __divisionSportCode);
		values.Add("sport", __sport.ToString());
		values.Add("is_team", BoolToString(__isTeam));
		values.Add("nb_judges", __nbJudges.ToString());
		values.Add("scoring_type", __scoringType.ToString());
		values.Add("registration_price", __registrationPrice.ToString());
		values.Add("bib_required", BoolToString(__bibRequired));
		// The age-class keys are written only when the code parses as an age class. A code that
		// does not parse is carried by "id_division" alone.
		if (__divisionInfo != null) {
			values.Add("gender", __divisionInfo.getGender().ToString());
			values.Add("age_min", __divisionInfo.getAgeMin().ToString());
			values.Add("age_max", __divisionInfo.getAgeMax().ToString());
		}
		return values;
	}

	/// <summary>
	/// "gender", "age_min" and "age_max" together rebuild the age class; "id_division" sets it
	/// directly.
	/// </summary>
	override public void setValues(Dictionary<string, string> _values)
	{
		base.setValues(_values);
		if (_values.ContainsKey("id_organization")) __idOrganization = _values["id_organization"];
		// Order matters here: "id_division" is applied first, then overwritten by any code built
		// from "gender", "age_min" and "age_max". When the form sends all of them, as getValues
		// does for a parsed age class, the three age-class fields win.
		if (_values.ContainsKey("id_division")) setDivisionId(_values["id_division"]);
		// The empty prefix reads the plain keys. BSEvent reads the same fields for a single game
		// under the "division_ageclass_" prefix.
		string ageClass = BSAgeClass.CreateCodeFromValues(_values, "");
		if (ageClass != null) setDivisionId(ageClass);
		if (_values.ContainsKey("division_sport_code")) __divisionSportCode = _values["division_sport_code"];
		if (_values.ContainsKey("sport")) __sport = BSApp.StringToSport(_values["sport"]);
		if (_values.ContainsKey("is_team")) __isTeam = ParseBool(_values["is_team"]);
		// An unparsable value falls back to the default judge count rather than to zero.
		if (_values.ContainsKey("nb_judges")) __nbJudges = ISString.ParseInt(_values["nb_judges"], BSEventMgtScoringRules.NB_JUDGES_DEFAULT);
		if (_values.ContainsKey("scoring_type")) __scoringType = BSEventMgtScoringRules.StringToScoringType(_values["scoring_type"]);
		if (_values.ContainsKey("registration_price")) __registrationPrice = ISString.ParseInt(_values["registration_price"]);
		if (_values.ContainsKey("bib_required")) __bibRequired = ParseBool(_values["bib_required"]);
	}

	/// <summary>
	/// A null code is stored as "". The age class is parsed again on every call and replaced by
	/// whatever CreateFromCode returns, so no age class from an earlier code is left behind.
	/// </summary>
	protected void setDivisionId(string _code)
	{
		__idDivision = (_code == null) ? "" : _code;
		__divisionInfo = BSAgeClass.CreateFromCode(__idDivision);
	}

	// ======================================================
	// ACCESSORS
	// ======================================================

	public string getIdOrganization()
	{
		return __idOrganization;
	}

	/// <summary>
	/// The age-class code (BSAgeClass.CreateCode) of the division.
	/// </summary>
	public string getDivisionId()
	{
		return __idDivision;
	}

	/// <summary>
	/// The age class of the division, null when its code is not an age-class code.
	/// </summary>
	public BSAgeClass getDivisionInfo()
	{
		return __divisionInfo;
	}

	/// <summary>
	/// The name, else the age-class code.
	/// </summary>
	public string getDivisionName()
	{
		// An unnamed division still shows its age-class code.
		if (!ISString.IsEmpty(__name)) {
			return __name;
		}
		return __idDivision;
	}

	public string getDivisionSportCode()
	{
		return __divisionSportCode;
	}

	public BSApp.Sport getSport()
	{
		return __sport;
	}

	public bool isTeam()
	{
		return __isTeam;
	}

	public int getNbJudges()
	{
		return __nbJudges;
	}

	public BSEventMgtScoringRules.ScoringType getPreferredScoringType()
	{
		return __scoringType;
	}

	public int getRegistrationPrice()
	{
		return __registrationPrice;
	}

	public bool bibNumberRequired()
	{
		return __bibRequired;
	}
}
