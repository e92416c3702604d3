// Stand-in for the Unity engine: the TMPro text package (placeholder; the namespace is imported, nothing of it is used).
namespace TMPro
{
	/// <summary>Placeholder: texts use UnityEngine.UI.Text.</summary>
	public class TextMeshProUGUI : UnityEngine.UI.Graphic
	{
	}
}
