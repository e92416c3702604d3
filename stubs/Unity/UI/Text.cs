// Stand-in for the Unity engine: UnityEngine.UI.Text (holds its string).
namespace UnityEngine.UI
{
	/// <summary>A label; what the user would read is its text.</summary>
	public class Text : Graphic
	{
		string __text = "";

		public string text
		{
			get { return __text; }
			set { __text = value; }
		}
	}
}
