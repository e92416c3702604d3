using System;
using System.Collections.Generic;

/// <summary>
/// A participant of a heat: the user (or team), its seed in the round, its bib, its jersey and
/// slot (the judging data), its runs with the judges' scores, and for teams the roster and the
/// game's line-up (user id to BSUserRoster override text). Rank and total are the heat's last
/// ranking (see BSEventMgtHeat.computeRanking).
/// </summary>
public class BSEventMgtHeatParticipant : BSObject
{
	public const string OBJECT_TYPE = "EventMgtHeatParticipant";

	protected string __idUser = "";
	protected string __name = "";
	protected int __seed;
	protected string __bib = "";
	protected bool __isTeam;
	protected BSApp.Sport __sport;
	protected BSEventMgtHeatParticipantJudging __judging;
	protected List<BSEventMgtHeatRun> __runs = new List<BSEventMgtHeatRun>();
	protected List<BSUserRoster> __roster = new List<BSUserRoster>();
	protected Dictionary<string, string> __lineup = new Dictionary<string, string>();
	protected int __rank;
	protected float __total;
	protected List<string> __deductions = new List<string>();
	protected string __workoutFinal = "";

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSEventMgtHeatParticipant(string _idUser, string _name, int _seed)
	{
		__id = _idUser;
		__idUser = _idUser;
		__name = (_name == null) ? "" : _name;
		__seed = _seed;
	}

	/// <summary>
	/// The participant of a team game: its roster comes from the team.
	/// </summary>
	public BSEventMgtHeatParticipant(BSUser _team, int _seed)
	{
		__id = _team.getId();
		__idUser = _team.getId();
		__name = _team.getName();
		__seed = _seed;
		__isTeam = _team.isTeam();
		__sport = _team.getSport();
		__roster = _team.getTeamRoster(true);
	}

	/// <summary>
	/// A copy without runs, rank or judging data (an entrant for another heat).
	/// </summary>
	public BSEventMgtHeatParticipant(BSEventMgtHeatParticipant _other)
	{
		__id = _other.__id;
		__idUser = _other.__idUser;
		__name = _other.__name;
		__seed = _other.__seed;
		__bib = _other.__bib;
		__isTeam = _other.__isTeam;
		__sport = _other.__sport;
		__roster = _other.getRoster(true);
		__lineup = _other.getLineup(true);
	}

	public BSEventMgtHeatParticipant(JSONObject _json) : base(_json)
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
		__name = ISAWS.GetValueFromJSON(_json, "name");
		__seed = ISAWS.GetValueFromJSONToInt(_json, "seed");
		__bib = ISAWS.GetValueFromJSON(_json, "bib");
		__isTeam = ReadBool(_json, "is_team");
		__sport = BSApp.StringToSport(ISAWS.GetValueFromJSON(_json, "sport"));
		string jersey = ISAWS.GetValueFromJSON(_json, "jersey_color");
		__judging = null;
		if (!ISString.IsEmpty(jersey)) {
			__judging = new BSEventMgtHeatParticipantJudging(jersey, ISAWS.GetValueFromJSONToInt(_json, "slot"));
		}
		__rank = ISAWS.GetValueFromJSONToInt(_json, "rank");
		__total = ISAWS.GetValueFromJSONToFloat(_json, "total");
		__deductions = ReadStringList(_json, "deductions");
		__workoutFinal = ISAWS.GetValueFromJSON(_json, "workout_final");

