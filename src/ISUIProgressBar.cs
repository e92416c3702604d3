/*
 * Shows a value in 0..1 as an Image fill and, optionally, moves a marker line between two
 * endpoints computed in Awake from this component's rect.
 */
using UnityEngine;
using UnityEngine.UI;

public class ISUIProgressBar : MonoBehaviour
{
	public Image m_progressBar;
	public RectTransform m_lineBar;
	public bool m_lineBarHorizontal = true;

	protected Vector2 __posMax = Vector2.zero;
	protected Vector2 __posMin = Vector2.zero;

	protected void Awake()
	{
		Rect rect = GetComponent<RectTransform>().rect;
		if (m_lineBarHorizontal) {
			// Endpoints sit half the size either side of the center; for example, a 200-wide bar
			// gives -100 and 100, so a value of 0.25 puts the line at -50.
			__posMax.x = rect.width / 2;
			__posMin.x = -rect.width / 2;
		}
		else {
			__posMax.y = rect.height / 2;
			__posMin.y = -rect.height / 2;
		}
	}

	public virtual void setValue(float _value)
	{
		m_progressBar.fillAmount = _value;

		// Set line position
		if (m_lineBar != null) {
			// Vector2.Lerp clamps values outside 0..1 to the endpoints.
			m_lineBar.anchoredPosition = Vector2.Lerp(__posMin, __posMax, _value);
		}
	}

	public void setColor(Color _color)
	{
		m_progressBar.color = _color;
	}
}
