
/// <summary>
/// App model of the organizer front end: the admin app with the organizer cache (selected
/// organization, last event, first start).
/// </summary>
public class BSOrganizerApp : BSAdminApp
{
	protected override BSCacheMgr createCacheMgr()
	{
		return new BSOrganizerCacheMgr();
	}

	protected BSOrganizerCacheMgr getOrganizerCache()
	{
		return __cacheMgr as BSOrganizerCacheMgr;
	}

	/// <summary>
	/// The presentation is shown until it has been seen once.
	/// </summary>
	protected override bool cache_isFirstExperience()
	{
		return !getOrganizerCache().get1stExperience();
	}

	protected override void cache_setFirstExperienceDone()
	{
		getOrganizerCache().set1stExperience(true);
	}

	public override string cache_getSelectedOrg()
	{
		return getOrganizerCache().getSelectedOrg();
	}

	protected override void cache_setSelectedOrg(string _id)
	{
		if (_id != getOrganizerCache().getSelectedOrg()) cache_setLastEvent("");
		getOrganizerCache().setSelectedOrg(_id);
	}

	public string cache_getLastEvent()
	{
		return getOrganizerCache().getLastEvent();
	}

	public void cache_setLastEvent(string _id)
	{
		getOrganizerCache().setLastEvent(_id);
	}

	/// <summary>
	/// The last event is forgotten with the session.
	/// </summary>
	public override void signOut()
	{
		cache_setLastEvent("");
		base.signOut();
	}
}
