// Stand-in for the Unity engine: UnityEngine.GUIUtility (clipboard).
namespace UnityEngine
{
	/// <summary>The clipboard is a plain static string here.</summary>
	public static class GUIUtility
	{
		public static string systemCopyBuffer { get; set; }
	}
}
