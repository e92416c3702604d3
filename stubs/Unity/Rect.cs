// Stand-in for the Unity engine: UnityEngine.Rect.
namespace UnityEngine
{
	/// <summary>A rectangle: position (x, y) and size (width, height).</summary>
	public struct Rect
	{
		float __x;
		float __y;
		float __width;
		float __height;

		public Rect(float x, float y, float width, float height)
		{
			__x = x;
			__y = y;
			__width = width;
			__height = height;
		}

		public float width { get { return __width; } }
		public float height { get { return __height; } }

		public Vector2 position
		{
			get { return new Vector2(__x, __y); }
		}

		public Vector2 size
		{
			get { return new Vector2(__width, __height); }
		}

		public float yMin
		{
			get { return __y; }
		}

		public float yMax
		{
			get { return __y + __height; }
		}
	}
}
