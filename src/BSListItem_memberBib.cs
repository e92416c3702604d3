/// <summary>
/// Row of a member with their race number.
/// </summary>
public class BSListItem_memberBib : BSListItem
{
	protected override string buildLabel()
	{
		BSMember _member = __item as BSMember;
		return _member.getName() + " #" + _member.getRaceNumber();
	}
}
