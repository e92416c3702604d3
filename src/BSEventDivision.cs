using System;
using System.Collections.Generic;

/// <summary>
/// A division of an event (e.g. open men): the shared division settings plus the event, the tour
/// divisions it counts for, the heat-draw size and the jersey colours of its heats.
/// </summary>
public class BSEventDivision : BSDivisionObjectStatus
{
	public const string OBJECT_TYPE = "EventDivision";

	/// <summary>
	/// Jersey colours (stylesheet colour names) given to heat slots in order when the division
	/// sets none.
	/// </summary>
	public static readonly string[] DEFAULT_JERSEY_COLORS = new string[] { "red", "white", "yellow", "blue", "green", "black", "pink", "orange" };

	protected string __idEvent = "";
	protected int __nbParticipantsHeatDraw;
	protected List<string> __tourDivisions = new List<string>();
	protected List<string> __jerseyColors = new List<string>();

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSEventDivision(string _idEvent)
	{
		__idEvent = _idEvent;
	}

	/// <summary>
	/// A division of the event made from an organization's division template; its id is the event
	/// id and the template id joined by "_".
	/// </summary>
	public BSEventDivision(string _idEvent, BSOrganizationTplDivision _template)
	{
		__idEvent = _idEvent;
		initFromTemplate(_template);
		if (_template != null) {
			__id = _idEvent + "_" + _template.getId();
		}
	}

	/// <summary>
	/// The division of a single game: its id is the event id given.
	/// </summary>
	public BSEventDivision(string _id, BSApp.Sport _sport, BSAgeClass.Gender _gender, int _ageMin, int _ageMax, bool _isTeam)
	{
		__id = _id;
		__idEvent = _id;
		__sport = _sport;
		__isTeam = _isTeam;
		setDivisionId(BSAgeClass.CreateCode(_gender, _ageMin, _ageMax));
	}

	public BSEventDivision(JSONObject _json) : base(_json)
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
		__nbParticipantsHeatDraw = ISAWS.GetValueFromJSONToInt(_json, "nb_participants_heatdraw");
		__tourDivisions = ReadStringList(_json, "tour_divisions");
		__jerseyColors = ReadStringList(_json, "jersey_colors");
	}

	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		json.AddField("id_event", __idEvent);
		json.AddField("nb_participants_heatdraw", __nbParticipantsHeatDraw.ToString());
		json.AddField("tour_divisions", ExportStringList(__tourDivisions));
		json.AddField("jersey_colors", ExportStringList(__jerseyColors));
		return json;
	}

	/// <summary>
	/// Lists are written comma-separated here (flat values).
	/// </summary>
	override public Dictionary<string, string> getValues()
	{
		Dictionary<string, string> _values = base.getValues();
		_values.Add("id_event", __idEvent);
		_values.Add("nb_participants_heatdraw", __nbParticipantsHeatDraw.ToString());
		_values.Add("tour_divisions", ISString.Serialize(__tourDivisions));
		_values.Add("jersey_colors", ISString.Serialize(__jerseyColors));
		return _values;
	}

	override public void setValues(Dictionary<string, string> _values)
	{
		base.setValues(_values);
		if (_values.ContainsKey("id_event")) __idEvent = _values["id_event"];
		if (_values.ContainsKey("nb_participants_heatdraw")) __nbParticipantsHeatDraw = ISString.ParseInt(_values["nb_participants_heatdraw"]);
		if (_values.ContainsKey("tour_divisions")) __tourDivisions = ISString.DeserializeList(_values["tour_divisions"]);
		if (_values.ContainsKey("jersey_colors")) __jerseyColors = ISString.DeserializeList(_values["jersey_colors"]);
	}

	// ======================================================
	// ACCESSORS
	// ======================================================

	public string getIdEvent()
	{
		return __idEvent;
	}

	public void setNbParticipantsHeatDraw(int _nb)
	{
		__nbParticipantsHeatDraw = _nb;
	}

	/// <summary>
	/// Ids of the tour divisions this division counts for.
	/// </summary>
	public List<string> getTourDivisions()
	{
		return __tourDivisions;
	}

	/// <summary>
	/// The name keys ("tour_division:" + id) the review page needs loaded.
	/// </summary>
	public List<string> getObjectNamesNeeded()
	{
		List<string> keys = new List<string>();
		for (int i = 0; i < __tourDivisions.Count; ++i) {
			keys.Add("tour_division:" + __tourDivisions[i]);
		}
		return keys;
	}

	/// <summary>
	/// The jersey colour of each slot of a heat of _nbPerHeat: the division's colours, else the
	/// default ones, repeated when the heat has more slots than colours.
	/// </summary>
	public string[] getJerseyColors(int _nbPerHeat)
	{
		if (_nbPerHeat < 0) {
			_nbPerHeat = 0;
		}
		string[] colors = new string[_nbPerHeat];
		int nbColors = (__jerseyColors.Count > 0) ? __jerseyColors.Count : DEFAULT_JERSEY_COLORS.Length;
		for (int i = 0; i < _nbPerHeat; ++i) {
			colors[i] = (__jerseyColors.Count > 0) ? __jerseyColors[i % nbColors] : DEFAULT_JERSEY_COLORS[i % nbColors];
		}
		return colors;
	}
}
