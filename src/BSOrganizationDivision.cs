using System;
using System.Collections.Generic;

/// <summary>
/// An age class of an organization: its age-class id (the code divisions use, e.g. "u12" or a
/// BSAgeClass code) and its name. The form may give the id directly ("id_ageclass") or through
/// "gender", "age_min" and "age_max".
/// </summary>
public class BSOrganizationDivision : BSEntity
{
	public const string OBJECT_TYPE = "OrganizationDivision";

	protected string __idOrganization = "";
	protected string __idAgeClass = "";

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSOrganizationDivision(string _idOrganization)
	{
		__idOrganization = _idOrganization;
	}

	public BSOrganizationDivision(JSONObject _json) : base(_json)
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
		__idAgeClass = ISAWS.GetValueFromJSON(_json, "id_ageclass");
	}

	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		json.AddField("id_organization", __idOrganization);
		json.AddField("id_ageclass", __idAgeClass);
		return json;
	}

	override public Dictionary<string, string> getValues()
	{
		Dictionary<string, string> _values = base.getValues();
		_values.Add("id_organization", __idOrganization);
		_values.Add("id_ageclass", __idAgeClass);
		return _values;
	}

	override public void setValues(Dictionary<string, string> _values)
	{
		base.setValues(_values);
		if (_values.ContainsKey("id_organization")) __idOrganization = _values["id_organization"];
		if (_values.ContainsKey("id_ageclass")) __idAgeClass = _values["id_ageclass"];
		string ageClass = BSAgeClass.CreateCodeFromValues(_values, "");
		if (ageClass != null) __idAgeClass = ageClass;
	}

	public string getAgeClassId()
	{
		return __idAgeClass;
	}
}
