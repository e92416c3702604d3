using System;
using System.Collections.Generic;

/// <summary>
/// One row of a tour division's ranking: a user, its rank and its tour points.
/// </summary>
public class BSTourRankingItem : BSEntity
{
	public const string OBJECT_TYPE = "TourRankingItem";

	protected string __idUser = "";
	protected int __rank;
	protected int __points;

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSTourRankingItem(string _idUser, string _name, int _rank, int _points)
	{
		__id = _idUser;
		__idUser = _idUser;
		__name = _name;
		__rank = _rank;
		__points = _points;
	}

	public BSTourRankingItem(JSONObject _json) : base(_json)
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
		__points = ISAWS.GetValueFromJSONToInt(_json, "points");
	}

	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		json.AddField("id_user", __idUser);
		json.AddField("rank", __rank);
		json.AddField("points", __points);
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

	public int getPoints()
	{
		return __points;
	}

	public void setRank(int _rank)
	{
		__rank = _rank;
	}
}
