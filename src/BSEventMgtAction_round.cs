using System;
using System.Collections.Generic;

/// <summary>
/// A round of a heat draw (or a session of a round): its heats (number, places per heat,
/// duration in minutes), how many of each heat go on ("nb_advancing"), its scoring rules, its
/// seeding settings and, once drawn, its heats with their participants and scores ("heats").
///
/// Seeding (buildSeeding) gives, slot by slot, heat by heat, the 0-based seed placed there; a seed
/// at or beyond the number of seeds leaves the slot empty. With H heats of P places:
/// - classic (snake): heat h (0-based) gets seeds h, 2H-1-h, 2H+h, 4H-1-h, ... Example with 4
///   heats of 4, 1-based: heat 1 = 1, 8, 9, 16; heat 2 = 2, 7, 10, 15; heat 4 = 4, 5, 12, 13.
/// - sequence: heat h gets seeds hP to hP+P-1 (heat 1 = 1..P).
/// - custom: the custom list holds the lead (lowest) seed of each heat, 0-based, in heat order;
///   heat h is the classic heat led by that seed. A list that is not a permutation of 0..H-1
///   gives the classic order.
/// - custom_full: the custom list is the whole layout (0-based seeds heat by heat); missing
///   places get the unused seeds in order.
/// Order highest_to_lowest reverses the heat order of classic and sequence (the last heat holds
/// seed 1); swap reverses the slots in each heat (the lead seed takes the last jersey).
/// </summary>
public class BSEventMgtAction_round : BSEventMgtAction
{
	public new const string OBJECT_TYPE = "EventMgtActionRound";

	public const int DURATION_DEFAULT = 20;
	public const int NB_ADVANCING_DEFAULT = 2;

	public enum SeedingType
	{
		classic,
		custom,
		custom_full,
		sequence
	}

	public enum SeedingOrder
	{
		lowest_to_highest,
		highest_to_lowest
	}

	/// <summary>
	/// Result kinds of getCalc: heat runs ("result_" columns) or session totals ("session_").
	/// </summary>
	public const int CALC_RUNS = 0;
	public const int CALC_SESSIONS = 1;

	protected int __nbHeats = 1;
	protected int __nbParticipantsPerHeat = 4;
	protected int __nbSessions;
	protected int __duration = DURATION_DEFAULT;
	protected int __nbAdvancing = NB_ADVANCING_DEFAULT;
	protected string __idParent = "";
	protected int __sessionIndex = -1;
	protected SeedingType __seedingType = SeedingType.classic;
	protected string __seedingCustom = "";
	protected SeedingOrder __seedingOrder = SeedingOrder.lowest_to_highest;
	protected bool __seedingSwap;
	protected BSEventMgtScoringRules __rules = BSEventMgtScoringRules.Create(BSEventMgtScoringRules.ScoringType.classic, BSEventMgtScoringRules.NB_JUDGES_DEFAULT, BSEventMgtScoringRules.NB_RUNS_COUNTED_DEFAULT);
	protected List<BSEventMgtHeat> __roundHeats = new List<BSEventMgtHeat>();

	// not stored
	protected BSEventMgtAction_round __parent;
	protected List<BSEventMgtAction_round> __sessions = new List<BSEventMgtAction_round>();
	protected List<BSEventMgtActionSeed> __seedsCache;
	protected int[] __seedingCache;

	// ======================================================
	// CONSTRUCT
	// ======================================================

	/// <summary>
	/// A new round of the heat draw _idHeatDraw with its scoring rules.
	/// </summary>
	public BSEventMgtAction_round(string _idHeatDraw, BSEventMgtScoringRules.ScoringType _scoringType, int _nbJudges) : base(TYPE_ROUND, _idHeatDraw)
	{
		__rules = BSEventMgtScoringRules.Create(_scoringType, _nbJudges, BSEventMgtScoringRules.NB_RUNS_COUNTED_DEFAULT);
	}

