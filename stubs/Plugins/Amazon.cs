// Stand-in for the AWS SDK for Unity: the app's images go to the backend stand-in over HTTP (see ISAWS).
namespace Amazon {
	/// <summary>Attaches the SDK to a scene object; nothing to attach in the stand-in.</summary>
	public class UnityInitializer {
		public static void AttachToGameObject(UnityEngine.GameObject _go) {
		}
	}
}
