/*
 * Drives a form screen that adds or edits a registration discount for an event. On open, it reads
 * the type, event id, edit flag and item from the screen params. It stores them in fields and
 * writes them back into the current screen params. It then sets the title, shows the screen, and
 * builds or updates the discount item before handing it to the view. When the form is applied, the
 * values go to the app's add or edit call depending on the edit flag. On success the screen
 * returns to the previous one; on error it shows a popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

public class BSEventRegDiscountAddController : BSAdminAppScreenPageFormCtrl
{
	//-------------------------------------------------------
	// Config
	//-------------------------------------------------------
	public const string PARAM_TYPE			= "type";
	public const string PARAM_ID_EVENT		= "id_event";
	public const string PARAM_IS_EDIT		= "is_edit";
	public const string PARAM_ITEM			= "item";

	//-------------------------------------------------------
	// Data
	//-------------------------------------------------------
	protected int __type;
	protected string __idEvent = "";
	protected bool __isEdit;

	//-------------------------------------------------------
	// Constructor & init
	//-------------------------------------------------------
	public BSEventRegDiscountAddController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) { 
		
	}

	public override string getScreenCode() { 
		return "page_event_reg_discount_add";
	}

	//-------------------------------------------------------
	// Init
	//-------------------------------------------------------
	protected void initFromParams(Dictionary<string, object> _params) {
		// Missing keys fall back to "", 0, false and null. The int and bool casts throw if a
		// present value is not of that type.
		string id_event = _params.ContainsKey(PARAM_ID_EVENT) ? _params[PARAM_ID_EVENT] as string : "";
		int type = _params.ContainsKey(PARAM_TYPE) ? (int)_params[PARAM_TYPE] : 0;
		bool is_edit = _params.ContainsKey(PARAM_IS_EDIT) ? (bool)_params[PARAM_IS_EDIT] : false;
		BSEventRegDiscount item = _params.ContainsKey(PARAM_ITEM) ? _params[PARAM_ITEM] as BSEventRegDiscount : null;
		//
		updateParams(type, id_event, is_edit, item);
	}

	//-------------------------------------------------------
	// Data Management
	//-------------------------------------------------------
	protected void updateHistoryParams() {
		// Mirrors the four fields into the current screen params under the same keys that
		// initFromParams reads.
		getUICtrl().updateCurrentScreenParamsValue(PARAM_TYPE, __type);
		getUICtrl().updateCurrentScreenParamsValue(PARAM_ID_EVENT, __idEvent);
		getUICtrl().updateCurrentScreenParamsValue(PARAM_IS_EDIT, __isEdit);
		getUICtrl().updateCurrentScreenParamsValue(PARAM_ITEM, __item);
	}

	protected void updateParams(int _type, string _eventId, bool _isEdit, BSEventRegDiscount _item) {
		__type = _type;
		__idEvent = _eventId;
		__isEdit = _isEdit;
		__item = _item;
		// This must run after the fields are assigned, because updateHistoryParams reads the
		// fields rather than the arguments.
		updateHistoryParams();
	}

	//-------------------------------------------------------
	// Open
	//-------------------------------------------------------
	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		// init from params
		initFromParams(_params);
		// Init UI
		initHeaders();
		getUICtrl().setTopBarTitle(__isEdit ? "event_reg_discount_add_topbar_title_edit" : "event_reg_discount_add_topbar_title_add");
		// Show screen
		getView().showScreen();
		// Sreen opened
		__app.onScreenOpened(getScreenCode(), "");
		// Load if we have it
		loadItem();
	}

	protected void loadItem() {
		loadAdditionalData((_moreData) => {
			// Atualiza dados
			if(__item == null) {
				// With no item, a new discount is created for the event and type. An existing item
				// is re-stamped with the current event id and type instead. The view then receives
				// the item, with true as the second argument when adding.
				__item = new BSEventRegDiscount(__idEvent, __type);
			} else {
				(__item as BSEventRegDiscount).setIdEvent(__idEvent, __type);
			}
			// LOad
			getView().initForObject(__item, !__isEdit, _moreData);
		});
	}

	/// <summary>
	/// The callback runs synchronously with an empty dictionary, so loadItem's view setup happens
	/// immediately.
	/// </summary>
	protected void loadAdditionalData(Action<Dictionary<string, object>> _callback) {
		Dictionary<string, object> moreData = new Dictionary<string, object>();
		// Callback
		_callback(moreData);
	}

	//-------------------------------------------------------
	// Actions
	//-------------------------------------------------------
	protected override void applyChanges(Dictionary<string, string> _values) {
		// Adding sends only the form values, while editing also passes the id of the item prepared
		// by loadItem. Both paths report back through manageApplyReturn.
		if(!__isEdit) {
			// add
			getApp().eventReg_addDiscount(_values, manageApplyReturn);
		} else {
			// Edit
			getApp().eventReg_editDiscount(__item.getId(), _values, manageApplyReturn);
		}
	}

	protected void manageApplyReturn(int _error) {
		// Any code other than ERROR_NONE keeps the user on this screen behind an error popup.
		if(_error != BSApp.ERROR_NONE) { 
			getUICtrl().popupInformation("event_reg_discount_add_popup_error_title", "event_reg_discount_add_popup_error_content", null, "", true); 
			return;
		}
		//
		gotoPreviousScreen("");
	}
}
