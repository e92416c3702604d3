using System;
using System.Collections.Generic;

/// <summary>
/// A division of a tour: the shared division settings and its tour.
/// </summary>
public class BSTourDivision : BSDivisionObjectStatus
{
	public const string OBJECT_TYPE = "TourDivision";

	protected string __idTour = "";

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSTourDivision()
	{
	}

	/// <summary>
	/// A division of the tour made from a division template; its id is the tour id and the template
	/// id joined by "_".
	/// </summary>
	public BSTourDivision(string _idTour, BSOrganizationTplDivision _template)
	{
		__idTour = _idTour;
		initFromTemplate(_template);
		if (_template != null) {
			__id = _idTour + "_" + _template.getId();
		}
	}

	public BSTourDivision(JSONObject _json) : base(_json)
	{
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	override public void initFromJSON(JSONObject _json)
	{
		base.initFromJSON(_json);
		__idTour = ISAWS.GetValueFromJSON(_json, "id_tour");
	}

	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		json.AddField("id_tour", __idTour);
		return json;
	}

	override public Dictionary<string, string> getValues()
	{
		Dictionary<string, string> _values = base.getValues();
		_values.Add("id_tour", __idTour);
		return _values;
	}

	override public void setValues(Dictionary<string, string> _values)
	{
		base.setValues(_values);
		if (_values.ContainsKey("id_tour")) __idTour = _values["id_tour"];
	}
}
