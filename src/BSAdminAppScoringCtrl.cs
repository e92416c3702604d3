using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scoring of one heat on this device: the heat it operates, with the app and UI it works with.
/// The head-judge and single-game screens list their operators through it.
/// </summary>
public class BSAdminAppScoringCtrl
{
	protected BSAdminApp	__app;
	protected BSAdminAppUI	__uiCtrl;
	protected BSEventMgtHeat	__heat;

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
}
