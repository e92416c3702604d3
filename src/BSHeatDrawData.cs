using System;
using System.Collections.Generic;

/// <summary>
/// The heat draw of a division (id = the division id) or of a template (id = "template_" +
/// template id): its actions (the seeding, the rounds and their sessions) with the rounds' drawn
/// heats. Stored whole: {"id", "id_event", "actions": [...]}; each action as its exportToJSON.
///
/// Links (refreshLinks) follow the creation order: the seeding fills the first round (one seed
/// per place), each round sends the best getNbAdvancing() of each heat to the next round, and a
/// round with sessions gives all its seeds to each of its sessions.
/// </summary>
public class BSHeatDrawData : BSObject
{
	public const string OBJECT_TYPE = "HeatDrawData";

	public const string TEMPLATE_PREFIX = "template_";

	protected string __idEvent = "";
	protected List<BSEventMgtAction> __actions = new List<BSEventMgtAction>();

	// ======================================================
	// CONSTRUCT
	// ======================================================

	/// <summary>
	/// An empty heat draw (only its seeding); _idEvent is "" for templates.
	/// </summary>
	public BSHeatDrawData(string _id, string _idEvent)
	{
		__id = _id;
		__idEvent = (_idEvent == null) ? "" : _idEvent;
		refreshLinks();
	}

	public BSHeatDrawData(JSONObject _json) : base(_json)
	{
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	override public void initFromJSON(JSONObject _json)
	{
		base.initFromJSON(_json);
		__idEvent = ISAWS.GetValueFromJSON(_json, "id_event");
		__actions.Clear();
		List<JSONObject> arr = ReadArray(_json, "actions");
		for (int i = 0; i < arr.Count; ++i) {
			BSEventMgtAction action = BSEventMgtAction.CreateFromJSON(arr[i]);
			action.setEventId(__id);
			__actions.Add(action);
		}
		refreshLinks();
	}

	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		json.AddField("id_event", __idEvent);
		JSONObject arr = new JSONObject(JSONObject.Type.ARRAY);
		for (int i = 0; i < __actions.Count; ++i) {
			arr.Add(__actions[i].exportToJSON());
		}
		json.AddField("actions", arr);
		return json;
	}

	// ======================================================
	// ACTIONS
	// ======================================================

	/// <summary>
	/// Every action in creation order (the seeding first, a round's sessions right after it).
	/// </summary>
	public List<BSEventMgtAction> getActions()
	{
		return __actions;
	}

	public BSEventMgtAction findAction(string _id)
	{
		for (int i = 0; i < __actions.Count; ++i) {
			if (__actions[i].getId() == _id) {
				return __actions[i];
			}
		}
		return null;
	}

	/// <summary>
	/// The seeding action, null when the draw has none.
	/// </summary>
	public BSEventMgtAction_seeding findSeedingAction()
	{
		for (int i = 0; i < __actions.Count; ++i) {
			BSEventMgtAction_seeding seeding = __actions[i] as BSEventMgtAction_seeding;
			if (seeding != null) {
				return seeding;
			}
		}
		return null;
	}

	/// <summary>
	/// The rounds that are not sessions, in creation order.
	/// </summary>
	public List<BSEventMgtAction_round> getRounds()
	{
		List<BSEventMgtAction_round> rounds = new List<BSEventMgtAction_round>();
		for (int i = 0; i < __actions.Count; ++i) {
			BSEventMgtAction_round round = __actions[i] as BSEventMgtAction_round;
			if (round != null && !round.isSession()) {
				rounds.Add(round);
			}
		}
		return rounds;
	}

	/// <summary>
	/// Adds an action: it gets this draw's key, an id ("round_n") and the next creation order
	/// when it has none (sessions keep their round's), then the links are rebuilt.
	/// </summary>
	public void addAction(BSEventMgtAction _action)
	{
		_action.setEventId(__id);
		if (!_action.isSeeding() && !_action.isSession()) {
			if (_action.getCreationOrder() <= 0) {
				_action.setCreationOrder(getMaxCreationOrder() + 1);
			}
			if (ISString.IsEmpty(_action.getId()) || findAction(_action.getId()) != null) {
				int n = __actions.Count;
				while (findAction("round_" + n.ToString()) != null) {
					n++;
				}
				_action.setId("round_" + n.ToString());
			}
		}
		if (!__actions.Contains(_action)) {
			__actions.Add(_action);
		}
		refreshLinks();
	}

	/// <summary>
	/// Removes the action and, for a round, its sessions; then rebuilds the links.
	/// </summary>
	public void removeAction(string _id)
	{
		for (int i = __actions.Count - 1; i >= 0; --i) {
			BSEventMgtAction_round round = __actions[i] as BSEventMgtAction_round;
			if (__actions[i].getId() == _id || (round != null && round.isSession() && round.getIdParent() == _id)) {
				__actions.RemoveAt(i);
			}
		}
		refreshLinks();
	}

	protected int getMaxCreationOrder()
	{
		int max = 0;
		for (int i = 0; i < __actions.Count; ++i) {
			if (__actions[i].getCreationOrder() > max) {
				max = __actions[i].getCreationOrder();
			}
		}
		return max;
	}

