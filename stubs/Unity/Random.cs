// Stand-in for the Unity engine: UnityEngine.Random.
namespace UnityEngine
{
	/// <summary>Random numbers.</summary>
	public static class Random
	{
		static readonly System.Random s_random = new System.Random();

		/// <summary>An int in [min, max) (min when max &lt;= min).</summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : s_random.Next(min, max);
		}
	}
}
