// Stand-in for the Unity engine: UnityEngine.WaitForSeconds (resumes a coroutine after virtual seconds).
namespace UnityEngine
{
	/// <summary>Yielded by a coroutine: it resumes in the first frame where the virtual time reaches the start time plus seconds.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float __seconds;

		public WaitForSeconds(float seconds)
		{
			__seconds = seconds;
		}
	}
}
