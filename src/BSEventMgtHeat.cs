using System;
using System.Collections.Generic;

/// <summary>
/// A heat of a round: its participants with their runs and judges' scores, the interferences
/// called, the ranks forced by the head judge, its duration (minutes) and its status.
///
/// Ranking (computeRanking): a run's score is the average of the judges' scores of that run; a
/// participant's total is the sum of its best N runs (N = the rules' number of runs counted,
/// default 2), less its deductions. A participant's first interference halves its lowest counted
/// run, a second one removes it. Participants are ranked by total, higher first; ties go to the better best run,
/// then to the better second run ..., then to the lower seed. Forced ranks (1-based, 0 = none)
/// then put their participants at those places and the others fill the free places in order.
/// </summary>
public class BSEventMgtHeat : BSEntity
{
	public const string OBJECT_TYPE = "EventMgtHeat";

	/// <summary>
	/// pending: not started; running: in the water; onhold: paused; finished: over.
	/// </summary>
	public enum HeatStatus
	{
		pending = 0,
		running = 1,
		onhold = 2,
		finished = 3
	}

	protected string __idDivision = "";
	protected string __idRound = "";
	protected int __indexInRound;
	protected HeatStatus __status = HeatStatus.pending;
	protected int __duration = BSEventMgtAction_round.DURATION_DEFAULT;
	protected int __nbRunsCounted = BSEventMgtScoringRules.NB_RUNS_COUNTED_DEFAULT;
	protected List<BSEventMgtHeatParticipant> __participants = new List<BSEventMgtHeatParticipant>();
	protected List<BSEventMgtHeatInterference> __interferences = new List<BSEventMgtHeatInterference>();
	/// <summary>
	/// Forced rank of each participant, in participant order; 0 = not forced.
	/// </summary>
	protected List<int> __forcedRanks = new List<int>();
	/// <summary>
	/// Play-by-play of a game, in order: "team index;play id;player user id".
	/// </summary>
	protected List<string> __plays = new List<string>();

	// ======================================================
	// CONSTRUCT
	// ======================================================

	/// <summary>
	/// A heat of a round; _idDivision is the heat draw's key (the division id).
	/// </summary>
	public BSEventMgtHeat(string _id, string _idDivision, string _idRound, int _indexInRound, int _duration, int _nbRunsCounted)
	{
		__id = _id;
		__idDivision = _idDivision;
		__idRound = _idRound;
		__indexInRound = _indexInRound;
		__duration = _duration;
		__nbRunsCounted = _nbRunsCounted;
	}

	public BSEventMgtHeat(JSONObject _json) : base(_json)
	{
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	override public void initFromJSON(JSONObject _json)
	{
		base.initFromJSON(_json);
		__idDivision = ISAWS.GetValueFromJSON(_json, "id_division");
		__idRound = ISAWS.GetValueFromJSON(_json, "id_round");
		__indexInRound = ISAWS.GetValueFromJSONToInt(_json, "index");
		__status = IntToEnum(ISAWS.GetValueFromJSONToInt(_json, "status"), HeatStatus.pending);
		__duration = ISAWS.GetValueFromJSONToInt(_json, "duration", BSEventMgtAction_round.DURATION_DEFAULT);
		__nbRunsCounted = ISAWS.GetValueFromJSONToInt(_json, "nb_runs_counted", BSEventMgtScoringRules.NB_RUNS_COUNTED_DEFAULT);

		__participants.Clear();
		List<JSONObject> parr = ReadArray(_json, "participants");
		for (int i = 0; i < parr.Count; ++i) {
			__participants.Add(new BSEventMgtHeatParticipant(parr[i]));
		}
		__interferences.Clear();
		List<JSONObject> iarr = ReadArray(_json, "interferences");
		for (int i = 0; i < iarr.Count; ++i) {
			__interferences.Add(new BSEventMgtHeatInterference(iarr[i]));
		}
		__forcedRanks = ISString.DeserializeListToInt(ISAWS.GetValueFromJSON(_json, "forced_ranks"));
		__plays = ReadStringList(_json, "plays");
	}

	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		json.AddField("id_division", __idDivision);
		json.AddField("id_round", __idRound);
		json.AddField("index", __indexInRound);
		json.AddField("status", (int)__status);
		json.AddField("duration", __duration);
		json.AddField("nb_runs_counted", __nbRunsCounted);
		JSONObject parr = new JSONObject(JSONObject.Type.ARRAY);
		for (int i = 0; i < __participants.Count; ++i) {
			parr.Add(__participants[i].exportToJSON());
		}
		json.AddField("participants", parr);
		JSONObject iarr = new JSONObject(JSONObject.Type.ARRAY);
		for (int i = 0; i < __interferences.Count; ++i) {
			iarr.Add(__interferences[i].exportToJSON());
		}
		json.AddField("interferences", iarr);
		json.AddField("forced_ranks", ISString.Serialize(__forcedRanks));
		json.AddField("plays", ExportStringList(__plays));
		return json;
	}

