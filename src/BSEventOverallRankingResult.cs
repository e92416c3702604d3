using System;
using System.Collections.Generic;

/// <summary>
/// One row of an overall ranking: a user, its rank and its summed points.
/// </summary>
public class BSEventOverallRankingResult : BSEntity
{
	public const string OBJECT_TYPE = "EventOverallRankingResult";

	protected string __idUser = "";
	protected int __rank;
	protected float __totalScore;

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSEventOverallRankingResult(string _idUser, string _name, int _rank, float _totalScore)
	{
		__id = _idUser;
		__idUser = _idUser;
		__name = _name;
		__rank = _rank;
		__totalScore = _totalScore;
	}

	public BSEventOverallRankingResult(JSONObject _json) : base(_json)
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
		__totalScore = ISAWS.GetValueFromJSONToFloat(_json, "total");
	}

	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		json.AddField("id_user", __idUser);
		json.AddField("rank", __rank);
		json.AddField("total", __totalScore);
		return json;
	}

	public string getIdUser()
	{
		return __idUser;
	}

	public int getRank()
	{
		return __rank;
	}

	public void setRank(int _rank)
	{
		__rank = _rank;
	}

	public float getTotalScore()
	{
		return __totalScore;
	}
}
