using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Device and platform helpers over the engine's Screen and Application.
/// </summary>
public static class ISUnityUtils
{
	/// <summary>
	/// The part of the screen not covered by notches or rounded corners, in pixels: the player
	/// runs in a desktop window, which has none, so it is the whole screen.
	/// </summary>
	public static Rect GetDeviceSafeArea()
	{
		return new Rect(0f, 0f, Screen.width, Screen.height);
	}

	/// <summary>
	/// Density-independent units per pixel. The engine reports no screen density, so a pixel
	/// counts as one unit (the 160 dpi reference).
	/// </summary>
	public static float GetDeviceYRatio()
	{
		return 1f;
	}

	/// <summary>
	/// Portrait when the screen is at least as high as wide, else landscape.
	/// </summary>
	public static DeviceOrientation GetOrientation()
	{
		if (Screen.width > Screen.height) {
			return DeviceOrientation.LandscapeLeft;
		}
		return DeviceOrientation.Portrait;
	}

	/// <summary>
	/// An iPhone whose safe area is shorter than the screen (a notch at the top or a bar at the
	/// bottom).
	/// </summary>
	public static bool IsDeviceIPhoneWithNotch()
	{
		if (Application.platform != RuntimePlatform.IPhonePlayer) {
			return false;
		}
		return GetDeviceSafeArea().height < Screen.height;
	}

	public static bool IsEditor()
	{
		return Application.isEditor;
	}

	public static bool IsMac()
	{
		return Application.platform == RuntimePlatform.OSXPlayer;
	}

	public static bool IsWindows()
	{
		return Application.platform == RuntimePlatform.WindowsPlayer;
	}

	/// <summary>
	/// Opens the folder holding the file (or the folder itself) in the system's file browser.
	/// </summary>
	public static void OpenFileInExplorer(string _path)
	{
		if (string.IsNullOrEmpty(_path)) {
			return;
		}
		string _folder = Directory.Exists(_path) ? _path : Path.GetDirectoryName(_path);
		Application.OpenURL("file://" + _folder);
	}

	/// <summary>
	/// An opaque colour from 0-255 channel values.
	/// </summary>
	public static Color ColorFromRGB(int _r, int _g, int _b)
	{
		return new Color(_r / 255f, _g / 255f, _b / 255f, 1f);
	}
}
