/*
 * Shows one membership: reloadContentRaw fetches the membership for __id with its types and titles
 * the top bar with the membership's name. It then adds an edit menu row, a types separator and one
 * row per type. The fetched membership is kept in __membership so the edit row can open its form,
 * while the Add top-bar button opens a new type for __id.
 */
using System.Collections.Generic;

/// <summary>
/// One membership and its types: edit the membership, Add creates a type, a click on a type opens
/// its edit form.
/// </summary>
public class BSMembershipMenuController : BSAdminAppScreenIdListCtrl {
	protected BSMembership __membership;

	public BSMembershipMenuController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_membership_menu");
	}

	protected BSMembershipMenuView getView() {
		return(__view as BSMembershipMenuView);
	}

	public override void initAdditionalTopBarActions() {
		getUICtrl().initTopBarActionBtnWithCallback(BSTopBarController.BtnAction.Add, onBtnAddType, "right");
	}

	protected override void reloadContentRaw(bool _manualReload = false) {
		getApp().registration_getMembership(__id, delegate(BSMembership _membership, List<BSMembershipType> _types) {
			// reloadDone runs before the view and null checks, so the reload ends even when the
			// view is closed or no membership comes back.
			reloadDone();
			__membership = _membership;
			if(!isViewInit() || _membership == null) return;
			getUICtrl().setTopBarTitle(_membership.getName(), false, false);
			getView().addMenu("membership_menu_btn_edit", BSListItem_menu.MenuIcon.edit, onMenuEdit);
			getView().addSeparator("membership_menu_separator_types");
			for(int i = 0; i < _types.Count; i++) getView().addType(_types[i]);
		});
	}

	protected override void onItemClickedRaw(BSObject _item, bool _saveHistory = true) {
		BSMembershipType _type = _item as BSMembershipType;
		if(_type == null) return;
		getUICtrl().showPage_membershipType_edit(_type);
	}

	public void onMenuEdit() {
		if(__membership == null) return;
		getUICtrl().showPage_membership_edit(__membership);
	}

	public void onBtnAddType() {
		getUICtrl().showPage_membershipType_add(__id);
	}
}