	// ======================================================
	// ACCESSORS
	// ======================================================

	/// <summary>
	/// The heat draw's key: the division id.
	/// </summary>
	public string getDivisionId()
	{
		return __idDivision;
	}

	public string getRoundId()
	{
		return __idRound;
	}

	/// <summary>
	/// 0-based index of the heat in its round.
	/// </summary>
	public int getIndexInRound()
	{
		return __indexInRound;
	}

	/// <summary>
	/// Length of the heat in minutes.
	/// </summary>
	public int getDuration()
	{
		return __duration;
	}

	public int getNbRunsCounted()
	{
		return (__nbRunsCounted > 0) ? __nbRunsCounted : BSEventMgtScoringRules.NB_RUNS_COUNTED_DEFAULT;
	}

	public HeatStatus getStatus()
	{
		return __status;
	}

	public void setStatus(HeatStatus _status)
	{
		__status = _status;
	}

	public List<BSEventMgtHeatParticipant> getParticipants()
	{
		return __participants;
	}

	public void addParticipant(BSEventMgtHeatParticipant _participant)
	{
		__participants.Add(_participant);
	}

	public List<BSEventMgtHeatInterference> getInterferences()
	{
		return __interferences;
	}

	public void addInterference(BSEventMgtHeatInterference _interference)
	{
		__interferences.Add(_interference);
	}

	public void removeInterference(BSEventMgtHeatInterference _interference)
	{
		__interferences.Remove(_interference);
	}

	public int getNbInterferences(string _idUser)
	{
		int nb = 0;
		for (int i = 0; i < __interferences.Count; ++i) {
			if (__interferences[i].getIdUser() == _idUser) {
				nb++;
			}
		}
		return nb;
	}

	public List<string> getPlays()
	{
		return __plays;
	}

	/// <summary>
	/// Forced rank per participant in participant order (1-based, 0 = not forced).
	/// </summary>
	public int[] getForcedRanks()
	{
		int[] ranks = new int[__participants.Count];
		for (int i = 0; i < ranks.Length && i < __forcedRanks.Count; ++i) {
			ranks[i] = __forcedRanks[i];
		}
		return ranks;
	}

	/// <summary>
	/// Sets the forced ranks (null or all zeros clears them).
	/// </summary>
	public void setForcedRanks(int[] _ranks)
	{
		__forcedRanks.Clear();
		if (_ranks == null) {
			return;
		}
		for (int i = 0; i < _ranks.Length; ++i) {
			__forcedRanks.Add(_ranks[i]);
		}
	}

	// ======================================================
	// RANKING
	// ======================================================

	/// <summary>
	/// The runs that make a participant's total, best first, with its interferences applied
	/// (first one halves the lowest counted run, a second one removes it).
	/// </summary>
	public List<float> getCountedScores(BSEventMgtHeatParticipant _participant)
	{
		List<float> scores = _participant.getRunScoresSorted();
		List<float> counted = new List<float>();
		int nb = getNbRunsCounted();
		for (int i = 0; i < scores.Count && i < nb; ++i) {
			counted.Add(scores[i]);
		}
		int nbInterferences = getNbInterferences(_participant.getUserId());
		if (nbInterferences > 0 && counted.Count > 0) {
			int last = counted.Count - 1;
			if (nbInterferences == 1) {
				counted[last] = counted[last] / 2f;
			} else {
				counted[last] = 0f;
			}
		}
		return counted;
	}

