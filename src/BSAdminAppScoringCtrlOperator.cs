using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scoring of one heat driven by an operator widget on screen: it starts the heat for its duration
/// (minutes) with the number of judges taking part. Subclasses tell the judges' number
/// (getNbJudgesOverride) and may ask before starting (startHeat). The heat runs until its operator
/// stops it.
/// </summary>
public class BSAdminAppScoringCtrlOperator : BSAdminAppScoringCtrl
{
	protected MonoBehaviour	__widget;
	protected bool	__running = false;
	protected int	__duration = 0;
	protected int	__nbJudges = 0;

	//----------------------------------------------------------------------------------------------------
	public BSAdminAppScoringCtrlOperator(MonoBehaviour _widget, BSAdminApp _app, BSAdminAppUI _uiCtrl)
	: base(_app, _uiCtrl)
	{
		__widget = _widget;
	}

	public MonoBehaviour getWidgetObject() { return __widget; }

	public bool isRunning() { return __running; }

	//----------------------------------------------------------------------------------------------------
	/// <summary>
	/// Number of judges scoring the heat; the plain operator has none.
	/// </summary>
	protected virtual int getNbJudgesOverride()
	{
		return 0;
	}

	//----------------------------------------------------------------------------------------------------
	public virtual void startHeat(int _param = 0)
	{
		if (__heat == null) return;
		startHeatRaw(__heat.getDuration(), getNbJudgesOverride());
	}

	/// <summary>
	/// Runs the heat for _duration with _nbJudges judges: it is stored as running.
	/// </summary>
	protected void startHeatRaw(int _duration, int _nbJudges)
	{
		__running = true;
		__duration = _duration;
		__nbJudges = _nbJudges;
		__heat.setStatus(BSEventMgtHeat.HeatStatus.running);
		save();
	}

	/// <summary>
	/// Ends the heat: stored as finished.
	/// </summary>
	public void stopHeat(Action<int> _callback = null)
	{
		__running = false;
		__heat.setStatus(BSEventMgtHeat.HeatStatus.finished);
		save(_callback);
	}
}
