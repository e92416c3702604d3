// Stand-in for the Unity engine: UnityEngine.YieldInstruction, base of the things a coroutine may yield.
namespace UnityEngine
{
	/// <summary>Base of WaitForSeconds, AsyncOperation and Coroutine.</summary>
	public class YieldInstruction
	{
	}
}
