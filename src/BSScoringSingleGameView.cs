/*
 * Shows or hides the scoring widget for a single heat: setHeat makes it visible and gives it the
 * event id and heat, hideHeat hides it. Both do nothing when no widget is assigned.
 */
using UnityEngine;
using ISToolkit;

public class BSScoringSingleGameView : BSAppScreenPageContentView
{
	public BSAdminAppScoringWidget_ballsportsOperator m_scoring;

	protected BSScoringSingleGameController getCtrl()
	{
		return __ctrl as BSScoringSingleGameController;
	}

	public void hideHeat()
	{
		if (m_scoring != null)
		{
			m_scoring.gameObject.SetActive(false);
		}
	}

	public void setHeat(string _eventId, BSEventMgtHeat _heat)
	{
		if (m_scoring != null)
		{
			m_scoring.gameObject.SetActive(true);
			m_scoring.setHeat(_eventId, _heat);
		}
	}
}
