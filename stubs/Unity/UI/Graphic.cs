// Stand-in for the Unity engine: UnityEngine.UI.Graphic (base of drawn UI elements; nothing is drawn).
namespace UnityEngine.UI
{
	/// <summary>A UI element with a colour.</summary>
	public class Graphic : MonoBehaviour
	{
		Color __color = Color.white;

		public Color color
		{
			get { return __color; }
			set { __color = value; }
		}

		public RectTransform rectTransform
		{
			get { return (RectTransform)transform; }
		}
	}
}