	public BSEventMgtAction_round(JSONObject _json) : base(_json)
	{
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	override public void initFromJSON(JSONObject _json)
	{
		base.initFromJSON(_json);
		__nbHeats = ISAWS.GetValueFromJSONToInt(_json, "nb_heats", 1);
		__nbParticipantsPerHeat = ISAWS.GetValueFromJSONToInt(_json, "nb_participants_per_heat", 4);
		__nbSessions = ISAWS.GetValueFromJSONToInt(_json, "nb_sessions");
		__duration = ISAWS.GetValueFromJSONToInt(_json, "duration", DURATION_DEFAULT);
		__nbAdvancing = ISAWS.GetValueFromJSONToInt(_json, "nb_advancing", NB_ADVANCING_DEFAULT);
		__idParent = ISAWS.GetValueFromJSON(_json, "id_parent");
		__sessionIndex = ISAWS.GetValueFromJSONToInt(_json, "session_index", -1);
		__seedingType = StringToSeedingType(ISAWS.GetValueFromJSON(_json, "seeding_type"));
		__seedingCustom = ISAWS.GetValueFromJSON(_json, "seeding_custom");
		__seedingOrder = StringToSeedingOrder(ISAWS.GetValueFromJSON(_json, "seeding_order"));
		__seedingSwap = ReadBool(_json, "seeding_swap");
		BSEventMgtScoringRules.ScoringType scoringType = BSEventMgtScoringRules.StringToScoringType(ISAWS.GetValueFromJSON(_json, "scoring_type"));
		__rules = BSEventMgtScoringRules.Create(scoringType, ISAWS.GetValueFromJSONToInt(_json, "nb_judges"), ISAWS.GetValueFromJSONToInt(_json, "nb_runs_counted"));
		__rules.initFromJSON(_json);

		__roundHeats.Clear();
		List<JSONObject> harr = ReadArray(_json, "heats");
		for (int i = 0; i < harr.Count; ++i) {
			__roundHeats.Add(new BSEventMgtHeat(harr[i]));
		}
		resetSeedingArrays();
	}

	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		Dictionary<string, string> values = getRoundValues();
		foreach (KeyValuePair<string, string> pair in values) {
			json.AddField(pair.Key, pair.Value);
		}
		JSONObject harr = new JSONObject(JSONObject.Type.ARRAY);
		for (int i = 0; i < __roundHeats.Count; ++i) {
			harr.Add(__roundHeats[i].exportToJSON());
		}
		json.AddField("heats", harr);
		return json;
	}

	/// <summary>
	/// The round's settings (the heats are only in the JSON).
	/// </summary>
	override public Dictionary<string, string> getValues()
	{
		Dictionary<string, string> _values = base.getValues();
		Dictionary<string, string> values = getRoundValues();
		foreach (KeyValuePair<string, string> pair in values) {
			_values.Add(pair.Key, pair.Value);
		}
		return _values;
	}

	protected Dictionary<string, string> getRoundValues()
	{
		Dictionary<string, string> values = __rules.getValues();
		values.Remove("id");
		values.Add("nb_heats", __nbHeats.ToString());
		values.Add("nb_participants_per_heat", __nbParticipantsPerHeat.ToString());
		values.Add("nb_sessions", __nbSessions.ToString());
		values.Add("duration", __duration.ToString());
		values.Add("nb_advancing", __nbAdvancing.ToString());
		values.Add("id_parent", __idParent);
		values.Add("session_index", __sessionIndex.ToString());
		values.Add("seeding_type", __seedingType.ToString());
		values.Add("seeding_custom", __seedingCustom);
		values.Add("seeding_order", __seedingOrder.ToString());
		values.Add("seeding_swap", BoolToString(__seedingSwap));
		return values;
	}

