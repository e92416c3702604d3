using System.Collections.Generic;

/// <summary>
/// One membership and its types; Add creates a type, a click on a type opens its edit form. The
/// types list comes with the memberships job.
/// </summary>
public class BSMembershipMenuController : BSAdminAppScreenPageListCtrl {
	public const string PARAM_ID					= "id";

	public BSMembershipMenuController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_membership_menu");
	}

	protected BSMembershipMenuView getView() {
		return(__view as BSMembershipMenuView);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		__id = _params.ContainsKey(PARAM_ID) ? _params[PARAM_ID] as string : "";
		getUICtrl().updateCurrentScreenParamsValue(PARAM_ID, __id);
		initHeaders("");
		getUICtrl().initTopBarActionBtnWithCallback(BSTopBarController.BtnAction.Add, onBtnAddType, "right");

		getView().open();

		__app.onScreenOpened(getScreenCode(), __id);
	}

	protected override void onItemClickedRaw(BSObject _item, bool _saveHistory = true) {
		BSMembershipType _type = _item as BSMembershipType;
		if(_type == null) return;
		getUICtrl().showPage_membershipType_edit(_type);
	}

	public void onBtnAddType() {
		getUICtrl().showPage_membershipType_add(__id);
	}
}
