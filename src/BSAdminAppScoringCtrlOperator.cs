using System;
using UnityEngine;

/// <summary>
/// Scoring of one heat driven by an operator widget on screen: startHeat stores the heat as running
/// (subclasses tell the number of judges taking part, getNbJudgesOverride, and may ask before
/// starting), and it runs until its operator stops it (stopHeat).
/// </summary>
public class BSAdminAppScoringCtrlOperator : BSAdminAppScoringCtrl
{
	protected MonoBehaviour	__widget;
	protected bool	__running = false;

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
	/// Starts the heat: it is stored as running. _duration and _nbJudges are not kept (the heat has its
	/// own duration).
	/// </summary>
	protected void startHeatRaw(int _duration, int _nbJudges)
	{
		__running = true;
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
