/*
 * Admin list of an organization's heat draw templates: the organization id comes from the screen
 * params or, if absent, the root organization, is saved into the screen history, and drives the
 * app request whose callback fills the view. Only users allowed to edit templates get the add
 * button or can select a row. A selection turns on the item menu, whose edit, draw and delete
 * buttons act on it until the next reload clears it.
 */
using System.Collections.Generic;

public class BSOrgTplHeatDrawListController : BSAdminAppScreenPageListCtrl {
	public const string PARAM_ID					= "id";
	/// <summary>
	/// Template chosen by the last allowed click; null after each reload, so every menu button then
	/// returns early.
	/// </summary>
	protected BSOrganizationTplHeatDraw __selectedItem;

	public BSOrgTplHeatDrawListController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_org_tpl_heatdraw_list");
	}

	protected BSOrgTplHeatDrawListView getView() {
		return(__view as BSOrgTplHeatDrawListView);
	}

	protected void initFromParams(Dictionary<string, object> _params) {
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

		if(BSAdminApp.CanPerformAction(BSAdminApp.CustoAction.CanEditTemplates)) getUICtrl().initTopBarActionBtn(BSTopBarController.BtnAction.Add, "page_org_tpl_heatdraw_add", "right", null);

		getView().open();

		__app.onScreenOpened(getScreenCode(), "");
		reloadContent(false);
	}

	protected override void reloadContentRaw(bool _manualReload = false) {
		__selectedItem	= null;
		// Hiding the menu with the cleared selection stops the buttons from acting on a row the
		// new list may not hold.
		getView().activateMenu(false);
		getApp().org_getListTplHeatDraw(__id, reloadContent_back);
	}

	protected override void onItemClickedRaw(BSObject _item, bool _saveHistory = true) {
		if(!BSAdminApp.CanPerformAction(BSAdminApp.CustoAction.CanEditTemplates)) return;
		__selectedItem	= _item as BSOrganizationTplHeatDraw;
		getView().setSelected(__selectedItem, true);
		getView().activateMenu(true);
	}

	public void onBtnEdit() {
		if(__selectedItem == null) return;
		getUICtrl().showPage_org_tplHeatDraw_edit(__selectedItem);
	}
	
	public void onBtnEditDraw() {
		if(__selectedItem == null) return;
		// The draw editor receives the template id prefixed with "template_", plus the template's
		// scoring type; a template with id 12 opens the list for "template_12".
		getUICtrl().showPage_heatDraw_list("template_" + __selectedItem.getId(), __selectedItem.getScoringType(), -1, true);
	}
	
	public void onBtnDelete() {
		if(__selectedItem == null) return;

		getUICtrl().popupQuestion("org_tpl_heatdraw_list_popup_delete_title", "org_tpl_heatdraw_list_popup_delete_content", (_ok) => {
			if(_ok) {
				getApp().org_deleteTplHeatDraw(__selectedItem.getId(), (_error) => {
					// The list reloads whatever error code comes back, so a failed delete just
					// shows the unchanged list.
					reloadContent(true);
				});
			}
		}, "", false);
	}
}
