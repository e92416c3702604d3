using System;
using System.Collections.Generic;

/// <summary>
/// A membership type with its member count, as the member list offers it as a filter; the id
/// "all" stands for every type. Read from BSOrganizationMembers' JSON; it is never exported.
/// </summary>
public class BSOrganizationMembershipTypeOverview : BSObject
{
	public const string OBJECT_TYPE = "OrganizationMembershipTypeOverview";

	protected string __name = "";
	protected int __count;

	// ======================================================
	// CONSTRUCT
	// ======================================================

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

	public string getName()
	{
		return __name;
	}

	public int getCount()
	{
		return __count;
	}
}
