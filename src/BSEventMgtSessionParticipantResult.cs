using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// One row of a round's results: the participant, its rank in the round (and in its heat), its
/// total, its counted scores ("result_i" for heat runs, "session_i" for session totals, as getCalc
/// says), whether it advances (1) or not (-1), the scores it needs (need_1: to win its heat,
/// need_2: to advance; 0 when not computed) and its team group.
/// </summary>
public class BSEventMgtSessionParticipantResult : BSEntity
{
	public const string OBJECT_TYPE = "EventMgtSessionParticipantResult";

	public const int ADVANCE_NOT = -1;
	public const int ADVANCE_YES = 1;

	protected string __idUser = "";
	protected BSUser __user;
	protected int __rank;
	protected int __rankInHeat;
	protected int __heatIndex;
	protected float __total;
	protected List<float> __scores = new List<float>();
	protected int __nbScoresToCount;
	protected int __calc;
	protected int __advanceStatus = ADVANCE_NOT;
	protected float __need1;
	protected float __need2;
	protected string __teamGroup = "";

	// ======================================================
	// CONSTRUCT
	// ======================================================

	/// <summary>
	/// A row; _rank is the place in the heat (also the rank until setRank), _scores the counted
	/// scores (negative = none).
	/// </summary>
	public BSEventMgtSessionParticipantResult(string _idUser, string _name, int _rank, float _total, List<float> _scores, int _nbScoresToCount, int _calc, int _advanceStatus)
	{
		__id = _idUser;
		__idUser = _idUser;
		__name = (_name == null) ? "" : _name;
		__rank = _rank;
		__rankInHeat = _rank;
		__total = _total;
		if (_scores != null) {
			__scores = new List<float>(_scores);
		}
		__nbScoresToCount = _nbScoresToCount;
		__calc = _calc;
		__advanceStatus = _advanceStatus;
	}

	public BSEventMgtSessionParticipantResult(JSONObject _json) : base(_json)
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
		__rank = ISAWS.GetValueFromJSONToInt(_json, "rank");
		__rankInHeat = ISAWS.GetValueFromJSONToInt(_json, "rank_in_heat");
		__heatIndex = ISAWS.GetValueFromJSONToInt(_json, "heat_index");
		__total = ISAWS.GetValueFromJSONToFloat(_json, "total");
		__scores.Clear();
		List<JSONObject> arr = ReadArray(_json, "scores");
		for (int i = 0; i < arr.Count; ++i) {
			__scores.Add((float)arr[i].n);
		}
		__nbScoresToCount = ISAWS.GetValueFromJSONToInt(_json, "nb_scores_to_count");
		__calc = ISAWS.GetValueFromJSONToInt(_json, "calc");
		__advanceStatus = ISAWS.GetValueFromJSONToInt(_json, "advance_status", ADVANCE_NOT);
		__need1 = ISAWS.GetValueFromJSONToFloat(_json, "need_1");
		__need2 = ISAWS.GetValueFromJSONToFloat(_json, "need_2");
		__teamGroup = ISAWS.GetValueFromJSON(_json, "team_group");
		__user = null;
		if (_json.HasField("user")) {
			JSONObject userJson = _json.GetField("user");
			if (userJson != null && userJson.type == JSONObject.Type.OBJECT) {
				__user = new BSUser(userJson);
			}
		}
	}

	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		json.AddField("id_user", __idUser);
		json.AddField("rank", __rank);
		json.AddField("rank_in_heat", __rankInHeat);
		json.AddField("heat_index", __heatIndex);
		json.AddField("total", __total);
		JSONObject arr = new JSONObject(JSONObject.Type.ARRAY);
		for (int i = 0; i < __scores.Count; ++i) {
			arr.Add(JSONObject.Create(__scores[i]));
		}
		json.AddField("scores", arr);
		json.AddField("nb_scores_to_count", __nbScoresToCount);
		json.AddField("calc", __calc);
		json.AddField("advance_status", __advanceStatus);
		json.AddField("need_1", __need1);
		json.AddField("need_2", __need2);
		json.AddField("team_group", __teamGroup);
		if (__user != null) {
			json.AddField("user", __user.exportToJSON());
		}
		return json;
	}

	/// <summary>
	/// The text of a column: "total", "result_i" / "session_i" (the i-th counted score), "need_1",
	/// "need_2". Scores have two decimals ("7.50"); a missing score or need gives "".
	/// </summary>
	public string getScoreStr(string _dataType)
	{
		if (_dataType == "total") {
			return FormatScore(__total);
		}
		if (_dataType == "need_1") {
			return (__need1 > 0f) ? FormatScore(__need1) : "";
		}
		if (_dataType == "need_2") {
			return (__need2 > 0f) ? FormatScore(__need2) : "";
		}
		string index = "";
		if (_dataType.StartsWith("result_")) {
			index = _dataType.Substring("result_".Length);
		} else if (_dataType.StartsWith("session_")) {
			index = _dataType.Substring("session_".Length);
		} else {
			return "";
		}
		int i = ISString.ParseInt(index, -1, false);
		if (i < 0 || i >= __scores.Count || __scores[i] < 0f) {
			return "";
		}
		return FormatScore(__scores[i]);
	}

	public static string FormatScore(float _score)
	{
		return _score.ToString("0.00", CultureInfo.InvariantCulture);
	}

	// ======================================================
	// ACCESSORS
	// ======================================================

	public string getIdUser()
	{
		return __idUser;
	}

	/// <summary>
	/// The user when loaded (the app attaches it), else null.
	/// </summary>
	public BSUser getUser()
	{
		return __user;
	}

	public void setUser(BSUser _user)
	{
		__user = _user;
	}

	public int getRank()
	{
		return __rank;
	}

	public void setRank(int _rank)
	{
		__rank = _rank;
	}

	public int getRankInHeat()
	{
		return __rankInHeat;
	}

	public int getHeatIndex()
	{
		return __heatIndex;
	}

	public void setHeatIndex(int _heatIndex)
	{
		__heatIndex = _heatIndex;
	}

	public float getTotal()
	{
		return __total;
	}

	public int getNbScoresToCount()
	{
		return __nbScoresToCount;
	}

	/// <summary>
	/// 0: heat runs ("result_" columns); 1: session totals ("session_" columns).
	/// </summary>
	public int getCalc()
	{
		return __calc;
	}

	/// <summary>
	/// 1 advancing, -1 not.
	/// </summary>
	public int getAdvanceStatus()
	{
		return __advanceStatus;
	}

	public void setAdvanceStatus(int _status)
	{
		__advanceStatus = _status;
	}

	public float getNeed1()
	{
		return __need1;
	}

	public float getNeed2()
	{
		return __need2;
	}

	public string getTeamGroup()
	{
		return __teamGroup;
	}
}