	/// <summary>
	/// Form values of the round: "name", "nb_heats", "nb_participants_per_heat", "nb_sessions",
	/// "duration", "nb_advancing", "scoring_type", "nb_judges", "nb_runs_counted" and the seeding
	/// keys. Settings that change the layout drop the cached seeding.
	/// </summary>
	override public void setValues(Dictionary<string, string> _values)
	{
		base.setValues(_values);
		if (_values.ContainsKey("nb_heats")) __nbHeats = Math.Max(1, ISString.ParseInt(_values["nb_heats"], 1));
		if (_values.ContainsKey("nb_participants_per_heat")) __nbParticipantsPerHeat = Math.Max(1, ISString.ParseInt(_values["nb_participants_per_heat"], 4));
		if (_values.ContainsKey("nb_sessions")) __nbSessions = Math.Max(0, ISString.ParseInt(_values["nb_sessions"]));
		if (_values.ContainsKey("duration")) __duration = ISString.ParseInt(_values["duration"], DURATION_DEFAULT);
		if (_values.ContainsKey("nb_advancing")) __nbAdvancing = Math.Max(0, ISString.ParseInt(_values["nb_advancing"], NB_ADVANCING_DEFAULT));
		if (_values.ContainsKey("seeding_type")) __seedingType = StringToSeedingType(_values["seeding_type"]);
		if (_values.ContainsKey("seeding_custom")) __seedingCustom = _values["seeding_custom"];
		if (_values.ContainsKey("seeding_order")) __seedingOrder = StringToSeedingOrder(_values["seeding_order"]);
		if (_values.ContainsKey("seeding_swap")) __seedingSwap = ParseBool(_values["seeding_swap"]);
		if (_values.ContainsKey("scoring_type") && BSEventMgtScoringRules.StringToScoringType(_values["scoring_type"]) != __rules.getScoringType()) {
			__rules = BSEventMgtScoringRules.Create(BSEventMgtScoringRules.StringToScoringType(_values["scoring_type"]), __rules.getNbJudges(), __rules.getNbRunsCounted());
		}
		__rules.setValues(_values);
		resetSeedingArrays();
	}

	// ======================================================
	// STATICS
	// ======================================================

	public static SeedingType StringToSeedingType(string _value)
	{
		return ParseEnum(_value, SeedingType.classic);
	}

	public static SeedingOrder StringToSeedingOrder(string _value)
	{
		return ParseEnum(_value, SeedingOrder.lowest_to_highest);
	}

	/// <summary>
	/// Seeding type name to label key ("eventaction_seeding_type_" + name).
	/// </summary>
	public static Dictionary<string, string> GetOptionsForSeedingType()
	{
		Dictionary<string, string> options = new Dictionary<string, string>();
		foreach (SeedingType type in Enum.GetValues(typeof(SeedingType))) {
			options.Add(type.ToString(), "eventaction_seeding_type_" + type.ToString());
		}
		return options;
	}

	/// <summary>
	/// Seeding order name to label key ("eventaction_seeding_order_" + name).
	/// </summary>
	public static Dictionary<string, string> GetOptionsForSeedingOrder()
	{
		Dictionary<string, string> options = new Dictionary<string, string>();
		foreach (SeedingOrder order in Enum.GetValues(typeof(SeedingOrder))) {
			options.Add(order.ToString(), "eventaction_seeding_order_" + order.ToString());
		}
		return options;
	}

	/// <summary>
	/// The default custom list for _nbHeats heats, whatever the seeding type: the lead seeds 0..H-1
	/// in heat order (the classic leads).
	/// </summary>
	public static List<int> GetSeedingForType(SeedingType _type, int _nbHeats)
	{
		List<int> seeds = new List<int>();
		for (int h = 0; h < _nbHeats; ++h) {
			seeds.Add(h);
		}
		return seeds;
	}

	/// <summary>
	/// A new session (index _sessionIndex, 0-based) of the round: same heats, duration, rules and
	/// seeding; its id is the round id + "_s" + index. The round keeps it among its sessions.
	/// </summary>
	public static BSEventMgtAction_round CreateSession(BSEventMgtAction_round _round, int _sessionIndex)
	{
		BSEventMgtAction_round session = new BSEventMgtAction_round(_round.getEventId(), _round.__rules.getScoringType(), _round.__rules.getNbJudges());
		session.__type = TYPE_SESSION;
		session.__id = _round.getId() + "_s" + _sessionIndex.ToString();
		session.__idParent = _round.getId();
		session.__sessionIndex = _sessionIndex;
		session.__creationOrder = _round.getCreationOrder();
		session.setCreationStatus((int)_round.getCreationStatus());
		session.copySettingsFrom(_round);
		_round.attachSession(session);
		return session;
	}

	// ======================================================
	// SESSIONS
	// ======================================================

