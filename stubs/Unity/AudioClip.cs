// Stand-in for the Unity engine: UnityEngine.AudioClip (type only; no sound here).
namespace UnityEngine
{
	/// <summary>A sound asset (none are loaded in this build).</summary>
	public class AudioClip : Object
	{
	}
}
