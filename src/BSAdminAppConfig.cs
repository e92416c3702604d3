
/// <summary>
/// Static configuration of the admin tools: judge count and the web pages built on the server address.
/// </summary>
public static class BSAdminAppConfig
{
	/// <summary>
	/// Judge slots offered in the crew popup (dropdown keys 100 + index, below the replay keys 800+).
	/// </summary>
	public const int NB_JUDGES_MAX = 5;

	public static string GetURL_adminPage_connectStripe(string _idOrg)
	{
		return BSAppConfig.GetServerURL() + "admin/stripe/connect?id_organization=" + _idOrg;
	}

	public static string GetURL_iFrameRegistration(string _idEvent, bool _registration)
	{
		return BSAppConfig.GetServerURL() + "iframe/event/" + _idEvent + (_registration ? "/registration" : "");
	}

	public static string GetURL_iFrame(string _idEvent)
	{
		return BSAppConfig.GetServerURL() + "iframe/event/" + _idEvent;
	}

	public static string GetURL_dataXML(string _idEvent)
	{
		return BSAppConfig.GetServerURL() + "data/event/" + _idEvent + ".xml";
	}
}
