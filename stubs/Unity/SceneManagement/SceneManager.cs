// Stand-in for the Unity engine: UnityEngine.SceneManagement.SceneManager (scenes are builders registered with EngineLoop).
namespace UnityEngine.SceneManagement
{
	/// <summary>Loads scenes registered through EngineLoop.RegisterScene.</summary>
	public static class SceneManager
	{
		/// <summary>Builds the registered scene during the next frame; logs Unity's error and returns null for an unknown name.</summary>
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return EngineLoop.LoadSceneAsync(sceneName);
		}

		/// <summary>Destroys (at the end of the frame) the root objects that the scene's build created.</summary>
		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			return EngineLoop.UnloadScene(sceneName);
		}
	}
}