	/// <summary>
	/// Takes the round's heats, duration, rules and seeding settings, and a name "round name - S n".
	/// </summary>
	protected void copySettingsFrom(BSEventMgtAction_round _round)
	{
		__name = _round.getRoundName() + " - S" + (__sessionIndex + 1).ToString();
		__nbHeats = _round.__nbHeats;
		__nbParticipantsPerHeat = _round.__nbParticipantsPerHeat;
		__duration = _round.__duration;
		__nbAdvancing = 0;
		__nbSessions = 0;
		__seedingType = _round.__seedingType;
		__seedingCustom = _round.__seedingCustom;
		__seedingOrder = _round.__seedingOrder;
		__seedingSwap = _round.__seedingSwap;
		__rules = BSEventMgtScoringRules.Create(_round.__rules.getScoringType(), _round.__rules.getNbJudges(), _round.__rules.getNbRunsCounted());
		__rules.initFromJSON(_round.__rules.exportToJSON());
		resetSeedingArrays();
	}

	/// <summary>
	/// Registers a session of this round (done by CreateSession and by BSHeatDrawData when
	/// loading).
	/// </summary>
	public void attachSession(BSEventMgtAction_round _session)
	{
		if (!__sessions.Contains(_session)) {
			__sessions.Add(_session);
			__sessions.Sort(delegate (BSEventMgtAction_round a, BSEventMgtAction_round b) {
				return a.__sessionIndex.CompareTo(b.__sessionIndex);
			});
		}
		_session.__parent = this;
	}

	public void clearSessions()
	{
		__sessions.Clear();
	}

	/// <summary>
	/// Gives the sessions the round's current settings again (after the round was edited).
	/// </summary>
	public void refreshSessions()
	{
		for (int i = 0; i < __sessions.Count; ++i) {
			__sessions[i].copySettingsFrom(this);
		}
	}

	public List<BSEventMgtAction_round> getSessions()
	{
		return __sessions;
	}

	public int getNbSessions()
	{
		return __nbSessions;
	}

	public string getIdParent()
	{
		return __idParent;
	}

	public int getSessionIndex()
	{
		return __sessionIndex;
	}

	/// <summary>
	/// A session is ready when its round is.
	/// </summary>
	override public CreationStatus getCreationStatus()
	{
		if (isSession() && __parent != null) {
			return __parent.getCreationStatus();
		}
		return base.getCreationStatus();
	}

	override public bool isRoundWithSessions()
	{
		return isRound() && !isSession() && (__nbSessions > 0);
	}

	// ======================================================
	// ACCESSORS
	// ======================================================

	public string getRoundName()
	{
		return __name;
	}

	public int getNbHeats()
	{
		return (__nbHeats > 0) ? __nbHeats : 1;
	}

	public int getNbParticipantsPerHeat()
	{
		return (__nbParticipantsPerHeat > 0) ? __nbParticipantsPerHeat : 1;
	}

	/// <summary>
	/// Places of the round: heats × places per heat.
	/// </summary>
	public int getNbPlaces()
	{
		return getNbHeats() * getNbParticipantsPerHeat();
	}

	/// <summary>
	/// How many of each heat go on to the next round.
	/// </summary>
	public int getNbAdvancing()
	{
		return __nbAdvancing;
	}

	public bool isFromTemplate()
	{
		return __idHeatDraw.StartsWith(BSHeatDrawData.TEMPLATE_PREFIX);
	}

	public BSEventMgtScoringRules getRules()
	{
		return __rules;
	}

	public bool isJudging()
	{
		return __rules.isJudging();
	}

	/// <summary>
	/// The judging rules, null when the round is not judged.
	/// </summary>
	public BSEventMgtScoringRules_judging getRules_judging()
	{
		return __rules as BSEventMgtScoringRules_judging;
	}

	public SeedingType getSeedingType()
	{
		return __seedingType;
	}

	public void setSeedingType(SeedingType _type)
	{
		__seedingType = _type;
	}

	/// <summary>
	/// Serialized list of 0-based seeds (see the class summary).
	/// </summary>
	public string getSeedingCustom()
	{
		return __seedingCustom;
	}

	public void setSeedingCustom(string _custom)
	{
		__seedingCustom = (_custom == null) ? "" : _custom;
	}

	public SeedingOrder getSeedingOrderValue()
	{
		return __seedingOrder;
	}

	public void setSeedingOrderValue(SeedingOrder _order)
	{
		__seedingOrder = _order;
	}

	public bool getSeedingSwap()
	{
		return __seedingSwap;
	}

	public void setSeedingSwap(bool _swap)
	{
		__seedingSwap = _swap;
	}

