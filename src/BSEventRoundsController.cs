using System.Collections.Generic;

/// <summary>
/// Lists the rounds of the selected division's stored heat draw (loaded afresh, as other devices
/// score its heats); the view keeps only the rounds. A click asks whether to open the round's
/// heats or its results.
/// </summary>
public class BSEventRoundsController : BSAdminAppScreenPageListCtrl {
	public const string ACTION_HEATS				= "heats";
	public const string ACTION_RESULTS				= "results";

	public BSEventRoundsController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_event_rounds");
	}

	protected BSEventRoundsView getView() {
		return(__view as BSEventRoundsView);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		// The heat-draw key is the division id.
		__id = getUICtrl().getSelectedEventDivision();
		initHeaders("");

		getView().open();

		__app.onScreenOpened(getScreenCode(), __id);
		reloadContent(false);
	}

	protected override void reloadContentRaw(bool _manualReload = false) {
		getApp().heatMgr_getDataForEvent(__id, delegate(BSHeatDrawData _draw) { reloadContent_back<BSEventMgtAction>(_draw.getActions()); });
	}

	protected override void onItemClickedRaw(BSObject _item, bool _saveHistory = true) {
		BSEventMgtAction_round _round = _item as BSEventMgtAction_round;
		if(_round == null) return;

		Dictionary<string, string> _options = new Dictionary<string, string>();
		_options.Add(ACTION_HEATS, ISLocalization.Localize("event_rounds_action_heats", ""));
		_options.Add(ACTION_RESULTS, ISLocalization.Localize("event_rounds_action_results", ""));

		getUICtrl().popupInputDropDown("event_rounds_popup_action_title", "event_rounds_popup_action_lbl", _options, "", delegate(bool _ok, string _action) {
			if(!_ok) return;
			if(_action == ACTION_HEATS) getUICtrl().showPage_event_heats(_round);
			else if(_action == ACTION_RESULTS) getUICtrl().showPage_event_roundResults(_round);
		}, false, true);
	}
}
