using System.Collections.Generic;

/// <summary>
/// Menu of the selected tour division: edit the division and add a stop. Its stops come with the
/// tours job.
/// </summary>
public class BSTourDivisionMenuController : BSAdminAppScreenPageListCtrl {
	protected BSTourDivision __division;

	public BSTourDivisionMenuController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_tour_division_menu");
	}

	protected BSTourDivisionMenuView getView() {
		return(__view as BSTourDivisionMenuView);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		__id = getUICtrl().getSelectedTourDivision();
		initHeaders("");

		getView().open();

		__app.onScreenOpened(getScreenCode(), __id);
		reloadContent(false);
	}

	protected override void reloadContentRaw(bool _manualReload = false) {
		reloadDone();

		// The division is looked up in the selected tour.
		__division = null;
		BSTour _tour = getApp().getSelectedTour();
		if(_tour != null) {
			List<BSTourDivision> _divisions = _tour.getDivisions();
			for(int i = 0; i < _divisions.Count; i++) {
				if(_divisions[i].getId() == __id) __division = _divisions[i];
			}
		}
		if(__division == null) return;

		getUICtrl().setTopBarTitle(__division.getDivisionName(), false, false);
		getView().addMenu("tour_division_menu_btn_edit", BSListItem_menu.MenuIcon.edit, onMenuEdit);
		getView().addMenu("tour_division_menu_btn_add_stop", BSListItem_menu.MenuIcon.edit, onMenuAddStop);
	}

	public void onMenuEdit() {
		if(__division == null) return;
		getUICtrl().showPage_tourDivision_edit(__division);
	}

	public void onMenuAddStop() {
		if(__division == null) return;
		getUICtrl().showPage_tourDivisionStop_add(__division);
	}
}
