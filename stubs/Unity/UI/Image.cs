// Stand-in for the Unity engine: UnityEngine.UI.Image (holds its sprite and fill amount).
namespace UnityEngine.UI
{
	/// <summary>A picture element.</summary>
	public class Image : Graphic
	{
		Sprite __sprite;
		float __fillAmount = 1f;

		public Sprite sprite
		{
			get { return __sprite; }
			set { __sprite = value; }
		}

		/// <summary>Clamped to [0, 1].</summary>
		public float fillAmount
		{
			get { return __fillAmount; }
			set { __fillAmount = Mathf.Clamp01(value); }
		}
	}
}
