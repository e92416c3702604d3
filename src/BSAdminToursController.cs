/// <summary>
/// The tour list: the event list in tour mode; a click opens the tour's menu and Add creates a
/// tour.
/// </summary>
public class BSAdminToursController : BSAdminEventsController {

	public BSAdminToursController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_admin_tour_list");
	}

	protected override bool isTour() {
		return(true);
	}

	protected override void reloadContentRaw(bool _manualReload = false) {
		getApp().admin_getListOfTours(reloadContent_back<BSTour>);
	}

	protected override void onItemClickedRaw(BSObject _item, bool _saveHistory = true) {
		if(_item == null) return;
		getUICtrl().showPage_tour_admin(true, _item.getId(), true);
	}
}
