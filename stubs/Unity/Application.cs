// Stand-in for the Unity engine: UnityEngine.Application (data folder, platform, URL opening, log event).
using System;
using System.IO;

namespace UnityEngine
{
	/// <summary>Application-wide values and the log event.</summary>
	public static class Application
	{
		static bool s_inLogHandler;

		/// <summary>Handler of logMessageReceived.</summary>
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		/// <summary>Raised by every Debug.Log* call (not re-entered from a handler).</summary>
		public static event LogCallback logMessageReceived;

		/// <summary>Env BS_DATA_PATH (read on each access), else ~/.bsorganizer/data; created if missing.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("BS_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".bsorganizer", "data");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>A desktop player platform.</summary>
		public static RuntimePlatform platform
		{
			get
			{
				if (OperatingSystem.IsWindows())
					return RuntimePlatform.WindowsPlayer;
				if (OperatingSystem.IsMacOS())
					return RuntimePlatform.OSXPlayer;
				return RuntimePlatform.LinuxPlayer;
			}
		}

		/// <summary>True: the host and the tests play the scene from the project, as the editor's play mode does.</summary>
		public static bool isEditor
		{
			get { return true; }
		}

		/// <summary>Stored only; frames are run by EngineLoop.</summary>
		public static int targetFrameRate { get; set; }

		/// <summary>No browser here: the URL is logged.</summary>
		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL: " + url);
		}

		internal static void raiseLog(string _condition, string _stackTrace, LogType _type)
		{
			LogCallback handler = logMessageReceived;
			if (handler == null || s_inLogHandler)
				return;
			s_inLogHandler = true;
			try
			{
				handler(_condition, _stackTrace, _type);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("Exception in a logMessageReceived handler: " + e);
			}
			finally
			{
				s_inLogHandler = false;
			}
		}
	}
}
