using System;
using System.Collections.Generic;

/// <summary>
/// How a round is scored: the scoring type, the number of judges and the number of runs that
/// count for a participant's total.
/// </summary>
public class BSEventMgtScoringRules : BSObject
{
	public const string OBJECT_TYPE = "EventMgtScoringRules";

	public const int NB_JUDGES_DEFAULT = 3;
	public const int NB_RUNS_COUNTED_DEFAULT = 2;

	/// <summary>
	/// classic: judges score each run, a participant's total is the sum of its best runs;
	/// GreedyTime: a timed race, the fastest wins.
	/// </summary>
	public enum ScoringType
	{
		classic,
		GreedyTime
	}

	protected ScoringType __scoringType = ScoringType.classic;
	protected int __nbJudges = NB_JUDGES_DEFAULT;
	protected int __nbRunsCounted = NB_RUNS_COUNTED_DEFAULT;

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSEventMgtScoringRules(ScoringType _scoringType, int _nbJudges, int _nbRunsCounted)
	{
		__scoringType = _scoringType;
		__nbJudges = (_nbJudges > 0) ? _nbJudges : NB_JUDGES_DEFAULT;
		__nbRunsCounted = (_nbRunsCounted > 0) ? _nbRunsCounted : NB_RUNS_COUNTED_DEFAULT;
	}

	/// <summary>
	/// The rules object of a scoring type: judged types get BSEventMgtScoringRules_judging.
	/// </summary>
	public static BSEventMgtScoringRules Create(ScoringType _scoringType, int _nbJudges, int _nbRunsCounted)
	{
		if (IsJudging(_scoringType)) {
			return new BSEventMgtScoringRules_judging(_scoringType, _nbJudges, _nbRunsCounted);
		}
		return new BSEventMgtScoringRules(_scoringType, _nbJudges, _nbRunsCounted);
	}

	public static bool IsJudging(ScoringType _scoringType)
	{
		return _scoringType == ScoringType.classic;
	}

	public static ScoringType StringToScoringType(string _value)
	{
		return ParseEnum(_value, ScoringType.classic);
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	override public void initFromJSON(JSONObject _json)
	{
		base.initFromJSON(_json);
		__scoringType = StringToScoringType(ISAWS.GetValueFromJSON(_json, "scoring_type"));
		__nbJudges = ISAWS.GetValueFromJSONToInt(_json, "nb_judges", NB_JUDGES_DEFAULT);
		__nbRunsCounted = ISAWS.GetValueFromJSONToInt(_json, "nb_runs_counted", NB_RUNS_COUNTED_DEFAULT);
	}

	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		json.AddField("scoring_type", __scoringType.ToString());
		json.AddField("nb_judges", __nbJudges.ToString());
		json.AddField("nb_runs_counted", __nbRunsCounted.ToString());
		return json;
	}

	override public Dictionary<string, string> getValues()
	{
		Dictionary<string, string> _values = base.getValues();
		_values.Add("scoring_type", __scoringType.ToString());
		_values.Add("nb_judges", __nbJudges.ToString());
		_values.Add("nb_runs_counted", __nbRunsCounted.ToString());
		return _values;
	}

	override public void setValues(Dictionary<string, string> _values)
	{
		base.setValues(_values);
		if (_values.ContainsKey("scoring_type")) __scoringType = StringToScoringType(_values["scoring_type"]);
		if (_values.ContainsKey("nb_judges")) __nbJudges = ISString.ParseInt(_values["nb_judges"], NB_JUDGES_DEFAULT);
		if (_values.ContainsKey("nb_runs_counted")) __nbRunsCounted = ISString.ParseInt(_values["nb_runs_counted"], NB_RUNS_COUNTED_DEFAULT);
	}

	public ScoringType getScoringType()
	{
		return __scoringType;
	}

	public bool isJudging()
	{
		return IsJudging(__scoringType);
	}

	public int getNbJudges()
	{
		return __nbJudges;
	}

	/// <summary>
	/// How many of a participant's best runs make its total (at least 1).
	/// </summary>
	public int getNbRunsCounted()
	{
		return (__nbRunsCounted > 0) ? __nbRunsCounted : NB_RUNS_COUNTED_DEFAULT;
	}
}
