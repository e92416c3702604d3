// Stand-in for the Unity engine: UnityEngine.Debug (logs to the console's error stream).
using System;

namespace UnityEngine
{
	/// <summary>Writes to standard error (standard output is left to the host's screen) and raises Application.logMessageReceived.</summary>
	public static class Debug
	{
		public static void Log(object message)
		{
			write(LogType.Log, message == null ? "Null" : message.ToString(), "");
		}

		public static void LogWarning(object message)
		{
			write(LogType.Warning, message == null ? "Null" : message.ToString(), "");
		}

		public static void LogError(object message)
		{
			write(LogType.Error, message == null ? "Null" : message.ToString(), new System.Diagnostics.StackTrace(1, true).ToString());
		}

		public static void LogException(Exception exception)
		{
			write(LogType.Exception, exception.GetType().FullName + ": " + exception.Message, exception.StackTrace == null ? "" : exception.StackTrace);
		}

		static void write(LogType _type, string _message, string _stackTrace)
		{
			string prefix = _type == LogType.Log ? "" : _type.ToString() + ": ";
			Console.Error.WriteLine(prefix + _message + (_type == LogType.Exception ? "\n" + _stackTrace : ""));
			Application.raiseLog(_message, _stackTrace, _type);
		}
	}
}
