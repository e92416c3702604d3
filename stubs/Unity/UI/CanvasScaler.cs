// Stand-in for the Unity engine: UnityEngine.UI.CanvasScaler (reference resolution as a plain value).
namespace UnityEngine.UI
{
	/// <summary>The canvas's reference resolution (Unity's default 800x600); no scaling is computed.</summary>
	public class CanvasScaler : MonoBehaviour
	{
		Vector2 __referenceResolution = new Vector2(800, 600);

		public Vector2 referenceResolution
		{
			get { return __referenceResolution; }
			set { __referenceResolution = value; }
		}
	}
}
