using System.Collections.Generic;

/// <summary>
/// Form screen that edits the selected division of the selected event (same form as the add
/// screen), with a button that deletes it.
/// </summary>
public class BSDivisionEditController : BSAdminAppScreenPageFormCtrl {

	public BSDivisionEditController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {}

	public override string getScreenCode() { return "page_division_edit"; }

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		// showPage_division_edit selects the division before opening.
		__item = getUICtrl().getSelectedEventDivisionObject();
		initHeaders();

		getView().showScreen();
		if(__item != null) {
			getView().initForObject(__item, false);
			getView().addButton("division_edit_btn_delete", onBtnDelete);
		}

		__app.onScreenOpened(getScreenCode(), getUICtrl().getSelectedEventDivision());
	}

	protected override void applyChanges(Dictionary<string, string> _values) {
		getApp().admin_editEventDivision(__item.getId(), _values, delegate(int _error) {
			if(_error == BSApp.ERROR_NONE) gotoPreviousScreen();
			else getUICtrl().popupInformation("division_edit_popup_error_title", "division_edit_popup_error_content");
		});
	}

	public void onBtnDelete() {
		getUICtrl().popupQuestion("division_edit_popup_delete_title", "division_edit_popup_delete_content", delegate(bool _ok) {
			if(!_ok) return;
			getApp().admin_deleteEventDivision(__item.getId(), delegate(int _error) {
				if(_error == BSApp.ERROR_NONE) gotoPreviousScreen();
				else getUICtrl().popupInformation("division_edit_popup_error_title", "division_edit_popup_error_content");
			});
		});
	}
}
