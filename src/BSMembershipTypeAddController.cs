using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Form screen that creates a membership type, or edits and deletes one when opened in edit mode.
/// </summary>
public class BSMembershipTypeAddController : BSAdminAppScreenPageFormCtrl {
	public const string PARAM_ID_PARENT = "id_parent";
	public const string PARAM_IS_EDIT = "is_edit";
	public const string PARAM_ITEM = "item";
	public const string PARAM_PAGE = "page";

	protected string __idParent = "";
	protected bool __isEdit;
	protected string __page = "";

	public BSMembershipTypeAddController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {}

	//------------------------------------------------------//
	// SCREEN MANAGEMENT METHODS							//
	//------------------------------------------------------//
	public override string getScreenCode() { return "page_membership_type_add"; }
	
	/// <summary>
	/// Missing keys fall back to an empty parent id, create mode, no item and an empty page, so a
	/// bare parameter set opens an empty creation form.
	/// </summary>
	protected void initFromParams(Dictionary<string, object> _params) {
		// Default values
		string _idParent = _params.ContainsKey(PARAM_ID_PARENT) ? _params[PARAM_ID_PARENT] as string : "";
		// A present key must hold a bool; any other value throws on the cast.
		bool _isEdit = _params.ContainsKey(PARAM_IS_EDIT) ? (bool)_params[PARAM_IS_EDIT] : false;
		BSMembershipType _item = _params.ContainsKey(PARAM_ITEM) ? _params[PARAM_ITEM] as BSMembershipType : null;
		string _page = _params.ContainsKey(PARAM_PAGE) ? _params[PARAM_PAGE] as string : "";

		// Update all params
		updateParams(_idParent, _isEdit, _item, _page);
	}

	/// <summary>
	/// Writes every current value back into the history entry, so reopening the screen rebuilds the
	/// same form, including the item being edited.
	/// </summary>
	protected void updateHistoryParams() {
		// Save values in history so that it can be safely reloaded
		getUICtrl().updateCurrentScreenParamsValue(PARAM_ID_PARENT, __idParent);
		getUICtrl().updateCurrentScreenParamsValue(PARAM_IS_EDIT, __isEdit);
		getUICtrl().updateCurrentScreenParamsValue(PARAM_ITEM, __item);
		getUICtrl().updateCurrentScreenParamsValue(PARAM_PAGE, __page);
	}

	/// <summary>
	/// All four fields change together, and history is refreshed at once so it never keeps a stale
	/// mix of old and new values.
	/// </summary>
	protected void updateParams(string _idParent, bool _isEdit, BSMembershipType _item, string _page) {
		// Store values
		__idParent = _idParent;
		__isEdit = _isEdit;
		__item = _item;
		__page = _page;

		// Update history params
		updateHistoryParams();
	}

	//------------------------------------------------------//
	// FORM MANAGEMENT METHODS								//
	//------------------------------------------------------//
	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		// Initialize from parameters
		initFromParams(_params);
		
		// Common initializations
		initHeaders();
		// The title key tracks the mode: edit mode shows the edit title, otherwise the add title.
		getUICtrl().setTopBarTitle(__isEdit ? "membership_type_add_topbar_title_edit" : "membership_type_add_topbar_title_add");

		// Show screen and initialize form
		getView().showScreen();
        __app.onScreenOpened(getScreenCode(), "");

		// Get item data and initialize form
		loadItem();
	}

	/// <summary>
	/// The form waits on the additional data callback; at present that callback runs at once with
	/// an empty dictionary.
	/// </summary>
	protected void loadItem() {
		loadAdditionalData(
			delegate(Dictionary<string, object> _moreData) {
				// Init item if null
				if(__item == null) {
					// With no item passed in, a blank type tied to the parent id fills the form,
					// so the form never gets a null object.
					__item = new BSMembershipType(__idParent);	// Empty template
				}

				// Init form
				getView().initForObject(__item, !__isEdit, "", false, __page, _moreData);

				// Add delete button if edit mode
				if(__isEdit) {
					// Delete is offered only in edit mode, when the item exists on the server.
					getView().addButton("membership_type_add_btn_delete", onBtnDelete);
				}
			}
		);
	}

	/// <summary>
	/// Always calls back with an empty dictionary, so callers still run synchronously.
	/// </summary>
	protected void loadAdditionalData(Action<Dictionary<string, object>> _callback) {
		// Create result dictionary
		Dictionary<string, object> _data = new Dictionary<string, object>();

		// Nothing to do yet, callback
		_callback(_data);
	}

	/// <summary>
	/// The mode picks the call: create sends only the form values, while edit also needs the
	/// existing item's id.
	/// </summary>
	protected override void applyChanges(Dictionary<string, string> _values) {
		// Does membership type already exist?
		if(!__isEdit) {
			// No, create it
			getApp().registration_addMembershipType(_values, manageApplyReturn);
		} else {
			// Yeah, update it
			getApp().registration_editMembershipType(__item.getId(), _values, manageApplyReturn);
		}
	}

	/// <summary>
	/// An error of 0 is success and returns to the previous screen; any other code shows one
	/// generic error popup and keeps the form open.
	/// </summary>
	protected void manageApplyReturn(int _error) {
		// Success? if so, go back to list
		if(_error == BSApp.ERROR_NONE) {
			// Go back to previous page
			gotoPreviousScreen();
		} else {
			// Error
			getUICtrl().popupInformation("membership_type_add_popup_error_title", "membership_type_add_popup_error_content");
		}
	}

	//------------------------------------------------------//
	// EVENTS												//
	//------------------------------------------------------//
	public void onBtnDelete() {
		// Double-check item
		BSMembershipType _membership = __item as BSMembershipType;
		// Stops when the item is null or is not a membership type, so no delete is sent without an
		// id.
		if(_membership == null) return;

		// Ask for confirmation
		getUICtrl().popupQuestion(
			"membership_type_add_delete_confirm_title",
			"membership_type_add_delete_confirm_content",
			delegate(bool _ok) {
				// Only if confirmed
				if(_ok) {
					// Request to delete membership type
					getApp().registration_deleteMembershipType(
						_membership.getId(),
						_membership.getIdMembership(),
						delegate(int _error) {
							// Success? if so, go back to list
							if(_error == BSApp.ERROR_NONE) {
								// Go back to previous page
								gotoPreviousScreen();
							} else if(_error == -3) {
								// Register is being used, automatic update should have taken place
								getUICtrl().popupInformation("membership_type_add_popup_error_title", "membership_type_add_delete_popup_error_content_used");
							} else {
								// Error
								getUICtrl().popupInformation("membership_type_add_popup_error_title", "membership_type_add_delete_popup_error_content_other");
							}
						}
					);
				}
			}
		);
	}
}
