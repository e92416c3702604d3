using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lists the admin's organizations, filtered by search text that history keeps.
/// </summary>
public class BSOrgListController : BSAdminAppScreenPageListCtrl {
	// Params
	public const float SEARCH_DELAY = 0.05f;

	// Params
	public const string PARAM_SEARCH = "search";

	// Internal variables
	protected string __currentSearch = "";
	/// <summary>
	/// Replaced by the server result; it stays empty until the request returns.
	/// </summary>
	protected List<BSOrganization> __organizations = new List<BSOrganization>();

	public BSOrgListController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {}

	//------------------------------------------------------//
	// GETTERS & SETTERS									//
	//------------------------------------------------------//
	protected new BSOrgListView getView() { return __view as BSOrgListView; }
	
	//------------------------------------------------------//
	// SCREEN MANAGEMENT METHODS							//
	//------------------------------------------------------//
	public override string getScreenCode() { return "page_org_list"; }

	// Managing parameters
	protected void initFromParams(Dictionary<string, object> _params) {
		// A missing search key means no filter.
		string _search = _params.ContainsKey(PARAM_SEARCH) ? _params[PARAM_SEARCH] as string : "";
		updateParams(_search);
	}

	protected virtual void updateHistoryParams() {
		// Save values in history so that it can be safely reloaded
		getUICtrl().updateCurrentScreenParamsValue(PARAM_SEARCH, __currentSearch);
	}

	protected virtual void updateParams(string _search) {
		// Store values
		__currentSearch = _search;
		// Updates the field without firing its change event, so no search is started again.
		getView().setSearchValue(__currentSearch);

		// Update history params
		updateHistoryParams();
	}
	
	// Main methods
	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		// Clear internal states
		__organizations = new List<BSOrganization>();

		// Initialize from parameters
		initFromParams(_params);

		// Common initializations
		initHeaders();

		// Show screen and initialize
		getView().showScreen();
        __app.onScreenOpened(getScreenCode(), "");

		// Start loading list of organizations
		reloadContent(false);
	}

	// Data selection
	protected override void reloadContentRaw(bool _manualReload = false) {
		// Request data to server
		getApp().admin_getListOfOrganizations(
			delegate(List<BSOrganization> _orgs) {
				// Store
				__organizations = _orgs;

				// Aaaaand rebuild!
				rebuildList();
			}
		);
	}

	/// <summary>
	/// Rebuilds from the cached list, so each search filters locally with no new server request.
	/// </summary>
	protected void rebuildList() {
		// Reset view
		getView().emptyList();

		// Process search + add list items!
		reloadContent_back<BSOrganization>(__organizations);
	}

	protected override void onItemClickedRaw(BSObject _item, bool _saveHistory = true) {
		// Open the organization edit page
		if(_item != null) {
			// Setup organization as active
			getApp().setActiveOrganization(_item as BSOrganization);

			// Open edit page
			getUICtrl().clearHistory();
			// History is cleared first, so going back from the edit page cannot return to this
			// list.
			getUICtrl().showPage_org_edit(_item.getId(), false);
		}
	}

	// Search management
	public void startSearching(string _search) {
		// Update param (saved to the history)
		updateParams(_search);

		// And rebuild list
		rebuildList();
	}

	//------------------------------------------------------//
	// INTERNAL												//
	//------------------------------------------------------//
	protected override List<T> processItems<T>(List<T> _items) {
		// No search?
		if(ISString.IsEmpty(__currentSearch)) {
			// An empty search returns the same list, not a copy.
			return _items;
		}

		// Build new list
		List<T> _newItems = new List<T>();
		for(int i = 0; i < _items.Count; i++) {
			// Check item type
			BSOrganization _org = _items[i] as BSOrganization;
			// Items that are not organizations are dropped while a search is active.
			if(_org == null) continue;

			// Check search
			if(_org.matchesSearch(__currentSearch)) {
				_newItems.Add(_items[i]);
			}
		}
		return _newItems;
	}
}
