/*
 * Turns the fill image into a highlighted target range within 0..1 and colors it by whether the
 * current value falls inside that range, while moving the line marker as the base class does.
 */
using UnityEngine;
using UnityEngine.UI;

public class ISUIProgressTargetArea : ISUIProgressBar
{
	protected float __areaMin = 0;
	protected float __areaMax = 1;
	protected Color __colorIn = Color.white;
	protected Color __colorOut = Color.red;

	public void initArea(float _min, float _max, Color _in, Color _out)
	{
		__areaMin = _min;
		__areaMax = _max;
		__colorIn = _in;
		__colorOut = _out;

		// Adjust area scale
		float delta = _max - _min;
		Vector3 scale = Vector3.one;
		if (m_lineBarHorizontal) {
			scale.x = delta;
		}
		else {
			scale.y = delta;
		}
		m_progressBar.rectTransform.localScale = scale;
		
		// Adjust area position
		float middle = _min + (_max - _min) / 2;
		m_progressBar.rectTransform.anchoredPosition = Vector2.Lerp(__posMin, __posMax, middle);

		// Set value
		setValue(middle);
	}

	/// <summary>
	/// Leaves fillAmount unchanged; the value only chooses the color, with both bounds counting as
	/// inside.
	/// </summary>
	public override void setValue(float _value)
	{
		// Adjust area color
		Color color = (_value >= __areaMin && _value <= __areaMax) ? __colorIn : __colorOut;
		setColor(color);
		
		// Set line position
		if (m_lineBar != null) {
			m_lineBar.anchoredPosition = Vector2.Lerp(__posMin, __posMax, _value);
		}
	}
}
