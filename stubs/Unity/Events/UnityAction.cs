// Stand-in for the Unity engine: UnityEngine.Events.UnityAction delegates.
namespace UnityEngine.Events
{
	/// <summary>A listener without argument.</summary>
	public delegate void UnityAction();

	/// <summary>A listener with one argument.</summary>
	public delegate void UnityAction<T0>(T0 arg0);
}
