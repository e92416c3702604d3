using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Edits the selected organization's details on the page given by the page parameter.
/// </summary>
public class BSOrgEditController : BSAdminAppScreenPageFormCtrl {
	// Params
	public const string PARAM_ID = "id";
	public const string PARAM_PAGE = "page";

	// Internal variables
	protected string __id = "";
	protected string __page = "";

	public BSOrgEditController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {}

	//------------------------------------------------------//
	// SCREEN MANAGEMENT METHODS							//
	//------------------------------------------------------//
	public override string getScreenCode() { return "page_org_edit"; }
	
	/// <summary>
	/// Subclasses override this to open on another page when none is passed.
	/// </summary>
	protected virtual string getDefaultPage() { return "form_page_org_info"; }
	/// <summary>
	/// Without an explicit id, the currently selected organization is used.
	/// </summary>
	protected void initFromParams(Dictionary<string, object> _params) {
		// Should have an organization (from params or currently active)
		string _id = _params.ContainsKey(PARAM_ID) ? _params[PARAM_ID] as string : getUICtrl().getSelectedOrganization();
		string _page = _params.ContainsKey(PARAM_PAGE) ? _params[PARAM_PAGE] as string : getDefaultPage();

		// Update all params
		updateParams(_id, _page);
	}

	protected void updateHistoryParams() {
		// Save values in history so that it can be safely reloaded
		getUICtrl().updateCurrentScreenParamsValue(PARAM_ID, __id);
		getUICtrl().updateCurrentScreenParamsValue(PARAM_PAGE, __page);
	}

	protected void updateParams(string _id, string _page) {
		// Store values
		__id = _id;
		__page = _page;

		// Update history params
		updateHistoryParams();
	}

	//------------------------------------------------------//
	// FORM MANAGEMENT METHODS								//
	//------------------------------------------------------//
	protected override BSMenuController.Menu getMenuTop() {
		// Show menu only if not specified as a bottom menu
		if(!getView().m_menuBottom) {
			// If light mode, don't show the top menu
			if(BSAdminApp.Instance.currentOrganizationIsLight()) {
				// Top menu is hidden for a light organization, and also when the view asks for a
				// bottom menu.
				return BSMenuController.Menu.None;
			} else {
				return getView().m_menu;
			}
		} else {
			return BSMenuController.Menu.None;
		}
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		// Initialize from parameters
		initFromParams(_params);

		// Common initializations
		initHeaders();
		getUICtrl().initTopBarActionBtnWithCallback(BSTopBarController.BtnAction.SettingsRight, getUICtrl().openOrgSettings, "right");
		// The payment menu entry is shown only when the organization uses registration.
		getUICtrl().showTopBarMenuItem("page_org_edit_payment", getApp().currentOrganizationUseRegistration());
		// The title switch button is shown only when there is more than one organization to switch
		// to.
		if(getApp().getNbAdminOrgs() > 1) {
			// Action for changing organization
			getUICtrl().showTopBarTitleBtn(onChangeOrg);
		}

		// Show screen and initialize form
		getView().showScreen();
        __app.onScreenOpened(getScreenCode(), "");

		// Open the specified organization
		getApp().organization_getInfo(__id, false, delegate(BSOrganization _org) {
			// Store found organization
			__item = _org;

			// Show organization name as title
			getUICtrl().setTopBarTitle(_org.getName(), false, false);

			// Initialize form
			getView().initForObject(__item, __page, false);

			// Done!
			getUICtrl().stopLoading();
		}, false);
	}

	/// <summary>
	/// Returns to the organization list to pick another organization.
	/// </summary>
	public void onChangeOrg() {
		// Go back to organization selection page
		getUICtrl().showPage_org_list(true);
	}

	// Form applying
	protected override void applyChanges(Dictionary<string, string> _values) {
		// A multi-orga manager is updating the organization's info
		getApp().admin_editOrganizer(
			__item.getId(),
			_values,
			delegate(int _error) {
				// All good?
				if(_error != BSApp.ERROR_NONE) {
					// Show error
					getUICtrl().popupInformation("org_edit_popup_error_title", "org_edit_popup_error_content");
				} else {
					// Update current values
					__item.setValues(_values);

					// Reset current organization to update all metadata
					getApp().setActiveOrganization(__item as BSOrganization);
				}
			}
		);
	}
}
