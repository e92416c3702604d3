/*
 * Admin list of an organization's rewards: the organization id comes from the screen params or, if
 * absent, the root organization, is saved into the screen history, and drives the app request
 * whose callback fills the view. A click selects one reward and turns on the item menu, but only
 * for users allowed to edit templates. The edit, copy and delete buttons then act on that
 * selection, and every reload clears it.
 */
using System.Collections.Generic;

public class BSOrgRewardListController : BSAdminAppScreenPageListCtrl {
	public const string PARAM_ID					= "id";
	/// <summary>
	/// Reward picked by the last allowed click; reset to null on each reload, and every menu button
	/// returns early while it is null.
	/// </summary>
	protected BSOrganizationReward __selectedItem;

	public BSOrgRewardListController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_org_reward_list");
	}

	protected BSOrgRewardListView getView() {
		return(__view as BSOrgRewardListView);
	}

	protected void initFromParams(Dictionary<string, object> _params) {
		// With no id param the root organization is used, so a bare open lists the top-level
		// rewards.
		string	_id	= _params.ContainsKey(PARAM_ID) ? _params[PARAM_ID] as string : getApp().getRootIdOrganization();
		updateParams(_id);
	}

	protected void updateHistoryParams() {
		getUICtrl().updateCurrentScreenParamsValue(PARAM_ID,  __id);
	}

	protected void updateParams(string _id) {
		__id = _id;
		updateHistoryParams();
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		initFromParams(_params);
		initHeaders("");

		// The add button is created only for users allowed to edit templates, matching the click
		// check below.
		if(BSAdminApp.CanPerformAction(BSAdminApp.CustoAction.CanEditTemplates)) getUICtrl().initTopBarActionBtn(BSTopBarController.BtnAction.Add, "page_org_reward_add", "right", null);

		getView().open();

		__app.onScreenOpened(getScreenCode(), "");
		reloadContent(false);
	}

	protected override void reloadContentRaw(bool _manualReload = false) {
		// Clearing the selection and hiding the menu before the request keeps the buttons from
		// acting on a reward that may no longer be listed.
		__selectedItem	= null;
		getView().activateMenu(false);
		getApp().org_getListReward(__id, reloadContent_back);
	}

	protected override void onItemClickedRaw(BSObject _item, bool _saveHistory = true) {
		if(!BSAdminApp.CanPerformAction(BSAdminApp.CustoAction.CanEditTemplates)) return;
		__selectedItem	= _item as BSOrganizationReward;
		getView().setSelected(__selectedItem, true);
		getView().activateMenu(true);
	}

	public void onBtnEdit() {
		if(__selectedItem == null) return;
		getUICtrl().showPage_org_reward_edit(__selectedItem);
	}
	
	public void onBtnCopy() {
		if(__selectedItem == null) return;
		// Copy opens the add page with the current organization and the selected reward as its
		// source.
		getUICtrl().showPage_org_reward_add(__id, __selectedItem);
	}
	
	public void onBtnDelete() {
		if(__selectedItem == null) return;

		getUICtrl().popupQuestion("org_reward_list_popup_delete_title", "org_reward_list_popup_delete_content", (_ok) => {
			if(_ok) {
				getApp().org_deleteReward(__selectedItem.getId(), (_error) => {
					// On success the list reloads; any other error code shows an information popup
					// instead, and the list is left as it was.
					if(_error == BSApp.ERROR_NONE) reloadContent(true);
					else getUICtrl().popupInformation("org_reward_list_popup_delete_title", "org_reward_list_popup_delete_error_used", null, "", true);
				});
			}
		}, "", false);
	}
}
