/*
 * Lists the registration orders (BSUserOrder rows) of an event for one item type. __id defaults to
 * the selected event and __type comes from the screen params. The top bar's settings button opens
 * a menu through the popup, and that menu offers a single action, export.
 */
using System.Collections.Generic;

/// <summary>
/// Registration orders of an event, with a settings menu in the top bar (popup_event_reg_orders)
/// that exports them.
/// </summary>
public class BSEventRegOrdersController : BSAdminAppScreenIdListCtrl {
	public const string PARAM_TYPE					= "type";
	public const string MENU_ACTION_EXPORT			= "export";

	protected int __type = 0;

	public BSEventRegOrdersController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_event_reg_orders");
	}

	protected BSEventRegOrdersView getView() {
		return(__view as BSEventRegOrdersView);
	}

	protected override string getDefaultId() {
		return(getUICtrl().getSelectedEvent());
	}

	protected override void initFromParams(Dictionary<string, object> _params) {
		base.initFromParams(_params);
		// The type defaults to 0 when absent, must be a boxed int, and is stored back into the
		// current screen's params.
		__type	= _params.ContainsKey(PARAM_TYPE) ? (int)_params[PARAM_TYPE] : 0;
		getUICtrl().updateCurrentScreenParamsValue(PARAM_TYPE, __type);
	}

	/// <summary>
	/// The settings button goes through BSAdminAppUI.showPopup, which calls onBtnMenu.
	/// </summary>
	public override void initAdditionalTopBarActions() {
		getUICtrl().initTopBarActionBtn(BSTopBarController.BtnAction.SettingsRight, BSAdminAppUI.POPUP_NAME_EVENT_REG_ORDERS_MENU, "right", null);
	}

	protected override void reloadContentRaw(bool _manualReload = false) {
		getApp().eventReg_getOrders(__id, __type, reloadContent_back<BSUserOrder>);
	}

	public void onBtnMenu() {
		Dictionary<string, string> _items = new Dictionary<string, string>();
		_items.Add(MENU_ACTION_EXPORT, ISLocalization.Localize("event_reg_orders_popup_menu_action_export"));
		// The dropdown has one entry. Only a confirmed choice of export calls exportData, with the
		// "event_order" kind and this event's id, and a cancel does nothing.
		getUICtrl().popupInputDropDown("event_reg_orders_popup_menu_title", "event_reg_orders_popup_menu_label", _items, "", delegate(bool _ok, string _action) {
			if(_ok && _action == MENU_ACTION_EXPORT) getApp().exportData("event_reg_orders_popup_export_title", "event_order", __id);
		}, false, true);
	}
}
