// Stand-in for the Unity engine: UnityEngine.RectTransform (sizes and positions as plain values).
namespace UnityEngine
{
	/// <summary>A Transform with a size and an anchored position as plain values; no layout is computed.</summary>
	public class RectTransform : Transform
	{
		public enum Axis
		{
			Horizontal = 0,
			Vertical = 1
		}

		Vector2 __sizeDelta = new Vector2(100, 100);
		Vector3 __anchoredPosition3D;

		public Vector2 anchoredPosition
		{
			get { return new Vector2(__anchoredPosition3D.x, __anchoredPosition3D.y); }
			set { __anchoredPosition3D = new Vector3(value.x, value.y, __anchoredPosition3D.z); }
		}

		public Vector3 anchoredPosition3D
		{
			get { return __anchoredPosition3D; }
			set { __anchoredPosition3D = value; }
		}

		/// <summary>The local rectangle, pivot at the centre.</summary>
		public Rect rect
		{
			get { return new Rect(-__sizeDelta.x * 0.5f, -__sizeDelta.y * 0.5f, __sizeDelta.x, __sizeDelta.y); }
		}

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			if (axis == Axis.Horizontal)
				__sizeDelta.x = size;
			else
				__sizeDelta.y = size;
		}

		internal override void copyValuesFrom(Transform _o)
		{
			base.copyValuesFrom(_o);
			RectTransform r = _o as RectTransform;
			if (r != null)
			{
				__sizeDelta = r.__sizeDelta;
				__anchoredPosition3D = r.__anchoredPosition3D;
			}
		}
	}
}
