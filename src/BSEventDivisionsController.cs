using System.Collections.Generic;

/// <summary>
/// Lists the divisions of the selected event. A click asks what to open for that division: its
/// participants, its heat draw, its rounds, or its edit form. Add opens the templates page or the
/// form of one division.
/// </summary>
public class BSEventDivisionsController : BSAdminAppScreenPageListCtrl {
	public const string ACTION_PARTICIPANTS			= "participants";
	public const string ACTION_HEATDRAW				= "heatdraw";
	public const string ACTION_ROUNDS				= "rounds";
	public const string ACTION_EDIT					= "edit";

	public BSEventDivisionsController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_event_divisions");
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		__id = getUICtrl().getSelectedEvent();
		initHeaders("");
		getUICtrl().initTopBarActionBtnWithCallback(BSTopBarController.BtnAction.Add, onBtnAdd, "right");

		getView().open();

		__app.onScreenOpened(getScreenCode(), __id);
		reloadContent(false);
	}

	protected override void reloadContentRaw(bool _manualReload = false) {
		// The event is reloaded with its divisions, so the division screens opened from here see them.
		getApp().event_getInfo(__id, true, _manualReload, delegate(BSEvent _event) {
			reloadContent_back<BSEventDivision>(_event != null ? _event.getDivisions() : null);
		});
	}

	protected override void onItemClickedRaw(BSObject _item, bool _saveHistory = true) {
		BSEventDivision _division = _item as BSEventDivision;
		if(_division == null) return;

		Dictionary<string, string> _options = new Dictionary<string, string>();
		_options.Add(ACTION_PARTICIPANTS, ISLocalization.Localize("event_divisions_action_participants", ""));
		_options.Add(ACTION_HEATDRAW, ISLocalization.Localize("event_divisions_action_heatdraw", ""));
		_options.Add(ACTION_ROUNDS, ISLocalization.Localize("event_divisions_action_rounds", ""));
		_options.Add(ACTION_EDIT, ISLocalization.Localize("event_divisions_action_edit", ""));

		getUICtrl().popupInputDropDown("event_divisions_popup_action_title", "event_divisions_popup_action_lbl", _options, "", delegate(bool _ok, string _action) {
			if(!_ok) return;
			if(_action == ACTION_PARTICIPANTS) {
				getUICtrl().showPage_division_participantList(_division.getId());
			} else if(_action == ACTION_HEATDRAW) {
				getUICtrl().setSelectedDivision(_division.getId(), false);
				getUICtrl().showPage_heatDraw_list(_division.getId(), _division.getPreferredScoringType(), _division.getNbJudges(), false);
			} else if(_action == ACTION_ROUNDS) {
				getUICtrl().showPage_event_rounds(_division.getId());
			} else if(_action == ACTION_EDIT) {
				getUICtrl().showPage_division_edit(_division.getId());
			}
		}, false, true);
	}

	/// <summary>
	/// Divisions are added from the organization's templates, or one by one.
	/// </summary>
	public void onBtnAdd() {
		Dictionary<string, string> _options = new Dictionary<string, string>();
		_options.Add("templates", ISLocalization.Localize("event_divisions_add_templates", ""));
		_options.Add("one", ISLocalization.Localize("event_divisions_add_one", ""));
		getUICtrl().popupInputDropDown("event_divisions_popup_add_title", "event_divisions_popup_add_lbl", _options, "", delegate(bool _ok, string _how) {
			if(!_ok) return;
			if(_how == "one") getUICtrl().showPage_division_add(__id);
			else getUICtrl().showPage_division_addMulti(true);
		}, false, true);
	}
}
