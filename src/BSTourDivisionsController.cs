/*
 * Lists the selected tour's divisions. On open it takes the tour id from the UI controller, puts
 * an Add action in the top bar and reloads. Each reload fetches the tour and hands its divisions
 * to the list.
 */
using System.Collections.Generic;

/// <summary>
/// Divisions of the selected tour; a click opens that division's menu, Add opens the templates
/// page in tour mode.
/// </summary>
public class BSTourDivisionsController : BSAdminAppScreenPageListCtrl {

	public BSTourDivisionsController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_tour_divisions");
	}

	protected BSTourDivisionsView getView() {
		return(__view as BSTourDivisionsView);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		__id = getUICtrl().getSelectedTourId();
		initHeaders("");
		getUICtrl().initTopBarActionBtnWithCallback(BSTopBarController.BtnAction.Add, onBtnAdd, "right");

		getView().open();

		__app.onScreenOpened(getScreenCode(), __id);
		reloadContent(false);
	}

	protected override void reloadContentRaw(bool _manualReload = false) {
		getApp().tour_getInfo(__id, delegate(BSTour _tour) {
			// A missing tour passes null, not an empty list, to reloadContent_back.
			reloadContent_back<BSTourDivision>(_tour != null ? _tour.getDivisions() : null);
		});
	}

	protected override void onItemClickedRaw(BSObject _item, bool _saveHistory = true) {
		if(_item == null) return;
		// Stored as the selection before the menu screen opens, because that screen reads
		// getSelectedTourDivision in its openRaw.
		getUICtrl().setSelectedTourDivision(_item.getId(), false);
		getUICtrl().showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_TOUR_DIVISION_MENU);
	}

	public void onBtnAdd() {
		getUICtrl().showPage_division_addMultiForTour(true);
	}
}
