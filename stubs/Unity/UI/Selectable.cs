// Stand-in for the Unity engine: UnityEngine.UI.Selectable (base of interactive UI elements).
namespace UnityEngine.UI
{
	/// <summary>An element the user can act on when interactable.</summary>
	public class Selectable : MonoBehaviour
	{
		bool __interactable = true;

		public bool interactable
		{
			get { return __interactable; }
			set { __interactable = value; }
		}
	}
}
