using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scoring of one heat on this device: the heat it operates and the scoring rules of its round,
/// with the app and UI it works with. The head-judge and single-game screens list their operators
/// through it.
/// </summary>
public class BSAdminAppScoringCtrl
{
	protected BSAdminApp	__app;
	protected BSAdminAppUI	__uiCtrl;
	protected BSEventMgtHeat	__heat;
	protected BSEventMgtScoringRules	__rules;

	//----------------------------------------------------------------------------------------------------
	public BSAdminAppScoringCtrl(BSAdminApp _app, BSAdminAppUI _uiCtrl)
	{
		__app = _app;
		__uiCtrl = _uiCtrl;
	}

	//----------------------------------------------------------------------------------------------------
	protected BSAdminApp getApp() { return __app; }
	protected BSAdminAppUI getUICtrl() { return __uiCtrl; }

	//----------------------------------------------------------------------------------------------------
	/// <summary>
	/// The heat operated, null when none.
	/// </summary>
	public BSEventMgtHeat getHeat() { return __heat; }

	public virtual void setHeat(BSEventMgtHeat _heat) { __heat = _heat; }

	/// <summary>
	/// The rules of the heat's round, null when unknown.
	/// </summary>
	public BSEventMgtScoringRules getRules() { return __rules; }

	public void setRules(BSEventMgtScoringRules _rules) { __rules = _rules; }

	/// <summary>
	/// Stores the heat as it is now (ranking included).
	/// </summary>
	public void save(Action<int> _callback = null)
	{
		__heat.computeRanking();
		getApp().heat_save(__heat, delegate(int _error)
		{
			if (_error != BSApp.ERROR_NONE) Debug.LogError("Heat not saved: " + _error);
			if (_callback != null) _callback(_error);
		});
	}
}