		__runs.Clear();
		List<JSONObject> rarr = ReadArray(_json, "runs");
		for (int i = 0; i < rarr.Count; ++i) {
			__runs.Add(new BSEventMgtHeatRun(rarr[i]));
		}
		__roster.Clear();
		List<JSONObject> parr = ReadArray(_json, "roster");
		for (int i = 0; i < parr.Count; ++i) {
			__roster.Add(new BSUserRoster(parr[i]));
		}
		__lineup.Clear();
		if (_json.HasField("lineup")) {
			JSONObject lineup = _json.GetField("lineup");
			if (lineup != null && lineup.keys != null) {
				for (int i = 0; i < lineup.keys.Count; ++i) {
					__lineup[lineup.keys[i]] = ISAWS.GetValueFromJSON(lineup, lineup.keys[i]);
				}
			}
		}
	}

	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		json.AddField("id_user", __idUser);
		json.AddField("name", __name);
		json.AddField("seed", __seed);
		json.AddField("bib", __bib);
		json.AddField("is_team", BoolToString(__isTeam));
		json.AddField("sport", __sport.ToString());
		if (__judging != null) {
			json.AddField("jersey_color", __judging.getJerseyColor());
			json.AddField("slot", __judging.getSlot());
		}
		json.AddField("rank", __rank);
		json.AddField("total", __total);
		json.AddField("deductions", ExportStringList(__deductions));
		json.AddField("workout_final", __workoutFinal);

		JSONObject runs = new JSONObject(JSONObject.Type.ARRAY);
		for (int i = 0; i < __runs.Count; ++i) {
			runs.Add(__runs[i].exportToJSON());
		}
		json.AddField("runs", runs);
		JSONObject roster = new JSONObject(JSONObject.Type.ARRAY);
		for (int i = 0; i < __roster.Count; ++i) {
			roster.Add(__roster[i].exportToJSON());
		}
		json.AddField("roster", roster);
		JSONObject lineup = new JSONObject();
		foreach (KeyValuePair<string, string> pair in __lineup) {
			lineup.AddField(pair.Key, pair.Value);
		}
		json.AddField("lineup", lineup);
		return json;
	}

	// ======================================================
	// IDENTITY
	// ======================================================

	public string getUserId()
	{
		return __idUser;
	}

	/// <summary>
	/// The name; _short gives the initial and last word ("A. Lopez"), _withSeed puts the seed
	/// first ("3. Anna Lopez").
	/// </summary>
	public string getName(bool _short, bool _withSeed)
	{
		string name = __name;
		if (_short) {
			string[] words = ISString.GetWords(__name);
			if (words.Length > 1) {
				name = __name.Substring(0, 1).ToUpper() + ". " + words[words.Length - 1];
			}
		}
		if (_withSeed && __seed > 0) {
			name = __seed.ToString() + ". " + name;
		}
		return name;
	}

	/// <summary>
	/// The name followed by the bib number when there is one: "Anna Lopez #12".
	/// </summary>
	public string appendBidNumberExtension(string _name)
	{
		if (ISString.IsEmpty(__bib)) {
			return _name;
		}
		return _name + " #" + __bib;
	}

	public int getSeed()
	{
		return __seed;
	}

	public BSApp.Sport getSport()
	{
		return __sport;
	}

	// ======================================================
	// JUDGING
	// ======================================================

	public bool isJudgingEmpty()
	{
		return __judging == null;
	}

	public BSEventMgtHeatParticipantJudging getJudging()
	{
		return __judging;
	}

	public void setJudging(string _jerseyColor, int _slot)
	{
		__judging = new BSEventMgtHeatParticipantJudging(_jerseyColor, _slot);
	}

	public List<BSEventMgtHeatRun> getRuns()
	{
		return __runs;
	}

	/// <summary>
	/// The run of that index, created when missing.
	/// </summary>
	public BSEventMgtHeatRun getRun(int _runIndex)
	{
		for (int i = 0; i < __runs.Count; ++i) {
			if (__runs[i].getIndex() == _runIndex) {
				return __runs[i];
			}
		}
		BSEventMgtHeatRun run = new BSEventMgtHeatRun(_runIndex);
		__runs.Add(run);
		return run;
	}

	/// <summary>
	/// Sets a judge's score of a run (a negative score removes it).
	/// </summary>
	public void setJudgeScore(int _runIndex, int _judgeIndex, float _score)
	{
		getRun(_runIndex).setJudgeScore(_judgeIndex, _score);
	}

	/// <summary>
	/// The scores of the scored runs, best first.
	/// </summary>
	public List<float> getRunScoresSorted()
	{
		List<float> scores = new List<float>();
		for (int i = 0; i < __runs.Count; ++i) {
			float score = __runs[i].getScore();
			if (score >= 0f) {
				scores.Add(score);
			}
		}
		scores.Sort(delegate (float a, float b) {
			return b.CompareTo(a);
		});
		return scores;
	}

	public int getRank()
	{
		return __rank;
	}

	public float getTotal()
	{
		return __total;
	}

	public void setRankAndTotal(int _rank, float _total)
	{
		__rank = _rank;
		__total = _total;
	}

	/// <summary>
	/// Deductions called by the head judge, as "name;points"; their points come off the total.
	/// </summary>
	public List<string> getDeductions()
	{
		return __deductions;
	}

	public int getDeductionsTotal()
	{
		int points = 0;
		for (int i = 0; i < __deductions.Count; ++i) {
			points += ISString.ParseInt(__deductions[i].Substring(__deductions[i].LastIndexOf(';') + 1), 0);
		}
		return points;
	}

	/// <summary>
	/// Final result of a workout: repetitions, time and tie-break time ("" when none).
	/// </summary>
	public string getWorkoutFinal()
	{
		return __workoutFinal;
	}

	public void setWorkoutFinal(int _reps, float _time, float _timeTieBreaker)
	{
		__workoutFinal = _reps.ToString() + " / " + FloatToString(_time) + " / " + FloatToString(_timeTieBreaker);
	}

	// ======================================================
	// TEAMS
	// ======================================================

	/// <summary>
	/// The team's roster; _copy gives copies the caller may change.
	/// </summary>
	public List<BSUserRoster> getRoster(bool _copy)
	{
		if (!_copy) {
			return __roster;
		}
		List<BSUserRoster> copy = new List<BSUserRoster>();
		for (int i = 0; i < __roster.Count; ++i) {
			copy.Add(new BSUserRoster(__roster[i]));
		}
		return copy;
	}

	/// <summary>
	/// The game's line-up: user id to override text (BSUserRoster.exportOverrideData).
	/// </summary>
	public Dictionary<string, string> getLineup(bool _copy)
	{
		if (!_copy) {
			return __lineup;
		}
		return new Dictionary<string, string>(__lineup);
	}

	public void setLineup(Dictionary<string, string> _lineup)
	{
		__lineup = (_lineup == null) ? new Dictionary<string, string>() : new Dictionary<string, string>(_lineup);
	}
}
