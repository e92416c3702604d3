using System;
using System.Collections.Generic;

/// <summary>
/// One row of a tour division's ranking: its summed points are the user's tour points.
/// </summary>
public class BSTourRankingItem : BSEventOverallRankingResult
{
	public new const string OBJECT_TYPE = "TourRankingItem";

	public BSTourRankingItem(string _idUser, string _name, int _rank, int _points) : base(_idUser, _name, _rank, _points)
	{
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	public int getPoints()
	{
		return (int)__totalScore;
	}
}
