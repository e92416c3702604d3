using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// One row of a round's results, built by BSEventMgtAction_round.buildResults: the participant
/// (its user id is the row's id), its rank in the round (and in its heat), its total, its counted
/// scores ("result_i" for heat runs, "session_i" for session totals, as getCalc says) and whether
/// it advances (1) or not (-1).
/// </summary>
public class BSEventMgtSessionParticipantResult : BSEntity
{
	public const string OBJECT_TYPE = "EventMgtSessionParticipantResult";

	protected int __rank;
	protected int __rankInHeat;
	protected int __heatIndex;
	protected float __total;
	protected List<float> __scores = new List<float>();
	protected int __nbScoresToCount;
	protected int __calc;
	protected int __advanceStatus;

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

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	/// <summary>
	/// The text of a column: "total", "result_i" / "session_i" (the i-th counted score). Scores
	/// have two decimals ("7.50"); a missing score, or another column ("need_1", "need_2": no need
	/// is computed), gives "".
	/// </summary>
	public string getScoreStr(string _dataType)
	{
		if (_dataType == "total") {
			return FormatScore(__total);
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
		return __id;
	}

	/// <summary>
	/// Rows carry the user's id, not the user: null.
	/// </summary>
	public BSUser getUser()
	{
		return null;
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

	/// <summary>
	/// The score needed to win the heat: not computed, 0.
	/// </summary>
	public float getNeed1()
	{
		return 0f;
	}

	/// <summary>
	/// Rows of this program have no team group: "".
	/// </summary>
	public string getTeamGroup()
	{
		return "";
	}
}
