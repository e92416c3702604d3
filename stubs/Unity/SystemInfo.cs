// Stand-in for the Unity engine: UnityEngine.SystemInfo.
namespace UnityEngine
{
	/// <summary>Device information (plain values).</summary>
	public static class SystemInfo
	{
		public static string deviceModel
		{
			get { return "Desktop"; }
		}
	}
}
