using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Organization list view with debounced search input.
/// </summary>
public class BSOrgListView : BSAppScreenPageListView {
	// Exposed reference
	public ISInputText m_searchInput = null;
	
	//------------------------------------------------------//
	// INHERITED METHODS									//
	//------------------------------------------------------//
	protected BSOrgListController getCtrl() { return __ctrl as BSOrgListController; }
	protected override string getPrefabName() { return "list_item_organization"; }
	
	//------------------------------------------------------//
	// INTERNAL												//
	//------------------------------------------------------//
	// Search
	protected bool __manualSearch = true;
	
	// Events
	public void onBtnSearch() {
		// Update search
		CancelInvoke();
		// The button cancels any pending delayed search and searches at once.
		startSearching();
	}
	
	/// <summary>
	/// Input changes are ignored while the flag is false, so setting the value here starts no new
	/// search.
	/// </summary>
	public void setSearchValue(string _value) {
		// Update search without firing events if needed
		// Force manual search attribute to false so no external method is called
		__manualSearch = false;
		if(m_searchInput != null) {
			m_searchInput.setValue(_value, true);
		}
		__manualSearch = true;
	}
	
	/// <summary>
	/// Each keystroke resets the timer, so the search runs only after typing pauses for
	/// SEARCH_DELAY, 0.05 s.
	/// </summary>
	public void onSearchInputChanged(string _search) {
		// Only if manual search
		if(!__manualSearch) return;
		
		// Cancel pending search
		CancelInvoke();
		
		// Update search after a short delay to let user type
		Invoke("startSearching", BSOrgListController.SEARCH_DELAY);
	}

	protected void startSearching() {
		// Retrieve text value and start searching
		string _search = m_searchInput == null ? "" : m_searchInput.getValue();
		getCtrl().startSearching(_search);
	}
}
