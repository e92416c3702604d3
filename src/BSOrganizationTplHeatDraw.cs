/*
 * Keeps the owning organization, scoring type and public flag of a heat-draw template, and carries
 * these three through JSON reading, JSON export and the string dictionary of getValues and
 * setValues, each time after the base entity's fields.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// A heat-draw template of an organization; its heat draw is stored under "template_" + id.
/// Public templates are offered to every organization.
/// </summary>
public class BSOrganizationTplHeatDraw : BSEntity
{
	public const string OBJECT_TYPE = "OrganizationTplHeatDraw";

	protected string __idOrganization = "";
	/// <summary>
	/// Classic scoring holds until the JSON or setValues supplies another type.
	/// </summary>
	protected BSEventMgtScoringRules.ScoringType __scoringType = BSEventMgtScoringRules.ScoringType.classic;
	protected bool __isPublic;

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSOrganizationTplHeatDraw(JSONObject _json) : base(_json)
	{
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	override public void initFromJSON(JSONObject _json)
	{
		base.initFromJSON(_json);
		__idOrganization = ISAWS.GetValueFromJSON(_json, "id_organization");
		// The scoring type arrives as text and is mapped to the enum by StringToScoringType;
		// export writes the enum's name with ToString.
		__scoringType = BSEventMgtScoringRules.StringToScoringType(ISAWS.GetValueFromJSON(_json, "scoring_type"));
		// The flag is read with ReadBool here and written with BoolToString on export, so both
		// directions use the base's bool text form.
		__isPublic = ReadBool(_json, "is_public");
	}

	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		json.AddField("id_organization", __idOrganization);
		json.AddField("scoring_type", __scoringType.ToString());
		json.AddField("is_public", BoolToString(__isPublic));
		return json;
	}

	override public Dictionary<string, string> getValues()
	{
		Dictionary<string, string> _values = base.getValues();
		_values.Add("id_organization", __idOrganization);
		_values.Add("scoring_type", __scoringType.ToString());
		_values.Add("is_public", BoolToString(__isPublic));
		return _values;
	}

	override public void setValues(Dictionary<string, string> _values)
	{
		base.setValues(_values);
		if (_values.ContainsKey("id_organization")) __idOrganization = _values["id_organization"];
		if (_values.ContainsKey("scoring_type")) __scoringType = BSEventMgtScoringRules.StringToScoringType(_values["scoring_type"]);
		// Keys missing from the dictionary leave their fields unchanged.
		if (_values.ContainsKey("is_public")) __isPublic = ParseBool(_values["is_public"]);
	}

	/// <summary>
	/// Of the three fields, only the scoring type has a getter here.
	/// </summary>
	public BSEventMgtScoringRules.ScoringType getScoringType()
	{
		return __scoringType;
	}
}
