/// <summary>
/// Row of a membership held by a member: the membership and type names from the name cache.
/// </summary>
public class BSListItem_userMembership : BSListItem
{
	protected override string buildLabel()
	{
		BSUserMembership _membership = __item as BSUserMembership;
		return BSApp.Instance.getObjectNameFromCache("membership:" + _membership.getIdMembership()) + " – " + BSApp.Instance.getObjectNameFromCache("membership_type:" + _membership.getIdMembershipType());
	}
}
