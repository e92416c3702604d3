using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Form screen that adds one age class to an organization.
/// </summary>
public class BSOrgAgeClassAddController : BSAdminAppScreenPageFormCtrl {
	public const string PARAM_ID_ORGANIZATION = "id_organization";

	protected string __idOrg = "";

	public BSOrgAgeClassAddController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {}

	//------------------------------------------------------//
	// SCREEN MANAGEMENT METHODS							//
	//------------------------------------------------------//
	public override string getScreenCode() { return "page_org_ageclass_add"; }
	
	/// <summary>
	/// Without an explicit id, the last selected organization is used.
	/// </summary>
	protected void initFromParams(Dictionary<string, object> _params) {
		// Should have an organization (from params or last selected one)
		string _orgId = _params.ContainsKey(PARAM_ID_ORGANIZATION) ? _params[PARAM_ID_ORGANIZATION] as string : getUICtrl().getSelectedOrganization();

		// Update all params
		updateParams(_orgId);
	}

	protected void updateHistoryParams() {
		// Save values in history so that it can be safely reloaded
		getUICtrl().updateCurrentScreenParamsValue(PARAM_ID_ORGANIZATION, __idOrg);
	}

	protected void updateParams(string _orgId) {
		// Store values
		__idOrg = _orgId;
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

		// New item, edit form
		__item = new BSOrganizationDivision(__idOrg);
		// Always a fresh object in create mode, with no page and no extra data.
		getView().initForObject(__item, true, "", false, "", null);
        __app.onScreenOpened(getScreenCode(), "");
	}

	/// <summary>
	/// Reads the age class id and name from the item, not from the passed values; success closes
	/// the screen, any error shows a popup.
	/// </summary>
	protected override void applyChanges(Dictionary<string, string> _values) {
		// New age class
		BSOrganizationDivision _division = __item as BSOrganizationDivision;
		getApp().org_addAgeClass(
			__idOrg, 
			_division.getAgeClassId(),
			_division.getName(),
			delegate(int _error) {
				// All good? If so, close
				if(_error == BSApp.ERROR_NONE) {
					gotoPreviousScreen();
				} else {
					getUICtrl().popupInformation("org_ageclass_add_popup_error_title", "org_ageclass_add_popup_error_content");
				}
			}
		);
	}
}
