// Stand-in for the Unity engine: UnityEngine.Screen (plain values of a desktop window).
namespace UnityEngine
{
	/// <summary>A 1920x1080 landscape window; the setters only store.</summary>
	public static class Screen
	{
		public static int width
		{
			get { return 1920; }
		}

		public static int height
		{
			get { return 1080; }
		}

		public static bool fullScreen { get; set; }

		public static FullScreenMode fullScreenMode { get; set; }

		public static ScreenOrientation orientation
		{
			get { return ScreenOrientation.LandscapeLeft; }
		}
	}
}
