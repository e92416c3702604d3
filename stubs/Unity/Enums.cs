// Stand-in for the Unity engine: the small UnityEngine enums.
namespace UnityEngine
{
	/// <summary>Platform the player runs on.</summary>
	public enum RuntimePlatform
	{
		OSXPlayer = 1,
		WindowsPlayer = 2,
		IPhonePlayer = 8,
		LinuxPlayer = 13
	}

	/// <summary>Screen orientation.</summary>
	public enum ScreenOrientation
	{
		LandscapeLeft = 3,
		LandscapeRight = 4
	}

	/// <summary>Physical orientation of the device.</summary>
	public enum DeviceOrientation
	{
		Portrait = 1,
		LandscapeLeft = 3
	}

	/// <summary>Full-screen mode of the window.</summary>
	public enum FullScreenMode
	{
		Windowed = 3
	}

	/// <summary>Kind of a log message.</summary>
	public enum LogType
	{
		Error = 0,
		Warning = 2,
		Log = 3,
		Exception = 4
	}
}
