using System.Collections.Generic;

/// <summary>
/// Registration orders of an event, with a settings menu in the top bar (popup_event_reg_orders).
/// The orders and the menu entries come with the registration job.
/// </summary>
public class BSEventRegOrdersController : BSAdminAppScreenPageListCtrl {
	public const string PARAM_ID					= "id";
	public const string PARAM_TYPE					= "type";

	protected int __type = 0;

	public BSEventRegOrdersController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_event_reg_orders");
	}

	protected BSEventRegOrdersView getView() {
		return(__view as BSEventRegOrdersView);
	}

	protected void initFromParams(Dictionary<string, object> _params) {
		__id	= _params.ContainsKey(PARAM_ID) ? _params[PARAM_ID] as string : getUICtrl().getSelectedEvent();
		__type	= _params.ContainsKey(PARAM_TYPE) ? (int)_params[PARAM_TYPE] : 0;
		getUICtrl().updateCurrentScreenParamsValue(PARAM_ID, __id);
		getUICtrl().updateCurrentScreenParamsValue(PARAM_TYPE, __type);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		initFromParams(_params);
		initHeaders("");
		// The settings button goes through BSAdminAppUI.showPopup, which calls onBtnMenu.
		getUICtrl().initTopBarActionBtn(BSTopBarController.BtnAction.SettingsRight, BSAdminAppUI.POPUP_NAME_EVENT_REG_ORDERS_MENU, "right", null);

		getView().open();

		__app.onScreenOpened(getScreenCode(), __id);
	}

	/// <summary>
	/// The settings menu of the orders list; its entries come with the registration job.
	/// </summary>
	public void onBtnMenu() {
	}
}
