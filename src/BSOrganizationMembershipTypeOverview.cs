using System;
using System.Collections.Generic;

/// <summary>
/// A membership type with its member count, as the member list offers it as a filter; the id
/// "all" stands for every type.
/// </summary>
public class BSOrganizationMembershipTypeOverview : BSObject
{
	public const string OBJECT_TYPE = "OrganizationMembershipTypeOverview";
	public const string ID_ALL = "all";

	protected string __name = "";
	protected int __count;

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSOrganizationMembershipTypeOverview(string _id, string _name, int _count)
	{
		__id = _id;
		__name = _name;
		__count = _count;
	}

	public BSOrganizationMembershipTypeOverview(JSONObject _json) : base(_json)
	{
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	override public void initFromJSON(JSONObject _json)
	{
		base.initFromJSON(_json);
		__name = ISAWS.GetValueFromJSON(_json, "name");
		__count = ISAWS.GetValueFromJSONToInt(_json, "count");
	}

	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		json.AddField("name", __name);
		json.AddField("count", __count);
		return json;
	}

	public string getName()
	{
		return __name;
	}

	public int getCount()
	{
		return __count;
	}
}
