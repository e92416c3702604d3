using System.Collections.Generic;

/// <summary>
/// Form screen that edits the selected event, or the selected tour when the tour param is set, on
/// the given form page.
/// </summary>
public class BSEventEditController : BSAdminAppScreenPageFormCtrl {
	public const string PARAM_TOUR = "tour";
	public const string PARAM_PAGE = "page";

	protected bool __isTour = false;
	protected string __page = "";

	public BSEventEditController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {}

	public override string getScreenCode() { return "page_event_edit"; }

	protected void initFromParams(Dictionary<string, object> _params) {
		__isTour = _params.ContainsKey(PARAM_TOUR) ? (bool)_params[PARAM_TOUR] : false;
		__page = _params.ContainsKey(PARAM_PAGE) ? _params[PARAM_PAGE] as string : "";
		getUICtrl().updateCurrentScreenParamsValue(PARAM_TOUR, __isTour);
		getUICtrl().updateCurrentScreenParamsValue(PARAM_PAGE, __page);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		initFromParams(_params);
		initHeaders();

		getView().showScreen();

		// The event (or tour) is the one its menu loaded last.
		if(__isTour) __item = getApp().getSelectedTour();
		else __item = getApp().getCurrentEvent();
		if(__item != null) getView().initForObject(__item, __page, false);

		__app.onScreenOpened(getScreenCode(), (__item != null) ? __item.getId() : "");
	}

	protected override void applyChanges(Dictionary<string, string> _values) {
		if(__item == null) return;

		System.Action<int> _back = delegate(int _error) {
			if(_error == BSApp.ERROR_NONE) {
				gotoPreviousScreen();
			} else {
				getUICtrl().popupInformation("event_edit_popup_error_title", "event_edit_popup_error_content");
			}
		};
		if(__isTour) getApp().tour_edit(__item.getId(), _values, _back);
		else getApp().admin_editEvent(__item.getId(), _values, _back);
	}
}
