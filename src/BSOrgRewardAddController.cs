using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Form screen that adds a reward, optionally prefilled from a reward to copy.
/// </summary>
public class BSOrgRewardAddController : BSAdminAppScreenPageFormCtrl {
	public const string PARAM_ID_ORGANIZATION = "id_organization";
	public const string PARAM_ITEM_COPY = "item_copy";

	protected string __idOrg = "";

	public BSOrgRewardAddController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {}

	//------------------------------------------------------//
	// SCREEN MANAGEMENT METHODS							//
	//------------------------------------------------------//
	public override string getScreenCode() { return "page_org_reward_add"; }
	
	/// <summary>
	/// Without an explicit id, the last selected organization is used; a copy is optional.
	/// </summary>
	protected void initFromParams(Dictionary<string, object> _params) {
		// Should have an organization (from params or last selected one)
		string _orgId = _params.ContainsKey(PARAM_ID_ORGANIZATION) ? _params[PARAM_ID_ORGANIZATION] as string : getUICtrl().getSelectedOrganization();
		BSOrganizationReward _toCopy = _params.ContainsKey(PARAM_ITEM_COPY) ? _params[PARAM_ITEM_COPY] as BSOrganizationReward : null;

		// Update all params
		updateParams(_orgId, _toCopy);
	}

	protected void updateHistoryParams() {
		// Save values in history so that it can be safely reloaded
		getUICtrl().updateCurrentScreenParamsValue(PARAM_ID_ORGANIZATION, __idOrg);
		// The copy source stays in history, so a reload prefills the form again.
		getUICtrl().updateCurrentScreenParamsValue(PARAM_ITEM_COPY, __item);
	}

	protected void updateParams(string _orgId, BSOrganizationReward _toCopy = null) {
		// Store values
		__idOrg = _orgId;
		__item = _toCopy;
		// Opening this screen also makes this organization the selection for later screens.
		getUICtrl().setSelectedOrganization(__idOrg);	// Store this as last selected organization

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

		// Show screen and initialize form
		getView().showScreen();
        __app.onScreenOpened(getScreenCode(), "");

		// Get item data and initialize form
		loadItem();
	}

	protected void loadItem() {
		loadAdditionalData(
			delegate(Dictionary<string, object> _moreData) {
				// Init item if null
				if(__item == null) {
					// With no copy, a blank reward for this organization fills the form.
					__item = new BSOrganizationReward(__idOrg);	// Empty template
				} else {
					(__item as BSOrganizationReward).setIdOrganization(__idOrg);
				}

				// Init form
				getView().initForObject(__item, true, _moreData);
			}
		);
	}

	/// <summary>
	/// Always calls back at once with an empty dictionary.
	/// </summary>
	protected void loadAdditionalData(Action<Dictionary<string, object>> _callback) {
		// Create result dictionary
		Dictionary<string, object> _data = new Dictionary<string, object>();

		// Nothing to do yet, callback
		_callback(_data);
	}

	/// <summary>
	/// Only form values are sent; success closes the screen, any error shows a popup.
	/// </summary>
	protected override void applyChanges(Dictionary<string, string> _values) {
		// New reward
		getApp().org_addReward(
			_values,
			delegate(int _error) {
				// All good? If so, close
				if(_error == BSApp.ERROR_NONE) {
					gotoPreviousScreen();
				} else {
					getUICtrl().popupInformation("org_reward_add_popup_error_title", "org_reward_add_popup_error_content");
				}
			}
		);
	}
}
