/*
 * Adds one division summary item built from the given event model to the page content.
 */
using UnityEngine;
using UnityEngine.UI;

public class BSEventSummaryView : BSAppScreenPageContentView
{
	public void addDivisionSummary(BSEventMgrModel _model)
	{
		addDivItem(_model, "div_division_summary", null, true, true);
	}
}
