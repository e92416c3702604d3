// Stand-in for the Unity engine: UnityEngine.Behaviour, the base of MonoBehaviour (no enabled flag: the code sets none).
namespace UnityEngine
{
	/// <summary>A component that runs while its GameObject is active in the hierarchy.</summary>
	public class Behaviour : Component
	{
	}
}