	/// <summary>
	/// Takes a copy of another draw's seeding, rounds and sessions (without their drawn heats).
	/// </summary>
	public void copyFrom(BSHeatDrawData _source)
	{
		__actions.Clear();
		List<BSEventMgtAction> actions = _source.getActions();
		for (int i = 0; i < actions.Count; ++i) {
			JSONObject json = actions[i].exportToJSON();
			json.AddField("heats", new JSONObject(JSONObject.Type.ARRAY));
			BSEventMgtAction copy = BSEventMgtAction.CreateFromJSON(json);
			copy.setEventId(__id);
			__actions.Add(copy);
		}
		refreshLinks();
	}

	// ======================================================
	// LINKS
	// ======================================================

	/// <summary>
	/// Sorts the actions, makes sure there is a seeding, attaches sessions to their rounds, rebuilds
	/// the links (see the class summary) and sets each action's statuses: source "ok", "none" (a
	/// round fed by nothing) or "too_many" (more athletes than places); destination "ok" or "none"
	/// (a round before the last one that sends nobody on).
	/// </summary>
	public void refreshLinks()
	{
		BSEventMgtAction_seeding seeding = findSeedingAction();
		if (seeding == null) {
			seeding = new BSEventMgtAction_seeding(__id);
			__actions.Insert(0, seeding);
		}
		sortActions();

		List<BSEventMgtAction_round> rounds = getRounds();
		for (int i = 0; i < __actions.Count; ++i) {
			__actions[i].clearLinks();
			BSEventMgtAction_round round = __actions[i] as BSEventMgtAction_round;
			if (round != null) {
				round.clearSessions();
				round.resetSeedingArrays();
			}
		}
		for (int i = 0; i < __actions.Count; ++i) {
			BSEventMgtAction_round session = __actions[i] as BSEventMgtAction_round;
			if (session != null && session.isSession()) {
				BSEventMgtAction_round parent = findAction(session.getIdParent()) as BSEventMgtAction_round;
				if (parent != null) {
					parent.attachSession(session);
				}
			}
		}

		if (rounds.Count > 0) {
			BSEventMgtAction.Link(seeding, rounds[0], rounds[0].getNbPlaces(), false);
		}
		for (int r = 0; r + 1 < rounds.Count; ++r) {
			if (rounds[r].getNbAdvancing() > 0) {
				BSEventMgtAction.Link(rounds[r], rounds[r + 1], rounds[r].getNbAdvancing(), true);
			}
		}
		for (int r = 0; r < rounds.Count; ++r) {
			List<BSEventMgtAction_round> sessions = rounds[r].getSessions();
			for (int s = 0; s < sessions.Count; ++s) {
				BSEventMgtAction.Link(rounds[r], sessions[s], rounds[r].getNbPlayersIn(), false);
			}
		}

		seeding.setLinkStatuses(BSEventMgtAction.STATUS_OK, (seeding.getDestinations().Count > 0) ? BSEventMgtAction.STATUS_OK : BSEventMgtAction.STATUS_NONE);
		for (int i = 0; i < __actions.Count; ++i) {
			BSEventMgtAction_round round = __actions[i] as BSEventMgtAction_round;
			if (round == null) {
				continue;
			}
			string srcStatus = BSEventMgtAction.STATUS_OK;
			if (round.getSources().Count == 0) {
				srcStatus = BSEventMgtAction.STATUS_NONE;
			} else if (round.getNbPlayersIn() > round.getNbPlaces()) {
				srcStatus = BSEventMgtAction.STATUS_TOO_MANY;
			}
			string destStatus = BSEventMgtAction.STATUS_OK;
			int index = rounds.IndexOf(round);
			if (index >= 0 && index + 1 < rounds.Count && round.getNbAdvancing() <= 0) {
				destStatus = BSEventMgtAction.STATUS_NONE;
			}
			round.setLinkStatuses(srcStatus, destStatus);
		}
	}

	/// <summary>
	/// Seeding first, then by creation order; a round's sessions right after it, by index.
	/// </summary>
	protected void sortActions()
	{
		List<BSEventMgtAction> sorted = new List<BSEventMgtAction>(__actions);
		sorted.Sort(delegate (BSEventMgtAction a, BSEventMgtAction b) {
			if (a.isSeeding() != b.isSeeding()) {
				return a.isSeeding() ? -1 : 1;
			}
			if (a.getCreationOrder() != b.getCreationOrder()) {
				return a.getCreationOrder().CompareTo(b.getCreationOrder());
			}
			if (a.isSession() != b.isSession()) {
				return a.isSession() ? 1 : -1;
			}
			int ia = (a is BSEventMgtAction_round) ? (a as BSEventMgtAction_round).getSessionIndex() : 0;
			int ib = (b is BSEventMgtAction_round) ? (b as BSEventMgtAction_round).getSessionIndex() : 0;
			if (ia != ib) {
				return ia.CompareTo(ib);
			}
			return __actions.IndexOf(a).CompareTo(__actions.IndexOf(b));
		});
		__actions = sorted;
	}

	// ======================================================
	// COUNTS
	// ======================================================

	/// <summary>
	/// The places the seeding fills (the first round's places): entrants seeded beyond it are on
	/// the waiting list.
	/// </summary>
	public int getSeedingNbRiders()
	{
		BSEventMgtAction_seeding seeding = findSeedingAction();
		if (seeding == null) {
			return 0;
		}
		return seeding.getNbPlayersOut();
	}

	/// <summary>
	/// The number of riders the draw is made for (the seeding's places).
	/// </summary>
	public int getNbRiders()
	{
		return getSeedingNbRiders();
	}
}
