/*
 * Lists one organization's age classes and lets the user rename or delete the one clicked. A
 * reload clears the selection and fetches the list. A click stores the item and fills the rename
 * menu with its name. Edit and delete act on that stored item and reload the list once the server
 * answers, whatever the error.
 */
using System.Collections.Generic;

/// <summary>
/// Age classes of an organization; a click selects one and shows its name for renaming, with edit
/// and delete. Add opens the age class form.
/// </summary>
public class BSOrgAgeClassListController : BSAdminAppScreenIdListCtrl {
	/// <summary>
	/// Set by a click and cleared on each reload; while it is null, edit and delete return at once.
	/// </summary>
	protected BSOrganizationDivision __selectedItem;

	public BSOrgAgeClassListController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_org_ageclass_list");
	}

	protected BSOrgAgeClassListView getView() {
		return(__view as BSOrgAgeClassListView);
	}

	/// <summary>
	/// showPage_org_ageClass_list passes "" by default, which means the selected organisation.
	/// </summary>
	protected override void initFromParams(Dictionary<string, object> _params) {
		__id = _params.ContainsKey(PARAM_ID) ? _params[PARAM_ID] as string : "";
		if(ISString.IsEmpty(__id)) __id = getUICtrl().getSelectedOrganization();
		// The resolved id is written back, so the screen params hold the organization id instead
		// of the empty default.
		getUICtrl().updateCurrentScreenParamsValue(PARAM_ID, __id);
	}

	public override void initAdditionalTopBarActions() {
		Dictionary<string, object> _addParams = new Dictionary<string, object>();
		_addParams.Add("id_organization", __id);
		getUICtrl().initTopBarActionBtn(BSTopBarController.BtnAction.Add, "page_org_ageclass_add", "right", _addParams);
	}

	protected override void reloadContentRaw(bool _manualReload = false) {
		__selectedItem = null;
		// The menu stays off until an item is clicked in the reloaded list.
		getView().activateMenu(false);
		getApp().org_getListAgeClass(__id, reloadContent_back);
	}

	protected override void onItemClickedRaw(BSObject _item, bool _saveHistory = true) {
		__selectedItem = _item as BSOrganizationDivision;
		if(__selectedItem == null) return;
		getView().setSelected(__selectedItem, true);
		getView().activateMenu(true, __selectedItem.getName());
	}

	public void onBtnEdit(string _name) {
		if(__selectedItem == null) return;
		// A blank or whitespace-only name shows the required-field popup and sends nothing; _name
		// must not be null because it is trimmed first.
		if(ISString.IsEmpty(_name.Trim())) getUICtrl().popupInformation("org_ageclass_list_popup_edit_title", BSAppScreenPageFormView.ERROR_REQUIRED);
		else getApp().org_editAgeClass(__selectedItem.getId(), _name, (_error) => { reloadContent(true); });
	}

	public void onBtnDelete() {
		if(__selectedItem == null) return;
		getUICtrl().popupQuestion("org_ageclass_list_popup_delete_title", "org_ageclass_list_popup_delete_content", (_ok) => {
			if(_ok) getApp().org_deleteAgeClass(__selectedItem.getId(), (_error) => { reloadContent(true); });
		}, "", false);
	}
}
