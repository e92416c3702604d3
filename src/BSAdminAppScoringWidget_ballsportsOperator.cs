using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Single-game scoring widget of a ball sport: it shows the game it scores and owns the scoring
/// operator of that game. The plays and the score come with the scoring job.
/// </summary>
public class BSAdminAppScoringWidget_ballsportsOperator : MonoBehaviour
{
	public Text m_title;

	protected string __eventId = "";
	protected BSAdminAppScoringCtrlOperator __scoring;

	public void setHeat(string _eventId, BSEventMgtHeat _heat)
	{
		__eventId = _eventId;
		getScoring().setHeat(_heat);
		if (m_title != null) m_title.text = (_heat != null) ? _heat.getName() : "";
	}

	/// <summary>
	/// The operator of this widget, created on first use.
	/// </summary>
	public BSAdminAppScoringCtrl getScoring()
	{
		if (__scoring == null)
		{
			__scoring = new BSAdminAppScoringCtrlOperator(this, BSAdminApp.Instance, BSAdminAppUI.GetInstance());
		}
		return __scoring;
	}
}
