// Stand-in for the Unity engine: UnityEngine.Sprite (a texture region).
namespace UnityEngine
{
	/// <summary>A rectangle of a texture with a pivot.</summary>
	public class Sprite : Object
	{
		Texture2D __texture;
		Rect __rect;
		Vector2 __pivot;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			Sprite s = new Sprite();
			s.__texture = texture;
			s.__rect = rect;
			s.__pivot = pivot;
			return s;
		}

		public Texture2D texture
		{
			get { return __texture; }
		}

		public Rect rect
		{
			get { return __rect; }
		}

		/// <summary>In pixels from the rect's corner, as Unity reports it.</summary>
		public Vector2 pivot
		{
			get { return new Vector2(__pivot.x * __rect.width, __pivot.y * __rect.height); }
		}
	}
}
