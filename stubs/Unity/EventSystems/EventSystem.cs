// Stand-in for the Unity engine: UnityEngine.EventSystems (placeholder; the namespace is imported, nothing of it is used).
namespace UnityEngine.EventSystems
{
	/// <summary>Placeholder: input events are not simulated (the host calls methods directly).</summary>
	public class EventSystem : MonoBehaviour
	{
	}
}
