using System.Collections.Generic;

/// <summary>
/// Page content of the judging screens: a few lines of text.
/// </summary>
public class BSJudgingPageView : BSAppScreenPageContentView
{
	public void showLines(List<string> _lines)
	{
		getLayout().emptyLayout();
		for (int i = 0; i < _lines.Count; i++)
		{
			addDivItem(_lines[i], "list_item");
		}
	}
}
