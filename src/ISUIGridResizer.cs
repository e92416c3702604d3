/*
 * Every frame, shrinks a GridLayoutGroup's cells in 5-unit steps from the configured maximum until
 * all children of the RectTransform fit, then applies that size and the spacing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ISUIGridResizer : MonoBehaviour
{
	public int m_maxWidth;
	public int m_maxHeight;
	public int m_spacing;

	protected RectTransform __rectTransform = null;
	protected GridLayoutGroup __layout = null;

	// -------------------------------------------------------
	// Resizes the grid cells to fit all children
	// -------------------------------------------------------
	public void Update()
	{
		// Both components are looked up once, on the first Update.
		if (__rectTransform == null) {
			__rectTransform = GetComponent<RectTransform>();
			__layout = GetComponent<GridLayoutGroup>();
		}

		// Init
		float mainWidth = __rectTransform.rect.width;
		float mainHeight = __rectTransform.rect.height;

		float itemWidth = m_maxWidth;
		float itemHeight = m_maxHeight;

		// n cells need n*size+(n-1)*spacing, so the count per side is
		// floor((side+spacing)/(size+spacing)); for example, width 300, size 100 and spacing 10
		// give floor(310/110)=2.
		int itemsInRow = Mathf.FloorToInt((mainWidth + m_spacing) / (itemWidth + m_spacing));
		int itemsInColumn = Mathf.FloorToInt((mainHeight + m_spacing) / (itemHeight + m_spacing));
		int itemsMax = itemsInRow * itemsInColumn;
		int itemsAll =__rectTransform.childCount;

		// Check
		while (itemsMax < itemsAll) {
			itemWidth -= 5;
			itemHeight -= 5;

			// If shrinking reaches zero without fitting, the maximum size is restored instead of
			// applying a non-positive cell.
			if (itemWidth <= 0 || itemHeight <= 0) {
				itemWidth = m_maxWidth;
				itemHeight = m_maxHeight;
				break;
			}

			itemsInRow = Mathf.FloorToInt((mainWidth + m_spacing) / (itemWidth + m_spacing));
			itemsInColumn = Mathf.FloorToInt((mainHeight + m_spacing) / (itemHeight + m_spacing));
			itemsMax = itemsInRow * itemsInColumn;
			itemsAll =__rectTransform.childCount;

		}
		
		// Resize
		if (__layout != null) {
			__layout.cellSize = new Vector2(itemWidth, itemHeight);
			__layout.spacing = new Vector2(m_spacing, m_spacing);
		}
	}
}
