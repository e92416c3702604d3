using System.Collections.Generic;

/// <summary>
/// Summary of an event's results per division; opened after the review with can_validate set,
/// it also validates them. At this step it opens with its title; the summaries and the validation
/// come with the validation job.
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
		initHeaders("");
		getView().showScreen();
		__app.onScreenOpened(getScreenCode(), __id);
	}
}
