using System;
using System.Collections.Generic;

/// <summary>
/// One row of a ranking: a user (its id is the row's id), its rank and its summed points (an
/// event's overall ranking; a tour division's ranking has the BSTourRankingItem rows).
/// </summary>
public class BSEventOverallRankingResult : BSEntity
{
	public const string OBJECT_TYPE = "EventOverallRankingResult";

	protected int __rank;
	protected float __totalScore;

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSEventOverallRankingResult(string _idUser, string _name, int _rank, float _totalScore)
	{
		__id = _idUser;
		__name = _name;
		__rank = _rank;
		__totalScore = _totalScore;
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	public string getIdUser()
	{
		return __id;
	}

	public int getRank()
	{
		return __rank;
	}

	public float getTotalScore()
	{
		return __totalScore;
	}
}
