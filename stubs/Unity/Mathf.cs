// Stand-in for the Unity engine: UnityEngine.Mathf.
using System;

namespace UnityEngine
{
	/// <summary>The float helpers the code uses.</summary>
	public static class Mathf
	{
		public static int FloorToInt(float f)
		{
			return (int)Math.Floor(f);
		}

		/// <summary>Rounds half to even, as Unity does.</summary>
		public static int RoundToInt(float f)
		{
			return (int)Math.Round(f);
		}

		internal static float Clamp01(float value)
		{
			return value < 0f ? 0f : (value > 1f ? 1f : value);
		}
	}
}
