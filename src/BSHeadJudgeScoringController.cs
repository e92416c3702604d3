using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Head-judge operator screen: the heats being scored on this device, each through one scoring
/// operator with its widget. The head judge picks the heats (active ones, or in review mode the
/// finished ones pending validation), starts them (the judge operator asks when fewer judges are
/// connected than expected), enters the judges' run scores, interferences, deductions, forced ranks,
/// workout finals and line-ups, ends each heat when its time is over and validates it. Each change is
/// stored at once. The config popup's settings apply when a heat ends (auto validation) and on
/// validation (auto print, auto start of the next heat). BSAdminAppUI asks it for the active heats and operators, pauses
/// its input while the config popup is open, and forwards the interference and deduction actions of
/// the popups. Commands name a heat by its place on screen (_heat, 0 = first) and a rider by its
/// place in the heat.
/// </summary>
public class BSHeadJudgeScoringController : BSAdminAppScreenPageContentCtrl {
	public const string PARAM_REVIEW_MODE			= "review_mode";

	protected bool __reviewMode = false;
	protected bool __readInput = true;
	protected List<BSAdminAppScoringCtrlOperator> __operators = new List<BSAdminAppScoringCtrlOperator>();

	public BSHeadJudgeScoringController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_headjudge_scoring");
	}

	protected BSHeadJudgeScoringView getView() {
		return(__view as BSHeadJudgeScoringView);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		bool reviewMode = _params.ContainsKey(PARAM_REVIEW_MODE) ? (bool)_params[PARAM_REVIEW_MODE] : __reviewMode;
		if(reviewMode != __reviewMode) {
			while(__operators.Count > 0) removeOperator(__operators[0]);
		}
		__reviewMode = reviewMode;
		getUICtrl().updateCurrentScreenParamsValue(PARAM_REVIEW_MODE, __reviewMode);

		initHeaders("");
		getUICtrl().initTopBarActionBtn(BSTopBarController.BtnAction.SettingsRight, BSAdminAppUI.POPUP_NAME_HEADJUDGE_CONFIG, "right", null);
		getView().showScreen();
		__app.onScreenOpened(getScreenCode(), getUICtrl().getSelectedEvent());
		refresh();
		if(__operators.Count == 0) onBtnAddHeat();
	}

	protected void refresh() {
		List<string> lines = new List<string>();
		if(__reviewMode) lines.Add(ISLocalization.Localize("headjudge_scoring_review_mode"));
		if(__operators.Count == 0) lines.Add(ISLocalization.Localize("headjudge_scoring_no_heat"));
		getView().showLines(lines);
	}

	//------------------------------------------------------//
	// OPERATING HEATS										//
	//------------------------------------------------------//

	/// <summary>
	/// Picks one more heat to operate: an active one, or in review mode a finished one.
	/// </summary>
	public void onBtnAddHeat() {
		Action<bool, string, string> onChosen = delegate(bool _ok, string _divisionId, string _heatId) {
			if(_ok) addHeat(_divisionId, _heatId, false);
		};
		if(__reviewMode) getUICtrl().popupInputEventHeatsFinishedPending(onChosen);
		else getUICtrl().popupInputEventActiveHeats("headjudge_scoring_choose_heat_title", "headjudge_scoring_choose_heat_selection", onChosen);
	}

	protected void addHeat(string _divisionId, string _heatId, bool _start) {
		getApp().heat_get(_divisionId, _heatId, delegate(BSEventMgtHeat _heat, BSEventMgtAction_round _round) {
			if(_heat == null || !isViewInit()) return;
			GameObject go = new GameObject("heat_" + _heatId);
			go.transform.SetParent(getView().transform, false);
			BSAdminAppScoringWidget_judgeOperator widget = go.AddComponent<BSAdminAppScoringWidget_judgeOperator>();
			BSAdminAppScoringCtrlOperator_judge op = new BSAdminAppScoringCtrlOperator_judge(widget, getApp(), getUICtrl());
			op.setHeat(_heat);
			op.setRules(_round.getRules());
			widget.setOperator(op);
			__operators.Add(op);
			refresh();
			if(_start) op.startHeat();
		});
	}

	protected void removeOperator(BSAdminAppScoringCtrlOperator _op) {
		__operators.Remove(_op);
		UnityEngine.Object.Destroy(_op.getWidgetObject().gameObject);
	}

	protected BSAdminAppScoringCtrlOperator getOperator(int _heat) {
		return(_heat >= 0 && _heat < __operators.Count ? __operators[_heat] : null);
	}

	protected BSAdminAppScoringCtrlOperator findOperator(string _heatId) {
		for(int i = 0; i < __operators.Count; i++) {
			if(__operators[i].getHeat().getId() == _heatId) return(__operators[i]);
		}
		return(null);
	}

	protected BSEventMgtHeatParticipant getRider(BSAdminAppScoringCtrl _op, int _rider) {
		List<BSEventMgtHeatParticipant> riders = _op.getHeat().getParticipants();
		return(_rider >= 0 && _rider < riders.Count ? riders[_rider] : null);
	}

	/// <summary>
	/// The operators of the heats handled on this device. _saveStatus stores their heats first.
	/// </summary>
	public List<BSAdminAppScoringCtrl> getScoringOperators(bool _saveStatus = false) {
		if(_saveStatus) {
			for(int i = 0; i < __operators.Count; i++) __operators[i].save();
		}
		return(new List<BSAdminAppScoringCtrl>(__operators));
	}

	public List<BSEventMgtHeat> getOperatingHeats() {
		List<BSEventMgtHeat> _heats = new List<BSEventMgtHeat>();
		for(int i = 0; i < __operators.Count; i++) {
			BSEventMgtHeat _heat = __operators[i].getHeat();
			if(_heat != null) _heats.Add(_heat);
		}
		return(_heats);
	}

	/// <summary>
	/// The operating heat at that index, active heats first; null when there is none.
	/// </summary>
	public BSEventMgtHeat getActiveHeat(int _atIndex = 0) {
		List<BSEventMgtHeat> _heats = getOperatingHeats();
		if(_atIndex < 0 || _atIndex >= _heats.Count) return(null);
		_heats.Sort(delegate(BSEventMgtHeat a, BSEventMgtHeat b) {
			return(a.CompareActive(b));
		});
		return(_heats[_atIndex]);
	}

	/// <summary>
	/// Snapshot of the first active heat under "current", for the other devices; empty when none.
	/// </summary>
	public JSONObject getActiveOperating() {
		JSONObject _ret = new JSONObject();
		BSEventMgtHeat _heat = getActiveHeat(0);
		if(_heat != null) {
			BSDelegationHeatInfo _info = new BSDelegationHeatInfo();
			_info.initFromHeat(_heat);
			_ret.AddField("current", _info.exportToJSON());
		}
		return(_ret);
	}

	/// <summary>
	/// Ids of the operating heats, as "divisionId;heatId" when _addDivisionId is set.
	/// </summary>
	public List<string> getOperatingHeatsIds(bool _addDivisionId = true) {
		List<string> _ids = new List<string>();
		List<BSEventMgtHeat> _heats = getOperatingHeats();
		for(int i = 0; i < _heats.Count; i++) {
			string _id = _heats[i].getId();
			if(_addDivisionId) _id = _heats[i].getDivisionId() + ";" + _id;
			_ids.Add(_id);
		}
		return(_ids);
	}

	//------------------------------------------------------//
	// HEAT RUNNING											//
	//------------------------------------------------------//

	public void onBtnStart(int _heat = 0) {
		BSAdminAppScoringCtrlOperator op = getOperator(_heat);
		if(op != null && !__reviewMode) op.startHeat();
	}

	/// <summary>
	/// The heat's time is over: it is stored as finished, and validated at once when the config
	/// asks for it.
	/// </summary>
	public void onBtnEnd(int _heat = 0) {
		BSAdminAppScoringCtrlOperator op = getOperator(_heat);
		if(op == null || !op.isRunning()) return;
		op.stopHeat(delegate(int _error) {
			getApp().getJudgingMgr().send(getActiveOperating());
			if(getApp().cache_getJudgeAutoValidation()) validated(op, _error);
		});
	}

	/// <summary>
	/// Ends and stores the heat, takes it off this device, then prints it and starts the next heat
	/// when the config asks for it.
	/// </summary>
	public void onBtnValidate(int _heat = 0) {
		BSAdminAppScoringCtrlOperator op = getOperator(_heat);
		if(op != null) op.stopHeat(delegate(int _error) { validated(op, _error); });
	}

	/// <summary>
	/// The heat was stored as finished (_error: the save's result): it is taken off this device, then
	/// printed and the next heat started when the config asks for it.
	/// </summary>
	protected void validated(BSAdminAppScoringCtrlOperator _op, int _error) {
		if(_error != BSApp.ERROR_NONE) {
			getUICtrl().popupInformation("headjudge_scoring_popup_error_title", "headjudge_scoring_popup_error_save");
			return;
		}
		removeOperator(_op);
		if(isViewInit()) refresh();
		if(getApp().cache_getJudgeAutoPrint()) getUICtrl().print_heat(_op.getHeat(), delegate(bool _printed) {}, getApp().cache_getJudgePrintCopies());
		if(!__reviewMode && getApp().cache_getJudgeAutoStartNext()) startNextHeat();
	}

	/// <summary>
	/// Operates and starts the first active heat of the event not operated yet.
	/// </summary>
	protected void startNextHeat() {
		getApp().getAllActiveHeatsForEvent(getUICtrl().getSelectedEvent(), false, false, delegate(int _error, Dictionary<string, string> _heats) {
			List<string> operating = getOperatingHeatsIds(true);
			foreach(string key in _heats.Keys) {
				if(operating.Contains(key)) continue;
				string[] ids = key.Split(';');
				addHeat(ids[0], ids[1], true);
				return;
			}
		});
	}

	//------------------------------------------------------//
	// SCORES												//
	//------------------------------------------------------//

	/// <summary>
	/// A judge's score of a rider's run (run and judge 0-based); the judge can be changed in the popup.
	/// </summary>
	public void onBtnScore(int _rider, int _run, int _judge = 0, int _heat = 0) {
		BSAdminAppScoringCtrlOperator op = getOperator(_heat);
		BSEventMgtHeatParticipant rider = op != null ? getRider(op, _rider) : null;
		if(rider == null || !__readInput) return;
		string color = rider.isJudgingEmpty() ? "" : rider.getJudging().getJerseyColor();
		getUICtrl().popupInputRunScore(_run, color, _judge, Math.Max(0f, rider.getRun(_run).getJudgeScore(_judge)), delegate(bool _ok, int _judgeIndex, float _score) {
			if(!_ok) return;
			rider.setJudgeScore(_run, _judgeIndex, _score);
			op.save();
		}, BSAdminAppConfig.NB_JUDGES_MAX, 10, rider.getName(false, false), op.getRules() as BSEventMgtScoringRules_judging);
	}

	/// <summary>
	/// A judge's score and the tricks of a rider's run.
	/// </summary>
	public void onBtnTricksScore(int _rider, int _run, int _judge = 0, int _heat = 0) {
		BSAdminAppScoringCtrlOperator op = getOperator(_heat);
		BSEventMgtHeatParticipant rider = op != null ? getRider(op, _rider) : null;
		if(rider == null || !__readInput) return;
		string color = rider.isJudgingEmpty() ? "" : rider.getJudging().getJerseyColor();
		getUICtrl().popupInputRunTricksScore(_run, color, _judge, op.getRules() as BSEventMgtScoringRules_judging, rider.getRun(_run), delegate(bool _ok, BSEventMgtHeatRun _scored) {
			if(_ok) op.save();
		}, BSAdminAppConfig.NB_JUDGES_MAX, rider.getName(false, false));
	}

	public void onBtnForceRank(int _heat = 0) {
		BSAdminAppScoringCtrlOperator op = getOperator(_heat);
		if(op == null) return;
		getUICtrl().popupHeadJudgeForceRank(op.getHeat(), delegate(bool _ok, int[] _ranks) {
			if(!_ok) return;
			op.getHeat().setForcedRanks(_ranks);
			op.save();
		});
	}

	public void onBtnWorkoutFinal(int _rider, int _heat = 0) {
		BSAdminAppScoringCtrlOperator op = getOperator(_heat);
		BSEventMgtHeatParticipant rider = op != null ? getRider(op, _rider) : null;
		if(rider == null) return;
		getUICtrl().popupInputWorkoutFinal(0, 0f, 0f, delegate(bool _ok, int _reps, float _time, float _timeTieBreaker) {
			if(!_ok) return;
			rider.setWorkoutFinal(_reps, _time, _timeTieBreaker);
			op.save();
		});
	}

	public void onBtnWorkoutInfo(int _heat = 0) {
		BSAdminAppScoringCtrlOperator op = getOperator(_heat);
		if(op != null) getUICtrl().popupWorkoutInfo(op.getHeat());
	}

	/// <summary>
	/// The line-up of a team for this game, from its roster.
	/// </summary>
	public void onBtnLineUp(int _rider, int _heat = 0) {
		BSAdminAppScoringCtrlOperator op = getOperator(_heat);
		BSEventMgtHeatParticipant rider = op != null ? getRider(op, _rider) : null;
		if(rider == null) return;
		getUICtrl().popupEditTeamLineUp(rider, delegate(bool _ok, Dictionary<string, string> _lineup) {
			if(!_ok) return;
			rider.setLineup(_lineup);
			op.save();
		});
	}

	public void onBtnServer() {
		getUICtrl().showPage_headJudgeServer();
	}

	//------------------------------------------------------//
	// INPUT AND CONFIG										//
	//------------------------------------------------------//

	/// <summary>
	/// Stops or restores the reading of the scoring input (paused while a popup is open).
	/// </summary>
	public void activateReadInput(bool _activate, bool _force) {
		__readInput = _activate;
	}

	/// <summary>
	/// Called once the head-judge config has been saved; it is read again when it applies.
	/// </summary>
	public void uiConfigHasBeenUpdated() {
		refresh();
	}

	//------------------------------------------------------//
	// INTERFERENCES AND DEDUCTIONS (from the popups)		//
	//------------------------------------------------------//

	public void onBtnInterferences(int _heat = 0) {
		BSAdminAppScoringCtrlOperator op = getOperator(_heat);
		if(op != null) openInterferences(op, false);
	}

	/// <summary>
	/// Opens (or, when already open on that heat, refreshes) the interference popup of a heat.
	/// </summary>
	protected void openInterferences(BSAdminAppScoringCtrlOperator _op, bool _refresh) {
		BSEventMgtHeat heat = _op.getHeat();
		Action<bool, Dictionary<string, object>> onAdd = delegate(bool _ok, Dictionary<string, object> _values) {
			BSEventMgtHeatParticipant rider = getRider(_op, (int)_values[BSPopupInterferenceAdd.PARAM_RIDER_INDEX]);
			if(!_ok || rider == null) return;
			heat.addInterference(new BSEventMgtHeatInterference(rider.getUserId(), (int)_values[BSPopupInterferenceAdd.PARAM_RUN_INDEX], -1));
			changed(_op);
		};
		Action<bool, Dictionary<string, object>> onSet = delegate(bool _ok, Dictionary<string, object> _values) {
			BSEventMgtHeatInterference old = _values[BSPopupInterferenceSet.PARAM_INTERFERENCE] as BSEventMgtHeatInterference;
			if(!_ok || old == null) return;
			heat.removeInterference(old);
			heat.addInterference(new BSEventMgtHeatInterference(old.getIdUser(), old.getRunIndex(), (int)_values[BSPopupInterferenceSet.PARAM_JUDGE]));
			changed(_op);
		};
		if(_refresh) getUICtrl().popupInterferenceManage_refresh(heat, onAdd, onSet);
		else getUICtrl().popupInterferenceManage(heat, onAdd, onSet);
	}

	protected void changed(BSAdminAppScoringCtrlOperator _op) {
		_op.save();
		openInterferences(_op, true);
	}

	/// <summary>
	/// The _slot-th interference (0-based) of a rider on a run, null when none.
	/// </summary>
	protected BSEventMgtHeatInterference findInterference(BSAdminAppScoringCtrl _op, int _riderIndex, int _runIndex, int _slot) {
		BSEventMgtHeatParticipant rider = getRider(_op, _riderIndex);
		List<BSEventMgtHeatInterference> all = _op.getHeat().getInterferences();
		for(int i = 0; rider != null && i < all.Count; i++) {
			if(all[i].getIdUser() == rider.getUserId() && all[i].getRunIndex() == _runIndex && _slot-- == 0) return(all[i]);
		}
		return(null);
	}

	/// <summary>
	/// Opens the interference again to change the judge it is given to.
	/// </summary>
	public void reopenInterference(string _heatId, int _riderIndex, int _runIndex, int _slot) {
		BSAdminAppScoringCtrlOperator op = findOperator(_heatId);
		BSEventMgtHeatInterference interference = op != null ? findInterference(op, _riderIndex, _runIndex, _slot) : null;
		if(interference == null) return;
		getUICtrl().popupInterferenceSet(op.getHeat(), interference, interference.getJudgeIndex(), delegate(bool _ok, Dictionary<string, object> _values) {
			if(!_ok) return;
			op.getHeat().removeInterference(interference);
			op.getHeat().addInterference(new BSEventMgtHeatInterference(interference.getIdUser(), _runIndex, (int)_values[BSPopupInterferenceSet.PARAM_JUDGE]));
			changed(op);
		});
	}

	public void deleteInterference(string _heatId, int _riderIndex, int _runIndex, int _slot) {
		BSAdminAppScoringCtrlOperator op = findOperator(_heatId);
		BSEventMgtHeatInterference interference = op != null ? findInterference(op, _riderIndex, _runIndex, _slot) : null;
		if(interference == null) return;
		op.getHeat().removeInterference(interference);
		changed(op);
	}

	/// <summary>
	/// A deduction of _value points from a rider's total.
	/// </summary>
	public void addDeduction(string _heatId, int _riderIndex, string _name, int _value) {
		BSAdminAppScoringCtrlOperator op = findOperator(_heatId);
		BSEventMgtHeatParticipant rider = op != null ? getRider(op, _riderIndex) : null;
		if(rider == null) return;
		rider.getDeductions().Add(_name + ";" + _value.ToString());
		changed(op);
	}

	public void delDeduction(string _heatId, int _riderIndex, int _index) {
		BSAdminAppScoringCtrlOperator op = findOperator(_heatId);
		BSEventMgtHeatParticipant rider = op != null ? getRider(op, _riderIndex) : null;
		if(rider == null || _index < 0 || _index >= rider.getDeductions().Count) return;
		rider.getDeductions().RemoveAt(_index);
		changed(op);
	}
}
