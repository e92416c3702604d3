/*
 * Lists the registration discounts of one event and one item type. The rows come from
 * eventReg_getDiscounts for __id, which getDefaultId fills with the selected event, and for
 * __type, taken from the screen params. Clicking a row selects it and turns on the edit and delete
 * menu. Every reload clears that selection. Delete asks for confirmation, calls
 * eventReg_deleteDiscount, and then reloads.
 */
using System.Collections.Generic;

/// <summary>
/// Registration discounts of an event; edit and delete act on the one selected item, Add opens the
/// discount form for this event.
/// </summary>
public class BSEventRegDiscountListController : BSAdminAppScreenIdListCtrl {
	public const string PARAM_TYPE					= "type";

	protected int __type = 0;
	protected BSEventRegDiscount __selectedItem;

	public BSEventRegDiscountListController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_event_reg_discount_list");
	}

	protected BSEventRegDiscountListView getView() {
		return(__view as BSEventRegDiscountListView);
	}

	protected override string getDefaultId() {
		return(getUICtrl().getSelectedEvent());
	}

	protected override void initFromParams(Dictionary<string, object> _params) {
		base.initFromParams(_params);
		// A missing type falls back to 0. The value must be a boxed int, or the cast throws. It is
		// written back into the current screen's params.
		__type	= _params.ContainsKey(PARAM_TYPE) ? (int)_params[PARAM_TYPE] : 0;
		getUICtrl().updateCurrentScreenParamsValue(PARAM_TYPE, __type);
	}

	/// <summary>
	/// The add form takes the event and the item type, as showPage_eventReg_editDiscount passes them.
	/// </summary>
	public override void initAdditionalTopBarActions() {
		Dictionary<string, object> _addParams = new Dictionary<string, object>();
		_addParams.Add("id_event", __id);
		_addParams.Add("type", __type);
		getUICtrl().initTopBarActionBtn(BSTopBarController.BtnAction.Add, "page_event_reg_discount_add", "right", _addParams);
	}

	protected override void reloadContentRaw(bool _manualReload = false) {
		// The selection is cleared before the rows are replaced. Until a new click, onBtnEdit and
		// onBtnDelete return at once.
		__selectedItem = null;
		getView().activateMenu(false);
		getApp().eventReg_getDiscounts(__id, __type, reloadContent_back<BSEventRegDiscount>);
	}

	protected override void onItemClickedRaw(BSObject _item, bool _saveHistory = true) {
		// A clicked item that is not a discount gives null, which turns the menu off.
		__selectedItem = _item as BSEventRegDiscount;
		getView().setSelected(__selectedItem, true);
		getView().activateMenu(__selectedItem != null);
	}

	public void onBtnEdit() {
		if(__selectedItem == null) return;
		getUICtrl().showPage_eventReg_editDiscount(__selectedItem);
	}

	public void onBtnDelete() {
		if(__selectedItem == null) return;
		// The id is captured before the popup, so the delete targets the item that was selected
		// when the question was asked.
		string _id = __selectedItem.getId();
		getUICtrl().popupQuestion("event_reg_discount_list_delete_confirm_title", "event_reg_discount_list_delete_confirm_content", delegate(bool _ok) {
			if(!_ok) return;
			getApp().eventReg_deleteDiscount(_id, delegate(int _error) {
				if(_error != BSApp.ERROR_NONE) getUICtrl().popupInformation("event_reg_discount_list_popup_error_title", "event_reg_discount_list_popup_error_content");
				// The reload runs on failure too, after the error popup, so the list shows the
				// stored state either way.
				reloadContent(true);
			});
		});
	}
}