	/// <summary>
	/// The participant's total: sum of its counted scores, less its deductions.
	/// </summary>
	public float getTotal(BSEventMgtHeatParticipant _participant)
	{
		List<float> counted = getCountedScores(_participant);
		float total = -_participant.getDeductionsTotal();
		for (int i = 0; i < counted.Count; ++i) {
			total += counted[i];
		}
		return total;
	}

	/// <summary>
	/// Ranks the participants (see the class summary), stores each one's rank (1-based) and total,
	/// and answers them in rank order.
	/// </summary>
	public List<BSEventMgtHeatParticipant> computeRanking()
	{
		List<BSEventMgtHeatParticipant> natural = new List<BSEventMgtHeatParticipant>(__participants);
		Dictionary<BSEventMgtHeatParticipant, List<float>> counted = new Dictionary<BSEventMgtHeatParticipant, List<float>>();
		Dictionary<BSEventMgtHeatParticipant, float> totals = new Dictionary<BSEventMgtHeatParticipant, float>();
		for (int i = 0; i < natural.Count; ++i) {
			counted[natural[i]] = getCountedScores(natural[i]);
			totals[natural[i]] = getTotal(natural[i]);
		}
		natural.Sort(delegate (BSEventMgtHeatParticipant a, BSEventMgtHeatParticipant b) {
			if (totals[a] != totals[b]) {
				return totals[b].CompareTo(totals[a]);
			}
			List<float> sa = counted[a];
			List<float> sb = counted[b];
			for (int k = 0; k < sa.Count || k < sb.Count; ++k) {
				float va = (k < sa.Count) ? sa[k] : -1f;
				float vb = (k < sb.Count) ? sb[k] : -1f;
				if (va != vb) {
					return vb.CompareTo(va);
				}
			}
			return CompareSeeds(a.getSeed(), b.getSeed());
		});

		// Forced ranks take their places first; the others fill the free places in order.
		int n = natural.Count;
		BSEventMgtHeatParticipant[] places = new BSEventMgtHeatParticipant[n];
		List<BSEventMgtHeatParticipant> forced = new List<BSEventMgtHeatParticipant>();
		int[] forcedRanks = getForcedRanks();
		for (int i = 0; i < __participants.Count; ++i) {
			int rank = forcedRanks[i];
			if (rank >= 1 && rank <= n && places[rank - 1] == null) {
				places[rank - 1] = __participants[i];
				forced.Add(__participants[i]);
			}
		}
		int next = 0;
		for (int i = 0; i < natural.Count; ++i) {
			if (forced.Contains(natural[i])) {
				continue;
			}
			while (places[next] != null) {
				next++;
			}
			places[next] = natural[i];
		}

		List<BSEventMgtHeatParticipant> ranking = new List<BSEventMgtHeatParticipant>();
		for (int i = 0; i < n; ++i) {
			places[i].setRankAndTotal(i + 1, totals[places[i]]);
			ranking.Add(places[i]);
		}
		return ranking;
	}

	/// <summary>
	/// Lower seed first; seeds below 1 (none) last.
	/// </summary>
	protected static int CompareSeeds(int _a, int _b)
	{
		if ((_a > 0) != (_b > 0)) {
			return (_a > 0) ? -1 : 1;
		}
		return _a.CompareTo(_b);
	}

	/// <summary>
	/// "Active first" order: running, then on hold, then pending, then finished heats; then by index
	/// in the round. A null heat sorts last.
	/// </summary>
	public int CompareActive(BSEventMgtHeat _other)
	{
		if (_other == null) {
			return -1;
		}
		int activity = GetActivityOrder(__status).CompareTo(GetActivityOrder(_other.__status));
		if (activity != 0) {
			return activity;
		}
		return __indexInRound.CompareTo(_other.__indexInRound);
	}

	protected static int GetActivityOrder(HeatStatus _status)
	{
		switch (_status) {
			case HeatStatus.running:
				return 0;
			case HeatStatus.onhold:
				return 1;
			case HeatStatus.pending:
				return 2;
		}
		return 3;
	}
}
