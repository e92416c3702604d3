// Stand-in for the Unity engine: UnityEngine.AudioSource (no sound output; holds the clip).
namespace UnityEngine
{
	/// <summary>Plays nothing; keeps the clip.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }

		/// <summary>No audio device: nothing is played.</summary>
		public void Play()
		{
		}

		public void Stop()
		{
		}
	}
}
