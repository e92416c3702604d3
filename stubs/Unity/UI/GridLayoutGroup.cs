// Stand-in for the Unity engine: UnityEngine.UI.GridLayoutGroup (cell size and spacing as plain values).
namespace UnityEngine.UI
{
	/// <summary>Grid layout settings; no layout is computed.</summary>
	public class GridLayoutGroup : MonoBehaviour
	{
		Vector2 __cellSize = new Vector2(100, 100);
		Vector2 __spacing = Vector2.zero;

		public Vector2 cellSize
		{
			get { return __cellSize; }
			set { __cellSize = value; }
		}

		public Vector2 spacing
		{
			get { return __spacing; }
			set { __spacing = value; }
		}
	}
}
