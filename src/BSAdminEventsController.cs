using System.Collections.Generic;

/// <summary>
/// Lists the events of the active organization; a click opens the event's admin menu and the
/// top-bar Add creates an event. BSAdminToursController reuses it for tours.
/// </summary>
public class BSAdminEventsController : BSAdminAppScreenPageListCtrl {

	public BSAdminEventsController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_admin_event_list");
	}

	/// <summary>
	/// True for the tour list; the event list answers false.
	/// </summary>
	protected virtual bool isTour() {
		return(false);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		// The main menu opens this screen with no params, so nothing is read from them.
		initHeaders("");
		getUICtrl().initTopBarActionBtnWithCallback(BSTopBarController.BtnAction.Add, onBtnAdd, "right");

		getView().open();

		__app.onScreenOpened(getScreenCode(), "");
		reloadContent(false);
	}

	protected override void reloadContentRaw(bool _manualReload = false) {
		getApp().admin_getListOfEvents(reloadContent_back<BSEvent>, "", false);
	}

	protected override void onItemClickedRaw(BSObject _item, bool _saveHistory = true) {
		if(_item == null) return;
		getUICtrl().showPage_event_admin(true, _item.getId(), true);
	}

	/// <summary>
	/// Asks whether the new one is a real or a test one (test ones take ghost participants).
	/// </summary>
	public void onBtnAdd() {
		Dictionary<string, string> _options = new Dictionary<string, string>();
		_options.Add("0", ISLocalization.Localize("admin_event_list_add_normal", ""));
		_options.Add("1", ISLocalization.Localize("admin_event_list_add_test", ""));
		getUICtrl().popupInputDropDown("admin_event_list_popup_add_title", "admin_event_list_popup_add_lbl", _options, "", delegate(bool _ok, string _type) {
			if(_ok) getUICtrl().showPage_event_add(isTour(), _type == "1");
		}, false, true);
	}
}
