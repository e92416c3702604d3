/*
 * Logs analytics calls to the Unity console under an "[analytics]" prefix, through one shared
 * instance that GetInstance creates on first use.
 */
using UnityEngine;

/// <summary>
/// Analytics: every event is written to the console.
/// </summary>
public class BSAnalyticsMgr
{
	protected static BSAnalyticsMgr __instance;

	public static BSAnalyticsMgr GetInstance()
	{
		if (__instance == null)
		{
			__instance = new BSAnalyticsMgr();
		}
		return __instance;
	}

	public void contentSelected(string _entity, string _id)
	{
		// Entity and id are joined by one space, so an empty id leaves a trailing space.
		Debug.Log("[analytics] content selected: " + _entity + " " + _id);
	}

	public void screenOpened(string _screen, string _id)
	{
		Debug.Log("[analytics] screen: " + _screen + " " + _id);
	}

	public void logEvent(string _category, string _screen, string _action)
	{
		Debug.Log("[analytics] event: " + _category + " " + _screen + " " + _action);
	}
}
