/*
 * Search view with a type dropdown and a text input that shows list_item_member rows. Typing is
 * debounced through Invoke, and the search button searches at once. startSearching sends the type
 * and text to the controller only when the text meets the controller's minimum length.
 * __manualSearch is false while setSearchValue writes the controller's values, so that write does
 * not start a search.
 */
using System.Collections.Generic;
using UnityEngine;

public class BSMemberSearchView : BSAppScreenPageListView
{
    public ISDropdown m_searchType;
    public ISInputText m_searchInput;

    protected BSMemberSearchController getCtrl()
    {
        return __ctrl as BSMemberSearchController;
    }

	protected override string getPrefabName()
	{
		return "list_item_member";
	}

    // events )-----------------------------
    public void onBtnSearch()
    {
        // Cancels a pending delayed search. The button path still applies the minimum-length
        // check.
        CancelInvoke();
        startSearching();
    }

    public void setSearchValue(Dictionary<string, string> _typeOptions, string _type, string _value)
    {
        // Turns off onSearchInputChanged while the fields are set from the controller.
        __manualSearch = false;

        if (m_searchType != null)
        {
            m_searchType.initOptions(_typeOptions, false);
            m_searchType.setValue(_type);
        }

        if (m_searchInput != null)
        {
            m_searchInput.setValue(_value, true);
        }

        __manualSearch = true;
    }

    /// <summary>
    /// Starts true, so user typing is handled from the first keystroke.
    /// </summary>
    protected bool __manualSearch = true;
    public void onSearchInputChanged(string _search)
    {
        if (!__manualSearch)
            return;

        CancelInvoke();
        // Invoke calls startSearching by name after the controller's delay. Each new keystroke
        // restarts the delay.
        Invoke("startSearching", getCtrl().getSearchDelay());
    }

    protected void startSearching()
    {
        string searchValue = m_searchInput != null ? m_searchInput.getValue() : "";
        string searchType = m_searchType != null ? m_searchType.getValue() : "";
        // With a minimum of 3, "ab" does nothing and "abc" searches.
        if(searchValue.Length >= getCtrl().getSearchMinLength())
        {
            getCtrl().startSearching(searchType, searchValue);
        }
    }
}
