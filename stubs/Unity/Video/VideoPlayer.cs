// Stand-in for the Unity engine: UnityEngine.Video (placeholder; the namespace is imported, nothing of it is used).
namespace UnityEngine.Video
{
	/// <summary>Placeholder: no video playback.</summary>
	public class VideoPlayer : Behaviour
	{
	}
}