	/// <summary>
	/// Drops the seeds and the layout kept from the previous settings.
	/// </summary>
	public void resetSeedingArrays()
	{
		__seedsCache = null;
		__seedingCache = null;
	}

	// ======================================================
	// SEEDING
	// ======================================================

	/// <summary>
	/// The seeds coming into the round, index k being seed k+1: from its links (the seeding's seeds,
	/// or the best of each heat of the round before: all first places, then all second places ...);
	/// a session has its round's seeds; a round without links has one seed per place.
	/// </summary>
	public List<BSEventMgtActionSeed> getSeeds()
	{
		if (__seedsCache != null) {
			return __seedsCache;
		}
		List<BSEventMgtActionSeed> seeds = new List<BSEventMgtActionSeed>();
		if (isSession() && __parent != null) {
			List<BSEventMgtActionSeed> parentSeeds = __parent.getSeeds();
			for (int i = 0; i < parentSeeds.Count; ++i) {
				seeds.Add(new BSEventMgtActionSeed(i + 1, parentSeeds[i].getLabel()));
			}
		} else if (__sources.Count == 0) {
			for (int i = 0; i < getNbPlaces(); ++i) {
				seeds.Add(new BSEventMgtActionSeed(i + 1, "Seed " + (i + 1).ToString()));
			}
		} else {
			for (int s = 0; s < __sources.Count; ++s) {
				BSEventMgtAthleteSource link = __sources[s];
				BSEventMgtAction_round fromRound = link.getSourceActionObject() as BSEventMgtAction_round;
				if (fromRound != null && link.isPerHeat()) {
					int perHeat = link.getNbPlayers(false);
					for (int r = 0; r < perHeat; ++r) {
						for (int h = 0; h < fromRound.getNbHeats(); ++h) {
							seeds.Add(new BSEventMgtActionSeed(seeds.Count + 1, fromRound.getRoundName() + " H" + (h + 1).ToString() + " #" + (r + 1).ToString()));
						}
					}
				} else {
					int first = GetSeedOffsetInSource(link);
					int nb = link.getNbPlayers(true);
					for (int k = 0; k < nb; ++k) {
						seeds.Add(new BSEventMgtActionSeed(seeds.Count + 1, "Seed " + (first + k + 1).ToString()));
					}
				}
			}
		}
		__seedsCache = seeds;
		return seeds;
	}

	/// <summary>
	/// The seeds of the source given to its destinations before this link.
	/// </summary>
	protected static int GetSeedOffsetInSource(BSEventMgtAthleteSource _link)
	{
		List<BSEventMgtAthleteSource> destinations = _link.getSourceActionObject().getDestinations();
		return CountPlayers(destinations, destinations.IndexOf(_link));
	}

	/// <summary>
	/// The seeding-screen heats, empty, with the jersey colour of each slot.
	/// </summary>
	public List<BSEventMgtActionHeat> getHeats(string[] _jerseyColors)
	{
		List<BSEventMgtActionHeat> heats = new List<BSEventMgtActionHeat>();
		for (int h = 0; h < getNbHeats(); ++h) {
			heats.Add(new BSEventMgtActionHeat(h, getNbParticipantsPerHeat(), _jerseyColors));
		}
		return heats;
	}

	/// <summary>
	/// The layout of the round's saved settings (kept until resetSeedingArrays); a session uses its
	/// round's.
	/// </summary>
	public int[] getSeeding()
	{
		if (isSession() && __parent != null) {
			return __parent.getSeeding();
		}
		if (__seedingCache == null) {
			__seedingCache = buildSeeding(__seedingType, __seedingCustom, __seedingOrder, __seedingSwap);
		}
		return __seedingCache;
	}

