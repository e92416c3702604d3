// Stand-in for the Unity engine: UnityEngine.Sprite (a picture cut from a texture).
namespace UnityEngine
{
	/// <summary>A picture cut from a texture; only its texture is kept.</summary>
	public class Sprite : Object
	{
		Texture2D __texture;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			Sprite s = new Sprite();
			s.__texture = texture;
			return s;
		}

		public Texture2D texture
		{
			get { return __texture; }
		}
	}
}
