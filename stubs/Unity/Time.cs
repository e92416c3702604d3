// Stand-in for the Unity engine: UnityEngine.Time (a virtual clock advanced by EngineLoop).
namespace UnityEngine
{
	/// <summary>Virtual time: each frame adds deltaTime (1/30 s); EngineLoop.RunUntilIdle may jump to the next timer.</summary>
	public static class Time
	{
		public static float deltaTime
		{
			get { return (float)EngineLoop.DeltaTime; }
		}

		public static float realtimeSinceStartup
		{
			get { return (float)EngineLoop.__time; }
		}
	}
}
