/// <summary>
/// Admin menu of one tour: edit the tour, its divisions, add divisions from templates, and its
/// ranking. The tour is loaded fresh, which also makes it the selected tour.
/// </summary>
public class BSTourMenuController : BSAdminAppScreenIdListCtrl {
	public BSTourMenuController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_tour_menu");
	}

	protected override string getDefaultId() {
		return(getUICtrl().getSelectedTourId());
	}

	protected override void reloadContentRaw(bool _manualReload = false) {
		getApp().tour_getInfo(__id, reloadContent_back);
	}

	protected void reloadContent_back(BSTour _tour) {
		reloadDone();
		if(!isViewInit()) return;
		if(_tour == null) return;

		getUICtrl().setTopBarTitle(_tour.getName(), false, false);

		getView().addMenu("tour_menu_btn_edit", BSListItem_menu.MenuIcon.edit, onMenuEdit);
		getView().addMenu("tour_menu_btn_divisions", BSListItem_menu.MenuIcon.heats, onMenuDivisions);
		getView().addMenu("tour_menu_btn_add_divisions", BSListItem_menu.MenuIcon.edit, onMenuAddDivisions);
		getView().addMenu("tour_menu_btn_ranking", BSListItem_menu.MenuIcon.podium, onMenuRanking);
	}

	public void onMenuEdit() {
		getUICtrl().showPage_event_adminEdit(true);
	}

	public void onMenuDivisions() {
		getUICtrl().showPage_tour_divisions();
	}

	public void onMenuAddDivisions() {
		getUICtrl().showPage_division_addMultiForTour();
	}

	public void onMenuRanking() {
		getUICtrl().showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_TOUR_RANKING);
	}
}
