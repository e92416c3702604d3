using System.Collections.Generic;

/// <summary>
/// Head-judge operator screen: the heats being scored on this device, each through one scoring
/// operator. BSAdminAppUI asks it for the active heats and operators, pauses its input while the
/// config popup is open, and forwards the interference and deduction actions of the popups.
/// At this step it opens with its title and holds no operator; scoring comes with the judging job.
/// </summary>
public class BSHeadJudgeScoringController : BSAdminAppScreenPageContentCtrl {
	public const string PARAM_REVIEW_MODE			= "review_mode";

	protected bool __reviewMode = false;
	protected bool __readInput = true;
	protected List<BSAdminAppScoringCtrl> __operators = new List<BSAdminAppScoringCtrl>();

	public BSHeadJudgeScoringController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_headjudge_scoring");
	}

	protected BSHeadJudgeScoringView getView() {
		return(__view as BSHeadJudgeScoringView);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		__reviewMode = _params.ContainsKey(PARAM_REVIEW_MODE) ? (bool)_params[PARAM_REVIEW_MODE] : false;
		getUICtrl().updateCurrentScreenParamsValue(PARAM_REVIEW_MODE, __reviewMode);

		initHeaders("");
		getUICtrl().initTopBarActionBtn(BSTopBarController.BtnAction.SettingsRight, BSAdminAppUI.POPUP_NAME_HEADJUDGE_CONFIG, "right", null);
		getView().showScreen();
		__app.onScreenOpened(getScreenCode(), getUICtrl().getSelectedEvent());
	}

	//------------------------------------------------------//
	// OPERATING HEATS										//
	//------------------------------------------------------//

	/// <summary>
	/// The operators of the heats handled on this device. _saveStatus is kept for the operators'
	/// own saving, which comes with the judging job.
	/// </summary>
	public List<BSAdminAppScoringCtrl> getScoringOperators(bool _saveStatus = false) {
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
	// INPUT AND CONFIG										//
	//------------------------------------------------------//

	/// <summary>
	/// Stops or restores the reading of the scoring input (paused while a popup is open).
	/// </summary>
	public void activateReadInput(bool _activate, bool _force) {
		__readInput = _activate;
	}

	/// <summary>
	/// Called once the head-judge config has been saved; the operators apply it with the judging job.
	/// </summary>
	public void uiConfigHasBeenUpdated() {
	}

	//------------------------------------------------------//
	// INTERFERENCES AND DEDUCTIONS (from the popups)		//
	// They act on the operator of the heat, which comes	//
	// with the judging job.								//
	//------------------------------------------------------//
	public void reopenInterference(string _heatId, int _riderIndex, int _runIndex, int _slot) {
	}

	public void deleteInterference(string _heatId, int _riderIndex, int _runIndex, int _slot) {
	}

	public void addDeduction(string _heatId, int _riderIndex, string _name, int _value) {
	}

	public void delDeduction(string _heatId, int _riderIndex, int _index) {
	}
}
