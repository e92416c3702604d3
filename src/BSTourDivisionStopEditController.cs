using System.Collections.Generic;

/// <summary>
/// Form screen that edits one stop of a tour division (the event division it links) or deletes
/// it.
/// </summary>
public class BSTourDivisionStopEditController : BSTourDivisionStopAddController {
	public const string PARAM_ITEM = "item";

	public BSTourDivisionStopEditController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {}

	public override string getScreenCode() { return "page_tour_division_stop_edit"; }

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		BSTourDivisionStop _stop = _params.ContainsKey(PARAM_ITEM) ? _params[PARAM_ITEM] as BSTourDivisionStop : null;
		// Kept in history so that a return shows the same item.
		getUICtrl().updateCurrentScreenParamsValue(PARAM_ITEM, _stop);
		initHeaders();

		getView().showScreen();

		__app.onScreenOpened(getScreenCode(), (_stop != null) ? _stop.getId() : "");
		if(_stop == null) return;
		__item = _stop;
		loadForm(_stop.getIdTourDivision(), false);
	}

	protected override void onFormReady() {
		getView().addButton("tour_division_stop_edit_btn_delete", onBtnDelete);
	}

	protected override void applyChanges(Dictionary<string, string> _values) {
		completeValues(_values);
		getApp().tour_editStop(__item.getId(), _values, manageApplyReturn);
	}

	public void onBtnDelete() {
		getUICtrl().popupQuestion("tour_division_stop_edit_delete_confirm_title", "tour_division_stop_edit_delete_confirm_content", delegate(bool _ok) {
			if(_ok) getApp().tour_deleteStop(__item.getId(), manageApplyReturn);
		});
	}
}
