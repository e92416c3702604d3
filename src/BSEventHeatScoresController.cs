using System;
using System.Collections.Generic;

/// <summary>
/// Scores of one heat of the selected round, given by its index in the round. A participant's
/// run is corrected through the popup of the round's scoring: a judge's score of the run, the run
/// of tricks when the judging rules have tricks, or the workout's final result when the round is
/// not judged; the heat is then ranked again and stored. The top-bar button prints the heat.
/// </summary>
public class BSEventHeatScoresController : BSAdminAppScreenPageContentCtrl {
	public const string PARAM_HEAT_INDEX			= "heat_index";

	protected int __heatIndex = 0;
	protected BSEventMgtHeat __heat;
	protected BSEventMgtAction_round __round;

	public BSEventHeatScoresController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_event_heat_scores");
	}

	protected BSEventHeatScoresView getView() {
		return(__view as BSEventHeatScoresView);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		__heatIndex = _params.ContainsKey(PARAM_HEAT_INDEX) ? (int)_params[PARAM_HEAT_INDEX] : 0;
		getUICtrl().updateCurrentScreenParamsValue(PARAM_HEAT_INDEX, __heatIndex);
		initHeaders("");
		getUICtrl().initTopBarActionBtnWithCallback(BSTopBarController.BtnAction.SettingsRight, onBtnPrint, "right");
		getView().showScreen();
		__app.onScreenOpened(getScreenCode(), getUICtrl().getSelectedRoundId());
		reload();
	}

	/// <summary>
	/// Loads the stored heat (named "division – round – heat n") and shows it.
	/// </summary>
	protected void reload() {
		BSEventMgtAction_round _round = getUICtrl().getSelectedRoundObject();
		BSEventMgtHeat _heat = (_round != null) ? _round.getRoundHeatAt(__heatIndex) : null;
		if(_heat == null) return;
		getApp().heat_get(getUICtrl().getSelectedEventDivision(), _heat.getId(), delegate(BSEventMgtHeat _loaded, BSEventMgtAction_round _loadedRound) {
			__heat = _loaded;
			__round = _loadedRound;
			if(__heat == null || !isViewInit()) return;
			getUICtrl().setTopBarTitle(__heat.getName(), false);
			getView().setHeat(__heat);
		});
	}

	/// <summary>
	/// Corrects the run _run (0-based; the next index adds a run) of the participant at that index
	/// in the heat.
	/// </summary>
	public void onBtnEditScore(int _participant, int _run) {
		if(__heat == null || _participant < 0 || _participant >= __heat.getParticipants().Count || _run < 0) return;
		BSEventMgtHeatParticipant _p = __heat.getParticipants()[_participant];
		string _name = BSAppUI.FormatHeatParticipantName(_p, true);
		string _color = _p.isJudgingEmpty() ? "" : _p.getJudging().getJerseyColor();
		BSEventMgtScoringRules_judging _rules = __round.getRules_judging();
		if(_rules == null) {
			getUICtrl().popupInputWorkoutFinal(0, 0f, 0f, delegate(bool _ok, int _reps, float _time, float _timeTieBreaker) {
				if(!_ok) return;
				_p.setWorkoutFinal(_reps, _time, _timeTieBreaker);
				save();
			});
		} else if(_rules.getTricks().Count > 0) {
			getUICtrl().popupInputRunTricksScore(_run, _color, 0, _rules, _p.getRun(_run), delegate(bool _ok, BSEventMgtHeatRun _edited) {
				if(_ok) save();
				else reload();
			}, _rules.getNbJudges(), _name);
		} else {
			float _score = 0f;
			for(int i = 0; i < _p.getRuns().Count; i++) {
				if(_p.getRuns()[i].getIndex() == _run) _score = Math.Max(0f, _p.getRuns()[i].getJudgeScore(0));
			}
			getUICtrl().popupInputRunScore(_run, _color, 0, _score, delegate(bool _ok, int _judge, float _value) {
				if(!_ok) return;
				_p.setJudgeScore(_run, _judge, _value);
				save();
			}, _rules.getNbJudges(), 10, _name, _rules);
		}
	}

	protected void save() {
		__heat.computeRanking();
		getApp().heat_save(__heat, delegate(int _error) {
			if(_error != BSApp.ERROR_NONE) getUICtrl().popupInformation("event_heat_scores_popup_error_title", "event_heat_scores_popup_error_content");
			reload();
		});
	}

	public void onBtnPrint() {
		if(__heat == null) return;
		getUICtrl().print_heat(__heat, delegate(bool _printed) {
			getUICtrl().popupInformation("print_menu_title", _printed ? "print_popup_done" : "print_popup_error");
		});
	}
}
