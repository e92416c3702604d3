/*
 * Lists the users of an organization's teams: the id comes from the screen params or the
 * organization selected in the UI, is saved into the screen history, and drives the app request
 * whose callback fills the view. After each reload a separator button is appended at the end of
 * the list, next to the top-bar add button; both run onBtnAdd for this organization. Clicking a
 * row opens the user editor only when the item is a user.
 */
using System.Collections.Generic;

public class BSOrgTeamListController : BSAdminAppScreenPageListCtrl {
	public const string PARAM_ID					= "id";
	/// <summary>
	/// Passed to both the team request and the add page, so listing and creating use the same ghost
	/// setting.
	/// </summary>
	protected bool __showGhosts;

	public BSOrgTeamListController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_org_team_list");
	}

	protected BSOrgTeamListView getView() {
		return(__view as BSOrgTeamListView);
	}

	protected void initFromParams(Dictionary<string, object> _params) {
		string	_id	= _params.ContainsKey(PARAM_ID) ? _params[PARAM_ID] as string : getUICtrl().getSelectedOrganization();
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

		getUICtrl().initTopBarActionBtnWithCallback(BSTopBarController.BtnAction.Add, onBtnAdd, "right");

		getView().open();

		__app.onScreenOpened(getScreenCode(), "");
		reloadContent(false);
	}

	protected override void reloadContentRaw(bool _manualReload = false) {
		getApp().org_getTeams(__id, reloadContent_back, __showGhosts);
	}

	protected override void afterReload<T>(List<T> _items) {
		getView().addSeparatorButton("org_team_list_add_new_lbl", "org_team_list_add_new_btn", onBtnAdd, true, true, null, true, "list_separator_button");
	}

	protected override void onItemClickedRaw(BSObject _item, bool _saveHistory = true) {
		BSUser _user	= _item as BSUser;
		// Rows that are not users, such as the separator, are ignored.
		if(_user == null) return;
		
		getUICtrl().showPage_user_edit(_user, "");
	}

	public void onBtnAdd() {
		getUICtrl().showPage_user_add(__showGhosts, true, "", "", "", __id);
	}
}