	/// <summary>
	/// The 0-based seed of each place, heat by heat (heats × places per heat entries); see the
	/// class summary for the types, the order and the swap.
	/// </summary>
	public int[] buildSeeding(SeedingType _type, string _custom, SeedingOrder _order, bool _swap)
	{
		int nbHeats = getNbHeats();
		int perHeat = getNbParticipantsPerHeat();
		int nbPlaces = nbHeats * perHeat;
		int[] layout = new int[nbPlaces];

		if (_type == SeedingType.custom_full) {
			List<int> custom = ISString.DeserializeListToInt(_custom);
			bool[] used = new bool[nbPlaces];
			int count = 0;
			for (int i = 0; i < custom.Count && count < nbPlaces; ++i) {
				int seed = custom[i];
				if (seed >= 0 && seed < nbPlaces && !used[seed]) {
					layout[count++] = seed;
					used[seed] = true;
				}
			}
			for (int seed = 0; seed < nbPlaces && count < nbPlaces; ++seed) {
				if (!used[seed]) {
					layout[count++] = seed;
				}
			}
		} else {
			int[] heatOrder = new int[nbHeats];
			for (int h = 0; h < nbHeats; ++h) {
				heatOrder[h] = h;
			}
			if (_type == SeedingType.custom) {
				List<int> leads = ISString.DeserializeListToInt(_custom);
				if (IsPermutation(leads, nbHeats)) {
					for (int h = 0; h < nbHeats; ++h) {
						heatOrder[h] = leads[h];
					}
				}
			} else if (_order == SeedingOrder.highest_to_lowest) {
				for (int h = 0; h < nbHeats; ++h) {
					heatOrder[h] = nbHeats - 1 - h;
				}
			}
			for (int h = 0; h < nbHeats; ++h) {
				int source = heatOrder[h];
				for (int p = 0; p < perHeat; ++p) {
					int seed;
					if (_type == SeedingType.sequence) {
						seed = source * perHeat + p;
					} else {
						// snake: even rows go forward, odd rows come back
						seed = p * nbHeats + (((p % 2) == 0) ? source : (nbHeats - 1 - source));
					}
					layout[h * perHeat + p] = seed;
				}
			}
		}

		if (_swap && _type != SeedingType.custom_full) {
			for (int h = 0; h < nbHeats; ++h) {
				Array.Reverse(layout, h * perHeat, perHeat);
			}
		}
		return layout;
	}

	protected static bool IsPermutation(List<int> _list, int _n)
	{
		if (_list.Count != _n) {
			return false;
		}
		bool[] seen = new bool[_n];
		for (int i = 0; i < _list.Count; ++i) {
			if (_list[i] < 0 || _list[i] >= _n || seen[_list[i]]) {
				return false;
			}
			seen[_list[i]] = true;
		}
		return true;
	}

	// ======================================================
	// HEATS AND RESULTS
	// ======================================================

	/// <summary>
	/// The drawn heats of the round, with their participants and scores.
	/// </summary>
	public List<BSEventMgtHeat> getRoundHeats()
	{
		return __roundHeats;
	}

	/// <summary>
	/// The heat at that index (0-based), null when out of range.
	/// </summary>
	public BSEventMgtHeat getRoundHeatAt(int _index)
	{
		if (_index < 0 || _index >= __roundHeats.Count) {
			return null;
		}
		return __roundHeats[_index];
	}

	/// <summary>
	/// Draws the heats: the entrant of seed k+1 (_entrantsBySeed[k]) goes to the place the round's
	/// seeding gives seed k, with that slot's jersey colour. Heat ids are the round id + "_h" +
	/// index. Replaces heats drawn before.
	/// </summary>
	public void buildHeats(List<BSEventMgtHeatParticipant> _entrantsBySeed, string[] _jerseyColors)
	{
		__roundHeats.Clear();
		int[] layout = getSeeding();
		int perHeat = getNbParticipantsPerHeat();
		for (int h = 0; h < getNbHeats(); ++h) {
			BSEventMgtHeat heat = new BSEventMgtHeat(__id + "_h" + h.ToString(), __idHeatDraw, __id, h, __duration, __rules.getNbRunsCounted());
			for (int p = 0; p < perHeat; ++p) {
				int seed = layout[h * perHeat + p];
				if (_entrantsBySeed == null || seed >= _entrantsBySeed.Count || _entrantsBySeed[seed] == null) {
					continue;
				}
				BSEventMgtHeatParticipant entrant = new BSEventMgtHeatParticipant(_entrantsBySeed[seed]);
				string color = (_jerseyColors != null && p < _jerseyColors.Length) ? _jerseyColors[p] : "";
				if (!ISString.IsEmpty(color)) {
					entrant.setJudging(color, p);
				}
				heat.addParticipant(entrant);
			}
			__roundHeats.Add(heat);
		}
	}

