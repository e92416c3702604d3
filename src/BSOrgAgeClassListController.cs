using System.Collections.Generic;

/// <summary>
/// Age classes of an organization; a click selects one and shows its name for renaming, with edit
/// and delete. Add opens the age class form. Listing, renaming and deleting come with the
/// organization jobs.
/// </summary>
public class BSOrgAgeClassListController : BSAdminAppScreenPageListCtrl {
	public const string PARAM_ID					= "id";
	protected BSOrganizationDivision __selectedItem;

	public BSOrgAgeClassListController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_org_ageclass_list");
	}

	protected BSOrgAgeClassListView getView() {
		return(__view as BSOrgAgeClassListView);
	}

	protected void initFromParams(Dictionary<string, object> _params) {
		// showPage_org_ageClass_list passes "" by default, which means the selected organisation.
		string	_id	= _params.ContainsKey(PARAM_ID) ? _params[PARAM_ID] as string : "";
		if(ISString.IsEmpty(_id)) _id = getUICtrl().getSelectedOrganization();
		__id = _id;
		getUICtrl().updateCurrentScreenParamsValue(PARAM_ID, __id);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		initFromParams(_params);
		initHeaders("");

		Dictionary<string, object> _addParams = new Dictionary<string, object>();
		_addParams.Add("id_organization", __id);
		getUICtrl().initTopBarActionBtn(BSTopBarController.BtnAction.Add, "page_org_ageclass_add", "right", _addParams);

		__selectedItem = null;
		getView().open();
		getView().activateMenu(false);

		__app.onScreenOpened(getScreenCode(), __id);
	}

	protected override void onItemClickedRaw(BSObject _item, bool _saveHistory = true) {
		__selectedItem = _item as BSOrganizationDivision;
		if(__selectedItem == null) return;
		getView().setSelected(__selectedItem, true);
		getView().activateMenu(true, __selectedItem.getName());
	}

	/// <summary>
	/// Renames the selected age class; the rename needs its app call (organization jobs).
	/// </summary>
	public void onBtnEdit(string _name) {
		if(__selectedItem == null) return;
	}

	/// <summary>
	/// Deletes the selected age class; the delete needs its app call (organization jobs).
	/// </summary>
	public void onBtnDelete() {
		if(__selectedItem == null) return;
	}
}
