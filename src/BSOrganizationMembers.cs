using System;
using System.Collections.Generic;

/// <summary>
/// One page of an organization's members: the membership-type filter applied, the page (0-based)
/// and the number of pages, the types with their counts, and the members of the page. Read from
/// the JSON the app builds; it is never exported.
/// </summary>
public class BSOrganizationMembers : BSObject
{
	public const string OBJECT_TYPE = "OrganizationMembers";

	protected string __idMembershipType = "";
	protected int __page;
	protected int __pageNb;
	protected List<BSOrganizationMembershipTypeOverview> __memberships = new List<BSOrganizationMembershipTypeOverview>();
	protected List<BSMember> __members = new List<BSMember>();

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSOrganizationMembers(JSONObject _json) : base(_json)
	{
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	override public void initFromJSON(JSONObject _json)
	{
		base.initFromJSON(_json);
		__idMembershipType = ISAWS.GetValueFromJSON(_json, "id_membership_type");
		__page = ISAWS.GetValueFromJSONToInt(_json, "page");
		__pageNb = ISAWS.GetValueFromJSONToInt(_json, "page_nb");
		__memberships.Clear();
		List<JSONObject> marr = ReadArray(_json, "memberships");
		for (int i = 0; i < marr.Count; ++i) {
			__memberships.Add(new BSOrganizationMembershipTypeOverview(marr[i]));
		}
		__members.Clear();
		List<JSONObject> arr = ReadArray(_json, "members");
		for (int i = 0; i < arr.Count; ++i) {
			__members.Add(new BSMember(arr[i]));
		}
	}

	public string getIdMembershipType()
	{
		return __idMembershipType;
	}

	public int getPage()
	{
		return __page;
	}

	public int getPageNb()
	{
		return __pageNb;
	}

	public List<BSOrganizationMembershipTypeOverview> getMemberships()
	{
		return __memberships;
	}

	public List<BSMember> getMembers()
	{
		return __members;
	}
}
