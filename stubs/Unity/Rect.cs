// Stand-in for the Unity engine: UnityEngine.Rect.
using System.Globalization;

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

		public float x { get { return __x; } set { __x = value; } }
		public float y { get { return __y; } set { __y = value; } }
		public float width { get { return __width; } set { __width = value; } }
		public float height { get { return __height; } set { __height = value; } }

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

		public override string ToString()
		{
			return "(x:" + __x.ToString("F2", CultureInfo.InvariantCulture) + ", y:" + __y.ToString("F2", CultureInfo.InvariantCulture) + ", width:" + __width.ToString("F2", CultureInfo.InvariantCulture) + ", height:" + __height.ToString("F2", CultureInfo.InvariantCulture) + ")";
		}
	}
}