	/// <summary>
	/// The round's results. Without sessions: every heat is ranked (BSEventMgtHeat.computeRanking)
	/// and the rows go by place in heat, then total (higher first), then heat; the counted runs are
	/// the "result_" scores and the best getNbAdvancing() of each heat advance (advance status 1,
	/// else -1) when the round leads somewhere. With sessions: a participant's total is the sum of
	/// its session totals (the "session_" scores), ranked by total.
	/// </summary>
	public List<BSEventMgtSessionParticipantResult> buildResults()
	{
		if (__sessions.Count > 0) {
			return buildResultsFromSessions();
		}
		List<BSEventMgtSessionParticipantResult> results = new List<BSEventMgtSessionParticipantResult>();
		int nbRuns = __rules.getNbRunsCounted();
		bool advancing = (__destinations.Count > 0) && (__nbAdvancing > 0);
		for (int h = 0; h < __roundHeats.Count; ++h) {
			BSEventMgtHeat heat = __roundHeats[h];
			List<BSEventMgtHeatParticipant> ranking = heat.computeRanking();
			for (int i = 0; i < ranking.Count; ++i) {
				BSEventMgtHeatParticipant participant = ranking[i];
				int advance = (advancing && participant.getRank() <= __nbAdvancing) ? 1 : -1;
				BSEventMgtSessionParticipantResult result = new BSEventMgtSessionParticipantResult(participant.getUserId(), participant.getName(false, false), participant.getRank(), participant.getTotal(), heat.getCountedScores(participant), nbRuns, CALC_RUNS, advance);
				result.setHeatIndex(heat.getIndexInRound());
				results.Add(result);
			}
		}
		results.Sort(delegate (BSEventMgtSessionParticipantResult a, BSEventMgtSessionParticipantResult b) {
			if (a.getRankInHeat() != b.getRankInHeat()) {
				return a.getRankInHeat().CompareTo(b.getRankInHeat());
			}
			if (a.getTotal() != b.getTotal()) {
				return b.getTotal().CompareTo(a.getTotal());
			}
			return a.getHeatIndex().CompareTo(b.getHeatIndex());
		});
		for (int i = 0; i < results.Count; ++i) {
			results[i].setRank(i + 1);
		}
		return results;
	}

	protected List<BSEventMgtSessionParticipantResult> buildResultsFromSessions()
	{
		List<string> userIds = new List<string>();
		Dictionary<string, string> names = new Dictionary<string, string>();
		Dictionary<string, List<float>> scores = new Dictionary<string, List<float>>();
		for (int s = 0; s < __sessions.Count; ++s) {
			List<BSEventMgtSessionParticipantResult> sessionResults = __sessions[s].buildResults();
			for (int i = 0; i < sessionResults.Count; ++i) {
				string idUser = sessionResults[i].getIdUser();
				if (!scores.ContainsKey(idUser)) {
					userIds.Add(idUser);
					names[idUser] = sessionResults[i].getName();
					List<float> empty = new List<float>();
					for (int k = 0; k < __sessions.Count; ++k) {
						empty.Add(-1f);
					}
					scores[idUser] = empty;
				}
				scores[idUser][s] = sessionResults[i].getTotal();
			}
		}
		List<BSEventMgtSessionParticipantResult> results = new List<BSEventMgtSessionParticipantResult>();
		bool advancing = (__destinations.Count > 0) && (__nbAdvancing > 0);
		for (int i = 0; i < userIds.Count; ++i) {
			float total = 0f;
			List<float> list = scores[userIds[i]];
			for (int k = 0; k < list.Count; ++k) {
				if (list[k] > 0f) {
					total += list[k];
				}
			}
			results.Add(new BSEventMgtSessionParticipantResult(userIds[i], names[userIds[i]], 0, total, list, __sessions.Count, CALC_SESSIONS, -1));
		}
		results.Sort(delegate (BSEventMgtSessionParticipantResult a, BSEventMgtSessionParticipantResult b) {
			return b.getTotal().CompareTo(a.getTotal());
		});
		int nbGoingOn = __nbAdvancing * getNbHeats();
		for (int i = 0; i < results.Count; ++i) {
			results[i].setRank(i + 1);
			results[i].setAdvanceStatus((advancing && i < nbGoingOn) ? 1 : -1);
		}
		return results;
	}
}
