using System;
using System.Collections.Generic;

/// <summary>
/// A step of a heat draw: the seeding (entrants in seed order) or a round (with its sessions).
/// "id_heatdraw" is the key of the heat draw it belongs to (the division id, or "template_" +
/// template id), answered by getEventId(). Actions are ordered by creation order; links between
/// them (sources and destinations) are rebuilt by BSHeatDrawData.refreshLinks, which also sets the
/// source and destination statuses ("ok" when valid).
/// </summary>
public class BSEventMgtAction : BSEntity
{
	public const string OBJECT_TYPE = "EventMgtAction";

	public const string TYPE_SEEDING = "seeding";
	public const string TYPE_ROUND = "round";
	public const string TYPE_SESSION = "session";

	public const string STATUS_OK = "ok";
	public const string STATUS_NONE = "none";
	public const string STATUS_TOO_MANY = "too_many";

	/// <summary>
	/// New: created; Edited: settings saved; Ok: seeding saved (the round is ready).
	/// </summary>
	public enum CreationStatus
	{
		New = 0,
		Edited = 1,
		Ok = 2
	}

	protected string __type = TYPE_ROUND;
	protected string __idHeatDraw = "";
	protected int __creationOrder;
	protected CreationStatus __creationStatus = CreationStatus.New;
	protected string __srcStatus = STATUS_OK;
	protected string __destStatus = STATUS_OK;
	protected List<BSEventMgtAthleteSource> __sources = new List<BSEventMgtAthleteSource>();
	protected List<BSEventMgtAthleteSource> __destinations = new List<BSEventMgtAthleteSource>();

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSEventMgtAction(string _type, string _idHeatDraw)
	{
		__type = _type;
		__idHeatDraw = _idHeatDraw;
	}

	public BSEventMgtAction(JSONObject _json) : base(_json)
	{
	}

	/// <summary>
	/// The action stored in that JSON, by its "type": BSEventMgtAction_seeding or
	/// BSEventMgtAction_round (rounds and sessions).
	/// </summary>
	public static BSEventMgtAction CreateFromJSON(JSONObject _json)
	{
		string type = ISAWS.GetValueFromJSON(_json, "type");
		if (type == TYPE_SEEDING) {
			return new BSEventMgtAction_seeding(_json);
		}
		return new BSEventMgtAction_round(_json);
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	override public void initFromJSON(JSONObject _json)
	{
		base.initFromJSON(_json);
		__type = ISAWS.GetValueFromJSON(_json, "type");
		__idHeatDraw = ISAWS.GetValueFromJSON(_json, "id_heatdraw");
		__creationOrder = ISAWS.GetValueFromJSONToInt(_json, "creation_order");
		setCreationStatus(ISAWS.GetValueFromJSONToInt(_json, "creation_status"));
		__srcStatus = ISAWS.GetValueFromJSON(_json, "src_status");
		__destStatus = ISAWS.GetValueFromJSON(_json, "dest_status");
	}

	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		Dictionary<string, string> values = getActionValues();
		foreach (KeyValuePair<string, string> pair in values) {
			json.AddField(pair.Key, pair.Value);
		}
		return json;
	}

	override public Dictionary<string, string> getValues()
	{
		Dictionary<string, string> _values = base.getValues();
		Dictionary<string, string> values = getActionValues();
		foreach (KeyValuePair<string, string> pair in values) {
			_values.Add(pair.Key, pair.Value);
		}
		return _values;
	}

	protected Dictionary<string, string> getActionValues()
	{
		Dictionary<string, string> values = new Dictionary<string, string>();
		values.Add("type", __type);
		values.Add("id_heatdraw", __idHeatDraw);
		values.Add("creation_order", __creationOrder.ToString());
		values.Add("creation_status", ((int)__creationStatus).ToString());
		values.Add("src_status", __srcStatus);
		values.Add("dest_status", __destStatus);
		return values;
	}

	// ======================================================
	// TYPE AND STATUS
	// ======================================================

	/// <summary>
	/// The heat draw's key: the division id, or "template_" + template id.
	/// </summary>
	public string getEventId()
	{
		return __idHeatDraw;
	}

	public void setEventId(string _idHeatDraw)
	{
		__idHeatDraw = _idHeatDraw;
	}

	public string getInternalName()
	{
		return __name;
	}

	public virtual bool isSeeding()
	{
		return __type == TYPE_SEEDING;
	}

	/// <summary>
	/// Rounds and sessions (a session is a round of a round).
	/// </summary>
	public virtual bool isRound()
	{
		return (__type == TYPE_ROUND) || (__type == TYPE_SESSION);
	}

	public virtual bool isSession()
	{
		return __type == TYPE_SESSION;
	}

	public virtual bool isRoundWithSessions()
	{
		return false;
	}

	public int getCreationOrder()
	{
		return __creationOrder;
	}

	public void setCreationOrder(int _order)
	{
		__creationOrder = _order;
	}

	public virtual CreationStatus getCreationStatus()
	{
		return __creationStatus;
	}

	/// <summary>
	/// 0 new, 1 edited, 2 seeding done (CreationStatus values); other values give New.
	/// </summary>
	public void setCreationStatus(int _status)
	{
		__creationStatus = IntToEnum(_status, CreationStatus.New);
	}

	public string getSrcStatus()
	{
		return __srcStatus;
	}

	public string getDestStatus()
	{
		return __destStatus;
	}

	public void setLinkStatuses(string _srcStatus, string _destStatus)
	{
		__srcStatus = _srcStatus;
		__destStatus = _destStatus;
	}

	// ======================================================
	// LINKS
	// ======================================================

	/// <summary>
	/// The links bringing athletes into this action, in seed order.
	/// </summary>
	public List<BSEventMgtAthleteSource> getSources()
	{
		return __sources;
	}

	/// <summary>
	/// The links taking athletes out of this action, in order.
	/// </summary>
	public List<BSEventMgtAthleteSource> getDestinations()
	{
		return __destinations;
	}

	/// <summary>
	/// Drops the links (before BSHeatDrawData rebuilds them).
	/// </summary>
	public void clearLinks()
	{
		__sources.Clear();
		__destinations.Clear();
	}

	/// <summary>
	/// Links _source to _destination (both ends get the link).
	/// </summary>
	public static BSEventMgtAthleteSource Link(BSEventMgtAction _source, BSEventMgtAction _destination, int _nb, bool _perHeat)
	{
		BSEventMgtAthleteSource link = new BSEventMgtAthleteSource(_source, _destination, _nb, _perHeat);
		_source.__destinations.Add(link);
		_destination.__sources.Add(link);
		return link;
	}

	/// <summary>
	/// The athletes coming in through the sources.
	/// </summary>
	public int getNbPlayersIn()
	{
		return CountPlayers(__sources, __sources.Count);
	}

	/// <summary>
	/// The athletes of the first _nb links (all heats counted).
	/// </summary>
	protected static int CountPlayers(List<BSEventMgtAthleteSource> _links, int _nb)
	{
		int nb = 0;
		for (int i = 0; i < _nb; ++i) {
			nb += _links[i].getNbPlayers(true);
		}
		return nb;
	}
}
