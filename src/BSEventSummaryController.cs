using System.Collections.Generic;

/// <summary>
/// Summary of an event's results: each division with its final ranking. Opened after the review
/// with can_validate set, its top-bar button validates them: the reviewed prize money and tour
/// points are stored and the event's results marked validated.
/// </summary>
public class BSEventSummaryController : BSAdminAppScreenPageContentCtrl {
	public const string PARAM_ID					= "id";
	public const string PARAM_CAN_VALIDATE			= "can_validate";

	protected string __id = "";
	protected bool __canValidate = false;

	public BSEventSummaryController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_event_summary");
	}

	protected BSEventSummaryView getView() {
		return(__view as BSEventSummaryView);
	}

	protected void initFromParams(Dictionary<string, object> _params) {
		// showPage_event_summary passes "" by default, which means the selected event.
		__id = _params.ContainsKey(PARAM_ID) ? _params[PARAM_ID] as string : "";
		if(ISString.IsEmpty(__id)) __id = getUICtrl().getSelectedEvent();
		__canValidate = _params.ContainsKey(PARAM_CAN_VALIDATE) ? (bool)_params[PARAM_CAN_VALIDATE] : false;
		getUICtrl().updateCurrentScreenParamsValue(PARAM_ID, __id);
		getUICtrl().updateCurrentScreenParamsValue(PARAM_CAN_VALIDATE, __canValidate);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		initFromParams(_params);
		getView().showScreen();
		__app.onScreenOpened(getScreenCode(), __id);
		reload();
	}

	protected void reload() {
		initHeaders("");
		if(__canValidate) getUICtrl().initTopBarActionBtnWithCallback(BSTopBarController.BtnAction.SettingsRight, onBtnValidate, "right");
		getView().m_layout.emptyLayout();
		getApp().event_getSummary(__id, delegate(List<BSEventMgrModel> _models) {
			if(!isViewInit()) return;
			for(int i = 0; i < _models.Count; i++) getView().addDivisionSummary(_models[i]);
		});
	}

	/// <summary>
	/// Asks first; a refusal keeps everything as it is.
	/// </summary>
	public void onBtnValidate() {
		if(!__canValidate) return;
		getUICtrl().popupQuestion("event_summary_popup_validate_title", "event_summary_popup_validate_content", delegate(bool _ok) {
			if(!_ok) return;
			getApp().event_validateResults(__id, delegate(int _error) {
				if(_error != BSApp.ERROR_NONE) {
					getUICtrl().popupInformation("event_summary_popup_error_title", "event_summary_popup_error_content");
					return;
				}
				__canValidate = false;
				getUICtrl().updateCurrentScreenParamsValue(PARAM_CAN_VALIDATE, false);
				reload();
			});
		});
	}
}
