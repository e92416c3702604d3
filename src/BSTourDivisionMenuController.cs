using System.Collections.Generic;

/// <summary>
/// Menu of the selected tour division: edit the division, add a stop, its ranking, and its stops
/// (a click opens the stop's form).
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

	/// <summary>
	/// The tour is loaded fresh and the division looked up in it, then its stops.
	/// </summary>
	protected override void reloadContentRaw(bool _manualReload = false) {
		getApp().tour_getInfo(getUICtrl().getSelectedTourId(), delegate(BSTour _tour) {
			__division = null;
			List<BSTourDivision> _divisions = (_tour != null) ? _tour.getDivisions() : new List<BSTourDivision>();
			for(int i = 0; i < _divisions.Count; i++) {
				if(_divisions[i].getId() == __id) __division = _divisions[i];
			}
			if(__division == null) {
				reloadContent_back<BSTourDivisionStop>(null);
				// Deleted (from its edit page): back to the tour's divisions.
				if(_tour != null) getUICtrl().gotoPreviousScreen();
				return;
			}
			getApp().tour_getStops(__id, reloadContent_back<BSTourDivisionStop>);
		});
	}

	protected override void beforeReload<T>(List<T> _items) {
		if(__division == null) return;
		getUICtrl().setTopBarTitle(__division.getDivisionName(), false, false);
		getView().addMenu("tour_division_menu_btn_edit", BSListItem_menu.MenuIcon.edit, onMenuEdit);
		getView().addMenu("tour_division_menu_btn_add_stop", BSListItem_menu.MenuIcon.edit, onMenuAddStop);
		getView().addMenu("tour_division_menu_btn_ranking", BSListItem_menu.MenuIcon.podium, onMenuRanking);
		getView().addSeparator("tour_division_menu_separator_stops");
	}

	protected override void onItemClickedRaw(BSObject _item, bool _saveHistory = true) {
		BSTourDivisionStop _stop = _item as BSTourDivisionStop;
		if(_stop == null) return;
		getUICtrl().showPage_tourDivisionStop_edit(_stop);
	}

	public void onMenuEdit() {
		if(__division == null) return;
		getUICtrl().showPage_tourDivision_edit(__division);
	}

	public void onMenuAddStop() {
		if(__division == null) return;
		getUICtrl().showPage_tourDivisionStop_add(__division);
	}

	public void onMenuRanking() {
		getUICtrl().showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_TOUR_RANKING);
	}
}
